using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Force properties to refresh in the PropertyGrid when the UltraInboxStyler's 
	/// Properties change in design mode.
	/// </summary>
	public class InboxControlStylerDesigner : Infragistics.Shared.UltraComponentDesigner
	{
		/// <summary>
		/// This member overrides the UltraComponentDesigner implementation.
		/// </summary>
		public override void OnSetComponentDefaults()
		{
			// The base defaults are applied first, so the change notifications below see the
			// component in its initial state.
			base.OnSetComponentDefaults ();

			IDesignerHost host = this.GetService( typeof(IDesignerHost) ) as IDesignerHost;
			// Nothing is refreshed without a designer host or container, or while the host is
			// still loading.
			if ( host != null && host.Container != null && !host.Loading )
			{
				IComponentChangeService componentChangeService = this.GetService( typeof(IComponentChangeService) ) as IComponentChangeService;
				ICollection components = host.Container.Components;
				
				if ( componentChangeService != null )
				{
					// iterate through the non-visual components in the container and notify the
					// control about how we are changing the component. This should force the
					// property grid to refresh
					foreach ( object component in components )
					{
						// Clears the cached property descriptors so that the extender properties
						// this component provides are read again.
						TypeDescriptor.Refresh( component );
						// The designed component is cast to IExtenderProvider directly, so it must
						// implement it. Only the components it extends get change notifications,
						// and those notifications make the property grid reload.
						if ( ((IExtenderProvider)this.Component).CanExtend( component ) )
						{
							componentChangeService.OnComponentChanging	( component, null );
							componentChangeService.OnComponentChanged	( component, null, null, null );
						}
					}
				}
			}
		}

	}
}
