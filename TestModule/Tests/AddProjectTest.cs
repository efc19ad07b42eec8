using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using UITestDemo.TestModule.Services;

namespace UITestDemo.TestModule.Tests
{
     /// <summary>
     /// Adds the "Test Contact" contact along with its first project; DeleteProjectTest depends on
     /// both.
     /// </summary>
     public class AddProjectTest : ITest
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
                    // add parent contact
                    AddContact();

                    // select Contact Test Contact
                    _uiService.SelectTreeNode("LeftWorkspace", "trvContacts", "Test Contact");

                    // toolstrip items are on workspace layout control
                    _uiService.ClickToolStripItem("RightWorkspace", "ToolStrip1", "btnAddProject");
                    _uiService.SetControlText("RightWorkspace", "AddProjectView", "txbProjectName", "Project Test");
                    _uiService.ClickButton("RightWorkspace", "AddProjectView", "btnSave");

                    VerifyAddProject();
                    return true;
               }
               catch (Exception ex)
               {
                    // Catches every exception, so errors from the contact-adding step also show
                    // the retry box.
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

          /// <summary>
          /// Nothing checks the result here; if this step fails, the contact is missing and
          /// selecting its tree node throws.
          /// </summary>
          private void AddContact()
          {
               // this test works on the newly added test contact
               _uiService.ClickToolStripItem("LayoutWorkspace", "_mainToolStrip", "btnAddContact");
               _uiService.SetControlText("RightWorkspace", "AddContactView", "txbFirstName", "Test");
               _uiService.SetControlText("RightWorkspace", "AddContactView", "txbLastName", "Contact");
               _uiService.ClickButton("RightWorkspace", "AddContactView", "btnSave");
          }

          private void VerifyAddProject()
          {
               // check that test xml was changed
               XmlDocument doc = new XmlDocument();
               doc.Load(Environment.CurrentDirectory + "\\TestData.xml");

               // The project node has to sit beneath the exact "Test Contact" contact element.
               XmlNode projectNode = doc.SelectSingleNode("//contacts//contact[@firstName='" + "Test" + "' and @lastName='" + "Contact" + "']//projects//project[@name='Project Test']");

               if (projectNode == null)
                    throw new UITestException("Project not added");
                
          }

          #endregion

          #region IDisposable Members

          public void Dispose()
          {
          }

          #endregion
     }
}
