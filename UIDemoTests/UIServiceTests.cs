/*
 * Tests a UI automation service that finds WinForms controls by workspace, view and control name
 * and then acts on them, all set up inside a composite UI work item. Lookup tests compare the
 * returned Control with the matching member of the mock workspace. Action tests read back a string
 * from the mock thread service, usually the target's name and the value joined by a space. Error
 * tests check the exception type and its exact message.
 */
using NUnit.Framework;
using UITestDemo.TestModule.Services;
using Microsoft.Practices.CompositeUI;
using UITestDemo.Infrastructure.Library.Services;
using UITestDemo.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using UITestDemo.UnitTests.Library;
using UITestDemo.UIDemoTests.Mocks;

namespace UIDemoTests
{
    [TestFixture]
    public class UIServiceTests
    {
        private WorkItem _workItem;
        private IUIService _uiService;
        private MockUIThreadService _uiThreadService;
        /// <summary>
        /// Supplies the view, text box and control instances that the lookup and action tests
        /// compare against or pass in directly.
        /// </summary>
        private MockWorkspace _mockWorkspace;

        /// <summary>
        /// Runs before each test, so every test gets a fresh work item, recorder and workspace.
        /// </summary>
        [SetUp]
        public void Initialize()
        {
            // A new root container for each test, so services and workspaces from one test never
            // carry over into the next.
            _workItem = new TestableRootWorkItem();

            // A real locator, not a mock, so the name lookups in these tests run through it as
            // well as through UIService.
            _workItem.Services.AddNew<WorkspaceLocatorService, IWorkspaceLocatorService>();
            // Registered under the interface so UIService receives this recorder, and kept typed
            // as the mock so the tests can read what it recorded.
            _uiThreadService = _workItem.Services.AddNew<MockUIThreadService, IUIThreadService>();
            // Added after its dependencies, since AddNew builds the service at once.
            _uiService = _workItem.Services.AddNew<UIService, IUIService>();

            
            // Create the mock workspace
            _mockWorkspace = _workItem.Workspaces.AddNew<MockWorkspace>("LeftWorkspace");
        }

        #region GetControl(WorkspaceName)
        [Test]
        public void GetControlFindWorkspaceTest()
        {
            // The name has to match the one the mock workspace was added under in Initialize, or
            // the lookup throws.
            Control result = _uiService.GetControl("LeftWorkspace");

            Assert.AreEqual(_mockWorkspace, result, "GetControl failed to find LeftWorkspace");
        }
        #endregion

        #region GetControl(WorkspaceName, ViewName)
        [Test]
        public void GetControlFindViewTest()
        {
            // Names a view inside the workspace, and the expected result is the view instance the
            // mock workspace exposes.
            Control result = _uiService.GetControl("LeftWorkspace", "TestView");
            
            Assert.AreEqual(_mockWorkspace.View, result, "GetControl failed to find TestView");
        }
        #endregion


        #region GetControl(WorkspaceName, ViewName, ControlName)
        [Test]
        public void GetControlFindControl()
        {
            // Three-level path: find the workspace, then the view inside it, then a child control
            // of that view.
            Control result = _uiService.GetControl("LeftWorkspace", "TestView", "TestControl");
            Assert.AreEqual(_mockWorkspace.Control, result, "GetControl failed to find TestControl");
        }
        #endregion
        #region GetControl(View, ControlName)
        [Test]
        public void GetControlFindControlFromView()
        {
            // Starts from a view object already in hand, so no workspace lookup takes place.
            Control result = _uiService.GetControl(_mockWorkspace.View, "TestControl");
            Assert.AreEqual(_mockWorkspace.Control, result, "GetControl failed to find TestControl from View");
        }
        #endregion

        #region ClickToolStripItem
        [Test]
        public void ClickToolStripItemTest()
        {
            // The tool strip is looked up under the workspace with no view name, matching where
            // MockWorkspace places it.
            _uiService.ClickToolStripItem("LeftWorkspace", "TestToolStrip", "TestToolStripItem");

            // The expected text is the strip name, a space and then the item name, so a wrong name
            // or separator on either side fails the test.
            Assert.AreEqual("TestToolStrip TestToolStripItem", _uiThreadService.ToolStripItemClicked, "ToolStripItem not clicked");
        }
        #endregion

        #region SetControlText
        #region SetControlText(WorkspaceName, ViewName, ControlName, Value)
        [Test]
        public void SetControlTextWithWorkspaceTest()
        {
            _uiService.SetControlText("LeftWorkspace", "TestView", "txbName", "Test Name");

            // The control name and the value join as "txbName Test Name", which shows the recorded
            // name comes from the control and not from the value.
            Assert.AreEqual("txbName Test Name", _uiThreadService.ControlText, "Control text not set");
        }
        #endregion

