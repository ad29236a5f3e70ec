/*
 * Keeps a keyed style-set object's custom property values in two forms: typed values in a
 * CustomPropertyManager for editing, and strings in a CustomPropertyInfo store. CustomProperties
 * builds the manager on first access. It fills the manager from the definitions a derived class
 * returns from GetPropertiesDefinitions, converting each stored string into a typed value. Flush
 * writes in the other direction: each property that should be serialized goes back to the store as
 * a string, and the rest are removed from it. ShouldSerialize calls Flush first, so its answer
 * reflects the manager's current values.
 */
using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Abstract base class for <see cref="ComponentRoleStyleSettings"/> and <see cref="SharedObjectSettings"/> objects.
	/// </summary>
	public abstract class CustomPropertyOwnerSettingsBase : KeyedStyleSettingsBase
	{
		#region Member Variables

		private CustomPropertyInfo info;

		private CustomPropertyManager customProps;
		/// <summary>
		/// Holds the StyleManager.LoadedAssemblyVersion value from the last attempt to fill the
		/// manager. It starts at 0.
		/// </summary>
		private int loadedAssemblyVersion;

		#endregion //Member Variables

		#region Constructor
		internal CustomPropertyOwnerSettingsBase( StyleSetSettings owner, string name, CustomPropertyInfo info )
			: base( owner, name )
		{
			this.info = info;
		}
		#endregion //Constructor

		#region Properties

		#region CustomProperties
		/// <summary>
		/// Collection of custom properties
		/// </summary>
		public CustomPropertyManager CustomProperties
		{
			get
			{
				if ( null == this.customProps )
				{
					this.customProps = new CustomPropertyManager( );
					this.customProps.PropertyChanged += new CustomPropertyChangedEventHandler( this.OnCustomPropertyChanged );
				}

				// The manager is refilled only while it holds no properties and the loaded version
				// has changed. For example, if the definitions come back null at version 2, this
				// field still becomes 2, so the next attempt waits until the version changes.
				if ( 0 == this.customProps.PropertyCount && StyleManager.LoadedAssemblyVersion != this.loadedAssemblyVersion )
				{
					this.loadedAssemblyVersion = StyleManager.LoadedAssemblyVersion;

					AppStyleProperty[] propsDefinitions = this.GetPropertiesDefinitions( );

					if ( null != propsDefinitions )
					{
						this.customProps.Initialize( propsDefinitions );

						if ( this.info.HasCustomProperties )
						{
							// Temporarily turn off property change notifications.
							//
							this.customProps.PropertyChanged -= new CustomPropertyChangedEventHandler( this.OnCustomPropertyChanged );
                            for ( int i = 0; i < propsDefinitions.Length; i++ )
							{
								AppStyleProperty prop = propsDefinitions[i];
								string valueAsStr;
								// Only properties with a stored string are converted. If a
								// conversion throws, that property is skipped and keeps the value
								// Initialize gave it.
								if ( this.info.TryGetProperty( prop.PropertyName, out valueAsStr ) )
								{
									AppStylePropertyConverter conv = prop.ConverterResolved;
									try
									{
										object value = conv.ConvertFromString( prop, valueAsStr );
										this.customProps[prop.PropertyName] = value;
									}
									catch (Exception)
									{
									}
								}
							}
							// Add back now.
							//
							this.customProps.PropertyChanged += new CustomPropertyChangedEventHandler( this.OnCustomPropertyChanged );
						}		
						
						// Clears cached descriptors for the manager, so property grids re-read the
						// list that was just populated.
						TypeDescriptor.Refresh( this.customProps );
					}
				}
				
				return customProps;
			}
		}
		#endregion //CustomProperties
		
		#endregion //Properties

		#region Methods

		#region Abstract Methods

		/// <summary>
		/// Returns the property definitions for this object. A null result leaves CustomProperties
		/// empty.
		/// </summary>
		internal abstract AppStyleProperty[] GetPropertiesDefinitions( );

		#endregion //Abstract Methods

		#region Flush

		internal void Flush( )
		{
			// Goes through CustomProperties, so this call can build and fill the manager from the
			// store before writing back.
			foreach ( string propName in CustomProperties.GetPropertyNames() )
			{
				if ( CustomProperties.ShouldSerialize( propName ) )
				{
					try
					{
						string valueAsStr = CustomProperties.GetValueAsString( propName );
						info.SetProperty( propName, valueAsStr );
					}
					catch ( Exception )
					{
					}
				}
				else
					info.RemoveProperty( propName );
			}
		}
		#endregion //Flush

		#region OnCustomPropertyChanged
		private void OnCustomPropertyChanged( object sender, CustomPropertyChangedEventArgs e )
		{
		}
		#endregion //OnCustomPropertyChanged

		#region Reset
		/// <summary>
		/// Resets all the properties of this instance.
		/// </summary>
		public virtual void Reset()
		{
			this.CustomProperties.Reset( );
		
		}
		#endregion //Reset

		#region ShouldSerialize
		/// <summary>
		/// Returns a system indicating whether this object has been modified since it was created.
		/// </summary>
		/// <returns></returns>
		public virtual bool ShouldSerialize()
		{
			this.Flush( );

			// Reads the field, so a manager that was never created does not count. In that case
			// the answer comes from the store alone.
			if ( null != this.customProps && this.customProps.ShouldSerialize( ) )
				return true;
			return this.info.ShouldSerialize( );
		}
		#endregion //ShouldSerialize

		#endregion //Methods
	}

}
