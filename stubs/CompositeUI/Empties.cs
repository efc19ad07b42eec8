// Stand-in for the Composite UI Application Block (CAB), which no package registry serves. These
// types only have to exist for this project's test library to build its work item.
using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.BuilderStrategies
{
     /// <summary>
     /// Adds no build step, as the inherited BuildUp does nothing; in CAB this strategy wires
     /// [CommandHandler] methods to their commands.
     /// </summary>
     public class CommandStrategy : BuilderStrategy
     {
     }

     public class ObjectBuiltNotificationStrategy : BuilderStrategy
     {
     }

     public class ObjectBuiltNotificationPolicy
     {
     }
}

namespace Microsoft.Practices.CompositeUI.Commands
{
     public interface ICommandAdapterMapService
     {
     }

     public class CommandAdapterMapService : ICommandAdapterMapService
     {
     }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
     public class WinFormServiceStrategy : BuilderStrategy
     {
     }

     public class ControlActivationStrategy : BuilderStrategy
     {
     }

     public class ControlSmartPartStrategy : BuilderStrategy
     {
     }

     public interface IControlActivationService
     {
     }

     public class ControlActivationService : IControlActivationService
     {
     }
}

namespace Microsoft.Practices.CompositeUI.RuleExtensions
{
     internal class RuleExtensionsNamespace
     {
     }
}

namespace Microsoft.Practices.CompositeUI.SmartParts
{
     public interface IWorkspace
     {
     }

     public interface ISmartPartInfo
     {
     }

     public class WorkspaceEventArgs : EventArgs
     {
          /// <summary>
          /// The smart part is dropped here: these args keep no SmartPart, unlike CAB's, which
          /// exposes it.
          /// </summary>
          public WorkspaceEventArgs(object smartPart)
          {
          }
     }

     public class WorkspaceCancelEventArgs : WorkspaceEventArgs
     {
          public WorkspaceCancelEventArgs(object smartPart)
               : base(smartPart)
          {
          }
     }
}

namespace Microsoft.Practices.CompositeUI.UIElements
{
     public interface IUIElementAdapter
     {
          object Add(object uiElement);
          void Remove(object uiElement);
     }

     public interface IUIElementAdapterFactory
     {
          IUIElementAdapter GetAdapter(object uiElement);
          bool Supports(object uiElement);
     }

     public interface IUIElementAdapterFactoryCatalog
     {
          IList<IUIElementAdapterFactory> Factories { get; }
          IUIElementAdapterFactory GetFactory(object element);
          void RegisterFactory(IUIElementAdapterFactory factory);
     }
}
