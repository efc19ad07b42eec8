/*
 * Records each requested UI action as a string instead of performing it, so tests can check what
 * would have happened. Each interface method overwrites one field, read back through the matching
 * property, with the control's name joined to the item or value. The message-box record is built
 * by calling PointerToWindow, PointerToButton and ClickButton(IntPtr) in that order, each checking
 * the handle returned by the one before.
 */
using System;
using System.Windows.Forms;
using UITestDemo.TestModule.Services;

namespace UITestDemo.UIDemoTests.Mocks
{
    public class MockUIThreadService : IUIThreadService
    {
        private String _toolStripItemClicked = String.Empty;
        private String _controlText = String.Empty;
        private String _buttonClicked = String.Empty;
        private String _nodeSelected = String.Empty;
        private String _comboBoxItemSelected = String.Empty;
        private String _messageBoxDismissed = String.Empty;

        public string ToolStripItemClicked { get { return _toolStripItemClicked; } }
        public string ControlText { get { return _controlText; } }
        public string ButtonClicked { get { return _buttonClicked; } }
        public string TreeNodeSelected { get { return _nodeSelected; } }
        public string ComboBoxItemSelected { get { return _comboBoxItemSelected; } }
        public string MessageBoxDismissed { get { return _messageBoxDismissed; } }


        #region IUIThreadService Members

        public void ClickToolStripItem(ToolStrip toolStrip, ToolStripItem toolStripItem)
        {
            // Example: strip "TestToolStrip" and item "TestToolStripItem" give "TestToolStrip
            // TestToolStripItem".
            _toolStripItemClicked = toolStrip.Name + " " + toolStripItem.Name;
        }

        public void SetControlText(Control cntrl, string value)
        {
            _controlText = cntrl.Name + " " + value;
        }

        public void ClickButton(Button button)
        {
            _buttonClicked = button.Name;
        }

        public void SelectTreeNode(TreeView trv, TreeNode node)
        {
            _nodeSelected = trv.Name + " " + node.Text;
        }

        public void SelectComboBoxItem(ComboBox cmb, string item)
        {
            _comboBoxItemSelected = cmb.Name + " " + item;
        }


        public IntPtr PointerToWindow(string windowCaption)
        {
            // Starts a new message-box record, replacing any earlier one; later steps append to
            // it.
            _messageBoxDismissed = windowCaption;
            return new IntPtr(22);
        }

        public IntPtr PointerToButton(IntPtr ptrToWindow, string buttonCaption)
        {
            // Trace: PointerToWindow("Save"), then PointerToButton(22, "OK"), then ClickButton(33)
            // gives "Save OK Clicked".
            if (ptrToWindow == new IntPtr(22)) // PointerToWindow is hardcoded to return 22
            {
                _messageBoxDismissed = _messageBoxDismissed + " " + buttonCaption;
            }
            else
            {
                // A handle other than 22 is still recorded, with " Failed " marking the mismatch.
                _messageBoxDismissed = _messageBoxDismissed + " Failed " + buttonCaption;
            }
            

            return new IntPtr(33);
        }

        public void ClickButton(IntPtr ptrToButton)
        {
            if (ptrToButton == new IntPtr(33)) // PointerToButton is hardcoded to return 33
            {
                _messageBoxDismissed = _messageBoxDismissed + " Clicked";
            }
            else
            {
                // Appends the received handle's value so the test can see which handle arrived.
                _messageBoxDismissed = _messageBoxDismissed + "Failed with " + ptrToButton;
            }
        }
        #endregion
    }
}
