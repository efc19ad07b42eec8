using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using UITestDemo.TestModule.Services;

namespace UITestDemo.TestModule.Tests
{
     /// <summary>
     /// Deletes the contact "Jim Smith", so it depends on AddContactTest having added that contact
     /// first.
     /// </summary>
     public class DeleteContactTest : ITest
     {
          private Thread _backThread;

          private Exception _clickException;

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
                    // select Contact Jim Smith
                    _uiService.SelectTreeNode("LeftWorkspace", "trvContacts", "Jim Smith");

                    // call service to simulate clicking delete contact button and 
                    // start message box dismissal in a new thread
                    _backThread = new Thread(new ThreadStart(ClickDeleteContact));
                    // A background thread will not keep the process alive if the test ends while
                    // the click is still blocked inside the modal dialog.
                    _backThread.IsBackground = true;
                    // The click runs on its own thread because the click shows a modal confirm
                    // box, which would not return until the box is dismissed.
                    _backThread.Start();
                    // Gives the confirm box one second to appear; DismissDialog throws if no
                    // window with that caption is found by then.
                    Thread.Sleep(1000);
                    // A click that failed on the background thread fails the test here, where
                    // the box's choice is acted on.
                    if (_clickException != null)
                         throw new UITestException(_clickException.Message, _clickException);

                    // service: dismiss message dialog box by clicking yes button
                    _uiService.DismissDialog("Confirm Delete", "&Yes");
                    // Gives the delete one second to finish and be saved before the data file is
                    // read.
                    Thread.Sleep(1000);

                    // call service to check that contact was deleted
                    VerifyDeleteContact();

                    return true;
               }
               catch (UITestException ex)
               {
                    // Ignore records the test as failed and lets the run go on; Abort or Retry
                    // rethrows, and ExecuteTests then ends the whole run. Only UITestException is
                    // caught here, so other exceptions skip this box.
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
          /// Runs on the background thread. It blocks until the confirm box closes, because the
          /// click is marshalled to the interface thread with Invoke.
          /// </summary>
          private void ClickDeleteContact()
          {
               try
               {
                    // service: toolstrip items are on workspace layout control
                    _uiService.ClickToolStripItem("LayoutWorkspace", "_mainToolStrip", "btnDeleteContact");
               }
               catch (Exception ex)
               {
                    // Kept for Execute, since an exception that ends this thread would end the
                    // application.
                    _clickException = ex;
               }
          }

          private void VerifyDeleteContact()
          {
               // check that test xml was changed
               XmlDocument doc = new XmlDocument();
               // The data file is read from the current working directory, so the application has
               // to be started from the folder that holds TestData.xml.
               doc.Load(Environment.CurrentDirectory + "\\TestData.xml");

               // The names are literal values joined into the XPath; a name that contains an
               // apostrophe would break the query.
               XmlNode contactNode = doc.SelectSingleNode("//contacts//contact[@firstName='" + "Jim" + "' and @lastName='" + "Smith" + "']");

               // check that deleted contact node cannot be located in xml
               if (contactNode != null)
                    throw new UITestException("Contact not deleted");

          }

          #endregion

          #region IDisposable Members

          public void Dispose()
          {
          }

          #endregion
     }
}
