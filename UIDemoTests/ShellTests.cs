using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using UITestDemo.Shell;
using UITestDemo.TestModule.Services;

namespace UIDemoTests
{
    /// <summary>
    /// Starts the shell with the real module, whose tests run against it once a contact is
    /// selected.
    /// </summary>
    [TestFixture]
    public class ShellTests
    {
        private string _folder;
        private string _currentDirectory;
        private Form _shell;
        private IUIThreadService _uiThreadService = new UIThreadService();

        [SetUp]
        public void StartShell()
        {
            _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_folder);
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "TestData.xml"), Path.Combine(_folder, "TestData.xml"));
            _currentDirectory = Environment.CurrentDirectory;
            // The shell and the module's tests both use TestData.xml in the current folder.
            Environment.CurrentDirectory = _folder;
            _shell = FormThread.Start(delegate() { return new ShellForm(); });
        }

        [TearDown]
        public void CloseShell()
        {
            FormThread.Close(_shell);
            Environment.CurrentDirectory = _currentDirectory;
        }

        [Test]
        public void ContactSelectedRunsModuleTestsTest()
        {
            SelectContact();
            ClickWhenShown("Test Results", "OK", "Test failed");

            XmlDocument data = LoadData();
            Assert.IsNull(data.SelectSingleNode("//contact[@firstName='Jim' and @lastName='Smith']"), "Jim Smith not deleted");
            Assert.IsNotNull(data.SelectSingleNode("//contact[@firstName='Test' and @lastName='Contact']/projects/project[@name='Project Test']"), "Project Test missing");
            Assert.IsNull(data.SelectSingleNode("//contact[@firstName='Test' and @lastName='Contact']/projects/project[@name='Project Test Two']"), "Project Test Two not deleted");
        }

        [Test]
        public void FailedDeleteClickIsReportedOnceTest()
        {
            // Without its item, DeleteContactTest's click fails on its background thread.
            ToolStrip toolStrip = (ToolStrip)_shell.Controls.Find("_mainToolStrip", true)[0];
            _shell.Invoke(new MethodInvoker(delegate { toolStrip.Items.RemoveByKey("btnDeleteContact"); }));
            SelectContact();

            ClickWhenShown("Test failed", "&Ignore", "Tests failed");
            // Ignore lets the run go on to its results, with no second box for the same failure.
            ClickWhenShown("Test Results", "OK", "Test failed");
            Assert.IsNotNull(LoadData().SelectSingleNode("//contact[@firstName='Jim' and @lastName='Smith']"), "Jim Smith deleted");
        }

        private void SelectContact()
        {
            TreeView contacts = (TreeView)_shell.Controls.Find("trvContacts", true)[0];
            _shell.Invoke(new MethodInvoker(delegate { contacts.SelectedNode = contacts.Nodes[1]; }));
        }

        /// <summary>
        /// Waits up to a minute for the box with the caption, clicks its button and checks that no
        /// such box is left; fails at once if a box with the failure caption or "Tests failed"
        /// shows first.
        /// </summary>
        private void ClickWhenShown(string caption, string buttonCaption, string failureCaption)
        {
            IntPtr box = IntPtr.Zero;
            for (int wait = 0; wait < 600 && box == IntPtr.Zero; wait++)
            {
                Assert.AreEqual(IntPtr.Zero, _uiThreadService.PointerToWindow(failureCaption), failureCaption);
                Assert.AreEqual(IntPtr.Zero, _uiThreadService.PointerToWindow("Tests failed"), "The tests failed");
                Thread.Sleep(100);
                box = _uiThreadService.PointerToWindow(caption);
            }
            Assert.AreNotEqual(IntPtr.Zero, box, caption + " not shown");
            // Gives the box's buttons time to show.
            Thread.Sleep(1000);
            _uiThreadService.ClickButton(_uiThreadService.PointerToButton(box, buttonCaption));
            for (int wait = 0; wait < 50 && _uiThreadService.PointerToWindow(caption) != IntPtr.Zero; wait++)
                Thread.Sleep(100);
            Assert.AreEqual(IntPtr.Zero, _uiThreadService.PointerToWindow(caption), caption + " still shown");
        }

        private XmlDocument LoadData()
        {
            XmlDocument data = new XmlDocument();
            data.Load(Path.Combine(_folder, "TestData.xml"));
            return data;
        }
    }
}
