/*
 * Tests property-change notification on a bare UltraComponentBase subclass. The first test follows
 * the PropChangeInfo chain that a PropertyChanged event carries. The second test gives the
 * component a design-mode site whose change service only counts OnComponentChanged calls. It then
 * checks how those calls are held back while designer notifications are off and sent when they are
 * turned back on.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Xunit;

namespace Win.Tests
{
	// Change notification through UltraComponentBase.
	public class ComponentNotificationTests
	{
		private enum TestPropIds { Outer, Inner }

		private class TestComponent : UltraComponentBase
		{
			public void Change( Enum propId, PropChangeInfo trigger )
			{
				// Exposes the protected notifier so a test can raise a change with any trigger
				// chain.
				this.NotifyPropChange( propId, trigger );
			}
		}

		private class ChangeService : IComponentChangeService
		{
			public int Changed;
			/// <summary>
			/// Only changed calls are counted; every other member of the service does nothing.
			/// </summary>
			public void OnComponentChanged( object component, MemberDescriptor member, object oldValue, object newValue ) { this.Changed++; }
			public void OnComponentChanging( object component, MemberDescriptor member ) { }
			public event ComponentEventHandler ComponentAdded { add { } remove { } }
			public event ComponentEventHandler ComponentAdding { add { } remove { } }
			public event ComponentChangedEventHandler ComponentChanged { add { } remove { } }
			public event ComponentChangingEventHandler ComponentChanging { add { } remove { } }
			public event ComponentEventHandler ComponentRemoved { add { } remove { } }
			public event ComponentEventHandler ComponentRemoving { add { } remove { } }
			public event ComponentRenameEventHandler ComponentRename { add { } remove { } }
		}

		private class DesignSite : ISite
		{
			public ChangeService Service = new ChangeService();
			public IComponent Component { get; set; }
			public IContainer Container { get { return null; } }
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			/// <summary>
			/// Hands out the counting service only, so the component finds a change service only
			/// for IComponentChangeService.
			/// </summary>
			public object GetService( Type serviceType ) { return serviceType == typeof( IComponentChangeService ) ? this.Service : null; }
		}

		[Fact]
		public void PropertyChangedCarriesTheTriggerChain()
		{
			TestComponent component = new TestComponent();
			Infragistics.Win.PropertyChangedEventArgs received = null;
			component.PropertyChanged += ( sender, e ) => received = e;

			object inner = new object();
			// The trigger is an inner change from another object, so the event's info should chain
			// the outer change on the component to it.
			component.Change( TestPropIds.Outer, new PropChangeInfo( inner, TestPropIds.Inner, null ) );

			// PropertyName is the enum member's name.
			Assert.Equal( "Outer", received.PropertyName );
			Assert.Same( component, received.ChangeInfo.Source );
			Assert.Equal( TestPropIds.Inner, received.ChangeInfo.Trigger.PropId );
			Assert.Same( inner, received.ChangeInfo.FindPropId( TestPropIds.Inner ).Source );
			Assert.Same( inner, received.ChangeInfo.Trigger.Source );
			// FindSource searches the chain by type and gives null when no source in it has that
			// type.
			Assert.Same( component, received.ChangeInfo.FindSource( typeof( TestComponent ) ) );
			Assert.Null( received.ChangeInfo.FindSource( typeof( string ) ) );
		}

		[Fact]
		public void SuppressedDesignerNotificationsAreSentOnceWhenReenabled()
		{
			TestComponent component = new TestComponent();
			DesignSite site = new DesignSite { Component = component };
			component.Site = site;
			IUltraComponent ultraComponent = component;

			component.Change( TestPropIds.Outer, null );
			// With a design-mode site, each change reaches the change service at once.
			Assert.Equal( 1, site.Service.Changed );

			ultraComponent.DesignerChangeNotificationsEnabled = false;
			component.Change( TestPropIds.Outer, null );
			component.Change( TestPropIds.Inner, null );
			// While notifications are disabled, neither change is sent.
			Assert.Equal( 1, site.Service.Changed );

			ultraComponent.DesignerChangeNotificationsEnabled = true;
			// Turning them back on sends one notification for the two held-back changes, not one
			// each.
			Assert.Equal( 2, site.Service.Changed );
			ultraComponent.DesignerChangeNotificationsEnabled = true;
			// Setting true again when already enabled sends nothing more.
			Assert.Equal( 2, site.Service.Changed );
		}
	}
}
