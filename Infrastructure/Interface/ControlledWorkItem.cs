using Microsoft.Practices.CompositeUI;

namespace UITestDemo.Infrastructure.Interface
{
     /// <summary>
     /// A work item run by a controller of the given type.
     /// </summary>
     public class ControlledWorkItem<TController> : WorkItem where TController : WorkItemController
     {
          private TController _controller;

          /// <summary>
          /// Built by this work item on first use, so the controller's WorkItem is this one and its
          /// event subscriptions are registered.
          /// </summary>
          public TController Controller
          {
               get
               {
                    if (_controller == null)
                         _controller = Services.AddNew<TController, TController>();
                    return _controller;
               }
          }
     }
}
