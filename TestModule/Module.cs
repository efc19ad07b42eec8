using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using UITestDemo.Infrastructure.Interface;

namespace UITestDemo.TestModule
{
     /// <summary>
     /// Implements IModuleType to define a module.
     /// </summary>
     public class Module : ModuleInit
     {
          /// <summary>
          /// Contains a reference to the client's WorkItem.
          /// </summary>
          WorkItem _rootWorkItem;

          /// <summary>
          /// Contructor that requests the client's WorkItem from the ObjectBuilder.
          /// ObjectBuilder will inject the client in any module that defines a constructor
          /// with a parameter decorated with InjectionConstructor attribute.
          /// </summary>
          /// <param name="rootWorkItem">Contains the client WorkItem. </param>
          [InjectionConstructor]
          public Module([ServiceDependency] WorkItem rootWorkItem)
          {
               // Injected by ObjectBuilder through the constructor marked InjectionConstructor.
               _rootWorkItem = rootWorkItem;
          }

          /// <summary>
          /// Invoked when the Framework loads the Module after adding 
          /// it to the catalog.
          /// </summary>
          public override void Load()
          {
               base.Load();

               // Add a new ControlledWorkItem to the Root work item.
               // The Root WorkItem contains a collection of WorkItems and a collection of Services.
               // Services contain common functionality that is shared by all WorkItems.
               // WorkItems contain common functionality and visual parts that can be shared among 
               // WorkItems. For example, this module is placed in a different WorkItem, but UIExtension sites 
               // are defined in the root WorkItem, and therefore shared among modules.
               ControlledWorkItem<ModuleController> module = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
               // Run registers the services the tests depend on, so it has to finish before the
               // ContactSelected event can start the tests.
               module.Controller.Run();
          }
     }
}
