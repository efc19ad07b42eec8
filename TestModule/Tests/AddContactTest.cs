using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using UITestDemo.TestModule.Services;

namespace UITestDemo.TestModule.Tests
{
     /// <summary>
     /// Creates the "Jim Smith" contact that DeleteContactTest later deletes.
     /// </summary>
     public class AddContactTest : ITest
     {
          /// <summary>
          /// Contains the instance of the service required by the Module.
          /// This object is allocated on demand here by the ObjectBuilder 
          /// and the library containing the required class must be 
          /// specified in the build. The Root WorkItem contain an instance 
          /// that is shared by all modules that specify the ServiceDependency.
          /// </summary>
          [ServiceDependency]
          public IUIService UIService
          {
               set { _uiService = value; }
          }

          private IUIService _uiService;

          #region ITest Members

          public bool Execute()
          {
               try
               {
                    // toolstrip items are on workspace layout control
                    _uiService.ClickToolStripItem("LayoutWorkspace", "_mainToolStrip", "btnAddContact");
                    _uiService.SetControlText("RightWorkspace", "AddContactView", "txbFirstName", "Jim");
                    _uiService.SetControlText("RightWorkspace", "AddContactView", "txbLastName", "Smith");
                    // Saving is expected to write TestData.xml before this call returns, because
                    // the check below reads the file straight away.
                    _uiService.ClickButton("RightWorkspace", "AddContactView", "btnSave");
                    VerifyAddContact();
                    return true;
               }
               catch (UITestException ex)
               {
                    // Abort and Retry both rethrow and end the whole run; only Ignore returns
                    // false so the run continues.
                    if (MessageBox.Show(
                         string.Format("Test: {0} failed.\r\n{1}",
                         GetType().Name, ex.ToString()),
                         "Test failed",
                         MessageBoxButtons.AbortRetryIgnore,
                         MessageBoxIcon.Error) != DialogResult.Ignore)
                    {
                         throw;
                    }

                    return false;
               }
          }

          private void VerifyAddContact()
          {
               // check that test xml was changed
               XmlDocument doc = new XmlDocument();
               doc.Load(Environment.CurrentDirectory + "\\TestData.xml");

               // The query matches on both attribute names; if a "Jim Smith" contact was already
               // in the file, this check passes even when nothing was added.
               XmlNode contactNode = doc.SelectSingleNode("//contacts//contact[@firstName='" + "Jim" + "' and @lastName='" + "Smith" + "']");

               if (contactNode == null)
                    throw new UITestException("Contact not added");

          }
          #endregion

          #region IDisposable Members

          public void Dispose()
          {
          }

          #endregion
     }
}
