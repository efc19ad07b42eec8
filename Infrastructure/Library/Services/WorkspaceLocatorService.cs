/*
 * Declares an empty class that implements the member-less IWorkspaceLocatorService interface.
 */
using UITestDemo.Infrastructure.Interface.Services;

namespace UITestDemo.Infrastructure.Library.Services
{
     public class WorkspaceLocatorService : IWorkspaceLocatorService
     {
     }
}
