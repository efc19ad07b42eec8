namespace UITestDemo.TestModule.Services
{
     /// <summary>
     /// Service used to Run UI tests.
     /// </summary>
     public interface IUITests
     {
          /// <summary>
          /// Runs every test and shows the results in a message box; it returns nothing.
          /// </summary>
          void ExecuteTests();
     }

}
