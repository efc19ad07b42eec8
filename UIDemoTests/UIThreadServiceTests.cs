/*
 * Checks each UIThreadService call, and UIService's dialog dismissal, against real WinForms
 * controls that one form owns on a UI thread of its own. The form is built once for the fixture
 * inside FormThread.Start's delegate, so every control belongs to that thread while the tests act
 * from the NUnit thread. A text box and a combo box are bound to one Record with updates turned
 * off, so a bound property changes only if the service writes the binding itself. Control state is
 * read back through OnUIThread, while the flags and the record are read directly.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Microsoft.Practices.CompositeUI;
using UITestDemo.TestModule.Services;
using UITestDemo.UnitTests.Library;

namespace UIDemoTests
{
    /// <summary>
    /// Drives real controls that run on a UI thread of their own, from the test thread, as the
    /// module's tests do.
    /// </summary>
    [TestFixture]
    public class UIThreadServiceTests
    {
        /// <summary>
        /// Binding target for the text box and combo box; its properties change only when the
        /// service writes a binding.
        /// </summary>
        public class Record
        {
            private string _name;
            private string _project;

            public string Name { get { return _name; } set { _name = value; } }
            public string Project { get { return _project; } set { _project = value; } }
        }

        private Form _form;
        private ToolStrip _toolStrip;
        private TextBox _textBox;
        private Button _button;
        private TreeView _treeView;
        private ComboBox _comboBox;
        /// <summary>
        /// One record for the whole fixture, so a value written by one test stays for later tests;
        /// each test checks a different property.
        /// </summary>
        private Record _record = new Record();
        /// <summary>
        /// Set by the click handlers and read straight after the service call; never reset between
        /// tests.
        /// </summary>
        private bool _toolStripItemClicked;
        private bool _buttonClicked;
        private IUIThreadService _uiThreadService = new UIThreadService();

        [OneTimeSetUp]
        public void StartForm()
        {
            // The controls are created inside the delegate so that they belong to the form's UI
            // thread, not to the test thread.
            _form = FormThread.Start(delegate()
            {
                _toolStrip = new ToolStrip();
                _toolStrip.Items.Add("Add", null, delegate { _toolStripItemClicked = true; });
                _textBox = new TextBox();
                // Never: only WriteValue carries the text to the record.
                _textBox.DataBindings.Add("Text", _record, "Name", false, DataSourceUpdateMode.Never);
                _button = new Button();
                _button.Click += delegate { _buttonClicked = true; };
                _treeView = new TreeView();
                _treeView.Nodes.Add("First");
                _treeView.Nodes.Add("Second");
                _comboBox = new ComboBox();
                _comboBox.Items.AddRange(new object[] { "Project One", "Project Two" });
                // Also Never, so Project changes only when the service pushes SelectedItem to the
                // record itself.
                _comboBox.DataBindings.Add("SelectedItem", _record, "Project", false, DataSourceUpdateMode.Never);
                Form form = new Form();
                form.Controls.AddRange(new Control[] { _toolStrip, _textBox, _button, _treeView, _comboBox });
                return form;
            });
        }

        [OneTimeTearDown]
        public void CloseForm()
        {
            FormThread.Close(_form);
        }

        /// <summary>
        /// Invoke runs the read on the form's thread, waits for it and hands back its value; the
        /// controls belong to that thread.
        /// </summary>
        private object OnUIThread(Func<object> read)
        {
            return _form.Invoke(read);
        }

        #region UIThreadService
        [Test]
        public void ClickToolStripItemTest()
        {
            _uiThreadService.ClickToolStripItem(_toolStrip, _toolStrip.Items[0]);

            // The flag is checked at once, so the service must have run the handler before
            // ClickToolStripItem returns.
            Assert.IsTrue(_toolStripItemClicked, "ToolStripItem click handler not run");
        }

        [Test]
        public void SetControlTextTest()
        {
            _uiThreadService.SetControlText(_textBox, "Jim");

            Assert.AreEqual("Jim", OnUIThread(() => _textBox.Text), "Control text not set");
            // The record is a plain object read off the UI thread; with updates off, only the
            // service can have set Name.
            Assert.AreEqual("Jim", _record.Name, "Bound property not written");
        }

        [Test]
        public void ClickButtonTest()
        {
            _uiThreadService.ClickButton(_button);

            Assert.IsTrue(_buttonClicked, "Button Click not raised");
        }

        [Test]
        public void SelectTreeNodeTest()
        {
            TreeNode node = _treeView.Nodes[1];
            _uiThreadService.SelectTreeNode(_treeView, node);

            Assert.AreEqual(node, OnUIThread(() => _treeView.SelectedNode), "Node not selected");
        }

        [Test]
        public void SelectComboBoxItemTest()
        {
            _uiThreadService.SelectComboBoxItem(_comboBox, "Project Two");

            Assert.AreEqual("Project Two", OnUIThread(() => _comboBox.SelectedItem), "Item not selected");
            Assert.AreEqual("Project Two", _record.Project, "Bound property not written");
        }
        #endregion

        #region DismissDialog
        [Test]
        public void DismissDialogTest()
        {
            WorkItem workItem = new TestableRootWorkItem();
            workItem.Services.AddNew<UIThreadService, IUIThreadService>();
            IUIService uiService = workItem.Services.AddNew<UIService, IUIService>();
            DialogResult result = DialogResult.None;
            ManualResetEvent closed = new ManualResetEvent(false);
            // BeginInvoke returns at once, while the modal box blocks the form's thread inside
            // Show, leaving the test thread free to dismiss it.
            _form.BeginInvoke(new MethodInvoker(delegate
            {
                result = MessageBox.Show("Delete the contact?", "Confirm Delete", MessageBoxButtons.YesNo);
                closed.Set();
            }));
            // Gives the box time to show, as DeleteContactTest does.
            Thread.Sleep(1000);

            uiService.DismissDialog("Confirm Delete", "&Yes");

            // closed is set only after Show returns, so a box left open fails here after five
            // seconds.
            Assert.IsTrue(closed.WaitOne(5000), "MessageBox not closed");
            Assert.AreEqual(DialogResult.Yes, result);

            // No box has that caption now, so the call must throw, and the test pins its exact
            // message.
            UITestException ex = Assert.Throws<UITestException>(() => uiService.DismissDialog("No Such Box", "&Yes"));
            Assert.AreEqual("Not able to find MessageBox: No Such Box", ex.Message);
        }
        #endregion
    }
}
