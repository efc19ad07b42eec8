using System;

namespace UITestDemo.TestModule.Services
{
     /// <summary>
     /// Marks an expected test failure. AddContactTest and DeleteContactTest catch only this type
     /// and show their retry box for it.
     /// </summary>
     public class UITestException : Exception
     {
          /// <summary>
          /// Exception that will be throw if UI tests fail.
          /// </summary>
          public UITestException()
          {
          }

          /// <summary>
          /// Exception that will be throw if UI tests fail and the error contains a message.
          /// </summary>
          public UITestException(string message)
               : base(message)
          {
          }

          /// <summary>
          /// Exception that will be throw if UI tests fail and the error contains a message and an inner exception.
          /// </summary>
          public UITestException(string message, Exception inner)
               : base(message, inner)
          {
          }
     }
}
