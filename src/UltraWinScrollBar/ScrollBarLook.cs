/*
 * Holds the look settings of a scroll bar and turns them into resolved AppearanceData for drawing.
 * Appearances for the bar, scroll buttons, thumb and track, each general, horizontal and vertical,
 * live in lazily created AppearanceHolder objects bound to one shared AppearancesCollection. Edits
 * inside them come back through OnSubObjectPropChanged as notifications tagged with a
 * ScrollBarPropertyIds value. Resolution chains downward: thumb falls through to button, and
 * button and track fall through to the bar-level ResolveAppearance, with roles applied before or
 * after control settings per ResolutionOrderInfo. Serialization writes non-default values under
 * names that the serialization constructor reads back.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
#endregion Using directives

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// An object that controls the appearance/behavior of a scrollbar.
	/// </summary>
	/// <remarks>
	/// <p class="body">This object exposes properties that allow developers to easily reconfigure the appearance/behavior of a scrollbar to match the scheme or look&amp;feel of their application.</p>
	/// </remarks>
	[TypeConverter( typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarLookTypeConverter ) )]
	[Serializable()]
	public class ScrollBarLook : SubObjectBase, ISerializable, IDeserializationCallback, ISupportPresets
	{
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="ScrollBarLook"/>.
		/// </summary>
		public ScrollBarLook( )
		{
		}

		/// <summary>
		/// Initializes a new <see cref="ScrollBarLook"/> that uses the specified appearances collection.
		/// </summary>
		/// <param name="appearances">The collection that the holders within the look should use for resolving appearances.</param>
		public ScrollBarLook( AppearancesCollection appearances )
		{
			// Only the reference is stored here, because no holder exists yet. Each property
			// getter and setter assigns this collection to its holder when it creates or uses it,
			// and InitializeAppearances is the route for swapping the collection once holders
			// already exist.
			this.appearances = appearances;
		}

		#endregion Constructors

		#region Deserialization

		/// <summary>
		/// Constructor for serialization implementation.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected ScrollBarLook( SerializationInfo info, StreamingContext context )
			: base()
		{
			// Every field starts from its default before any entry is read. A property whose key
			// is absent from the stream therefore comes back at its default, and the switch below
			// only overrides what was actually written.
			this.showMinMaxButtons = DefaultableBoolean.Default;
			this.scrollBarArrowStyle = ScrollBarArrowStyle.Default;
			this.appearances					= null;
			this.appearanceHolder				= null;
			this.buttonAppearanceHolder			= null;
			this.thumbAppearanceHolder			= null;
			this.trackAppearanceHolder			= null;
			this.appearanceHorizontalHolder		= null;
			this.appearanceVerticalHolder		= null;
			this.buttonAppearanceHorizontalHolder	= null;
			this.buttonAppearanceVerticalHolder		= null;
			this.thumbAppearanceHorizontalHolder	= null;
			this.thumbAppearanceVerticalHolder		= null;
			this.trackAppearanceHorizontalHolder	= null;
			this.trackAppearanceVerticalHolder		= null;
			this.appearanceCallback				= null;
			this.buttonAppearanceCallback		= null;
			this.thumbAppearanceCallback		= null;
			this.trackAppearanceCallback		= null;
			this.minimumThumbWidth				= 0;
			this.minimumThumbHeight				= 0;
			this.viewStyle						= ScrollBarViewStyle.Default;

			// Entries are visited in stream order and matched by exact name. Names the switch does
			// not list are skipped without error, so extra entries written by a derived class's
			// GetObjectData do not stop this constructor from loading.
			SerializationInfoEnumerator infoEnumerator = info.GetEnumerator();
			while ( infoEnumerator.MoveNext() )
			{
				SerializationEntry val = infoEnumerator.Current;

				switch ( val.Name )
				{
					// This key belongs to the older bool property. True maps to
					// DefaultableBoolean.True, while false is skipped and leaves the value as it
					// is. If both this key and ShowMinMaxButtons appear, whichever comes later in
					// the stream wins.
					case "MinMaxButtonsVisible":
					{
						bool boolResult = (bool)Utils.DeserializeProperty( val, typeof( bool ), false );
						if ( !boolResult )
							continue;

						this.showMinMaxButtons = DefaultableBoolean.True;
						continue;
					}
					case "ViewStyle":
					{
						this.viewStyle = (ScrollBarViewStyle)Utils.DeserializeProperty( val, typeof( ScrollBarViewStyle ), this.viewStyle );
						continue;
					}
					case "ShowMinMaxButtons":
					{
						this.showMinMaxButtons = (DefaultableBoolean)Utils.DeserializeProperty( val, typeof( DefaultableBoolean ), this.showMinMaxButtons );
						continue;
					}
					case "ScrollBarArrowStyle":
					{
						// Unlike every other case, this one assigns through the property setter
						// rather than the field. The value is therefore checked with
						// Enum.IsDefined and NotifyPropChange runs. A stored Default equals the
						// starting value and returns early as a no-op.
						this.ScrollBarArrowStyle = (ScrollBarArrowStyle)Utils.DeserializeProperty( val, typeof( ScrollBarArrowStyle ), this.ScrollBarArrowStyle );
						continue;
					}
					case "Appearance":
					{
						// Deserialized holders are stored without a SubObjectPropChanged
						// subscription. IDeserializationCallback.OnDeserialization adds the
						// subscription for each non-null holder once the object graph has been
						// fully deserialized. The same applies to the other eleven holder cases
						// below.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.appearanceHolder );
						continue;
					}
					case "AppearanceHorizontal":
					{
						this.appearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.appearanceHorizontalHolder );
						continue;
					}
					case "AppearanceVertical":
					{
						this.appearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.appearanceVerticalHolder );
						continue;
					}
					case "ButtonAppearance":
					{
						this.buttonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.buttonAppearanceHolder );
						continue;
					}
					case "ButtonAppearanceHorizontal":
					{
						this.buttonAppearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.buttonAppearanceHorizontalHolder );
						continue;
					}
					case "ButtonAppearanceVertical":
					{
						this.buttonAppearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.buttonAppearanceVerticalHolder );
						continue;
					}
					case "ThumbAppearance":
					{
						this.thumbAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.thumbAppearanceHolder );
						continue;
					}
					case "ThumbAppearanceHorizontal":
					{
						this.thumbAppearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.thumbAppearanceHorizontalHolder );
						continue;
					}
					case "ThumbAppearanceVertical":
					{
						this.thumbAppearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.thumbAppearanceVerticalHolder );
						continue;
					}
					case "TrackAppearance":
					{
						this.trackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.trackAppearanceHolder );
						continue;
					}
					case "TrackAppearanceHorizontal":
					{
						this.trackAppearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.trackAppearanceHorizontalHolder );
						continue;
					}
					case "TrackAppearanceVertical":
					{
						this.trackAppearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( val, typeof( AppearanceHolder ), this.trackAppearanceVerticalHolder );
						continue;
					}
					case "Tag":
					{
						// Tag handling belongs to SubObjectBase. SerializeTag in GetObjectData
						// writes the entry that this call reads back.
						this.DeserializeTag( val );
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Method required by ISerializable. Do not use it in your code.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Each key written here must match a case label in the serialization constructor, or
			// the value is dropped on load. A holder is written only when the look reports an
			// appearance for it and the holder's own ShouldSerialize agrees, so parts that were
			// never set stay out of the stream.
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeAppearanceHorizontal() )
				Utils.SerializeProperty( info, "AppearanceHorizontal", this.appearanceHorizontalHolder );

			if ( this.ShouldSerializeAppearanceVertical() )
				Utils.SerializeProperty( info, "AppearanceVertical", this.appearanceVerticalHolder );

			if ( this.ShouldSerializeButtonAppearance() )
				Utils.SerializeProperty( info, "ButtonAppearance", this.buttonAppearanceHolder );

			if ( this.ShouldSerializeButtonAppearanceHorizontal() )
				Utils.SerializeProperty( info, "ButtonAppearanceHorizontal", this.buttonAppearanceHorizontalHolder );

			if ( this.ShouldSerializeButtonAppearanceVertical() )
				Utils.SerializeProperty( info, "ButtonAppearanceVertical", this.buttonAppearanceVerticalHolder );

			if ( this.ShouldSerializeTrackAppearance() )
				Utils.SerializeProperty( info, "TrackAppearance", this.trackAppearanceHolder );

			if ( this.ShouldSerializeTrackAppearanceHorizontal() )
				Utils.SerializeProperty( info, "TrackAppearanceHorizontal", this.trackAppearanceHorizontalHolder );

			if ( this.ShouldSerializeTrackAppearanceVertical() )
				Utils.SerializeProperty( info, "TrackAppearanceVertical", this.trackAppearanceVerticalHolder );

			if ( this.ShouldSerializeThumbAppearance() )
				Utils.SerializeProperty( info, "ThumbAppearance", this.thumbAppearanceHolder );

			if ( this.ShouldSerializeThumbAppearanceHorizontal() )
				Utils.SerializeProperty( info, "ThumbAppearanceHorizontal", this.thumbAppearanceHorizontalHolder );

			if ( this.ShouldSerializeThumbAppearanceVertical() )
				Utils.SerializeProperty( info, "ThumbAppearanceVertical", this.thumbAppearanceVerticalHolder );

			if ( this.ShouldSerializeScrollBarArrowStyle() )
				Utils.SerializeProperty( info, "ScrollBarArrowStyle", this.scrollBarArrowStyle );

			this.SerializeTag( info );

			// Only the newer key is written. The MinMaxButtonsVisible key is read by the
			// constructor but never produced here.
			if ( this.ShowMinMaxButtons != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "ShowMinMaxButtons", this.showMinMaxButtons );

			if ( this.ViewStyle != ScrollBarViewStyle.Default )
				Utils.SerializeProperty( info, "ViewStyle", this.viewStyle );

			// The virtual hook runs after all of this class's entries are in place, so a derived
			// class adds its own entries alongside them without having to repeat them.
			GetObjectData( info, context );
		}

		/// <summary>
		/// Method required by IDeserializationCallback. Do not use it in your code.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( Object sender )
		{
			// Holders restored by the constructor start with no listener. This method wires each
			// non-null holder to the base handler, so later edits to a restored appearance raise
			// OnSubObjectPropChanged, just as they do for holders created by the property getters.
			if ( this.appearanceHolder != null )
				this.appearanceHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.appearanceHorizontalHolder != null )
				this.appearanceHorizontalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.appearanceVerticalHolder != null )
				this.appearanceVerticalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.buttonAppearanceHolder != null )
				this.buttonAppearanceHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.buttonAppearanceHorizontalHolder != null )
				this.buttonAppearanceHorizontalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.buttonAppearanceVerticalHolder != null )
				this.buttonAppearanceVerticalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.thumbAppearanceHolder != null )
				this.thumbAppearanceHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.thumbAppearanceHorizontalHolder != null )
				this.thumbAppearanceHorizontalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.thumbAppearanceVerticalHolder != null )
				this.thumbAppearanceVerticalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.trackAppearanceHolder != null )
				this.trackAppearanceHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.trackAppearanceHorizontalHolder != null )
				this.trackAppearanceHorizontalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			if ( this.trackAppearanceVerticalHolder != null )
				this.trackAppearanceVerticalHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;

			// The derived-class hook is called only after every restored holder has been
			// subscribed.
			this.OnDeserialization( sender );
		}

		/// <summary>
		/// Called after the look's own data has been serialized. Derived classes can override it to save additional data.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		/// <summary>
		/// Called when deserialization of the look has completed. Derived classes can override it to finish their own initialization.
		/// </summary>
		/// <param name="sender">The object that initiated the callback.</param>
		protected virtual void OnDeserialization( object sender )
		{
		}
		#endregion Deserialization

		#region MinMaxButtonsVisible (deprecated - use ShowMinMaxButtons instead)

		/// <summary>
		/// Determines if the ScrollBar should display the MinMaxButtons. A setting value of True is the same as setting <see cref="ScrollBarLook.ShowMinMaxButtons"/> to <b>DefaultableBoolean.True</b>
		/// </summary>
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ScrollBarLook_P_MinMaxButtonsVisible" )]
		[Obsolete( "The 'MinMaxButtonsVisible' property has been deprecated to support application styling. The 'ShowMinMaxButtons' property shoud be used instead." )]
		public bool MinMaxButtonsVisible
		{
			get
			{
				// Only an explicit True counts as visible. Both Default and False read as false,
				// so this getter cannot tell them apart.
				return this.showMinMaxButtons == DefaultableBoolean.True;
			}
			set
			{
				// The value goes through the ShowMinMaxButtons setter, so validation and both
				// change notifications still happen. The int is cast directly to
				// DefaultableBoolean.
				this.ShowMinMaxButtons = (DefaultableBoolean)( value ? 1 : 0 );
			}
		}

		/// <summary>
		/// (deprecated). Indicates if the 'MinMaxButtonsVisible' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeMinMaxButtonsVisible()
		{
			// This always returns false, so component-model persistence never writes the obsolete
			// property. The same state is persisted through ShowMinMaxButtons.
			return false;
		}

		#region not commented
		/// <summary>
		/// (deprecated). Resets the 'MinMaxButtonsVisible' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMinMaxButtonsVisible()
		{
			// Resetting the obsolete property clears the newer one, so both read back as their
			// defaults afterwards.
			this.ShowMinMaxButtons = DefaultableBoolean.Default;
		}

		#endregion Not Commented

		#endregion MinMaxButtonsVisible (deprecated - use ShowMinMaxButtons instead)

		#region ShowMinMaxButtons
		/// <summary>
		/// Determines if the ScrollBar should display the MinMaxButtons <see cref="Infragistics.Win.DefaultableBoolean"/>
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_ShowMinMaxButtons" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean ShowMinMaxButtons
		{
			get
			{
				return this.showMinMaxButtons;
			}
			set
			{
				// Assigning the current value returns before validation and notification, so a
				// no-op assignment raises no event.
				if ( value == this.showMinMaxButtons )
					return;

				Utilities.VerifyEnumIsValid( value, "ShowMinMaxButtons" );

				this.showMinMaxButtons = value;

				// Both ids are raised because the obsolete MinMaxButtonsVisible getter reads the
				// same field. Listeners keyed on either property therefore see the change.
				this.NotifyPropChange( ScrollBarPropertyIds.MinMaxButtonsVisible );
				this.NotifyPropChange( ScrollBarPropertyIds.ShowMinMaxButtons );
			}
		}

		#endregion ShowMinMaxButtons

		#region ScrollBarArrowStyle

		/// <summary>
		/// Determines the ScrollBarArrowStyle <see cref="Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle"/>
		/// </summary>
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ScrollBarLook_P_ScrollBarArrowStyle" )]
		public ScrollBarArrowStyle ScrollBarArrowStyle
		{
			get
			{
				return this.scrollBarArrowStyle;
			}
			set
			{
				if ( value == this.scrollBarArrowStyle )
					return;

				// Enum.IsDefined rejects an integer cast to the enum that matches no named member.
				// The field is not touched and no notification fires when this throws.
				if ( !Enum.IsDefined( typeof( ScrollBarArrowStyle ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( ScrollBarArrowStyle ) );
				
				this.scrollBarArrowStyle = value;

				this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarArrowStyle );
			}
		}

		/// <summary>
		/// Indicates if the 'ScrollBarArrowStyle' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeScrollBarArrowStyle()
		{
			// Default is the only arrow style that is not persisted.
			return this.scrollBarArrowStyle != ScrollBarArrowStyle.Default;
		}

		#region Not Commented
		/// <summary>
		/// Resets the 'ScrollBarArrowStyle' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScrollBarArrowStyle()
		{
			this.ScrollBarArrowStyle = ScrollBarArrowStyle.Default;
		}
		#endregion Not Commented

		#endregion ScrollBarArrowStyle

		#region Appearance

		/// <summary>
		/// Determines the default appearance of the scrollbar.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_Appearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created on first read and subscribed to the base
				// SubObjectPropChangeHandler right away. Edits made to the appearance returned
				// here therefore reach OnSubObjectPropChanged as an Appearance change.
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The collection is re-bound on every read. That way the holder resolves against
				// the current collection even if InitializeAppearances replaced it after the
				// holder was created.
				this.appearanceHolder.Collection = this.appearances;

				return this.appearanceHolder.Appearance;
			}

			set
			{
				// The assignment is skipped only when the holder exists, already has an
				// appearance, and receives that same reference again. Every other case, including
				// the first assignment, stores the value and raises
				// ScrollBarPropertyIds.Appearance.
				if ( this.appearanceHolder == null ||
					!this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Collection = this.appearances;

					// Assign the collection
					this.appearanceHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'Appearance' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance
		{
			get
			{
				// This is false when no holder exists yet. Once a holder exists, the holder's own
				// HasAppearance decides the result.
				return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'Appearance' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearance()
		{
			// HasAppearance is evaluated first. Its null check also guarantees that the holder
			// exists before ShouldSerialize is called on it.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		#region Not Commented

		/// <summary>
		/// Resets the 'Appearance' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearance()
		{
			// A notification is raised only when there was an appearance to reset. The holder
			// object and its subscription stay in place for later reuse.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.Appearance );
			}
		}

		#endregion Not Commented

		#endregion Appearance

		#region AppearanceHorizontal

		/// <summary>
		/// Determines the appearance of the scrollbar when it is oriented horizontally.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_AppearanceHorizontal" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase AppearanceHorizontal
		{
			get
			{
				// This follows the same lazy create, subscribe and bind pattern as Appearance.
				// ResolveAppearance merges this holder only for Orientation.Horizontal and ahead
				// of the general Appearance. ResolveDefaultTrackBackColor also reads its BackColor
				// for horizontal tracks.
				if ( this.appearanceHorizontalHolder == null )
				{
					this.appearanceHorizontalHolder = new AppearanceHolder();
					this.appearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.appearanceHorizontalHolder.Collection = this.appearances;

				return this.appearanceHorizontalHolder.Appearance;
			}

			set
			{
				// Notifications from this setter carry ScrollBarPropertyIds.AppearanceHorizontal,
				// the same id that OnSubObjectPropChanged uses for edits made inside this
				// appearance.
				if ( this.appearanceHorizontalHolder == null ||
					!this.appearanceHorizontalHolder.HasAppearance ||
					value != this.appearanceHorizontalHolder.Appearance )
				{
					if ( this.appearanceHorizontalHolder == null )
					{
						this.appearanceHorizontalHolder = new AppearanceHolder();
						this.appearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHorizontalHolder.Collection = this.appearances;

					// Assign the collection
					this.appearanceHorizontalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.AppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'AppearanceHorizontal' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearanceHorizontal
		{
			get
			{
				return this.appearanceHorizontalHolder != null && this.appearanceHorizontalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'AppearanceHorizontal' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearanceHorizontal()
		{
			return this.HasAppearanceHorizontal && this.appearanceHorizontalHolder.ShouldSerialize();
		}

		#region Not Commented
		/// <summary>
		/// Resets the 'AppearanceHorizontal' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearanceHorizontal()
		{
			if ( this.HasAppearanceHorizontal )
			{
				this.appearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.AppearanceHorizontal );
			}
		}
		#endregion Not Commented

		#endregion AppearanceHorizontal

		#region AppearanceVertical

		/// <summary>
		/// Determines the appearance of the scrollbar when it is oriented vertically.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_AppearanceVertical" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase AppearanceVertical
		{
			get
			{
				// This mirrors AppearanceHorizontal for Orientation.Vertical. Vertical is also the
				// orientation the obsolete parameterless resolve overloads pass in.
				if ( this.appearanceVerticalHolder == null )
				{
					this.appearanceVerticalHolder = new AppearanceHolder();
					this.appearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.appearanceVerticalHolder.Collection = this.appearances;

				return this.appearanceVerticalHolder.Appearance;
			}

			set
			{
				// As with the other appearance setters, re-assigning the appearance already held
				// is a no-op. A different reference, including null, replaces it and notifies.
				if ( this.appearanceVerticalHolder == null ||
					!this.appearanceVerticalHolder.HasAppearance ||
					value != this.appearanceVerticalHolder.Appearance )
				{
					if ( this.appearanceVerticalHolder == null )
					{
						this.appearanceVerticalHolder = new AppearanceHolder();
						this.appearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceVerticalHolder.Collection = this.appearances;

					// Assign the collection
					this.appearanceVerticalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.AppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'AppearanceVertical' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearanceVertical
		{
			get
			{
				return this.appearanceVerticalHolder != null && this.appearanceVerticalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'AppearanceVertical' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearanceVertical()
		{
			return this.HasAppearanceVertical && this.appearanceVerticalHolder.ShouldSerialize();
		}

		#region Not Commented
		/// <summary>
		/// Resets the 'AppearanceVertical' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearanceVertical()
		{
			if ( this.HasAppearanceVertical )
			{
				this.appearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.AppearanceVertical );
			}
		}
		#endregion Not Commented

		#endregion AppearanceVertical

		#region ButtonAppearance

		/// <summary>
		/// Determines the default appearance of the scroll buttons.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_ButtonAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase ButtonAppearance
		{
			get
			{
				// ResolveButtonAppearance merges this after any orientation-specific button
				// appearance, and only when no ButtonAppearanceCallback is set. Thumb resolution
				// falls through to button resolution, so these settings also reach the thumb when
				// no thumb callback ran.
				if ( this.buttonAppearanceHolder == null )
				{
					this.buttonAppearanceHolder = new AppearanceHolder();
					this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.buttonAppearanceHolder.Collection = this.appearances;

				return this.buttonAppearanceHolder.Appearance;
			}

			set
			{
				// Any change here is reported as ScrollBarPropertyIds.ButtonAppearance, and the
				// same id is used when a property inside the assigned appearance changes.
				if ( this.buttonAppearanceHolder == null ||
					!this.buttonAppearanceHolder.HasAppearance ||
					value != this.buttonAppearanceHolder.Appearance )
				{
					if ( this.buttonAppearanceHolder == null )
					{
						this.buttonAppearanceHolder = new AppearanceHolder();
						this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearanceHolder.Collection = this.appearances;

					// Assign the collection
					this.buttonAppearanceHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'ButtonAppearance' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasButtonAppearance
		{
			get
			{
				return this.buttonAppearanceHolder != null && this.buttonAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'ButtonAppearance' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeButtonAppearance()
		{
			return this.HasButtonAppearance && this.buttonAppearanceHolder.ShouldSerialize();
		}

		#region Not Commented
		/// <summary>
		/// Resets the 'ButtonAppearance' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetButtonAppearance()
		{
			if ( this.HasButtonAppearance )
			{
				this.buttonAppearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );
			}
		}
		#endregion Not Commented

		#endregion ButtonAppearance

		#region ButtonAppearanceHorizontal

		/// <summary>
		/// Determines the appearance of the scroll buttons when the scrollbar is oriented horizontally.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_ButtonAppearanceHorizontal" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase ButtonAppearanceHorizontal
		{
			get
			{
				// This is used only when the orientation passed to resolution is Horizontal. When
				// both it and ButtonAppearance are set, this one is merged first.
				if ( this.buttonAppearanceHorizontalHolder == null )
				{
					this.buttonAppearanceHorizontalHolder = new AppearanceHolder();
					this.buttonAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.buttonAppearanceHorizontalHolder.Collection = this.appearances;

				return this.buttonAppearanceHorizontalHolder.Appearance;
			}

			set
			{
				if ( this.buttonAppearanceHorizontalHolder == null ||
					!this.buttonAppearanceHorizontalHolder.HasAppearance ||
					value != this.buttonAppearanceHorizontalHolder.Appearance )
				{
					if ( this.buttonAppearanceHorizontalHolder == null )
					{
						this.buttonAppearanceHorizontalHolder = new AppearanceHolder();
						this.buttonAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearanceHorizontalHolder.Collection = this.appearances;

					// Assign the collection
					this.buttonAppearanceHorizontalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'ButtonAppearanceHorizontal' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasButtonAppearanceHorizontal
		{
			get
			{
				return this.buttonAppearanceHorizontalHolder != null && this.buttonAppearanceHorizontalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'ButtonAppearanceHorizontal' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeButtonAppearanceHorizontal()
		{
			return this.HasButtonAppearanceHorizontal && this.buttonAppearanceHorizontalHolder.ShouldSerialize();
		}

		#region Not Commented

		/// <summary>
		/// Resets the 'ButtonAppearanceHorizontal' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetButtonAppearanceHorizontal()
		{
			if ( this.HasButtonAppearanceHorizontal )
			{
				this.buttonAppearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceHorizontal );
			}
		}
		#endregion Not Commented

		#endregion ButtonAppearanceHorizontal

		#region ButtonAppearanceVertical

		/// <summary>
		/// Determines the appearance of the scroll buttons when the scrollbar is oriented vertically.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_ButtonAppearanceVertical" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase ButtonAppearanceVertical
		{
			get
			{
				// This is used only for Orientation.Vertical and takes the same position in the
				// merge order as its horizontal counterpart.
				if ( this.buttonAppearanceVerticalHolder == null )
				{
					this.buttonAppearanceVerticalHolder = new AppearanceHolder();
					this.buttonAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.buttonAppearanceVerticalHolder.Collection = this.appearances;

				return this.buttonAppearanceVerticalHolder.Appearance;
			}

			set
			{
				if ( this.buttonAppearanceVerticalHolder == null ||
					!this.buttonAppearanceVerticalHolder.HasAppearance ||
					value != this.buttonAppearanceVerticalHolder.Appearance )
				{
					if ( this.buttonAppearanceVerticalHolder == null )
					{
						this.buttonAppearanceVerticalHolder = new AppearanceHolder();
						this.buttonAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearanceVerticalHolder.Collection = this.appearances;

					// Assign the collection
					this.buttonAppearanceVerticalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'ButtonAppearanceVertical' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasButtonAppearanceVertical
		{
			get
			{
				return this.buttonAppearanceVerticalHolder != null && this.buttonAppearanceVerticalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'ButtonAppearanceVertical' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeButtonAppearanceVertical()
		{
			return this.HasButtonAppearanceVertical && this.buttonAppearanceVerticalHolder.ShouldSerialize();
		}

		#region Not Commented

		/// <summary>
		/// Resets the 'ButtonAppearanceVertical' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetButtonAppearanceVertical()
		{
			if ( this.HasButtonAppearanceVertical )
			{
				this.buttonAppearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceVertical );
			}
		}
		#endregion Not Commented

		#endregion ButtonAppearanceVertical

		#region ThumbAppearance

		/// <summary>
		/// Determines the default appearance of the scroll thumb.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_ThumbAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase ThumbAppearance
		{
			get
			{
				// Only ResolveScrollThumbAppearance reads this, and it skips it entirely when
				// ThumbAppearanceCallback is set.
				if ( this.thumbAppearanceHolder == null )
				{
					this.thumbAppearanceHolder = new AppearanceHolder();
					this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.thumbAppearanceHolder.Collection = this.appearances;

				return this.thumbAppearanceHolder.Appearance;
			}

			set
			{
				// A changed reference is stored and reported as
				// ScrollBarPropertyIds.ThumbAppearance. The same id is reused when the
				// appearance's own properties change later.
				if ( this.thumbAppearanceHolder == null ||
					!this.thumbAppearanceHolder.HasAppearance ||
					value != this.thumbAppearanceHolder.Appearance )
				{
					if ( this.thumbAppearanceHolder == null )
					{
						this.thumbAppearanceHolder = new AppearanceHolder();
						this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.thumbAppearanceHolder.Collection = this.appearances;

					// Assign the collection
					this.thumbAppearanceHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'ThumbAppearance' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasThumbAppearance
		{
			get
			{
				return this.thumbAppearanceHolder != null && this.thumbAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'ThumbAppearance' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeThumbAppearance()
		{
			return this.HasThumbAppearance && this.thumbAppearanceHolder.ShouldSerialize();
		}

		#region Not Commented
		/// <summary>
		/// Resets the 'ThumbAppearance' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetThumbAppearance()
		{
			if ( this.HasThumbAppearance )
			{
				this.thumbAppearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );
			}
		}
		#endregion Not Commented

		#endregion ThumbAppearance

		#region ThumbAppearanceHorizontal

		/// <summary>
		/// Determines the appearance of the scroll thumb when the scrollbar is oriented horizontally.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_ThumbAppearanceHorizontal" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase ThumbAppearanceHorizontal
		{
			get
			{
				// This is merged only for horizontal thumbs, ahead of ThumbAppearance. After these
				// thumb merges, the button appearances are still merged into the thumb by the
				// button step.
				if ( this.thumbAppearanceHorizontalHolder == null )
				{
					this.thumbAppearanceHorizontalHolder = new AppearanceHolder();
					this.thumbAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.thumbAppearanceHorizontalHolder.Collection = this.appearances;

				return this.thumbAppearanceHorizontalHolder.Appearance;
			}

			set
			{
				if ( this.thumbAppearanceHorizontalHolder == null ||
					!this.thumbAppearanceHorizontalHolder.HasAppearance ||
					value != this.thumbAppearanceHorizontalHolder.Appearance )
				{
					if ( this.thumbAppearanceHorizontalHolder == null )
					{
						this.thumbAppearanceHorizontalHolder = new AppearanceHolder();
						this.thumbAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.thumbAppearanceHorizontalHolder.Collection = this.appearances;

					// Assign the collection
					this.thumbAppearanceHorizontalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'ThumbAppearanceHorizontal' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasThumbAppearanceHorizontal
		{
			get
			{
				return this.thumbAppearanceHorizontalHolder != null && this.thumbAppearanceHorizontalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'ThumbAppearanceHorizontal' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeThumbAppearanceHorizontal()
		{
			return this.HasThumbAppearanceHorizontal && this.thumbAppearanceHorizontalHolder.ShouldSerialize();
		}

		#region Not Commented

		/// <summary>
		/// Resets the 'ThumbAppearanceHorizontal' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetThumbAppearanceHorizontal()
		{
			if ( this.HasThumbAppearanceHorizontal )
			{
				this.thumbAppearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceHorizontal );
			}
		}
		#endregion Not Commented

		#endregion ThumbAppearanceHorizontal

		#region ThumbAppearanceVertical

		/// <summary>
		/// Determines the appearance of the scroll thumb when the scrollbar is oriented vertically.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_ThumbAppearanceVertical" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase ThumbAppearanceVertical
		{
			get
			{
				// This is merged only for vertical thumbs, ahead of ThumbAppearance, in the same
				// way as its horizontal counterpart.
				if ( this.thumbAppearanceVerticalHolder == null )
				{
					this.thumbAppearanceVerticalHolder = new AppearanceHolder();
					this.thumbAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.thumbAppearanceVerticalHolder.Collection = this.appearances;

				return this.thumbAppearanceVerticalHolder.Appearance;
			}

			set
			{
				if ( this.thumbAppearanceVerticalHolder == null ||
					!this.thumbAppearanceVerticalHolder.HasAppearance ||
					value != this.thumbAppearanceVerticalHolder.Appearance )
				{
					if ( this.thumbAppearanceVerticalHolder == null )
					{
						this.thumbAppearanceVerticalHolder = new AppearanceHolder();
						this.thumbAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.thumbAppearanceVerticalHolder.Collection = this.appearances;

					// Assign the collection
					this.thumbAppearanceVerticalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'ThumbAppearanceVertical' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasThumbAppearanceVertical
		{
			get
			{
				return this.thumbAppearanceVerticalHolder != null && this.thumbAppearanceVerticalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'ThumbAppearanceVertical' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeThumbAppearanceVertical()
		{
			return this.HasThumbAppearanceVertical && this.thumbAppearanceVerticalHolder.ShouldSerialize();
		}

		#region Not Commented
		/// <summary>
		/// Resets the 'ThumbAppearanceVertical' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetThumbAppearanceVertical()
		{
			if ( this.HasThumbAppearanceVertical )
			{
				this.thumbAppearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceVertical );
			}
		}
		#endregion Not Commented

		#endregion ThumbAppearanceVertical

		#region TrackAppearance

		/// <summary>
		/// Determines the default appearance of the scroll track.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_TrackAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase TrackAppearance
		{
			get
			{
				// ResolveScrollTrackAppearance merges this. ResolveScrollTrackSectionAppearance
				// also merges it, but only for BackColor and only while the section is pressed.
				if ( this.trackAppearanceHolder == null )
				{
					this.trackAppearanceHolder = new AppearanceHolder();
					this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.trackAppearanceHolder.Collection = this.appearances;

				return this.trackAppearanceHolder.Appearance;
			}

			set
			{
				// A new reference replaces the old one and is reported as
				// ScrollBarPropertyIds.TrackAppearance. Assigning the same appearance again does
				// nothing.
				if ( this.trackAppearanceHolder == null ||
					!this.trackAppearanceHolder.HasAppearance ||
					value != this.trackAppearanceHolder.Appearance )
				{
					if ( this.trackAppearanceHolder == null )
					{
						this.trackAppearanceHolder = new AppearanceHolder();
						this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.trackAppearanceHolder.Collection = this.appearances;

					// Assign the collection
					this.trackAppearanceHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'TrackAppearance' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasTrackAppearance
		{
			get
			{
				return this.trackAppearanceHolder != null && this.trackAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'TrackAppearance' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeTrackAppearance()
		{
			return this.HasTrackAppearance && this.trackAppearanceHolder.ShouldSerialize();
		}

		#region Not Commented
		/// <summary>
		/// Resets the 'TrackAppearance' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTrackAppearance()
		{
			if ( this.HasTrackAppearance )
			{
				this.trackAppearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
			}
		}
		#endregion Not Commented

		#endregion TrackAppearance

		#region TrackAppearanceHorizontal

		/// <summary>
		/// Determines the appearance of the scroll track when the scrollbar is oriented horizontally.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_TrackAppearanceHorizontal" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase TrackAppearanceHorizontal
		{
			get
			{
				// This is used only for horizontal tracks and is merged before TrackAppearance,
				// both in full track resolution and in the BackColor-only pass for pressed track
				// sections.
				if ( this.trackAppearanceHorizontalHolder == null )
				{
					this.trackAppearanceHorizontalHolder = new AppearanceHolder();
					this.trackAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.trackAppearanceHorizontalHolder.Collection = this.appearances;

				return this.trackAppearanceHorizontalHolder.Appearance;
			}

			set
			{
				if ( this.trackAppearanceHorizontalHolder == null ||
					!this.trackAppearanceHorizontalHolder.HasAppearance ||
					value != this.trackAppearanceHorizontalHolder.Appearance )
				{
					if ( this.trackAppearanceHorizontalHolder == null )
					{
						this.trackAppearanceHorizontalHolder = new AppearanceHolder();
						this.trackAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.trackAppearanceHorizontalHolder.Collection = this.appearances;

					// Assign the collection
					this.trackAppearanceHorizontalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'TrackAppearanceHorizontal' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasTrackAppearanceHorizontal
		{
			get
			{
				return this.trackAppearanceHorizontalHolder != null && this.trackAppearanceHorizontalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'TrackAppearanceHorizontal' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeTrackAppearanceHorizontal()
		{
			return this.HasTrackAppearanceHorizontal && this.trackAppearanceHorizontalHolder.ShouldSerialize();
		}

		#region Not Commented

		/// <summary>
		/// Resets the 'TrackAppearanceHorizontal' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTrackAppearanceHorizontal()
		{
			if ( this.HasTrackAppearanceHorizontal )
			{
				this.trackAppearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
			}
		}
		#endregion Not Commented

		#endregion TrackAppearanceHorizontal

		#region TrackAppearanceVertical

		/// <summary>
		/// Determines the appearance of the scroll track when the scrollbar is oriented vertically.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_TrackAppearanceVertical" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearanceBase TrackAppearanceVertical
		{
			get
			{
				// This is used only for vertical tracks, in the same merge position as its
				// horizontal counterpart.
				if ( this.trackAppearanceVerticalHolder == null )
				{
					this.trackAppearanceVerticalHolder = new AppearanceHolder();
					this.trackAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.trackAppearanceVerticalHolder.Collection = this.appearances;

				return this.trackAppearanceVerticalHolder.Appearance;
			}

			set
			{
				if ( this.trackAppearanceVerticalHolder == null ||
					!this.trackAppearanceVerticalHolder.HasAppearance ||
					value != this.trackAppearanceVerticalHolder.Appearance )
				{
					if ( this.trackAppearanceVerticalHolder == null )
					{
						this.trackAppearanceVerticalHolder = new AppearanceHolder();
						this.trackAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.trackAppearanceVerticalHolder.Collection = this.appearances;

					// Assign the collection
					this.trackAppearanceVerticalHolder.Appearance = value;

					// Notify listeners that our appearance has changed
					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Indicates whether an appearance has been assigned to the 'TrackAppearanceVertical' property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasTrackAppearanceVertical
		{
			get
			{
				return this.trackAppearanceVerticalHolder != null && this.trackAppearanceVerticalHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates if the 'TrackAppearanceVertical' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeTrackAppearanceVertical()
		{
			return this.HasTrackAppearanceVertical && this.trackAppearanceVerticalHolder.ShouldSerialize();
		}

		#region Not Commented

		/// <summary>
		/// Resets the 'TrackAppearanceVertical' property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTrackAppearanceVertical()
		{
			if ( this.HasTrackAppearanceVertical )
			{
				this.trackAppearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceVertical );
			}
		}
		#endregion Not Commented

		#endregion TrackAppearanceVertical
		
		#region AppearanceCallback
		
		/// <summary>
		/// Gets or sets a delegate that resolves the scrollbar's appearance in place of the appearance properties.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ResolveAppearanceCallback AppearanceCallback
		{
			get
			{
				return this.appearanceCallback;
			}
			set
			{
				// Unlike the appearance setters, this raises no property-change notification. When
				// the delegate is set, it replaces the AppearanceHorizontal, AppearanceVertical
				// and Appearance merges in ResolveAppearance.
				this.appearanceCallback = value;
			}
		}

		#endregion AppearanceCallback
        
		#region ButtonAppearanceCallback
        
		/// <summary>
		/// Gets or sets a delegate that resolves the scroll buttons' appearance in place of the button appearance properties.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ResolveAppearanceCallback ButtonAppearanceCallback
		{
			get
			{
				return this.buttonAppearanceCallback;
			}
			set
			{
				// A non-null delegate replaces all three button appearance merges. Once it has
				// run, wasCallBackUsed is passed on, so the bar-level AppearanceCallback, the bar
				// appearances and the bar default colors are skipped as well.
				this.buttonAppearanceCallback = value;
			}
		}

		#endregion ButtonAppearanceCallback
		
		#region ThumbAppearanceCallback

		/// <summary>
		/// Gets or sets a delegate that resolves the scroll thumb's appearance in place of the thumb appearance properties.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ResolveAppearanceCallback ThumbAppearanceCallback
		{
			get
			{
				return this.thumbAppearanceCallback;
			}
			set
			{
				// When this delegate is set, the callback counts as used for the thumb. The button
				// and bar-level control appearances and callbacks are then skipped, but the scroll
				// bar role is still applied.
				this.thumbAppearanceCallback = value;
			}
		}

		#endregion ThumbAppearanceCallback

		#region TrackAppearanceCallback
		
		/// <summary>
		/// Gets or sets a delegate that resolves the scroll track's appearance in place of the track appearance properties.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ResolveAppearanceCallback TrackAppearanceCallback
		{
			get
			{
				return this.trackAppearanceCallback;
			}
			set
			{
				// When this delegate is set, ResolveScrollTrackAppearance skips the derived
				// default track color and the bar-level control appearance.
				// ResolveScrollTrackSectionAppearance calls it with only the BackColor flag.
				this.trackAppearanceCallback = value;
			}
		}

		#endregion TrackAppearanceCallback

		#region MinimumThumbWidth
		/// <summary>
		/// Determines the MinimumThumbWidth. This value determines the minimum width (in pixels) of the scrollbar thumb.
		/// </summary>
		[LocalizedDescription( "LD_ScrollBarLook_P_MinimumThumbWidth" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( ScrollBarLook.DefaultMinScrollThumbExtent )]
		public int MinimumThumbWidth
		{
			get
			{
				return this.minimumThumbWidth;
			}
			set
			{
				if ( value == this.minimumThumbWidth )
					return;

				// Zero is accepted and is also the default, DefaultMinScrollThumbExtent. Only
				// negative values throw ArgumentOutOfRangeException.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "value", value, SR.GetString( "ValueBelowMinimum", "MinimumThumbWidth", 0 ) );

				this.minimumThumbWidth = value;

				this.NotifyPropChange( ScrollBarPropertyIds.MinimumThumbWidth );
			}
		}

		#endregion MinimumThumbWidth

		#region MinimumThumbHeight
		/// <summary>
		/// Determines the MinimumThumbHeight. This value determines the minimum height (in pixels) of the scrollbar thumb.
		/// </summary>
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ScrollBarLook_P_MinimumThumbHeight" )]
		[DefaultValue( ScrollBarLook.DefaultMinScrollThumbExtent )]
		public int MinimumThumbHeight
		{
			get
			{
				return this.minimumThumbHeight;
			}
			set
			{
				if ( value == this.minimumThumbHeight )
					return;

				// The same rule as MinimumThumbWidth applies: 0 passes, and -1 throws with the
				// 'ValueBelowMinimum' resource text naming this property.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "value", value, SR.GetString( "ValueBelowMinimum", "MinimumThumbHeight", 0 ) );

				this.minimumThumbHeight = value;

				this.NotifyPropChange( ScrollBarPropertyIds.MinimumThumbHeight );
			}
		}

		#endregion MinimumThumbHeight

		#region ViewStyle

		/// <summary>
		/// Specifies the UI element drawing style for the scrollbar element.
		/// </summary>
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ScrollBarLook_P_ViewStyle" )]
		[DefaultValue( ScrollBarViewStyle.Default )]
		public ScrollBarViewStyle ViewStyle
		{
			get
			{
				return this.viewStyle;
			}
			set
			{
				// An unchanged value returns without validation. A new value must be a named
				// ScrollBarViewStyle member. Only Office2007 and Outlook2007 change anything in
				// the three view-style resolvers below.
				if ( this.viewStyle != value )
				{
					if ( !Enum.IsDefined( typeof( ScrollBarViewStyle ), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( ScrollBarViewStyle ) );

					this.viewStyle = value;

					this.NotifyPropChange( ScrollBarPropertyIds.ViewStyle );
				}
			}
		}

		/// <summary>
		/// Indicates if the 'ViewStyle' property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeViewStyle()
		{
			// Default is the only view style that is not persisted.
			return this.viewStyle != ScrollBarViewStyle.Default;
		}

		#endregion ViewStyle

		/// <summary>
		/// Allows an external entity to initialize the underlying AppearancesCollection. This method should not be used.
		/// </summary>
		/// <param name="appearances">The collection that the holders within the look should use for resolving appearances.</param>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void InitializeAppearances( AppearancesCollection appearances )
		{
			// Existing holders are re-bound immediately. Holders that are still null get the
			// collection later, because every getter and setter assigns Collection whenever it
			// touches its holder.
			this.appearances = appearances;

			// Set the 'appearances' collection references.
			if ( this.appearanceHolder != null )
				this.appearanceHolder.Collection = appearances;
			if ( this.appearanceHorizontalHolder != null )
				this.appearanceHorizontalHolder.Collection = appearances;
			if ( this.appearanceVerticalHolder != null )
				this.appearanceVerticalHolder.Collection = appearances;
			if ( this.buttonAppearanceHolder != null )
				this.buttonAppearanceHolder.Collection = appearances;
			if ( this.buttonAppearanceHorizontalHolder != null )
				this.buttonAppearanceHorizontalHolder.Collection = appearances;
			if ( this.buttonAppearanceVerticalHolder != null )
				this.buttonAppearanceVerticalHolder.Collection = appearances;
			if ( this.thumbAppearanceHolder != null )
				this.thumbAppearanceHolder.Collection = appearances;
			if ( this.thumbAppearanceHorizontalHolder != null )
				this.thumbAppearanceHorizontalHolder.Collection = appearances;
			if ( this.thumbAppearanceVerticalHolder != null )
				this.thumbAppearanceVerticalHolder.Collection = appearances;
			if ( this.trackAppearanceHolder != null )
				this.trackAppearanceHolder.Collection = appearances;
			if ( this.trackAppearanceHorizontalHolder != null )
				this.trackAppearanceHorizontalHolder.Collection = appearances;
			if ( this.trackAppearanceVerticalHolder != null )
				this.trackAppearanceVerticalHolder.Collection = appearances;
		}
		/// <summary>
		/// Resets all properties of this object to their default values.
		/// </summary>
		public void Reset()
		{
			// Each Reset call here notifies only when its part was actually set. ViewStyle and the
			// two minimum thumb sizes are not touched by this method.
			this.ResetAppearance();
			this.ResetAppearanceHorizontal();
			this.ResetAppearanceVertical();
			this.ResetButtonAppearance();
			this.ResetButtonAppearanceHorizontal();
			this.ResetButtonAppearanceVertical();
			this.ResetThumbAppearance();
			this.ResetThumbAppearanceHorizontal();
			this.ResetThumbAppearanceVertical();
			this.ResetTrackAppearance();
			this.ResetTrackAppearanceHorizontal();
			this.ResetTrackAppearanceVertical();
			// This resets ShowMinMaxButtons to Default, so that property needs no separate call.
			this.ResetMinMaxButtonsVisible();
			this.ResetScrollBarArrowStyle();
			
			base.ResetTag();
		}

		/// <summary>
		/// Returns true if any property of this object has a value other than its default.
		/// </summary>
		public bool ShouldSerialize()
		{
			// The chain short-circuits at the first part that reports a non-default value.
			return this.ShouldSerializeAppearance()
				|| this.ShouldSerializeAppearanceHorizontal()
				|| this.ShouldSerializeAppearanceVertical()
				|| this.ShouldSerializeButtonAppearance()
				|| this.ShouldSerializeButtonAppearanceHorizontal()
				|| this.ShouldSerializeButtonAppearanceVertical()
				|| this.ShouldSerializeThumbAppearance()
				|| this.ShouldSerializeThumbAppearanceHorizontal()
				|| this.ShouldSerializeThumbAppearanceVertical()
				|| this.ShouldSerializeTrackAppearance()
				|| this.ShouldSerializeTrackAppearanceHorizontal()
				|| this.ShouldSerializeTrackAppearanceVertical()
				|| this.ShouldSerializeMinMaxButtonsVisible()
				|| this.ShouldSerializeScrollBarArrowStyle()
				|| this.ShouldSerializeTag()
				|| this.ShouldSerializeViewStyle()
				;
		}

		/// <summary>
		/// This member overrides <see cref="SubObjectBase.OnDispose"/>.
		/// </summary>
		protected override void OnDispose()
		{
			// Each holder that reports an appearance is unsubscribed before it is reset, so the
			// reset's own change notification does not come back through OnSubObjectPropChanged.
			// The holder is then released.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			if ( this.HasAppearanceHorizontal )
			{
				this.appearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHorizontalHolder.Reset();
				this.appearanceHorizontalHolder = null;
			}

			if ( this.HasAppearanceVertical )
			{
				this.appearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceVerticalHolder.Reset();
				this.appearanceVerticalHolder = null;
			}

			if ( this.HasButtonAppearance )
			{
				this.buttonAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.buttonAppearanceHolder.Reset();
				this.buttonAppearanceHolder = null;
			}

			if ( this.HasButtonAppearanceHorizontal )
			{
				this.buttonAppearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.buttonAppearanceHorizontalHolder.Reset();
				this.buttonAppearanceHorizontalHolder = null;
			}

			if ( this.HasButtonAppearanceVertical )
			{
				this.buttonAppearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.buttonAppearanceVerticalHolder.Reset();
				this.buttonAppearanceVerticalHolder = null;
			}

			if ( this.HasThumbAppearance )
			{
				this.thumbAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.thumbAppearanceHolder.Reset();
				this.thumbAppearanceHolder = null;
			}

			if ( this.HasThumbAppearanceHorizontal )
			{
				this.thumbAppearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.thumbAppearanceHorizontalHolder.Reset();
				this.thumbAppearanceHorizontalHolder = null;
			}

			if ( this.HasThumbAppearanceVertical )
			{
				this.thumbAppearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.thumbAppearanceVerticalHolder.Reset();
				this.thumbAppearanceVerticalHolder = null;
			}

			if ( this.HasTrackAppearance )
			{
				this.trackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.trackAppearanceHolder.Reset();
				this.trackAppearanceHolder = null;
			}

			if ( this.HasTrackAppearanceHorizontal )
			{
				this.trackAppearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.trackAppearanceHorizontalHolder.Reset();
				this.trackAppearanceHorizontalHolder = null;
			}

			if ( this.HasTrackAppearanceVertical )
			{
				this.trackAppearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.trackAppearanceVerticalHolder.Reset();
				this.trackAppearanceVerticalHolder = null;
			}

			// call the base class
			//
			base.OnDispose();
		}

		/// <summary>
		/// This member overrides <see cref="SubObjectBase.OnSubObjectPropChanged"/>.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// The source of a nested change is mapped to the property that owns it by comparing it
			// with each holder's RootAppearance. The first match wins, and the incoming
			// PropChangeInfo is passed along as the inner change. A source that matches no holder
			// is not forwarded.
			if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.Appearance, propChangeInfo );
				return;
			}

			if ( this.HasAppearanceHorizontal && propChangeInfo.Source == this.appearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.AppearanceHorizontal, propChangeInfo );
				return;
			}

			if ( this.HasAppearanceVertical && propChangeInfo.Source == this.appearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.AppearanceVertical, propChangeInfo );
				return;
			}

			if ( this.HasButtonAppearance && propChangeInfo.Source == this.buttonAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance, propChangeInfo );
				return;
			}

			if ( this.HasButtonAppearanceHorizontal && propChangeInfo.Source == this.buttonAppearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceHorizontal, propChangeInfo );
				return;
			}

			if ( this.HasButtonAppearanceVertical && propChangeInfo.Source == this.buttonAppearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceVertical, propChangeInfo );
				return;
			}
			
			if ( this.HasThumbAppearance && propChangeInfo.Source == this.thumbAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance, propChangeInfo );
				return;
			}
			if ( this.HasThumbAppearanceHorizontal && propChangeInfo.Source == this.thumbAppearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceHorizontal, propChangeInfo );
				return;
			}
			if ( this.HasThumbAppearanceVertical && propChangeInfo.Source == this.thumbAppearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceVertical, propChangeInfo );
				return;
			}

			if ( this.HasTrackAppearance && propChangeInfo.Source == this.trackAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance, propChangeInfo );
				return;
			}

			if ( this.HasTrackAppearanceHorizontal && propChangeInfo.Source == this.trackAppearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceHorizontal, propChangeInfo );
				return;
			}

			if ( this.HasTrackAppearanceVertical && propChangeInfo.Source == this.trackAppearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceVertical, propChangeInfo );
				return;
			}
		}
		#region Opts Methods

		#region ResolveButtonAppearance

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		[Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead." )]
		public void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The obsolete overloads all assume a vertical scroll bar.
			this.ResolveButtonAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		/// <param name="orientation">The scrollbar's orientation.</param>
		public void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// This public entry uses control settings only: ControlOnly order, no roles, no
			// callback used yet, and the look's own ViewStyle.
			this.ResolveButtonAppearance( ref appearance, ref requestedProps, orientation, null, null, new ResolutionOrderInfo( ResolutionOrder.ControlOnly ), false, this.ViewStyle );
		}

		/// <summary>
		/// The steps run in this order: button role when the style comes first, then control button
		/// settings, then button role when the style comes last. Next come the button defaults
		/// (centred image alignment, view-style colours, image suppression), and finally the
		/// bar-level resolver with defaults turned off. wasCallBackUsed arrives true from thumb
		/// resolution when ThumbAppearanceCallback ran.
		/// </summary>
		internal void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, UIRole buttonRole, UIRole scrollBarRole, ResolutionOrderInfo order, bool wasCallBackUsed, ScrollBarViewStyle viewStyle )
		{
			// apply role settings if order is Control->Style
			if ( buttonRole != null && order.UseStyleBefore )
				buttonRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// The callback and the property merges are exclusive. When ButtonAppearanceCallback is
			// set, none of the three button appearances is merged.
			if ( order.UseControlInfo && !wasCallBackUsed )
			{
				if ( this.ButtonAppearanceCallback != null )
				{
					this.ButtonAppearanceCallback( ref appearance, ref requestedProps );
					// This flag is carried into ResolveAppearance, so the bar-level callback and
					// appearances are skipped too, and that method returns before applying any
					// default colours.
					wasCallBackUsed = true;
				}
				else
				{
					// At most one orientation-specific appearance applies, chosen by orientation.
					// The general ButtonAppearance is merged after it.
					if ( this.HasButtonAppearanceHorizontal
						&& orientation == Orientation.Horizontal )
					{
						this.ButtonAppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					}
					else if ( this.HasButtonAppearanceVertical && orientation == Orientation.Vertical )
					{
						this.ButtonAppearanceVertical.MergeData( ref appearance, ref requestedProps );
					}

					// Merge the standard button appearance into result
					//
					if(this.HasButtonAppearance)
						this.ButtonAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			// apply role settings if order is Style->Control
			if ( buttonRole != null && order.UseStyleAfter )
				buttonRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// Arrow glyph images default to centred in both directions when no earlier step set an
			// alignment.
			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			// View-style colours run after the role and control merges. They act only on
			// properties that are still requested and not yet set.
			ResolveScrollButtonViewStyle( ref appearance, ref requestedProps, orientation, viewStyle );

			// The Image flag is removed without assigning an image. The bar-level role and
			// appearances resolved next are therefore no longer asked to supply an image for the
			// button.
			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.Image ) )
			{
				requestedProps &= ~AppearancePropFlags.Image;
			}

			// shouldResolveDefaults is false here, so the SystemColors fallbacks in
			// ResolveAppearance are not applied to buttons. Only the public three-argument
			// ResolveAppearance turns them on.
			this.ResolveAppearance(ref appearance, ref requestedProps, orientation, scrollBarRole, order, wasCallBackUsed, viewStyle, false);
		}

		#endregion ResolveButtonAppearance
		
		#region ResolveScrollThumbAppearance

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		[Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead." )]
		public void ResolveScrollThumbAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveScrollThumbAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		/// <param name="orientation">The scrollbar's orientation.</param>
		public void ResolveScrollThumbAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			this.ResolveScrollThumbAppearance( ref appearance, ref requestedProps, orientation, null, null, new ResolutionOrderInfo( ResolutionOrder.ControlOnly ), this.ViewStyle );
		}
		
		/// <summary>
		/// Thumb role and thumb settings are applied first, then the thumb view-style colours.
		/// Control then passes to ResolveButtonAppearance with a null button role, so the button
		/// role never styles the thumb, while the button control appearances still can when no
		/// thumb callback ran.
		/// </summary>
		internal void ResolveScrollThumbAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, UIRole thumbRole, UIRole scrollBarRole, ResolutionOrderInfo order, ScrollBarViewStyle viewStyle)
		{
			bool wasCallBackUsed = false;

			// apply role settings if order is Control->Style
			if ( thumbRole != null && order.UseStyleBefore )
				thumbRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// Unlike the button resolver, thumb resolution always starts with no callback used,
			// because nothing runs before it in the chain.
			if ( order.UseControlInfo )
			{
				if ( this.ThumbAppearanceCallback != null )
				{
					this.ThumbAppearanceCallback( ref appearance, ref requestedProps );
					wasCallBackUsed = true;
				}
				else
				{
					if ( this.HasThumbAppearanceHorizontal
						&& orientation == Orientation.Horizontal )
					{
						this.ThumbAppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					}
					else if ( this.HasThumbAppearanceVertical && orientation == Orientation.Vertical )
					{
						this.ThumbAppearanceVertical.MergeData( ref appearance, ref requestedProps );
					}

					// Merge the standard thumb appearance into result
					//
					if(this.HasThumbAppearance)
						this.ThumbAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			// apply role settings if order is Style->Control
			if ( thumbRole != null && order.UseStyleAfter )
				thumbRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// Thumb view-style colours are set before the button step. The button view-style
			// colours that run afterwards only fill properties that are still requested and unset.
			ResolveScrollThumbViewStyle( ref appearance, ref requestedProps, orientation, viewStyle);

			// wasCallBackUsed is forwarded, so a thumb callback also suppresses the button and
			// bar-level control settings. scrollBarRole is passed through unchanged.
			this.ResolveButtonAppearance( ref appearance, ref requestedProps, orientation, null, scrollBarRole, order, wasCallBackUsed, viewStyle );
		}

		/// <summary>
		/// Only Office2007 and Outlook2007 change anything here; every other view style leaves
		/// appearance and requestedProps untouched. Each property is set only when it is requested
		/// and not yet set, and its flag is then cleared so later steps skip it.
		/// </summary>
		internal void ResolveScrollThumbViewStyle( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, ScrollBarViewStyle viewStyle )
		{
			switch ( viewStyle )
			{
				case ScrollBarViewStyle.Office2007:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
						( requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						if ( orientation == Orientation.Horizontal )
							appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor;
						else
							appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
					{
						if ( orientation == Orientation.Horizontal )
							appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor2;
						else
							appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor2;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
					{
						// The origin of the glass gradient follows orientation: top-based for a
						// horizontal bar and left-based for a vertical one.
						switch ( orientation )
						{
							case Orientation.Horizontal:

								appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
							case Orientation.Vertical:

								appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
						}
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) &&
						( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
					{
						appearance.BorderColor = Office2007ColorTable.Colors.ScrollbarThumbBorderColor;

						requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
					}
					
					// Themed element drawing is made transparent for the thumb under this view
					// style, as it is for the track and the buttons.
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) &&
						( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;

						requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
				// This sets the same properties as Office2007, but BackColor and BackColor2 take
				// the dark and light ends of the Outlook thumb gradient for the given orientation.
				case ScrollBarViewStyle.Outlook2007:
					
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 
						( requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						if ( orientation == Orientation.Horizontal )
							appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalGradientDark;
						else
							appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalGradientDark;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
					{
						if ( orientation == Orientation.Horizontal )
							appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalGradientLight;
						else
							appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalGradientLight;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
					{
						switch ( orientation )
						{
							case Orientation.Horizontal:
								
								appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
							case Orientation.Vertical:
								
								appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
						}
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) &&
						( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
					{
						appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarThumbBorderColor;

						requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) &&
						( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;

						requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
			}
			
		}

		/// <summary>
		/// This is the track counterpart of ResolveScrollThumbViewStyle. It follows the same
		/// requested-and-unset rule and has no effect for other view styles.
		/// </summary>
		internal void ResolveScrollTrackViewStyle( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, ScrollBarViewStyle viewStyle )
		{
			switch ( viewStyle )
			{
				case ScrollBarViewStyle.Office2007:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
						( requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						if ( orientation == Orientation.Horizontal )
							appearance.BackColor = Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor;
						else
							appearance.BackColor = Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
					{
						if ( orientation == Orientation.Horizontal )
							appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor2;
						else
							appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor2;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
					{
						// The gradient style depends on both orientation and the current colour
						// scheme. For a vertical bar, Blue gets GlassLeft20 and Black gets
						// Horizontal. For any other scheme no style is assigned, yet the flag is
						// still cleared below.
						Office2007ColorScheme colorScheme = Office2007ColorTable.ColorScheme;

						switch ( orientation )
						{
							case Orientation.Horizontal:

								switch ( colorScheme )
								{
									case Office2007ColorScheme.Black:
									
										appearance.BackGradientStyle = GradientStyle.GlassBottom20;
										break;
									case Office2007ColorScheme.Blue:

										appearance.BackGradientStyle = GradientStyle.None;
										break;
								}
								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;

								break;

							case Orientation.Vertical:

								switch ( colorScheme )
								{
									case Office2007ColorScheme.Black:

										appearance.BackGradientStyle = GradientStyle.Horizontal;
										break;
									case Office2007ColorScheme.Blue:

										appearance.BackGradientStyle = GradientStyle.GlassLeft20;
										break;
								}
								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;

								break;
						}
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) &&
						( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;

						requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
				// Outlook track colours do not vary with orientation; only the gradient style
				// does.
				case ScrollBarViewStyle.Outlook2007:

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 
						( requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientDark;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientLight;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
					{
						Office2007ColorScheme colorScheme = Office2007ColorTable.ColorScheme;

						switch ( orientation )
						{
							case Orientation.Horizontal:
								
								appearance.BackGradientStyle = GradientStyle.GlassTop20;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
							case Orientation.Vertical:
								
								appearance.BackGradientStyle = GradientStyle.GlassLeft20;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
						}
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) &&
						( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;

						requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
			}
		}

		/// <summary>
		/// This is the button counterpart of the thumb and track view-style resolvers, and it
		/// follows the same requested-and-unset rule.
		/// </summary>
		internal void ResolveScrollButtonViewStyle( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, ScrollBarViewStyle viewStyle )
		{
			switch ( viewStyle )
			{
				case ScrollBarViewStyle.Office2007:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
						( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
					{
						// The glyph colour depends on the colour scheme. Both choices use alpha
						// 200 with equal red, green and blue components. Under any other scheme
						// the ForeColor flag stays requested for later steps.
						if ( Office2007ColorTable.ColorScheme == Office2007ColorScheme.Blue )
						{
							appearance.ForeColor = Color.FromArgb( 200, 0x42, 0x42, 0x42 );

							requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
						}
						else if ( Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black )
						{
							appearance.ForeColor = Color.FromArgb( 200, 0xca, 0xca, 0xca );

							requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
						}
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
						( requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						// Only vertical buttons borrow the vertical track colours here. On a
						// horizontal bar, BackColor and BackColor2 remain requested and are left
						// to later steps.
						if ( orientation == Orientation.Vertical )
						{
							appearance.BackColor = Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor;

							requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
						}
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
					{
						if ( orientation == Orientation.Vertical )
						{
							appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor2;

							requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
						}
					}

					// These are the same gradient choices as the Office2007 track, so buttons and
					// track share a gradient for a given orientation and scheme.
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
					{
						Office2007ColorScheme colorScheme = Office2007ColorTable.ColorScheme;

						switch ( orientation )
						{
							case Orientation.Horizontal:

								switch ( colorScheme )
								{
									case Office2007ColorScheme.Black:
									
										appearance.BackGradientStyle = GradientStyle.GlassBottom20;
										break;
									case Office2007ColorScheme.Blue:

										appearance.BackGradientStyle = GradientStyle.None;
										break;
								}
								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;

								break;

							case Orientation.Vertical:

								switch ( colorScheme )
								{
									case Office2007ColorScheme.Black:

										appearance.BackGradientStyle = GradientStyle.Horizontal;
										break;
									case Office2007ColorScheme.Blue:

										appearance.BackGradientStyle = GradientStyle.GlassLeft20;
										break;
								}
								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;

								break;
						}
					}
					
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) &&
						( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;

						requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
				// Outlook buttons reuse the Outlook track gradient colours and add a dedicated
				// ForeColor for the glyph.
				case ScrollBarViewStyle.Outlook2007:

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && 
						( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
					{
						appearance.ForeColor = Office2007ColorTable.Colors.OutlookScrollbarButtonForeColor;

						requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
					}
					
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 
						( requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientDark;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) &&
						( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientLight;

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) &&
						( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
					{
						Office2007ColorScheme colorScheme = Office2007ColorTable.ColorScheme;

						switch ( orientation )
						{
							case Orientation.Horizontal:
								
								appearance.BackGradientStyle = GradientStyle.GlassTop20;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
							case Orientation.Vertical:
								
								appearance.BackGradientStyle = GradientStyle.GlassLeft20;

								requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
								break;
						}
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) &&
						( requestedProps & AppearancePropFlags.ThemedElementAlpha ) != 0 )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;

						requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
			}
		}
		#endregion ResolveScrollThumbAppearance

		#region ResolveScrollTrackAppearance

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		[Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead." )]
		public void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveScrollTrackAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		/// <param name="orientation">The scrollbar's orientation.</param>
		public void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// This public entry uses no roles and ControlOnly order.
			this.ResolveScrollTrackAppearance( ref appearance, ref requestedProps, orientation, null, null, new ResolutionOrderInfo( ResolutionOrder.ControlOnly ), viewStyle );
		}
		
		/// <summary>
		/// The steps run in this order: track role and track settings, track view-style colours,
		/// the derived default BackColor, and then the bar-level resolver with defaults turned off.
		/// </summary>
		internal void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, UIRole trackRole, UIRole scrollBarRole, ResolutionOrderInfo order, ScrollBarViewStyle viewStyle )
		{
			// apply role settings if order is Control->Style
			if ( trackRole != null && order.UseStyleBefore )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// Set when the appearance was supplied by the callback
			//
			bool didUseCustomBackColor = false;

			if ( order.UseControlInfo )
			{
				if ( this.TrackAppearanceCallback != null )
				{
					this.TrackAppearanceCallback( ref appearance, ref requestedProps );
					// Besides skipping the derived default BackColor below, this flag is passed to
					// ResolveAppearance as wasCallBackUsed. A track callback therefore shuts out
					// the bar-level callback and appearances as well.
					didUseCustomBackColor = true;
				}
				else
				{
					if ( this.HasTrackAppearanceHorizontal
						&& orientation == Orientation.Horizontal )
					{
						this.TrackAppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					}
					else if ( this.HasTrackAppearanceVertical && orientation == Orientation.Vertical )
					{
						this.TrackAppearanceVertical.MergeData( ref appearance, ref requestedProps );
					}

					// Merge the standard track appearance into result
					//
					if ( this.HasTrackAppearance )
					{
						this.TrackAppearance.MergeData( ref appearance, ref requestedProps );
					}
				}
			}

			// apply role settings if order is Style->Control
			if ( trackRole != null && order.UseStyleAfter )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// View-style colours run before the derived default. Under Office2007 or Outlook2007 a
			// requested, unset BackColor is already filled here, so ResolveDefaultTrackBackColor
			// is not reached for it.
			ResolveScrollTrackViewStyle( ref appearance, ref requestedProps, orientation, viewStyle );

			// Only resolve the default back color when no callback supplied the colors
			if (!didUseCustomBackColor && Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
				this.ResolveDefaultTrackBackColor( ref appearance, ref requestedProps, orientation, scrollBarRole, order );

			// Defaults are off here. Any BackColor the track still needed has already been settled
			// above.
			this.ResolveAppearance(ref appearance, ref requestedProps, orientation, scrollBarRole, order, didUseCustomBackColor, viewStyle, false);
		}
		#endregion ResolveScrollTrackAppearance

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		[Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead." )]
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance based on what properties the UI element needs.
		/// </summary>
		/// <param name="appearance">The appearance to resolve. Passed by reference.</param>
		/// <param name="requestedProps">The properties that need to be resolved. Passed by reference.</param>
		/// <param name="orientation">The scrollbar's orientation.</param>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// This is the only call in this class that passes shouldResolveDefaults as true, so
			// only direct callers of this overload get the SystemColors fallbacks.
			this.ResolveAppearance( ref appearance, ref requestedProps, orientation, null, new ResolutionOrderInfo( ResolutionOrder.ControlOnly ), false, this.ViewStyle, true );
		}

		/// <summary>
		/// This bar-level step is shared by all the part resolvers. When wasCallBackUsed is true,
		/// only the scroll bar role is applied, and the method returns before any defaults.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, UIRole scrollBarRole, ResolutionOrderInfo order, bool wasCallBackUsed, ScrollBarViewStyle viewStyle, bool shouldResolveDefaults )
		{
			if ( scrollBarRole != null && order.UseStyleBefore )
				scrollBarRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// Control settings apply only when the order allows control information and no
			// part-level callback has already taken over.
			if ( order.UseControlInfo && !wasCallBackUsed )
			{
				if ( this.AppearanceCallback != null )
					this.AppearanceCallback( ref appearance, ref requestedProps );
				else
				{
					if ( this.HasAppearanceHorizontal
						&& orientation == Orientation.Horizontal )
					{
						this.AppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					}
					else if ( this.HasAppearanceVertical && orientation == Orientation.Vertical )
					{
						this.AppearanceVertical.MergeData( ref appearance, ref requestedProps );
					}

					// Merge the standard appearance into result
					//
					if(this.HasAppearance)
						this.Appearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			// apply role settings if order is Style->Control
			if ( scrollBarRole != null && order.UseStyleAfter )
				scrollBarRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// The method returns here, so a part resolved by a callback receives no fallback
			// colours from this method.
			if ( wasCallBackUsed )
				return;

			if (shouldResolveDefaults)
			{

				// This must run before the BackColor default, so that only a BackColor set
				// explicitly by an earlier step is copied into BorderColor3DBase. If it ran after
				// the next block, SystemColors.Control would be copied whenever nothing had been
				// set.
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) &&
					( requestedProps & AppearancePropFlags.BorderColor3DBase ) != 0 )
				{
					appearance.BorderColor3DBase = appearance.BackColor;

					requestedProps = requestedProps & ~AppearancePropFlags.BorderColor3DBase;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					// These fallbacks are the standard system control colours, used only when no
					// role, appearance or callback supplied a value.
					appearance.BackColor = SystemColors.Control;

					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = SystemColors.ControlText;

					requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
				}

				// Only the two Office-style view styles supply a border colour. For any other
				// style the flag is left requested.
				if ( (requestedProps & AppearancePropFlags.BorderColor) != 0 )
				{
					if (!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						switch ( viewStyle )
						{
							case ScrollBarViewStyle.Office2007:
								appearance.BorderColor = Office2007ColorTable.Colors.ScrollBarBorderColor;

								requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
								break;
							case ScrollBarViewStyle.Outlook2007:
								appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarBorderColor;

								requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// The track trough colour is derived from the scroll bar's back colour rather than from
		/// track settings. The base colour comes from the role when it is consulted first and has
		/// one, otherwise from the orientation-specific and then the general bar appearance, and
		/// otherwise from the role when it is consulted last. BackColor is always cleared from
		/// requestedProps at the end.
		/// </summary>
		private void ResolveDefaultTrackBackColor( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, UIRole scrollBarRole, ResolutionOrderInfo order )
		{
			Color backColor = Color.Empty;

			bool resolveAppearance = false;

			// When the role is consulted first and has its own BackColor, that colour is fetched
			// further down into a scratch AppearanceData instead of here.
			if ( order.UseStyleBefore
				&& scrollBarRole != null
				&& scrollBarRole.HasAppearancePropertyBeenSet( RoleState.Normal, AppearancePropFlags.BackColor ) )
			{
				resolveAppearance = true;
			}
			else if ( order.UseControlInfo )
			{
				// An orientation-specific appearance takes priority over the general Appearance,
				// matching the merge order in ResolveAppearance.
				if ( orientation == Orientation.Horizontal && this.HasAppearanceHorizontal
					&& this.AppearanceHorizontal.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					backColor = this.AppearanceHorizontal.BackColor;
				}
				else if ( orientation == Orientation.Vertical && this.HasAppearanceVertical
					&& this.AppearanceVertical.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					backColor = this.AppearanceVertical.BackColor;
				}
				else if ( this.HasAppearance && this.Appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					backColor = this.Appearance.BackColor;
			}

			// The role consulted last is used only when no control appearance supplied a colour.
			if ( order.UseStyleAfter && backColor.IsEmpty && scrollBarRole != null
				&& scrollBarRole.HasAppearancePropertyBeenSet( RoleState.Normal, AppearancePropFlags.BackColor ) )
			{
				resolveAppearance = true;
			}

			if ( resolveAppearance )
			{
				// A fresh AppearanceData that requests only BackColor keeps the role from writing
				// anything into the caller's appearance.
				AppearanceData scrollBarRoleAppData = new AppearanceData();
				AppearancePropFlags scrollBarRoleFlags = AppearancePropFlags.BackColor;
				scrollBarRole.ResolveAppearance( ref scrollBarRoleAppData, ref scrollBarRoleFlags, RoleState.Normal );
				backColor = scrollBarRoleAppData.BackColor;
			}

			// Color equality below also compares known-colour identity. A colour built with
			// Color.FromArgb with the same ARGB as SystemColors.Control therefore does not match
			// and goes through LightLight instead.
			if ( !( backColor.IsEmpty ) )
			{
				// If the back color of our scrollbar is the same as the default control color
				// we want to use the scrollbar system color (i.e. SystemColors.ScrollBar). In
				// all other cases, we want to light the color up by 255 and use that as our trough
				//
				if ( backColor == SystemColors.Control )
					appearance.BackColor = SystemColors.ScrollBar;
				else
					appearance.BackColor = DrawUtility.LightLight( backColor );
			}
			else
			{
				// With no base colour and no active XP theme, the trough is ControlLightLight with
				// a 50 percent hatch over Control, each part applied only if still requested and
				// unset. With an active theme it is plain ControlLight.
				if ( !XPThemes.IsThemeActive )
				{
					appearance.BackColor = SystemColors.ControlLightLight;

					if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 &&
						!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = SystemColors.Control;
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					if ( ( requestedProps & AppearancePropFlags.BackHatchStyle ) != 0 &&
						!appearance.HasPropertyBeenSet( AppearancePropFlags.BackHatchStyle ) )
					{
						appearance.BackHatchStyle =
							BackHatchStyle.Percent50;
						requestedProps = requestedProps & ~AppearancePropFlags.BackHatchStyle;
					}
				}
				else
				{
					appearance.BackColor = SystemColors.ControlLight;
				}
			}

			// The flag is cleared unconditionally, so later steps treat the track BackColor as
			// settled even when only a fallback was applied.
			requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
		}

		/// <summary>
		/// This resolves a track section whose look depends on button state. While the state holds
		/// both the mouse-down and mouse-over bits, the section gets an inverted track colour.
		/// Otherwise an unresolved back colour is given transparent alpha.
		/// </summary>
		internal void ResolveScrollTrackSectionAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, UIRole trackRole, UIRole scrollBarRole, ResolutionOrderInfo order, UIElementButtonState state )
		{
			bool wasCallBackUsed = false;

			// apply role settings if order is Control->Style
			if ( trackRole != null && order.UseStyleBefore )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			// Both bits of MouseDownAndOver must be present. Mouse-down alone, or hover alone,
			// counts as not pressed.
			bool thumbIsPressed = ( state & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver;

			// Only BackColor is requested from the track callback and track appearances, through a
			// separate flags copy, so no other track property leaks into the section.
			if( order.UseControlInfo &&
				thumbIsPressed &&
				Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
			{	
				AppearancePropFlags flags = AppearancePropFlags.BackColor;

				if ( this.TrackAppearanceCallback != null )
					this.TrackAppearanceCallback( ref appearance, ref flags );
				else
				{
					if ( this.HasTrackAppearanceHorizontal
						&& orientation == Orientation.Horizontal )
					{
						this.TrackAppearanceHorizontal.MergeData( ref appearance, ref flags );
					}
					else if ( this.HasTrackAppearanceVertical && orientation == Orientation.Vertical )
					{
						this.TrackAppearanceVertical.MergeData( ref appearance, ref flags );
					}

					if(this.HasTrackAppearance)
						this.TrackAppearance.MergeData( ref appearance, ref flags );
				}

				// flags reaching 0 means one of the sources supplied BackColor. The XOR then
				// removes the BackColor bit, which ShouldSetAppearanceProperty reported as needed
				// just above, and marks the colour for inversion below.
				if ( flags == 0 )
				{
					requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
					wasCallBackUsed = true;
				}
			}

			// apply role settings if order is Style->Control
			if ( trackRole != null && order.UseStyleAfter )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			bool backColorNeedsResolving = Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor );

			// When the section is pressed and still has no BackColor, the derived trough colour is
			// used instead and is then inverted like a supplied one.
			if ( thumbIsPressed )
			{
				if ( backColorNeedsResolving )
				{
					this.ResolveDefaultTrackBackColor( ref appearance, ref requestedProps, orientation, scrollBarRole, order );
					wasCallBackUsed = true;


					// This keeps the transparent-alpha step at the end from applying to a pressed
					// section.
					backColorNeedsResolving = false;
				}
			}

			if ( wasCallBackUsed )
			{
				bool backColor2NeedsResolving = Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2 );

				// Each channel becomes 255 minus its value, giving the colour's negative with full
				// alpha. For example, (212, 208, 200) becomes (43, 47, 55).
				if ( !( appearance.BackColor.IsEmpty ) )
				{
					Color backColor = appearance.BackColor;

					int red = Math.Abs( backColor.R - 255 );
					int green = Math.Abs( backColor.G - 255 );
					int blue = Math.Abs( backColor.B - 255 );

					appearance.BackColor = Color.FromArgb( red, green, blue );

					if ( backColor2NeedsResolving )
					{
						// ToArgb compares only the 32-bit value, so any colour numerically equal
						// to SystemColors.Control takes this branch, and BackColor2 becomes the
						// inverted ControlLightLight. Otherwise BackColor2 equals the inverted
						// BackColor.
						if ( backColor.ToArgb() == SystemColors.Control.ToArgb() )
						{
							red = Math.Abs( SystemColors.ControlLightLight.R - 255 );
							green = Math.Abs( SystemColors.ControlLightLight.G - 255 );
							blue = Math.Abs( SystemColors.ControlLightLight.B - 255 );

							appearance.BackColor2 = Color.FromArgb( red, green, blue );
						}
						else
						{
							appearance.BackColor2 = appearance.BackColor;
						}

						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;

						// A hatch is added only when the two colours differ, since a 50 percent
						// hatch of a colour over itself would look solid.
						if ( appearance.BackColor != appearance.BackColor2 )
						{
							if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackHatchStyle ) )
							{
								appearance.BackHatchStyle = BackHatchStyle.Percent50;
							}
						}
					}
				}
			}

			// When the section is not pressed and BackColor is still unresolved, it gets
			// transparent back-colour alpha. The XOR removes the BackColorAlpha flag that was
			// checked in the same condition.
			if ( backColorNeedsResolving && Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha ) )
			{
				appearance.BackColorAlpha = Alpha.Transparent;

				requestedProps = requestedProps ^ AppearancePropFlags.BackColorAlpha;
			}
		}
		#endregion ResolveAppearance
		#endregion Opts Methods

		#region Clone

		/// <summary>
		/// Creates a deep copy of this object.
		/// </summary>
		/// <returns>A deep copy of this object.</returns>
		public ScrollBarLook Clone()
		{
			// The clone shares this look's AppearancesCollection. Each part is cloned and assigned
			// through its property setter, which creates and subscribes the clone's own holder.
			ScrollBarLook clone = new ScrollBarLook( this.appearances );

			if ( this.HasAppearance )
				clone.Appearance = (AppearanceBase)this.Appearance.Clone();
			if ( this.HasAppearanceHorizontal )
				clone.AppearanceHorizontal = (AppearanceBase)this.AppearanceHorizontal.Clone();
			if ( this.HasAppearanceVertical )
				clone.AppearanceVertical = (AppearanceBase)this.AppearanceVertical.Clone();
			if ( this.HasButtonAppearance )
				clone.ButtonAppearance = (AppearanceBase)this.ButtonAppearance.Clone();
			if ( this.HasButtonAppearanceHorizontal )
				clone.ButtonAppearanceHorizontal = (AppearanceBase)this.ButtonAppearanceHorizontal.Clone();
			if ( this.HasButtonAppearanceVertical )
				clone.ButtonAppearanceVertical = (AppearanceBase)this.ButtonAppearanceVertical.Clone();
			if ( this.HasThumbAppearance )
				clone.ThumbAppearance = (AppearanceBase)this.ThumbAppearance.Clone();
			if ( this.HasThumbAppearanceHorizontal )
				clone.ThumbAppearanceHorizontal = (AppearanceBase)this.ThumbAppearanceHorizontal.Clone();
			if ( this.HasThumbAppearanceVertical )
				clone.ThumbAppearanceVertical = (AppearanceBase)this.ThumbAppearanceVertical.Clone();
			if ( this.HasTrackAppearance )
				clone.TrackAppearance = (AppearanceBase)this.TrackAppearance.Clone();
			if ( this.HasTrackAppearanceHorizontal )
				clone.TrackAppearanceHorizontal = (AppearanceBase)this.TrackAppearanceHorizontal.Clone();
			if ( this.HasTrackAppearanceVertical )
				clone.TrackAppearanceVertical = (AppearanceBase)this.TrackAppearanceVertical.Clone();

			// save value so we don't doa property change since they are the same anyway
			clone.showMinMaxButtons = this.showMinMaxButtons;
			clone.viewStyle = this.viewStyle;
			clone.minimumThumbWidth = this.minimumThumbWidth;
			clone.minimumThumbHeight = this.minimumThumbHeight;

			// This goes through the setter: Default is a no-op there, and any other value is
			// validated and raises a notification on the clone. The four callbacks are not copied
			// to the clone.
			clone.ScrollBarArrowStyle = this.scrollBarArrowStyle;
			return clone;
		}

		#endregion Clone

		#region Constants

		/// <summary>
		/// This is the shared default for both minimum thumb sizes, used by the field initializers
		/// and the DefaultValue attributes. The setters accept it, since they reject only negative
		/// values.
		/// </summary>
		internal const int DefaultMinScrollThumbExtent = 0;

		#endregion

		#region Member variables


		private const ScrollBarArrowStyle scrollBarArrowStyleDefault = ScrollBarArrowStyle.Default;

		/// <summary>
		/// A three-state value keeps 'not set' distinct from False, which
		/// GetShowMinMaxButtonsResolved needs when combining the look with role settings.
		/// </summary>
		private	DefaultableBoolean			showMinMaxButtons				= DefaultableBoolean.Default;
		private ScrollBarArrowStyle			scrollBarArrowStyle				= ScrollBarArrowStyle.Default;

		/// <summary>
		/// This is the one collection that every holder is bound to. Clone hands the same reference
		/// to the copy.
		/// </summary>
		private AppearancesCollection		appearances						= null;
		/// <summary>
		/// Holders stay null until a getter, setter, Clone or deserialization creates them. Every
		/// other access in this class checks for null or a Has property first.
		/// </summary>
		private AppearanceHolder			appearanceHolder				= null;
		private AppearanceHolder			buttonAppearanceHolder			= null;
		private AppearanceHolder			thumbAppearanceHolder			= null;
		private AppearanceHolder			trackAppearanceHolder			= null;
		private AppearanceHolder			appearanceHorizontalHolder		= null;
		private AppearanceHolder			appearanceVerticalHolder		= null;
		private AppearanceHolder			buttonAppearanceHorizontalHolder= null;
		private AppearanceHolder			buttonAppearanceVerticalHolder	= null;
		private AppearanceHolder			thumbAppearanceHorizontalHolder = null;
		private AppearanceHolder			thumbAppearanceVerticalHolder	= null;
		private AppearanceHolder			trackAppearanceHorizontalHolder = null;
		private AppearanceHolder			trackAppearanceVerticalHolder	= null;
		/// <summary>
		/// These optional delegates replace the matching appearance merges during resolution. They
		/// are neither serialized nor cloned.
		/// </summary>
		private ResolveAppearanceCallback	appearanceCallback				= null;
		private ResolveAppearanceCallback	buttonAppearanceCallback		= null;
		private ResolveAppearanceCallback	thumbAppearanceCallback			= null;
		private ResolveAppearanceCallback	trackAppearanceCallback			= null;
		private int							minimumThumbWidth				= ScrollBarLook.DefaultMinScrollThumbExtent;		
		private int							minimumThumbHeight				= ScrollBarLook.DefaultMinScrollThumbExtent;
		private ScrollBarViewStyle			viewStyle						= ScrollBarViewStyle.Default;
		#endregion Member variables

		#region ISupportPresets Interface

		/// <summary>
		/// For a PresetType without the Appearance bit, the returned array is empty.
		/// </summary>
		string [] ISupportPresets.GetPresetProperties( PresetType presetType )
		{
			System.Collections.ArrayList properties = new System.Collections.ArrayList();

			// The bitwise test means a combined preset type that includes Appearance also
			// qualifies.
			if( ( PresetType.Appearance & presetType ) == PresetType.Appearance )
			{
				properties.Add( "Appearance" );
				properties.Add( "AppearanceHorizontal" );
				properties.Add( "AppearanceVertical" );
				properties.Add( "ButtonAppearance" );
				properties.Add( "ButtonAppearanceHorizontal" );
				properties.Add( "ButtonAppearanceVertical" );
				properties.Add( "ThumbAppearance" );
				properties.Add( "ThumbAppearanceHorizontal" );
				properties.Add( "ThumbAppearanceVertical" );
				properties.Add( "TrackAppearance" );
				properties.Add( "TrackAppearanceHorizontal" );
				properties.Add( "TrackAppearanceVertical" );
				properties.Add( "MinMaxButtonsVisible" );
				properties.Add( "ScrollBarArrowStyle" );
			}

			return (string[]) properties.ToArray( typeof( string ) );
		}

		string ISupportPresets.GetPresetTargetTypeName()
		{
			return "ScrollBarLook";
		}

		#endregion ISupportPresets Interface

		#region ScrollBarArrowStyle Helpers

		/// <summary>
		/// Returns resolved value of <see cref="ScrollBarLook.ScrollBarArrowStyle"/> property taking into account any <see cref="Infragistics.Win.AppStyling.StyleSet"/>/<see cref="Infragistics.Win.AppStyling.StyleSetPropertyCollection"/> and <see cref="ScrollBarLook.ScrollBarArrowStyle"/> settings applied to specified control.
		/// </summary>
		/// <param name="owningControl"> <see cref="Infragistics.Win.Misc.UltraWinScrollBar.UltraScrollBar"/>, <see cref="Infragistics.Win.UltraWinComboBox.UltraComboEditor"/>, or <see cref="Infragistics.Win.UltraWinEditor.UltraCalculator"/>. The <see cref="ScrollBarLook.ScrollBarArrowStyle"/> property may be specified within control's own <see cref="Look"/> property, Application wide <see cref="AppStyling.StyleSet"/>/<see cref="AppStyling.StyleSetPropertyCollection"/> or thru scope of <see cref="Appearances"/>, <see cref="StyleSetName"/>. This parameter also helps in deciding whether<see cref="AppStyling.StyleSetPropertyCollection"/> properties should be taken into account or not.</param>
		public ScrollBarArrowStyle GetScrollBarArrowStyleResolved( IUltraControl owningControl )
		{
			// A null control throws ArgumentNullException without a parameter name. The static
			// overload below accepts a null look or a null role instead.
			if( owningControl == null )
			{
				throw new System.ArgumentNullException();
			}

			return GetScrollBarArrowStyleResolved( this, owningControl.ComponentRole );
		}

		/// <summary>
		/// This gathers the role value (looked up under the 'ScrollBar' role and the property's
		/// name), the look's own value and the resolution order.
		/// StyleUtilities.CalculateResolvedValue then chooses between them. With no role the order
		/// falls back to ControlOnly, with Default passed as the system default and OneAtEachEnd as
		/// the final default.
		/// </summary>
		internal static ScrollBarArrowStyle GetScrollBarArrowStyleResolved( ScrollBarLook look, ComponentRole componentRole )
		{
			object rolePropertyValue = ( componentRole == null ) ? null : componentRole.GetProperty( "ScrollBar", "ScrollBarArrowStyle" );
			object lookPropertyValue = ( look == null ) ? null : (object)look.ScrollBarArrowStyle;
			ResolutionOrder order = ( componentRole != null ) ? componentRole.ResolutionOrder : ResolutionOrder.ControlOnly;
			object systemDefaultValue = ScrollBarArrowStyle.Default;
			object finalDefaultValue = ScrollBarArrowStyle.OneAtEachEnd;

			return (ScrollBarArrowStyle)StyleUtilities.CalculateResolvedValue( order, rolePropertyValue, lookPropertyValue, systemDefaultValue, finalDefaultValue );
		}

		#endregion ScrollBarArrowStyle Helpers

		#region ShowMinMaxButtons Helpers

		/// <summary>
		/// Determines if the ScrollBar should display the MinMaxButtons taking into account any <see cref="Infragistics.Win.AppStyling.StyleSet"/>/<see cref="Infragistics.Win.AppStyling.StyleSetPropertyCollection"/> and <see cref="ScrollBarLook.ShowMinMaxButtons"/> settings applied to specified control.
		/// </summary>
		/// <param name="owningControl"> <see cref="Infragistics.Win.Misc.UltraWinScrollBar.UltraScrollBar"/> , <see cref="Infragistics.Win.UltraWinComboBox.UltraComboEditor"/>, or <see cref="Infragistics.Win.UltraWinEditor.UltraCalculator"/>. The <see cref="ScrollBarLook.ShowMinMaxButtons"/> property may be specified within control's own <see cref="Look"/> property, Application wide <see cref="AppStyling.StyleSet"/>/<see cref="AppStyling.StyleSetPropertyCollection"/> or thru scope of <see cref="Appearances"/>, <see cref="StyleSetName"/>. This parameter also helps in deciding whether <see cref="AppStyling.StyleSetPropertyCollection"/> properties should be taken into account or not.</param>
		/// <remarks>
		/// <p class="body">For UltraScrollBar Control, <see cref="ScrollBarLook.ShowMinMaxButtons"/> property setting is used to control Min Max buttons (at the both ends of ScrollBar) visibitlity.</p>
		/// <p class="body">For UltraComboEditor, Min Max buttons visibility is determined by the <see cref="ComboboxDisplayStyle"/> settings.</p>
		/// <p class="body">For UltraCalculator, Min Max buttons visibility is determined by 'ShowMinMaxButtons' property setting.</p>
		/// </remarks>
		public bool GetShowMinMaxButtonsResolved( IUltraControl owningControl )
		{
			if( owningControl == null )
			{
				throw new System.ArgumentNullException();
			}

			return GetShowMinMaxButtonsResolved( this, owningControl.ComponentRole );
		}

		/// <summary>
		/// The result is true only when the resolved value is DefaultableBoolean.True. Both
		/// defaults passed in are Default, and a resolved Default reads as false.
		/// </summary>
		internal static bool GetShowMinMaxButtonsResolved( ScrollBarLook look, ComponentRole componentRole )
		{
			object rolePropertyValue = ( componentRole == null ) ? null : componentRole.GetProperty( "ScrollBar", "ShowMinMaxButtons" );
			object lookPropertyValue = ( look == null ) ? null : (object)look.ShowMinMaxButtons;
			ResolutionOrder order = ( componentRole != null ) ? componentRole.ResolutionOrder : ResolutionOrder.ControlOnly;
			object systemDefaultValue = DefaultableBoolean.Default;
			object finalDefaultValue = DefaultableBoolean.Default;

			return (DefaultableBoolean)StyleUtilities.CalculateResolvedValue( order, rolePropertyValue, lookPropertyValue, systemDefaultValue, finalDefaultValue ) == DefaultableBoolean.True;
		}

		#endregion ShowMinMaxButtons Helpers

		#region ScrollBarMinThumbWidth Helpers

		/// <summary>
		/// Returns resolved value of <see cref="ScrollBarLook.MinimumThumbWidth"/> property taking into account any <see cref="Infragistics.Win.AppStyling.StyleSet"/>/<see cref="Infragistics.Win.AppStyling.StyleSetPropertyCollection"/> and <see cref="ScrollBarLook.MinimumThumbWidth"/> settings applied to specified control.
		/// </summary>
		/// <param name="owningControl"> <see cref="Infragistics.Win.Misc.UltraWinScrollBar.UltraScrollBar"/>, <see cref="Infragistics.Win.UltraWinComboBox.UltraComboEditor"/>, or <see cref="Infragistics.Win.UltraWinEditor.UltraCalculator"/>. The <see cref="ScrollBarLook.MinimumThumbWidth"/> property may be specified within control's own <see cref="Look"/> property, Application wide <see cref="AppStyling.StyleSet"/>/<see cref="AppStyling.StyleSetPropertyCollection"/> or thru scope of <see cref="Appearances"/>, <see cref="StyleSetName"/>. This parameter also helps in deciding whether<see cref="AppStyling.StyleSetPropertyCollection"/> properties should be taken into account or not.</param>
		public int GetMinimumThumbWidthResolved( IUltraControl owningControl )
		{
			if( owningControl == null )
			{
				throw new System.ArgumentNullException();
			}

			return GetMinThumbWidthResolved( this, owningControl.ComponentRole );
		}

		/// <summary>
		/// This has the same resolution shape as the arrow style helper, with 0 passed as the
		/// system default and 8 as the final default. The result is unboxed as int.
		/// </summary>
		internal static int GetMinThumbWidthResolved( ScrollBarLook look, ComponentRole componentRole )
		{
			object rolePropertyValue = ( componentRole == null ) ? null : componentRole.GetProperty( "ScrollBar", "MinimumThumbWidth" );
			object lookPropertyValue = ( look == null ) ? null : (object)look.MinimumThumbWidth;
			ResolutionOrder order = ( componentRole != null ) ? componentRole.ResolutionOrder : ResolutionOrder.ControlOnly;
			object systemDefaultValue = 0;
			object finalDefaultValue = 8;

			return (int)StyleUtilities.CalculateResolvedValue( order, rolePropertyValue, lookPropertyValue, systemDefaultValue, finalDefaultValue );
		}

		#endregion ScrollBarMinThumbWidth Helpers

		#region ScrollBarMinThumbHeight Helpers

		/// <summary>
		/// Returns resolved value of <see cref="ScrollBarLook.MinimumThumbHeight"/> property taking into account any <see cref="Infragistics.Win.AppStyling.StyleSet"/>/<see cref="Infragistics.Win.AppStyling.StyleSetPropertyCollection"/> and <see cref="ScrollBarLook.MinimumThumbHeight"/> settings applied to specified control.
		/// </summary>
		/// <param name="owningControl"> <see cref="Infragistics.Win.Misc.UltraWinScrollBar.UltraScrollBar"/>, <see cref="Infragistics.Win.UltraWinComboBox.UltraComboEditor"/>, or <see cref="Infragistics.Win.UltraWinEditor.UltraCalculator"/>. The <see cref="ScrollBarLook.MinimumThumbHeight"/> property may be specified within control's own <see cref="Look"/> property, Application wide <see cref="AppStyling.StyleSet"/>/<see cref="AppStyling.StyleSetPropertyCollection"/> or thru scope of <see cref="Appearances"/>, <see cref="StyleSetName"/>. This parameter also helps in deciding whether<see cref="AppStyling.StyleSetPropertyCollection"/> properties should be taken into account or not.</param>
		public int GetMinimumThumbHeightResolved( IUltraControl owningControl )
		{
			if( owningControl == null )
			{
				throw new System.ArgumentNullException();
			}

			return GetMinThumbHeightResolved( this, owningControl.ComponentRole );
		}

		/// <summary>
		/// This is the height counterpart, with the same 0 and 8 defaults passed to
		/// CalculateResolvedValue.
		/// </summary>
		internal static int GetMinThumbHeightResolved( ScrollBarLook look, ComponentRole componentRole )
		{
			object rolePropertyValue = ( componentRole == null ) ? null : componentRole.GetProperty( "ScrollBar", "MinimumThumbHeight" );
			object lookPropertyValue = ( look == null ) ? null : (object)look.MinimumThumbHeight;
			ResolutionOrder order = ( componentRole != null ) ? componentRole.ResolutionOrder : ResolutionOrder.ControlOnly;
			object systemDefaultValue = 0;
			object finalDefaultValue = 8;

			return (int)StyleUtilities.CalculateResolvedValue( order, rolePropertyValue, lookPropertyValue, systemDefaultValue, finalDefaultValue );
		}

		#endregion ScrollBarMinThumbHeight Helpers
	}
}
