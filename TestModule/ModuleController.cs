using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using UITestDemo.Infrastructure.Interface;
using UITestDemo.TestModule.Services;

namespace UITestDemo.TestModule
{
     public class ModuleController : WorkItemController
     {
          public override void Run()
          {
               // The services have to be registered before the tests are created, because the
               // tests receive IUIService through injection.
               AddServices();
               ExtendMenu();
               ExtendToolStrip();
               AddViews();
          }

          private void AddServices()
          {
               WorkItem.Services.AddNew<UIThreadService, IUIThreadService>();
               WorkItem.Services.AddNew<UIService, IUIService>();

          }

          private void ExtendMenu()
          {
          }

          private void ExtendToolStrip()
          {
          }

          private void AddViews()
          {
               // Add Module Views
           }

          /// <summary>
          /// Background runs the tests on a worker thread, so the Invoke calls and Sleep waits do
          /// not block the interface thread.
          /// </summary>
          [EventSubscription("ContactSelected", ThreadOption.Background)]
          public void OnContactSelected(object sender, EventArgs eventArgs)
          {
               // Remove event subscription before calling controller to execute
               // tests. This is so that when we are acting on a project, whose contact will be 
               // selected, do not cause an infinite loop
               EventTopic et = WorkItem.EventTopics.Get("ContactSelected");
               // The tests select contacts themselves, which raises ContactSelected again;
               // unsubscribing first stops the tests from starting again.
               et.RemoveSubscription(this, "OnContactSelected");

               // execute UI tests
               IUITests uiTests = WorkItem.Services.AddNew<UITests, IUITests>();
               uiTests.ExecuteTests();
          }
     }
}
