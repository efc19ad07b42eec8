// Stand-in for the ObjectBuilder part of the Composite UI Application Block (CAB), which no
// package registry serves. It holds only what this project calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI;

namespace Microsoft.Practices.ObjectBuilder
{
     /// <summary>
     /// Marks the constructor that a work item uses when it builds the type.
     /// </summary>
     [AttributeUsage(AttributeTargets.Constructor)]
     public class InjectionConstructorAttribute : Attribute
     {
     }

     /// <summary>
     /// The stages in which strategies run; a builder runs them in this order.
     /// </summary>
     public enum BuilderStage
     {
          Initialization,
          PostInitialization
     }

     /// <summary>
     /// Finds the object that is registered under a type.
     /// </summary>
     public interface IReadWriteLocator
     {
          /// <summary>
          /// Returns null when nothing is registered under the type.
          /// </summary>
          object Get(Type key);
     }

     /// <summary>
     /// A step that runs on each object once it has been created and its dependencies filled.
     /// </summary>
     public abstract class BuilderStrategy
     {
          public virtual void BuildUp(IReadWriteLocator locator, object item)
          {
          }
     }

     public class StrategyList
     {
          private List<KeyValuePair<BuilderStage, BuilderStrategy>> _strategies = new List<KeyValuePair<BuilderStage, BuilderStrategy>>();

          public void AddNew<TStrategy>(BuilderStage stage) where TStrategy : BuilderStrategy, new()
          {
               // Kept sorted by stage; strategies of one stage keep the order they were added in.
               int index = _strategies.FindLastIndex(delegate(KeyValuePair<BuilderStage, BuilderStrategy> entry) { return entry.Key <= stage; });
               _strategies.Insert(index + 1, new KeyValuePair<BuilderStage, BuilderStrategy>(stage, new TStrategy()));
          }

          internal void BuildUp(IReadWriteLocator locator, object item)
          {
               foreach (KeyValuePair<BuilderStage, BuilderStrategy> entry in _strategies)
                    entry.Value.BuildUp(locator, item);
          }
     }

     /// <summary>
     /// No policy changes how this builder builds, so the defaults are not kept.
     /// </summary>
     public class PolicyList
     {
          public void SetDefault<TPolicy>(TPolicy policy)
          {
          }
     }

     public class Builder
     {
          private StrategyList _strategies = new StrategyList();
          private PolicyList _policies = new PolicyList();

          public StrategyList Strategies
          {
               get { return _strategies; }
          }

          public PolicyList Policies
          {
               get { return _policies; }
          }

          /// <summary>
          /// Creates the type through its [InjectionConstructor] constructor, else its parameterless
          /// one, fills its [ServiceDependency] parameters and properties from the locator, then runs
          /// the strategies in stage order.
          /// </summary>
          public object BuildNew(IReadWriteLocator locator, Type type)
          {
               ConstructorInfo constructor = type.GetConstructor(Type.EmptyTypes);
               foreach (ConstructorInfo candidate in type.GetConstructors())
               {
                    if (candidate.IsDefined(typeof(InjectionConstructorAttribute), false))
                         constructor = candidate;
               }
               if (constructor == null)
                    throw new ArgumentException(string.Format("{0} has no constructor to build it with", type));

               ParameterInfo[] parameters = constructor.GetParameters();
               object[] arguments = new object[parameters.Length];
               for (int i = 0; i < parameters.Length; i++)
                    arguments[i] = Locate(locator, parameters[i].ParameterType);
               object item = constructor.Invoke(arguments);

               foreach (PropertyInfo property in type.GetProperties())
               {
                    if (property.IsDefined(typeof(ServiceDependencyAttribute), true))
                         property.SetValue(item, Locate(locator, property.PropertyType), null);
               }

               _strategies.BuildUp(locator, item);
               return item;
          }

          private static object Locate(IReadWriteLocator locator, Type key)
          {
               object service = locator.Get(key);
               if (service == null)
                    throw new InvalidOperationException(string.Format("No service is registered under {0}", key));
               return service;
          }
     }

     public interface ISingletonPolicy
     {
     }

     public class SingletonPolicy : ISingletonPolicy
     {
          public SingletonPolicy(bool isSingleton)
          {
          }
     }
}
