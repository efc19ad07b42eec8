/*
 * Test contract: UITests calls Execute for the result, then Dispose.
 */
using System;

namespace UITestDemo.TestModule.Tests
{
     public interface ITest : IDisposable
     {
          bool Execute();
     }
}
