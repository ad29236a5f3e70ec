#region Using Directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
#endregion
namespace Infragistics.Win.AppStyling.Runtime
{
	#region InboxControlStyleSettings Class

	/// <summary>
	/// Define control styling options for the specified component unique id.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// <b>InboxControlStyleSettings </b> Serialization is controlled with <see cref="StyleSetName"/> and <see cref="UseAppStyling"/>.
	/// </para>
	/// <para>
	/// <b>InboxControlStyleSettings</b> must be applied to an existing instance of a <see cref="Control"/>, and cannot be changed once assigned.
	/// To adjust the <see cref="InboxControlStyleSettings"/>, use the <see cref="InboxControlStyler.GetStyleSettings"/> and associated 
	/// <see cref="InboxControlStyler.SetStyleSettings"/> methods.
	/// </para>
	/// </remarks>
	[TypeConverter(typeof(InboxControlStyleSettings.InboxControlStyleSettingsConverter))]
	[LocalizedDescription("LD_InboxControlStyleSettings")]
	public class InboxControlStyleSettings : SubObjectBase
	{
		#region Private Storage/Properties


		#region Property Backers from IComponentRoleAccessors

		/// <summary>
		/// These defaults serve as the starting values and as the baseline for ShouldSerialize. A
		/// null name differs from the empty default, so a null name is serialized.
		/// </summary>
		private static readonly string		DEFAULT_SETTINGS_STYLESETNAME	= string.Empty;			
		private static readonly DefaultableBoolean DEFAULT_SETTINGS_USEAPPSTYLING	= DefaultableBoolean.Default;			
		
		private string						_styleSetName = DEFAULT_SETTINGS_STYLESETNAME;
		private DefaultableBoolean			_useAppStyling = DEFAULT_SETTINGS_USEAPPSTYLING;

		#endregion // Property Backers from IComponentRoleAccessors

		#region Role Storage

		private ComponentRole					_componentRole;

		#endregion // Role Storage

		#region Property Backers set only at constructor

		// InboxControlStyler
		private InboxControlStyler				_inboxControlStyler = null; 
		private System.Windows.Forms.Control	_control = null; 

		#endregion // Property Backers set only at constructor and only referenced could be directly set.

		private Hashtable						__propValues = null;

		#endregion // Private Storage/Properties

		#region Constructor

		/// <summary>
		/// Creates a new instance of InboxControlStyleSettings.		
		/// </summary>
		public InboxControlStyleSettings() : this ( DEFAULT_SETTINGS_STYLESETNAME, DEFAULT_SETTINGS_USEAPPSTYLING )
		{
		}

		/// <summary>
		/// Creates a new instance of InboxControlStyleSettings with the specified "coded" settings.
		/// </summary>
		/// <param name="styleSetName">Name of the style set to override the general setting.</param>
		/// <param name="useAppStyling">An instance property indicating how the developer can override the "HonorControlSetting" appearance resolution order setting for this particular control instance.</param>
		public InboxControlStyleSettings	(	string styleSetName, 
												DefaultableBoolean useAppStyling )
		{
			// set the settings via the protected member variables to avoid the need for
			// an add to hashtable on the stylingprovider
			this._styleSetName = styleSetName;
			// The fields are written directly, so no change notification is raised and no role is
			// touched. A role is attached later through InitializeComponentRole.
			this._useAppStyling = useAppStyling;
		}
		#endregion // Constructor

		#region Properties

		#region StyleSetName

