// Stand-in for the Composite UI Application Block (CAB), which no package registry serves. It
// holds only what this project calls.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
     /// <summary>
     /// Asks the building work item for the service registered under the parameter's or
     /// property's type; a WorkItem dependency is the building work item itself.
     /// </summary>
     [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
     public class ServiceDependencyAttribute : Attribute
     {
     }

     public class ModuleInit
     {
          public virtual void Load()
          {
          }
     }

     /// <summary>
     /// A unit of the application with its own services, child work items and workspaces. The
     /// root work item owns the builder and the event topics, which its children share.
     /// </summary>
     public class WorkItem
     {
          private WorkItem _parent;
          private Builder _builder;
          private ServiceCollection _services;
          private WorkItemCollection _workItems;
          private WorkspaceCollection _workspaces;
          private EventTopicCollection _eventTopics = new EventTopicCollection();

          public WorkItem()
          {
               _services = new ServiceCollection(this);
               _workItems = new WorkItemCollection(this);
               _workspaces = new WorkspaceCollection(this);
          }

          public WorkItem RootWorkItem
          {
               get { return _parent == null ? this : _parent.RootWorkItem; }
          }

          public ServiceCollection Services
          {
               get { return _services; }
          }

          public WorkItemCollection WorkItems
          {
               get { return _workItems; }
          }

          public WorkspaceCollection Workspaces
          {
               get { return _workspaces; }
          }

          public EventTopicCollection EventTopics
          {
               get { return _parent == null ? _eventTopics : _parent.EventTopics; }
          }

          internal WorkItem Parent
          {
               get { return _parent; }
               set { _parent = value; }
          }

          protected void InitializeRootWorkItem(Builder builder)
          {
               _builder = builder;
          }

          protected Builder InnerBuilder
          {
               get { return _builder ?? _parent.InnerBuilder; }
          }

          protected IReadWriteLocator InnerLocator
          {
               get { return _services; }
          }

          internal object BuildNew(Type type)
          {
               return InnerBuilder.BuildNew(_services, type);
          }
     }

     /// <summary>
     /// The services of a work item, one for each type they are registered under. Lookups go on
     /// to the parent work item when this one has none.
     /// </summary>
     public class ServiceCollection : IReadWriteLocator
     {
          private WorkItem _workItem;
          private Dictionary<Type, object> _services = new Dictionary<Type, object>();

          internal ServiceCollection(WorkItem workItem)
          {
               _workItem = workItem;
          }

          public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
          {
               return (TService)AddNew(typeof(TService), typeof(TRegisterAs));
          }

          /// <summary>
          /// Builds the service and registers it; a type can hold only one service at a time.
          /// </summary>
          public object AddNew(Type serviceType, Type registerAs)
          {
               if (_services.ContainsKey(registerAs))
                    throw new ArgumentException(string.Format("A service is already registered under {0}", registerAs));

               object service = _workItem.BuildNew(serviceType);
               _services.Add(registerAs, service);
               return service;
          }

          public void Remove(Type registeredAs)
          {
               _services.Remove(registeredAs);
          }

          public object Get(Type key)
          {
               if (key == typeof(WorkItem))
                    return _workItem;

               object service;
               if (_services.TryGetValue(key, out service))
                    return service;

               return _workItem.Parent == null ? null : _workItem.Parent.Services.Get(key);
          }
     }

     public class WorkItemCollection
     {
          private WorkItem _workItem;

          internal WorkItemCollection(WorkItem workItem)
          {
               _workItem = workItem;
          }

          public TWorkItem AddNew<TWorkItem>() where TWorkItem : WorkItem
          {
               TWorkItem child = (TWorkItem)_workItem.BuildNew(typeof(TWorkItem));
               child.Parent = _workItem;
               return child;
          }
     }

     public class WorkspaceCollection
     {
          private WorkItem _workItem;
          private Dictionary<string, IWorkspace> _workspaces = new Dictionary<string, IWorkspace>();

          internal WorkspaceCollection(WorkItem workItem)
          {
               _workItem = workItem;
          }

          public TWorkspace AddNew<TWorkspace>(string name) where TWorkspace : IWorkspace
          {
               TWorkspace workspace = (TWorkspace)_workItem.BuildNew(typeof(TWorkspace));
               _workspaces.Add(name, workspace);
               return workspace;
          }

          /// <summary>
          /// Returns null when no workspace has the name.
          /// </summary>
          public IWorkspace Get(string name)
          {
               IWorkspace workspace;
               _workspaces.TryGetValue(name, out workspace);
               return workspace;
          }
     }
}
