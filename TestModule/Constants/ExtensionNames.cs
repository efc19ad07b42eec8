/*
 * Declares empty module-level subclasses of the infrastructure name-constant classes, so this
 * namespace reaches the inherited constants under local names.
 */
using UITestDemo.Infrastructure.Interface.Constants;

namespace UITestDemo.TestModule.Constants
{
     public class UIExtensionSiteNames : UITestDemo.Infrastructure.Interface.Constants.UIExtensionSiteNames
     {
     }

     public class EventTopicNames : UITestDemo.Infrastructure.Interface.Constants.EventTopicNames
     {
     }

     public class CommandNames : UITestDemo.Infrastructure.Interface.Constants.CommandNames
     {
     }
}
