using Microsoft.Practices.CompositeUI;

namespace UITestDemo.Infrastructure.Interface
{
     /// <summary>
     /// Base of a module's controller; the work item that builds it is injected.
     /// </summary>
     public class WorkItemController
     {
          private WorkItem _workItem;

          [ServiceDependency]
          public WorkItem WorkItem
          {
               get { return _workItem; }
               set { _workItem = value; }
          }

          public virtual void Run()
          {
          }
     }
}
