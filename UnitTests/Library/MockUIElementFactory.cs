/*
 * Reports support for every element and returns a new throwing adapter on each GetAdapter call.
 */
using Microsoft.Practices.CompositeUI.UIElements;

namespace UITestDemo.UnitTests.Library
{
    public class MockUIElementFactory : IUIElementAdapterFactory
    {
        public IUIElementAdapter GetAdapter(object uiElement)
        {
            return new MockUIElementAdapter();
        }

        public bool Supports(object uiElement)
        {
            return true;
        }
    }
}
