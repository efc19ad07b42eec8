// Stand-in for the event broker of the Composite UI Application Block (CAB), which no package
// registry serves. It holds only what this project calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
     public enum ThreadOption
     {
          /// <summary>
          /// The handler runs on a worker thread of its own.
          /// </summary>
          Background
     }

     /// <summary>
     /// Subscribes a method with the (object sender, EventArgs e) shape to a topic when the work
     /// item builds its object.
     /// </summary>
     [AttributeUsage(AttributeTargets.Method)]
     public class EventSubscriptionAttribute : Attribute
     {
          private string _topic;

          /// <summary>
          /// Background is the only option, so every handler runs on a worker thread.
          /// </summary>
          public EventSubscriptionAttribute(string topic, ThreadOption thread)
          {
               _topic = topic;
          }

          public string Topic
          {
               get { return _topic; }
          }
     }

     public class EventTopic
     {
          private List<EventHandler> _handlers = new List<EventHandler>();

          internal void AddSubscription(EventHandler handler)
          {
               lock (_handlers)
                    _handlers.Add(handler);
          }

          public void RemoveSubscription(object subscriber, string methodName)
          {
               lock (_handlers)
                    _handlers.RemoveAll(delegate(EventHandler handler) { return handler.Target == subscriber && handler.Method.Name == methodName; });
          }

          /// <summary>
          /// Calls each handler on a background thread of its own and returns at once.
          /// </summary>
          public void Fire(object sender, EventArgs e)
          {
               EventHandler[] handlers;
               lock (_handlers)
                    handlers = _handlers.ToArray();

               foreach (EventHandler handler in handlers)
               {
                    EventHandler subscriber = handler;
                    Thread thread = new Thread(delegate() { subscriber(sender, e); });
                    thread.IsBackground = true;
                    thread.Start();
               }
          }
     }

     /// <summary>
     /// The topics by name; a topic is made the first time it is asked for.
     /// </summary>
     public class EventTopicCollection
     {
          private Dictionary<string, EventTopic> _topics = new Dictionary<string, EventTopic>();

          public EventTopic Get(string topic)
          {
               lock (_topics)
               {
                    if (!_topics.ContainsKey(topic))
                         _topics.Add(topic, new EventTopic());
                    return _topics[topic];
               }
          }
     }
}

namespace Microsoft.Practices.CompositeUI.BuilderStrategies
{
     /// <summary>
     /// Subscribes the [EventSubscription] methods of each built object to their topics.
     /// </summary>
     public class EventBrokerStrategy : BuilderStrategy
     {
          public override void BuildUp(IReadWriteLocator locator, object item)
          {
               WorkItem workItem = (WorkItem)locator.Get(typeof(WorkItem));
               foreach (MethodInfo method in item.GetType().GetMethods())
               {
                    foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                         workItem.EventTopics.Get(subscription.Topic).AddSubscription((EventHandler)Delegate.CreateDelegate(typeof(EventHandler), item, method));
               }
          }
     }
}
