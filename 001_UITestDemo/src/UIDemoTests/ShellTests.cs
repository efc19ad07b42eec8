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
        [Test]
        public void ContactSelectedRunsModuleTestsTest()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "TestData.xml"), Path.Combine(folder, "TestData.xml"));
            string currentDirectory = Environment.CurrentDirectory;
            // The shell and the module's tests both use TestData.xml in the current folder.
            Environment.CurrentDirectory = folder;
            Form shell = FormThread.Start(delegate() { return new ShellForm(); });
            try
            {
                TreeView contacts = (TreeView)shell.Controls.Find("trvContacts", true)[0];
                shell.Invoke(new MethodInvoker(delegate { contacts.SelectedNode = contacts.Nodes[1]; }));

                IUIThreadService uiThreadService = new UIThreadService();
                IntPtr results = IntPtr.Zero;
                for (int wait = 0; wait < 600 && results == IntPtr.Zero; wait++)
                {
                    Assert.AreEqual(IntPtr.Zero, uiThreadService.PointerToWindow("Test failed"), "A test failed");
                    Assert.AreEqual(IntPtr.Zero, uiThreadService.PointerToWindow("Tests failed"), "The tests failed");
                    Thread.Sleep(100);
                    results = uiThreadService.PointerToWindow("Test Results");
                }
                Assert.AreNotEqual(IntPtr.Zero, results, "Test Results not shown");
                // Gives the box's buttons time to show.
                Thread.Sleep(1000);
                uiThreadService.ClickButton(uiThreadService.PointerToButton(results, "OK"));

                XmlDocument data = new XmlDocument();
                data.Load(Path.Combine(folder, "TestData.xml"));
                Assert.IsNull(data.SelectSingleNode("//contact[@firstName='Jim' and @lastName='Smith']"), "Jim Smith not deleted");
                Assert.IsNotNull(data.SelectSingleNode("//contact[@firstName='Test' and @lastName='Contact']/projects/project[@name='Project Test']"), "Project Test missing");
                Assert.IsNull(data.SelectSingleNode("//contact[@firstName='Test' and @lastName='Contact']/projects/project[@name='Project Test Two']"), "Project Test Two not deleted");
            }
            finally
            {
                FormThread.Close(shell);
                Environment.CurrentDirectory = currentDirectory;
            }
        }
    }
}
