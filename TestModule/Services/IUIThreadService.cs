/*
 * Declares the control actions that UIThreadService runs on each control's owning thread, plus
 * native window-handle lookups used to dismiss dialogs.
 */
using System;
using System.Windows.Forms;

namespace UITestDemo.TestModule.Services
{
     public interface IUIThreadService
     {
          void ClickToolStripItem(ToolStrip toolStrip, ToolStripItem toolStripItem);
          void SetControlText(Control cntrl, string value);
          void ClickButton(Button button);
          void SelectTreeNode(TreeView trv, TreeNode node);
          void SelectComboBoxItem(ComboBox cmb, string item);
          /// <summary>
          /// Returns IntPtr.Zero when no window matches.
          /// </summary>
          IntPtr PointerToWindow(string windowCaption);
          IntPtr PointerToButton(IntPtr ptrToWindow, string buttonCaption);
          void ClickButton(IntPtr ptrToButton);
     }
}