        #region SetControlText(View, ControlName, Value)
        [Test]
        public void SetControlTextWithViewTest()
        {
            _uiService.SetControlText(_mockWorkspace.View, "txbName", "Test Name");

            // The expected record matches the workspace overload's, so both paths have to reach
            // the same text box.
            Assert.AreEqual("txbName Test Name", _uiThreadService.ControlText, "Control text not set");

        }
        #endregion

        #region SetControlText(TextBox, Value)
        [Test]
        public void SetControlTextWithTextBoxTest()
        {
            _uiService.SetControlText(_mockWorkspace.TextBox, "Test Name");

            // No control name is passed, yet the record still starts with txbName, so the name is
            // read from the given TextBox itself.
            Assert.AreEqual("txbName Test Name", _uiThreadService.ControlText, "Control text not set");
        }

        #endregion
        #endregion

        #region ClickButton
        [Test]
        public void ClickButtonTest()
        {
            _uiService.ClickButton("LeftWorkspace", "TestView", "btnTest");

            // Only the button name is recorded here, unlike the text and selection records, which
            // also carry a value.
            Assert.AreEqual("btnTest", _uiThreadService.ButtonClicked, "Button not clicked");
        }
        #endregion

        #region SelectTreeNode
        [Test]
        public void SelectTreeNodeTest()
        {
            // No view name is given; the tree sits inside TestView, so the search must go below
            // the workspace's direct children.
            _uiService.SelectTreeNode("LeftWorkspace", "trvTest", "Test Node");

            Assert.AreEqual("trvTest Test Node", _uiThreadService.TreeNodeSelected, "Node not selected");
        }
        #endregion

        #region SelectComboBoxItem
        [Test]
        public void SelectComboBoxItemTest()
        {
            // The item text contains a space, so the record "cmbTest Test Item" holds three
            // space-separated words.
            _uiService.SelectComboBoxItem("LeftWorkspace", "TestView", "cmbTest", "Test Item");
            Assert.AreEqual("cmbTest Test Item", _uiThreadService.ComboBoxItemSelected, "ComboBox item not selected");
        }
        #endregion

        #region MessageBox
        [Test]
        public void MessageBoxTest()
        {
            // Passes only because the recorder's fixed handles 22 and 33 flow through
            // PointerToWindow, PointerToButton and ClickButton in that order.
            _uiService.DismissDialog("Test MessageBox", "Test Button");

            // The final record holds both captions followed by "Clicked", and it is only produced
            // after every step of the dismissal sequence has run.
            Assert.AreEqual("Test MessageBox Test Button Clicked", _uiThreadService.MessageBoxDismissed, "MessageBox not dismissed");
        }
        #endregion

        #region Error paths
        [Test]
        public void GetControlMissingWorkspaceTest()
        {
            // Assert.Throws fails if nothing is thrown or a different type is thrown, and it
            // returns the exception so its message can be checked.
            UITestException ex = Assert.Throws<UITestException>(() => _uiService.GetControl("MissingWorkspace"));
            // The message must match exactly, including the "Workspace:" prefix and the missing
            // name at the end.
            Assert.AreEqual("Not able to find Workspace: MissingWorkspace", ex.Message);
        }

        [Test]
        public void GetControlMissingControlTest()
        {
            UITestException ex = Assert.Throws<UITestException>(() => _uiService.GetControl("LeftWorkspace", "TestView", "MissingControl"));
            // The workspace and view both exist here, so only the last step of the lookup fails.
            Assert.AreEqual("Not able to find control: MissingControl", ex.Message);
        }

        [Test]
        public void ClickToolStripItemMissingItemTest()
        {
            UITestException ex = Assert.Throws<UITestException>(() => _uiService.ClickToolStripItem("LeftWorkspace", "TestToolStrip", "MissingItem"));
            // This message names the item kind as ToolStripButton and has no colon, unlike the
            // other error messages.
            Assert.AreEqual("Cannot find ToolStripButton MissingItem", ex.Message);
        }

        [Test]
        public void SelectTreeNodeMissingNodeTest()
        {
            UITestException ex = Assert.Throws<UITestException>(() => _uiService.SelectTreeNode("LeftWorkspace", "trvTest", "Missing Node"));
            // The tree is found, so the failure comes from the node search, and the node text
            // appears after "TreeNode: ".
            Assert.AreEqual("Cannot find TreeNode: Missing Node", ex.Message);
        }
        #endregion

    }
}
