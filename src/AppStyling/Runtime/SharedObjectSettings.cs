/*
 * Represents one shared object within a style set. Its SharedObjectStyleInfo serves the base class
 * as the custom property store, and its property definitions are looked up from StyleManager by
 * this object's key.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Class that represents a shared object.
	/// </summary>
	public class SharedObjectSettings : CustomPropertyOwnerSettingsBase
	{
		#region Member Variables

		private SharedObjectStyleInfo info;

		#endregion //Member Variables
	
		#region Constructor

		internal SharedObjectSettings( StyleSetSettings owner, string name, SharedObjectStyleInfo info )
			: base(owner, name, info)
		{
			this.info = info;
		}

		#endregion //Constructor
	
		#region Methods

		internal override AppStyleProperty[] GetPropertiesDefinitions()
		{
			return StyleManager.GetSharedObjectProperties( this.Key );
		}

		#endregion //Methods
	}
}
