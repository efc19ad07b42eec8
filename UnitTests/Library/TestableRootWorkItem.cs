/*
 * Creates a root WorkItem for tests with its own builder and a small set of services, including
 * the mock adapter factory catalog, and publicly exposes the builder and locator that WorkItem
 * keeps protected.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.BuilderStrategies;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.RuleExtensions;

namespace UITestDemo.UnitTests.Library
{
    public class TestableRootWorkItem : WorkItem
    {
        public TestableRootWorkItem()
        {
    		this.InitializeRootWorkItem(CreateBuilder());
    		// Each AddNew builds the concrete service and registers it under the interface type,
    		// so lookups by interface find it.
    		this.Services.AddNew<CommandAdapterMapService, ICommandAdapterMapService>();
    		this.Services.AddNew<ControlActivationService, IControlActivationService>();
            this.Services.AddNew<MockUIElementAdapterFactoryCatalog, Microsoft.Practices.CompositeUI.UIElements.IUIElementAdapterFactoryCatalog>();
        }

        private Builder CreateBuilder()
		{
			Builder builder = new Builder();
			// Initialization strategies run in the order added; the notification strategy at
			// PostInitialization runs after all of them.
			builder.Strategies.AddNew<WinFormServiceStrategy>(BuilderStage.Initialization);
		    builder.Strategies.AddNew<EventBrokerStrategy>(BuilderStage.Initialization);
            builder.Strategies.AddNew<CommandStrategy>(BuilderStage.Initialization);
            builder.Strategies.AddNew<ControlActivationStrategy>(BuilderStage.Initialization);
			builder.Strategies.AddNew<ControlSmartPartStrategy>(BuilderStage.Initialization);
    		builder.Strategies.AddNew<ObjectBuiltNotificationStrategy>(BuilderStage.PostInitialization);

            builder.Policies.SetDefault<ObjectBuiltNotificationPolicy>(new ObjectBuiltNotificationPolicy());

            // With this default, objects are built as singletons, so a repeated build of the same
            // type and id returns the existing instance.
            builder.Policies.SetDefault<ISingletonPolicy>(new SingletonPolicy(true));

			return builder;
		}
        /// <summary>
        /// These hide the base members with new, so they are visible only through a
        /// TestableRootWorkItem reference.
        /// </summary>
        public new Builder Builder { get { return base.InnerBuilder; } }

        public new IReadWriteLocator Locator { get { return base.InnerLocator; } }
    }
}
