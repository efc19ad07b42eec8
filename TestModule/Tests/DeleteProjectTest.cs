using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using UITestDemo.TestModule.Services;

namespace UITestDemo.TestModule.Tests
{
     /// <summary>
     /// Depends on the "Test Contact" contact that AddProjectTest creates.
     /// </summary>
     public class DeleteProjectTest : ITest
     {
          private IUIService _uiService;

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

          #region ITest Members

          public bool Execute()
          {
               try
               {
                    // select Contact Test Contact
                    _uiService.SelectTreeNode("LeftWorkspace", "trvContacts", "Test Contact");

                    // toolstrip items are on workspace layout control
                    _uiService.ClickToolStripItem("RightWorkspace", "ToolStrip1", "btnAddProject");
                    // Adds a second project so the delete leaves the "Project Test" project from
                    // AddProjectTest in place.
                    _uiService.SetControlText("RightWorkspace", "AddProjectView", "txbProjectName", "Project Test Two");
                    _uiService.ClickButton("RightWorkspace", "AddProjectView", "btnSave");

                    VerifyAddProject();

                    // Selecting the contact again refreshes the right-hand workspace so that
                    // ProjectsView and its combo box are present.
                    _uiService.SelectTreeNode("LeftWorkspace", "trvContacts", "Test Contact");
                    _uiService.SelectComboBoxItem("RightWorkspace", "ProjectsView", "cmbProjects", "Project Test Two");
                    // No confirmation dialog is dismissed here, so this step assumes deleting a
                    // project shows no modal prompt.
                    _uiService.ClickToolStripItem("RightWorkspace", "ToolStrip1", "btnDeleteProject");
                    VerifyDeleteProject();

                    return true;
                 }
               catch (Exception ex)
               {
                    // Catches every exception, not only UITestException, so a missing control or a
                    // bad cast also shows the retry box.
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

          private void VerifyAddProject()
          {
               // check that test xml was changed
               XmlDocument doc = new XmlDocument();
               doc.Load(Environment.CurrentDirectory + "\\TestData.xml");

               // The project name is a literal inside the query; the same lookup is run again
               // after the delete, where it must find nothing.
               XmlNode projectNode = doc.SelectSingleNode("//contacts//contact[@firstName='" + "Test" + "' and @lastName='" + "Contact" + "']//projects//project[@name='Project Test Two']");

               // check that added project node can be located in xml
               if (projectNode == null)
                    throw new UITestException("Project not added");

          }

          private void VerifyDeleteProject()
          {
               // check that test xml was changed
               XmlDocument doc = new XmlDocument();
               doc.Load(Environment.CurrentDirectory + "\\TestData.xml");

               XmlNode projectNode = doc.SelectSingleNode("//contacts//contact[@firstName='" + "Test" + "' and @lastName='" + "Contact" + "']//projects//project[@name='Project Test Two']");

               // check that deleted project node cannot be located in xml
               if (projectNode != null)
                    throw new UITestException("Project not deleted");

          }

          #endregion

          #region IDisposable Members

          public void Dispose()
          {
          }

          #endregion
     }
}