		/// <summary>
		/// Gets/Sets the Named StyleSet for this instance, overriding the general setting on the control.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Unqualified names are automatically resolved within the assigned <see cref="AppStyling.StyleManagerAppearance"/>, 
		/// provided there are no conflicting styilsets within other StyleLibraries that are also assigned to the parent 
		/// <see cref="AppStyling.StyleManagerAppearance"/> of the control. 
		/// </para>
		/// <para class="body">
		/// If unresolved, <see cref="StyleSetNameResolved">StyleSetNameResolved</see> will default to the <see cref="InboxControlStyler.DefaultStyleSetName">Default StyleSet for the Control Type</see>.
		/// </para>
		/// <para class="body">
		/// Specifying a <i>fully qualified</i> name is helpful if there are multiple StyleSets with the same unqualifed name. Fully 
		/// qualified names are defined using a colon delimiter: <b>"LibraryName:StyleSetName"</b> 
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_InboxControlStyleSettings_P_StyleSetName")]
		[LocalizedCategory("LC_Behavior")]
		public string StyleSetName
		{
			get
			{
				return this._styleSetName;
			}
			set
			{
				if ( value != this._styleSetName )
				{
					this._styleSetName = value;

					// Before a role exists, only the field is stored. InitializeComponentRole
					// later pushes the resolved name.
					if ( this.IsInitialized )
					{
						this.ComponentRole.StyleSetName = this.StyleSetNameResolved;
					}

					// use the enum of the specific instance property to set
					this.NotifyPropChange ( InboxControlStylerPropertyIds.StyleSetName );
				}
			}
		}

		/// <summary>
		/// Called by the designer to indicate if the StyleSetName should be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeStyleSetName()	
		{
			return ( this._styleSetName != DEFAULT_SETTINGS_STYLESETNAME );			
		}

		/// <summary>
		/// Resets the StyleSetName to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetStyleSetName()
		{
			this.StyleSetName = DEFAULT_SETTINGS_STYLESETNAME;				
		}

		/// <summary>
		/// Returns the actual StyleSet Name that will be resolved when creating the <see cref="ComponentRole"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Unqualified names are automatically resolved within the assigned <see cref="AppStyling.StyleManagerAppearance"/> provided there are no conflicting styilsets within 
		/// other StyleLibraries that are also assigned to the parent <see cref="AppStyling.StyleManagerAppearance"/> of the control. 
		/// </para>
		/// <para class="body">
		/// If unresolved, this property will default to the <see cref="InboxControlStyler.DefaultStyleSetName">Default StyleSet for the Control Type</see>. <br></br>
		/// </para>
		/// <para class="body">
		/// Specifying a <i>fully qualified</i> name is helpful if there are multiple StyleSets with the same unqualifed name. Fully 
		/// qualified names are defined using a colon delimiter: <b>"LibraryName:StyleSetName"</b> 
		/// </para>
		/// </remarks>
		[ Browsable(false)]
		public string StyleSetNameResolved
		{
			get
			{
				// A null, empty or whitespace-only name falls back to the styler's default. For
				// example, "  " resolves to DefaultStyleSetName. This needs InboxControlStyler to
				// be set.
				if ( this.StyleSetName != null && this.StyleSetName.Trim().Length > 0 )
					return this.StyleSetName;

				return this.InboxControlStyler.DefaultStyleSetName;
			}
		}
		#endregion // StyleSetName
		
		#region UseAppStyling

