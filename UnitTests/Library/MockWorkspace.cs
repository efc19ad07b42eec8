/*
 * Serves as a workspace control for tests: it tracks shown smart parts in a list, remembers the
 * last closed one and exposes a fixed tree of named child controls. The constructor builds that
 * tree: TestView holding TestControl, txbName, btnTest, trvTest with one node and cmbTest with one
 * item, plus TestToolStrip beside the view. Events fire only when a test calls the Fire methods;
 * Activate, Hide and ApplySmartPartInfo do nothing, and ActiveSmartPart is always null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace UITestDemo.UnitTests.Library
{
    public class MockWorkspace : UserControl, IWorkspace
    {
        private UserControl _view;
        private Control _control;
        private TextBox txbName;
        private Button _button;
        private TreeView _treeView;
        private ComboBox _cmb;

        public UserControl View
        {
            get { return this._view; }
            set { this._view = value; }
        }
        public Control Control
        {
            get { return this._control; }
            set { this._control = value; }
        }
        public TextBox TextBox
        {
            get { return this.txbName; }
        }
        public Button Button
        {
            get { return _button; }
        }
        public TreeView TreeView
        {
            get { return _treeView; }
        }
        public ComboBox ComboBox
        {
            get { return _cmb; }
        }

        private List<object> _smartParts = new List<object>();
        /// <summary>
        /// Set by Close and never cleared; it holds the argument even when that part was never
        /// shown.
        /// </summary>
        public object ClosedSmartPart = null;

        /// <summary>
        /// Marks this parameterless constructor as the one ObjectBuilder uses when it creates the
        /// workspace.
        /// </summary>
        [InjectionConstructor]
        public MockWorkspace()
        {
            _view = new UserControl();
            _view.Name = "TestView";
            this.Controls.Add(_view);

            _control = new Control();
            _control.Name = "TestControl";
            _view.Controls.Add(_control);

            // The strip is not kept in a field; it can be reached only through this control's
            // Controls collection, by name.
            ToolStrip strip = new ToolStrip();
            strip.Name = "TestToolStrip";
            this.Controls.Add(strip);

            ToolStripItem item = new ToolStripButton();
            item.Name = "TestToolStripItem";
            strip.Items.Add(item);

            this.txbName = new TextBox();
            this.txbName.Name = "txbName";
            _view.Controls.Add(txbName);

            this._button = new Button();
            this._button.Name = "btnTest";
            _view.Controls.Add(_button);

            _treeView = new TreeView();
            _treeView.Name = "trvTest";
            _view.Controls.Add(_treeView);

            // The thread service mock records node text, so selecting this node is recorded as
            // "trvTest Test Node".
            TreeNode aNode = new TreeNode("Test Node");

            _treeView.Nodes.Add(aNode);

            _cmb = new ComboBox();
            _cmb.Name = "cmbTest";
            _cmb.Items.Add("Test Item");
            _view.Controls.Add(_cmb);
        }

        #region IWorkspace Members

        public void Activate(object smartPart)
        {
            
        }

        public object ActiveSmartPart
        {
            get { return null; }
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            
        }

        public void Close(object smartPart)
        {
            // List.Remove drops only the first matching entry and does nothing when the part is
            // absent.
            _smartParts.Remove(smartPart);

            ClosedSmartPart = smartPart;
        }

        public void Hide(object smartPart)
        {
            
        }

        public void Show(object smartPart)
        {
            // The same part shown twice appears twice in SmartParts.
            _smartParts.Add(smartPart);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            // The smart part info is ignored; only the part is tracked.
            _smartParts.Add(smartPart);
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public void FireSmartPartActivated(object smartPart)
        {
            // With no subscribers nothing is raised.
            if (SmartPartActivated != null)
            {
                SmartPartActivated(this, new WorkspaceEventArgs(smartPart));
            }
        }
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
        public void FireSmartPartClosing(object smartPart)
        {
            if (SmartPartClosing != null)
            {
                // The Cancel flag on the arguments is not read afterwards, so a handler cannot
                // stop a close here.
                SmartPartClosing(this, new WorkspaceCancelEventArgs(smartPart));
            }
        }

        public ReadOnlyCollection<object> SmartParts
        {
            // Each call wraps the live list anew, so a collection read earlier still sees later
            // Show and Close calls.
            get { return new ReadOnlyCollection<object>(_smartParts); }
        }

        #endregion
    }
}
