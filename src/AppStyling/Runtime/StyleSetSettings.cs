using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A hierarchical style object, which contains control styles that are used by an application.
	/// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class StyleSetSettings : KeyedSubObjectBase
	{
		#region Member Variables

		private StyleSetInfo info;

		private ComponentStyleSettingsCollection componentStyles;
		private StyleSettingsCollection styles;
		private ApplicationStyleLibrary owner;
		private SharedObjectSettingsCollection sharedObjects;
		#endregion //Member Variables

		#region Constructor

		#region Constructor1
		/// <summary>
		/// The base key starts as the info's name; the Key setter keeps the two in step.
		/// </summary>
		internal StyleSetSettings( ApplicationStyleLibrary owner, StyleSetInfo info )
			: base( info.Name )
		{
			this.owner = owner;
			this.info = info;
		}
		#endregion //Constructor1

		#endregion //Constructor

		#region Base Overrides Related
		/// <summary>
		/// Gets or sets the name of the style set.
		/// </summary>
		public override string Key 
		{ 
			get
			{
				return base.Key;
			}
			set
			{ 
				// The info is renamed before the base key so the saved name matches the visible
				// key.
				info.Name = value;
				base.Key = value; 
			} 
		} 

		/// <summary>
		/// Not supported since key is not nullable.
		/// </summary>
		public override void ResetKey( )
		{
		}

		/// <summary>
		/// Gets or sets the object that contains data about the control.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		public override object Tag 
		{ 
			get
			{
				return base.Tag;
			}
			set
			{ 
				base.Tag = value; 
			} 
		} 

		/// <summary>
		/// ToString override
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.Key;
		}
		#endregion //Base Overrides Related

		#region Properties
		internal StyleSetInfo Info
		{
			get
			{
				return this.info;
			}
		}


		#region BasedOn
		/// <summary>
		/// Specifies the name of a style set from which this style set inherits styles and settings.
		/// </summary>
		[DefaultValue( (string)null )]
		[TypeConverter( typeof( BasedOnTypeConverter ) )]
		public string BasedOn
		{
			get { return this.info.BasedOn; }
			set { info.BasedOn = value; }
		}

		#region Class BasedOnTypeConverter

		/// <summary>
		/// Lists other style sets this one may inherit from, excluding itself and any the info
		/// rejects through CanUseBasedOn; a trailing null lets BasedOn be cleared.
		/// </summary>
		private class BasedOnTypeConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
			{
				return null != context && context.Instance is StyleSetSettings;
			}

			public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				ArrayList list = new ArrayList( );

				StyleSetSettings styleSettings = null == context ? null : context.Instance as StyleSetSettings;
				ApplicationStyleLibrary styleLib = null == styleSettings ? null : styleSettings.Owner;

				// A disposed style set, one removed from its library, gets only the null choice.
				if ( null != styleSettings && null != styleLib && !styleSettings.Disposed )
				{
					for ( int i = 0; i < styleLib.StyleSets.Count; i++ )
					{
						StyleSetSettings candidateStyleSettings = styleLib.StyleSets[i];
						if ( candidateStyleSettings != styleSettings && 
							styleLib.Info.CanUseBasedOn( styleSettings.Info, candidateStyleSettings.Key ) )
							list.Add( candidateStyleSettings.Key );
					}

					list.Sort( StyleUtilities.StringComparer );
				}

				list.Add( null );
				return new StandardValuesCollection( list );
			}
		}
		#endregion //BasedOnTypeConverter

		#endregion // BasedOn

		#region ComponentStyles
		/// <summary>
		/// Gets a collection of properties for individual controls and control elements.
		/// </summary>
		public ComponentStyleSettingsCollection ComponentStyles
		{
			get
			{
				if ( null == this.componentStyles )
					this.componentStyles = new ComponentStyleSettingsCollection( this );
				return this.componentStyles;
			}
		}

		/// <summary>
		/// Serialization method.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeComponentStyles( )
		{
			// An uncreated collection has nothing to serialise.
			return null != this.componentStyles && this.componentStyles.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the component styles collection.
		/// </summary>
		public void ResetComponentStyles( )
		{
			if ( null != this.componentStyles )
				this.componentStyles.Clear( );
		}
		#endregion //ComponentStyles

		#region Owner
		/// <summary>
		/// Gets the owner <see cref="ApplicationStyleLibrary"/>.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ApplicationStyleLibrary Owner
		{
			get { return this.owner; }
		}
		#endregion //Owner

		#region ButtonStyle

		/// <summary>
		/// Gets or sets how appearance options are applied to button elements.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ButtonStyle</b> property is used to determine how appearance attributes are applied to buttons.</p>
		/// <p class="body">The <see cref="UIElementButtonStyle"/> enumeration also inherits from values in the <see cref="Win.ButtonStyle"/> enumeration, 
		/// allowing you to specify both UltraWinToolbars- and Win-specific appearance options for buttons.</p> 
		/// <p class="body">If the control is enabled, and the <b>ButtonStyle</b> property is set to a value in the <see cref="UIElementButtonStyle"/> enumeration other than 
		/// <see cref="UIElementButtonStyle.Default"/>, <see cref="UIElementButtonStyle.Office2000TableBorder"/> or <see cref="UIElementButtonStyle.OfficeXPTableBorder"/>, 
		/// any pressed style settings (e.g. PressedAppearance, PressedBackgrounds, etc.) are ignored.</p>
		/// </remarks>
		[DefaultValue( UIElementButtonStyle.Default )]
		[LocalizedDescription( "LD_StyleSetSettings_P_ButtonStyle" )]
		[Category( "LC_Appearance" )]
		public UIElementButtonStyle ButtonStyle
		{
			get { return Info.ButtonStyle; }
			set { Info.ButtonStyle = value; }
		}

		#endregion //ButtonStyle

		#region HeaderStyle

		/// <summary>
		/// Gets or sets the appearance of header elements.
		/// </summary>
		/// <remarks>
		/// <p class="body">HeaderStyle determines the border styling of column headers and group headers.</p>
		/// </remarks>
		[DefaultValue( Infragistics.Win.HeaderStyle.Default )]
		[LocalizedDescription( "LD_StyleSetSettings_P_HeaderStyle" )]
		[Category( "LC_Appearance" )]
		public HeaderStyle HeaderStyle
		{
			get { return Info.HeaderStyle; }
			set { Info.HeaderStyle = value; }
		}
		#endregion //HeaderStyle

		#region ResolutionOrder

		/// <summary>
		/// Determines the method that will be used to resolve target styles when multiple style sets referenced by a control style exist.
		/// </summary>
		/// <remarks>
		/// <p>Note: Individual control properties can override these settings.</p>
		/// </remarks>
		[DefaultValue( Infragistics.Win.AppStyling.ResolutionOrder.Default )]
		[Category( "LC_Behavior" )]
		[LocalizedDescription( "LD_StyleSetSettings_P_ResolutionOrder" )]
		public ResolutionOrder ResolutionOrder
		{
			get { return Info.ResolutionOrder; }
			set { Info.ResolutionOrder = value; }
		}
		#endregion //ResolutionOrder

		#region RoleStyles
		/// <summary>
		/// Gets a collection of role styles.
		/// </summary>
		public StyleSettingsCollection RoleStyles
		{
			get
			{
				if ( null == this.styles )
					this.styles = new StyleSettingsCollection( this );
				return this.styles;
			}
		}

		/// <summary>
		/// Serialization method.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeRoleStyles( )
		{
			return null != this.styles && this.styles.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the role styles collection.
		/// </summary>
		public void ResetRoleStyles( )
		{
			if ( null != this.styles )
				this.styles.Clear( );
		}
		#endregion //RoleStyles

		#region SharedObjects

		/// <summary>
		/// Returns a collection of SharedObjectSettings.
		/// </summary>
		public SharedObjectSettingsCollection SharedObjects
		{
			get
			{
				if ( null == this.sharedObjects )
					this.sharedObjects = new SharedObjectSettingsCollection( this );
				return this.sharedObjects;
			}
		}

		/// <summary>
		/// Serialization method.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeSharedObjects( )
		{
			return null != this.sharedObjects && this.sharedObjects.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the shared objects collection.
		/// </summary>
		public void ResetSharedObjects( )
		{
			if ( null != this.sharedObjects )
				this.sharedObjects.Clear( );
		}
		#endregion //SharedObjects

		#region UseFlatMode
		/// <summary>
		/// Specified whether applications with this style set will inherit the by default <see cref="Win.ButtonStyle">ButtonStyle</see> of <see cref="UIElementButtonStyle.FlatBorderless">UIElementButtonStyle.FlatBorderless</see> . The default is False.
		/// </summary>
		/// <seealso cref="Win.ButtonStyle"/>
		/// <seealso cref="UIElementButtonStyle"/>
		/// <seealso cref="Win.HeaderStyle"/>
		/// <seealso cref="Win.Appearance.ThemedElementAppearance"/>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription( "LD_StyleSetSettings_P_UseFlatMode" )]
		[Category( "LC_Appearance" )]
		public DefaultableBoolean UseFlatMode
		{
			get
			{
				return this.info.UseFlatMode;
			}
			set
			{
				this.info.UseFlatMode = value;
			}
		}
		#endregion //UseFlatMode

		#region UseOsThemes
		/// <summary>
		/// Indicates whether applications with this style set will inherit an underlying <see cref="Win.ThemedElementTextFormatting"/> of OS Managed . The default is False.
		/// </summary>
		/// <seealso cref="Win.ThemedElementTextFormatting"/>
		/// <seealso cref="Win.Appearance.ThemedElementAppearance"/>
		[LocalizedDescription( "LD_StyleSetSettings_P_UseOsThemes" )]
		[DefaultValue( DefaultableBoolean.Default )]
		[Category( "LC_Appearance" )]
		public DefaultableBoolean UseOsThemes
		{
			get
			{
				return this.info.UseOsThemes;
			}
			set
			{
				this.info.UseOsThemes = value;
			}
		}
		#endregion //UseOsThemes

		#region ViewStyle
		/// <summary>
		/// Gets or sets the ViewStyle for this style set.
		/// </summary>
		/// <remarks>
		/// <p class="body">ViewStyle determines the layout formatting style used, such as Outlook, Outlook Express, or Standard.</p>
		/// </remarks>
		[DefaultValue( Infragistics.Win.AppStyling.ViewStyle.Default )]
		[Category( "LC_Appearance" )]
		[LocalizedDescription( "LD_StyleSetSettings_P_ViewStyle" )]
		public ViewStyle ViewStyle
		{
			get { return Info.ViewStyle; }
			set { Info.ViewStyle = value; }
		}

		#endregion //ViewStyle

		#endregion //Properties

		#region Methods
		
		#region AddTargetComponents
		/// <summary>
		/// Targets a component to this style set.
		/// </summary>
		/// <param name="componentRoleName">UI Role Name to target this style set to.</param>
		public void AddTargetComponent( string componentRoleName )
		{
			Info.AddTargetComponent( componentRoleName );
		}
		#endregion //AddTargetComponents

		#region Flush
		/// <summary>
		/// Writes wrapper state for each created child collection into the info; uncreated ones
		/// have no pending edits.
		/// </summary>
		internal void Flush( )
		{
			if ( null != this.componentStyles )
				this.componentStyles.Flush( );
			if ( null != this.styles )
				this.styles.Flush( );
			if ( null != this.sharedObjects )
				this.sharedObjects.Flush( );
		}
		#endregion //Flush

		#region GetTargetComponents

		/// <summary>
		/// Returns a list of UI Role Name to which this style set is targeted.
		/// </summary>
		/// <returns></returns>
		public string[] GetTargetComponents( )
		{
			return Info.GetTargetComponents( );
		}
		#endregion //GetTargetComponents
		
		#region RemoveAllTargetComponents

		/// <summary>
		/// Untargets all component from this style set.
		/// </summary>
		public void RemoveAllTargetComponents()
		{
			Info.RemoveAllTargetComponents();
		}
		#endregion //RemoveAllTargetComponents

		#region RemoveTargetComponent
		/// <summary>
		/// Untargets this style set from the specified UI Role Name.
		/// </summary>
		/// <param name="componentRoleName">UI Role name to untarget this style set from.</param>
		public void RemoveTargetComponent( string componentRoleName )
		{
			Info.RemoveTargetComponent( componentRoleName );
		}
		#endregion //RemoveTargetComponent

		#region ShouldSerialize
		/// <summary>
		/// Returns a system indicating whether this object has been modified since it was created.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerialize()
		{
			// Depends only on the info; edits still held in child wrappers are not flushed first.
			return this.info.ShouldSerialize();
		}
		#endregion //ShouldSerialize

		#endregion //Methods
	}
}