		/// <summary>
		/// Gets/Sets a value indicating the "HonorControlSetting" appearance resolution order setting for this particular control instance.
		/// </summary>
		[LocalizedDescription("LD_InboxControlStyleSettings_P_UseAppStyling")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean UseAppStyling
		{
			get
			{
				return this._useAppStyling;
			}
			set
			{
				if ( value != this._useAppStyling )
				{
					this._useAppStyling = value;
					
					// The role's Enabled value depends on this setting, so it is resolved again
					// here. This does nothing before a role exists.
					this.VerifyComponentRoleEnabled();

					// use the enum of the specific instance property to set
					this.NotifyPropChange ( InboxControlStylerPropertyIds.UseAppStyling );
				}
			}
		}

		/// <summary>
		/// Called by the designer to indicate if the UseAppStyling should be persisted.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeUseAppStyling()	
		{
			return ( this._useAppStyling != DEFAULT_SETTINGS_USEAPPSTYLING );			
		}

		/// <summary>
		/// Resets the UseAppStyling to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetUseAppStyling()
		{
			this.UseAppStyling = DEFAULT_SETTINGS_USEAPPSTYLING;				
		}

		/// <summary>
		/// Returns a calculated value ("True" or "False") indicating if the styling verb rule should be applied with the "HonorControlSetting" logic
		/// that determines if "Node Settings" or "Node Styling" applies first.
		/// </summary>
		[ Browsable(false)]
		public bool UseAppStylingResolved
		{
			get
			{
				// Precedence runs as follows. A styler set to Always or Never wins first. Next, an
				// instance value of True or False applies. Only Default defers to the styler's
				// default mode. For example, UseControlSettingAndDefaultToDisabled with Default
				// gives false, and with True gives true.
				if ( this.InboxControlStyler.ApplyAppStyling == ApplyAppStyling.Always )
					return true;

				if ( this.InboxControlStyler.ApplyAppStyling == ApplyAppStyling.Never )
					return false;

				if ( this.UseAppStyling == DefaultableBoolean.True )
					return true;

				if ( this.UseAppStyling == DefaultableBoolean.False )
					return false;

				if ( this.InboxControlStyler.ApplyAppStyling == ApplyAppStyling.UseControlSettingAndDefaultToDisabled )
					return false;

				// else ApplyAppStyling.UseControlSettingAndDefaultToEnabled
				return true;
			}
		}
		#endregion // UseAppStyling


		#region ComponentRole
		/// <summary>
		/// Storage of internal <see cref="ComponentRole"/> object.
		/// </summary>
		internal ComponentRole ComponentRole
		{
			get
			{
				return this._componentRole;
			}
		}
		#endregion // ComponentRole

		#region Entity Owners
		/// <summary>
		/// Wired in manually during InboxControlStyler.OnControlAdded/Removed().
		/// The control the role is associated with.  The syling UI elements control Id will equal control.Name when generated.
		/// </summary>
		internal System.Windows.Forms.Control Control
		{
			get
			{
				return this._control;
			}
			set
			{
				if ( this._control != value )
				{
					this._control = value;
				}
			}
		}

		/// <summary>
		/// The InboxControlStyler used to create this style settings object..
		/// </summary>
		internal InboxControlStyler InboxControlStyler
		{
			get
			{
				return this._inboxControlStyler;
			}
			set
			{
				this._inboxControlStyler = value;
			}
		}
		#endregion // EntityOwners

		#region IsInitialized
		internal bool IsInitialized
		{
			get
			{
				// A settings object counts as initialized exactly when a role has been assigned.
				return ! ( this._componentRole == null );
			}
		}
		#endregion // IsInitialized

		private bool PropertiesRequirePostHandleCreation
		{
			get
			{
				// Only a PropertyGrid target defers properties until its handle exists.
				return this.Control is PropertyGrid;
			}
		}

		private Hashtable PropValues
		{
			get
			{
				// The capacity equals the number of style properties for the role, so
				// ComponentRole must already be set.
				if ( this.__propValues == null )
					this.__propValues = new Hashtable( StyleManager.GetComponentProperties( this.ComponentRole.Name ).Length );

				return this.__propValues;
			}
		}

		
		#endregion // Properties

		#region Methods

		#region InitializeComponentRole
		
		internal void InitializeComponentRole( ComponentRole componentRole )
		{
			if ( componentRole != null)
			{
				// Enabled and the style set name are set before the properties are applied,
				// because the apply step reads its resolution order from the role.
				this._componentRole = componentRole;

				this.VerifyComponentRoleEnabled();
				this.VerifyComponentRoleStyleSetName();
				this.OnComponentRoleStyleChanged();
			}
		}
		#endregion // InitializeComponentRole

		#region OnComponentRoleStyleChanged
		internal void OnComponentRoleStyleChanged()
		{
			if ( this.Disposed )
				return;

			this.OnComponentRoleStyleChanged( false );
		}

		private void OnComponentRoleStyleChanged( bool reset )
		{
			// Without a role there is nothing to apply or restore.
			if ( this.IsInitialized == false )
				return;

			// Styling is not applied to the control at design time.
			//
			if ( this._inboxControlStyler != null && this._inboxControlStyler.IsDesignMode )
				return;

			// _control must be set by now. A sited control in design mode keeps its own values.
			if ( this._control.Site != null && this._control.Site.DesignMode )
				return;

			// Add ability to defer role application
			// until after the control is visible. This is necessary
			// for properties that require the control to have a handle
			// before being set.
			//
			bool canApplyProperties = true;

			// The handler is removed before it is added, so repeated calls leave at most one
			// subscription. A reset only unhooks it.
			if ( !this._control.IsHandleCreated && this.PropertiesRequirePostHandleCreation )
			{
				canApplyProperties = false;

				//unhook any previous attach to avoid duplicate attach 
				this._control.HandleCreated -= new System.EventHandler( this.OnControlHandleCreated );

				
				if ( !reset )
				{
					//attach event handler to the control's handle created event
					this._control.HandleCreated += new System.EventHandler( this.OnControlHandleCreated );
				}
			}

			PropertyDescriptorCollection controlProps = TypeDescriptor.GetProperties( this._control.GetType() );
			AppStyleProperty[] styleProps = StyleManager.GetComponentProperties( this.ComponentRole.Name );

			// A reset forces control-only resolution, which puts the original values back.
			ResolutionOrderInfo roi = reset ? new ResolutionOrderInfo( ResolutionOrder.ControlOnly ) : this.ComponentRole.GetResolutionOrderInfo();

			// resolved properies 
			bool useControlInfoForMissingStyleProps = roi.UseControlInfo;
			// For example, UseControlInfo true with both style flags false gives control-only
			// resolution. Style-only resolution needs UseControlInfo false and at least one style
			// flag set.
			bool useControlOnlyResolution = roi.UseControlInfo && !roi.UseStyleAfter && !roi.UseStyleBefore;
			bool useStyleFirstResolution = roi.UseStyleAfter || roi.UseStyleBefore ;
			bool useStyleOnlyResolution = !roi.UseControlInfo && (roi.UseStyleAfter || roi.UseStyleBefore);
			bool control_Default_Off  = !roi.UseStyleAfter && !roi.UseStyleBefore && !roi.UseControlInfo;

			foreach ( AppStyleProperty styleProp in styleProps )
			{
				string propName = styleProp.PropertyName;
				PropertyDescriptor propDesc = controlProps.Find( propName, true );

				// While deferring, only the properties that IsPostHandleCreationRequired names are
				// held back. All other properties are applied at once.
				if ( propDesc != null && ( canApplyProperties || !this.IsPostHandleCreationRequired( propName ) ) )
				{							
					object originalControlValue = propDesc.GetValue( this._control );
					
					PropValueHolder holder;
					bool updateOriginalCachedControlValue = false;
					if ( !this.PropValues.ContainsKey( propName ) )
					{
						object value;
						// A property still at its default is recorded as UnSetValue, so restoring
						// it resets the property instead of assigning a captured value.
						if ( propDesc.ShouldSerializeValue( this._control ) )
							value = originalControlValue;
						else
							value = UnSetValue.Default;

						holder = new PropValueHolder( value, null );
						this.PropValues.Add( propName, holder );
					}
					else 
					{
						// since they're changing the properties,
						// compare the current value to the last
						// value we applied and see if they are different.
						// if so, then the original value needs to 
						// be saved before we continue
						holder = this.PropValues[ propName ] as PropValueHolder;

						// If the current value differs from the value last applied by styling, the
						// user has changed it since. That value then becomes the new original to
						// restore.
						if (holder.LastStyleValue is UnSetValue)
							updateOriginalCachedControlValue = propDesc.ShouldSerializeValue(this._control);
						else
							updateOriginalCachedControlValue = !object.Equals(originalControlValue, holder.LastStyleValue);

						if (updateOriginalCachedControlValue)
						{
							if (propDesc.ShouldSerializeValue(this._control))
								holder.OriginalControlValue = originalControlValue;
							else
								holder.OriginalControlValue = UnSetValue.Default;
						}
					}

					// A failed assignment skips only that property. The rest are still applied.
					try
					{
						if ( useStyleOnlyResolution )
						{
							if (this.ComponentRole.HasProperty(propName))
							{
								object val = this.ComponentRole.GetProperty(propName);
								
								propDesc.SetValue( this._control, val );

								holder.LastStyleValue = val;
							}
							else
							{
								// If a property isn't being reset because of enabled==false, but rather because a property
								// in a previous role that was applied was removed (e.g. grid selected cell font changed), 
								// we need to revert back to the original value for the target control.
								//
								this.ResetValue( propDesc );
								holder.LastStyleValue	= UnSetValue.Default;
							}
						}
						else if ( useControlOnlyResolution )
						{
							if ( holder.OriginalControlValue is UnSetValue )
							{
								// Reset the value when the original value is UnSet.
								//
								this.ResetValue( propDesc );
							}
							else
							{
								propDesc.SetValue( this._control, holder.OriginalControlValue );
							}
						}
						else if ( useStyleFirstResolution && this.ComponentRole.HasProperty(propName))
						{
							object val = this.ComponentRole.GetProperty(propName);

							propDesc.SetValue( this._control, val );

							holder.LastStyleValue = val; 
						}
						else if ( useControlInfoForMissingStyleProps )
						{
							if ( holder.OriginalControlValue is UnSetValue )
							{
								// Reset the value when the original value is UnSet.
								//
								this.ResetValue( propDesc );
							}
							else
							{
								propDesc.SetValue( this._control, holder.OriginalControlValue );
							}
						}
						else if ( control_Default_Off )
						{
							this.ResetValue( propDesc );
							holder.LastStyleValue	= UnSetValue.Default;
						}
					}
						// In some cases, you can't assign to the
						// property so just continue with the rest.
						//
					catch ( Exception ) {}
				}
			}

			// Clearing the cache after a reset makes the next apply capture the originals again.
			if ( reset )
			{
				this.PropValues.Clear();
			}
		}

		// Make sure we only attempt to reset a property if it is in a non-default state.
		//
		private void ResetValue( PropertyDescriptor property)
		{
			// Properties already in their default state are left alone.
			if ( !property.ShouldSerializeValue( this._control ) )
				return;

			// Always give the propertydescriptor a shot at resetting the property.
			//
			if ( property.CanResetValue( this._control ) )
			{
				property.ResetValue( this._control );
				return;
			}

			// Otherwise call the custom version to ensure
			// default appear as expected - for example Size, Color, etc.
			//
			ResetValueCustom( property );
		}

		/// <summary>
		/// These fallback defaults are used when the descriptor cannot reset the property itself.
		/// Names not listed are left unchanged.
		/// </summary>
		private void ResetValueCustom( PropertyDescriptor property )
		{
			// Determine the reset value based on the name of the property 
			// we're trying to reset.
			//
			object propValue; 

			switch ( property.Name )
			{
					// colors 
				case "ActiveLinkColor":
				case "DisabledLinkColor":
				case "LinkColor":
				case "VisitedLinkColor":
				case "CommandsBackColor":
				case "CommandsForeColor":
					propValue = Color.Empty;
					break;

				case "LineColor":
					propValue = SystemColors.ScrollBar;
					break;
				case "CalendarTitleForeColor":
				case "TitleForeColor":
					propValue = SystemColors.ActiveCaptionText;
					break;
				case "CalendarTitleBackColor":
				case "TitleBackColor":
					propValue = SystemColors.ActiveCaption;
					break;
				case "CalendarTrailingForeColor":
				case "TrailingForeColor":
					propValue = SystemColors.GrayText;
					break;
				case "CalendarForeColor":
					propValue = SystemColors.ControlText;
					break;
				case "CalendarMonthBackground":
					propValue = SystemColors.Window;
					break;
				case "HelpBackColor":
					propValue = SystemColors.Control;
					break;
				case "HelpForeColor":
					propValue = SystemColors.ControlText;
					break;
				case "ViewBackColor":
					propValue = SystemColors.Window;
					break;
				case "ViewForeColor":
					propValue = SystemColors.WindowText;
					break;
				case "Size":
					// Only a Splitter gets a 3x3 Size. Any other control keeps its current size.
					propValue = (this._control is Splitter) ? (object)new Size(3,3) : UnSetValue.Default;
					break;
				default:
					propValue = UnSetValue.Default;
					break;
			}

			// This is a reference comparison against the sentinel instance.
			if ( propValue != (object)UnSetValue.Default )
				property.SetValue( this._control, propValue );
		}
		#endregion // OnComponentRoleStyleChanged

		#region VerifyComponentRoleEnabled
		/// <summary>
		/// Sets the <see cref="ComponentRole.Enabled"/> property based on the UseAppStyling setting
		/// combined with the <see cref="AppStyling.AppStylisticBehavior"/> of the Container Framework Manager.
		/// </summary>
		internal void VerifyComponentRoleEnabled()
		{
			if ( this.IsInitialized )
			{
				// The container manager can force Role Usage, so determine and apply state.
				//
				this.ComponentRole.Enabled = this.UseAppStylingResolved;
			}
		}
		#endregion // VerifyComponentRoleEnabled
		
		#region VerifyComponentRoleStyleSetName

		/// <summary>
		/// Sets the <see cref="ComponentRole.StyleSetName"/> to the <see cref="StyleSetNameResolved"/> setting.
		/// </summary>
		internal void VerifyComponentRoleStyleSetName()
		{
			if ( this.IsInitialized )
			{
				string resolved = this.StyleSetNameResolved;

				// the componentrole is created directly off the actual target control styleset
				if ( this.ComponentRole.StyleSetName != resolved )
					this.ComponentRole.StyleSetName = resolved;
			}
		}

		#endregion // VerifyComponentRoleStyleSetName

		#region ApplyPropertiesAfterHandleCreation

		// Add ability to defer role application
		//
		private bool IsPostHandleCreationRequired( string propertyName )
		{			
			// The deferred list applies only under CLR 1. Elsewhere this returns false, so every
			// property is applied immediately, even on a PropertyGrid.
			if ( Utilities.IsClr1 )
			{
				switch ( propertyName )
				{				
					case "HelpVisible":
					case "ToolbarVisible":		
						return true;
				}
			}

			return false;
		}

		private void OnControlHandleCreated( object sender, EventArgs e )
		{
			// The sender is assumed to be a Control.
			Control control = sender as Control;

			//remove the event handler since we've received the event
			control.HandleCreated -= new System.EventHandler( this.OnControlHandleCreated );

			// Add the OnComponentRoleStyleChanged through BeginInvoke to allow the control to
			// fully process the handle created event - which may be caching the handle created
			//application of properties and not setting the actual property value until OnHandleCreated is returned.
			//
			control.BeginInvoke( new System.Windows.Forms.MethodInvoker( this.OnComponentRoleStyleChangedDelayed ) );
		}

		private void OnComponentRoleStyleChangedDelayed()
		{
			// we need to do the "Disposing" check here because we are delayed so we may not have been
			// disposed at the point we did the initial invoke
			//
			if ( this.Disposed == false && this._control != null )
				this.OnComponentRoleStyleChanged();
		}
		#endregion // ApplyPropertiesAfterHandleCreation

		#region Reset
		/// <summary>
		/// ISubObject override. Resets state to original properties.
		/// </summary>
		public void Reset()
		{
			// Reset all properties.
			//
			this.ResetStyleSetName();
			this.ResetUseAppStyling();
		}
		#endregion // Reset

		#region ShouldSerialize
		/// <summary>
		/// ISubObject override. Returns a value indicating if any properties are 
		/// non-default.
		/// </summary>
		/// <returns>True if the object should be serialized. False if the object 
		/// is in its default state.</returns>
		public bool ShouldSerialize()
		{
			// Always assume that it will need to be serialized.
			//
			return true;
		} 
		#endregion // ShouldSerialize


		#region OnDispose
		/// <summary>
		/// Disposes of the object.
		/// </summary>
		protected override void OnDispose()
		{
			// Reset the styles of the control/role if this object being disposed via its owner
			if ( this.Control != null && this.Control.IsDisposed == false && this.Control.Disposing == false )
			{
				// Passing true restores the control's original values. This is skipped when the
				// control itself is being disposed.
				this.OnComponentRoleStyleChanged( true );
			}

			if ( this._control != null )
			{
				// Always unhook the handle created
				//
				this._control.HandleCreated -= new System.EventHandler( this.OnControlHandleCreated );
			}

			// This object owns the role and disposes it.
			if ( this._componentRole != null )
				this._componentRole.Dispose();

			base.OnDispose();
		} 
		#endregion // OnDispose

		#endregion // Methods

		#region PropValueHolder Class

		/// <summary>
		/// Holds, per property, the value to restore and the value styling last assigned.
		/// </summary>
		private class PropValueHolder
		{
			#region Private Vars

			private object _originalControlValue;
			private object _lastStyleValue;

			#endregion // Private Vars

			#region Constructor

			internal PropValueHolder( object originalControlValue, object lastStyleValue )
			{
				this._originalControlValue = originalControlValue;
				this._lastStyleValue = lastStyleValue;
			}

			#endregion // Constructor
			
			#region Properties
			internal object LastStyleValue
			{
				get
				{
					return this._lastStyleValue;
				}
				set
				{
					this._lastStyleValue = value;
				}
			}

			internal object OriginalControlValue
			{
				get
				{
					return this._originalControlValue;
				}
				set
				{
					this._originalControlValue = value;
				}
			}
			#endregion // Properties
		}

		#endregion // PropValueHolder Class

		#region UnSetValue Class

		/// <summary>
		/// This sentinel is distinct from null, because null can be a real property value.
		/// </summary>
		private class UnSetValue
		{
			internal static readonly UnSetValue Default = new UnSetValue();

			private UnSetValue()
			{
			}
		}

		#endregion // UnSetValue Class

		#region InboxControlStyleSettings Type Converter

		/// <summary>
		/// Custom Type Converter for <see cref="InboxControlStyleSettings"/> objects.
		/// </summary>
		public sealed class InboxControlStyleSettingsConverter :  ExpandableObjectConverter
		{
	
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type. Specifically checks for <b>InstanceDescriptor</b> conversion.
			/// </summary>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}

			/// <summary>
			/// Converts the given value to the specified type. Specifically handles <b>InstanceDescriptor</b>.
			/// </summary>
			public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
			{
				if ( destinationType == typeof( InstanceDescriptor ) && value is InboxControlStyleSettings )
				{
					InboxControlStyleSettings styleSettings = ( InboxControlStyleSettings )value;
					Type type = value.GetType();

					// construct the instancedescriptor for settings that are set manually in code that don't call Initialize Component
					InstanceDescriptor descriptor = new InstanceDescriptor( type.GetConstructor( new Type[] { typeof( string ), typeof( DefaultableBoolean ) } ), new object[] { styleSettings.StyleSetName, styleSettings.UseAppStyling }, true );
					
					if ( descriptor != null )
						return descriptor;
				}
					
				return base.ConvertTo( context, culture, value, destinationType );
			}
		}	

		#endregion //InboxControlStyleSettingsConverter
	}
	#endregion InboxControlStyleSettings Class
}
