using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using UITestDemo.TestModule.Tests;

namespace UITestDemo.TestModule.Services
{
     /// <summary>
     /// Runs the four tests in a fixed order. Each test relies on the data left by the tests before
     /// it.
     /// </summary>
     public class UITests : IUITests, IDisposable
     {
          private WorkItem _workItem;
          private StringBuilder _result;

          /// <summary>
          /// Contains the instance of the service required by the Module.
          /// This object is allocated on demand here by the ObjectBuilder 
          /// and the library containing the required class must be 
          /// specified in the build. The Root WorkItem contain an instance 
          /// that is shared by all modules that specify the ServiceDependency.
          /// </summary>
          [ServiceDependency]
          public WorkItem WorkItem
          {
               set { _workItem = value; }
          }

          #region IUITests Members

          public void ExecuteTests()
          {
               try
               {
                    // Reset on each call so that a report never carries results from an earlier
                    // run.
                    _result = new StringBuilder();

                    // The order matters: DeleteContactTest removes the contact that AddContactTest
                    // adds, and DeleteProjectTest needs the contact made by AddProjectTest.
                    ExecuteTest(typeof(AddContactTest));
                    ExecuteTest(typeof(DeleteContactTest));
                    ExecuteTest(typeof(AddProjectTest));
                    ExecuteTest(typeof(DeleteProjectTest));

                    MessageBox.Show(_result.ToString(), "Test Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
               }
               catch (Exception ex)
               {
                    // An exception that a test rethrows ends the whole run here, and the results
                    // gathered so far are not shown.
                    MessageBox.Show("Tests failed.\r\n" + ex.ToString(), "Tests failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
               }
          }

          #endregion

          private void ExecuteTest(Type testType)
          {

               // AddNew builds the test through ObjectBuilder so its UIService dependency is
               // injected. Registering it under ITest means only one test can be registered at a
               // time.
               ITest test = (ITest) _workItem.Services.AddNew(testType, typeof(ITest));
               string resultString;

               try
               {
                    // execute test
                    if (test.Execute())
                         resultString = testType.Name + " completed successfully\r\n";
                    else
                         resultString = testType.Name + " failed\r\n";

                    _result.Append(resultString);
               }
               finally
               {
                    // clean up test class
                    _workItem.Services.Remove(typeof(ITest));
                    test.Dispose();
                    test = null;
               }
          }

          #region IDisposable Members

          public void Dispose()
          {
          }

          #endregion
     }
}
