/*
 * Declares an empty public class in the shared constants namespace.
 */
namespace UITestDemo.Infrastructure.Interface.Constants
{
     public class UIExtensionSiteNames
     {
     }
}
