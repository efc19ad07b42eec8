/*
 * Declares an empty class with no members or behaviour.
 */
namespace UITestDemo.UnitTests.Library
{
    public class MockLayoutView
    {
    }
}
