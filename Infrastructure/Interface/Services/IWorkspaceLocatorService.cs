/*
 * Declares a public interface with no members to implement.
 */
namespace UITestDemo.Infrastructure.Interface.Services
{
     public interface IWorkspaceLocatorService
     {
     }
}
