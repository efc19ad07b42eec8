/*
 * Implements the UI element adapter interface with both members throwing, so any code path that
 * actually adds or removes an element through this adapter ends in an exception.
 */
using System;

using Microsoft.Practices.CompositeUI.UIElements;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.BuilderStrategies;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.RuleExtensions;

namespace UITestDemo.UnitTests.Library
{
    public class MockUIElementAdapter :IUIElementAdapter
    {
        public object Add(object uiElement)
        {
            // Throws a plain Exception, so only handlers for Exception itself catch it.
            throw new Exception("The method or operation is not implemented.");
        }

        public void Remove(object uiElement)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
