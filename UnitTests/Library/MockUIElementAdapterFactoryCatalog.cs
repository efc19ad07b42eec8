/*
 * Keeps adapter factories in registration order and returns the first one for any element,
 * ignoring the element and each factory's Supports answer; with none registered it returns null.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.UIElements;
namespace UITestDemo.UnitTests.Library
{
    public class MockUIElementAdapterFactoryCatalog : IUIElementAdapterFactoryCatalog
    {
        #region IUIElementAdapterFactoryCatalog Members

        private List<IUIElementAdapterFactory> _factories = new List<IUIElementAdapterFactory>();

        public IList<IUIElementAdapterFactory> Factories
        {
            // The read-only wrapper reflects later registrations but rejects changes, so factories
            // are added only through RegisterFactory.
            get { return _factories.AsReadOnly(); }
        }

        public IUIElementAdapterFactory GetFactory(object element)
        {
            if (_factories.Count > 0) return _factories[0]; else return null;
        }

        public void RegisterFactory(IUIElementAdapterFactory factory)
        {
            
            // Duplicates are kept.
            _factories.Add(factory);
        }
        #endregion
    }
}
