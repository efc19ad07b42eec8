/*
 * Empty subclass that exposes the infrastructure workspace-name constants under this module's
 * namespace.
 */
using UITestDemo.Infrastructure.Interface.Constants;

namespace UITestDemo.TestModule.Constants
{
     public class WorkspaceNames : UITestDemo.Infrastructure.Interface.Constants.WorkspaceNames
     {

     }
}
