#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Shared;
using Design=Infragistics.Win.Design;
using Infragistics.Shared.Serialization;

#endregion Using directives

namespace Infragistics.Win
{
	#region AppearanceBase class

	/// <summary>
	/// Represents a single appearance definition
	/// </summary>
    [
        Editor( typeof( Design.AppearanceUITypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) ),
        TypeConverter(typeof(ExpandableObjectConverter))
    ]
	public abstract class AppearanceBase : KeyedSubObjectBase,
		ICloneable
	{
		/// <summary>
		/// This constant is not used in the shown code. The AsString properties spell the same text
		/// directly in their DefaultValue attributes.
		/// </summary>
		private const string DefaultAsString = "Default";

		/// <summary>
		/// Optional 'id'. Not used internall.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        protected int internalIDValue = 0;

		/// <summary>
		/// The field holds the link between this appearance and an AppearanceHolder, and is set
		/// through the internal Holder property.
		/// </summary>
		private AppearanceHolder holder = null;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the Appearance class.
		/// </summary>
		protected AppearanceBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the Appearance class.
		/// </summary>
		/// <param name="key"></param>
		protected AppearanceBase( string key ) : base( key )
		{
		}

		/// <summary>
		/// Initializes a new instance of the Appearance class.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="id"></param>
		protected AppearanceBase( string key, int id ) : base( key )
		{
			// The id is stored in internalIDValue, which InternalID exposes read-only. Nothing in
			// this class reads it for its own logic.
			this.internalIDValue = id;
		}

		/// <summary>
		/// Initializes a new instance of the Appearance class.
        /// </summary>
        protected AppearanceBase(int id)
        {
        	// The parameterless base constructor runs here, so this instance has no key.
        	this.internalIDValue = id;
        }
		#endregion Constructors

		#region Internal Properties

		/// <summary>
		/// Used for associating an appearance with a reference holder.
		/// </summary>
		internal AppearanceHolder Holder
		{
			get
			{
				return this.holder;
			}

			set
			{
				this.holder = value;
			}
		}
		#endregion Internal Properties

		#region Key (public overridden property)

		/// <summary>
		/// Specifies the key which uniquely identifies this object in a collection.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				base.Key = value;
			}
		}

		#endregion Key (public overridden property)

        #region ExtractRootAppearance

        /// <summary>
        /// Reduces an appearance to the root used for equality and hashing. A LinkedAppearance
        /// yields its RootAppearance only when HasRootAppearance is true, otherwise null. Any other
        /// object yields itself if it is an Appearance, and null if it is not, including a null
        /// argument.
        /// </summary>
        private static Appearance ExtractRootAppearance( object obj )
        {
            if ( obj is LinkedAppearance )
            {
                if ( ((LinkedAppearance)obj).HasRootAppearance )
                    return ((LinkedAppearance)obj).RootAppearance;
            }
            else
                return obj as Appearance;

            // Reached only by a LinkedAppearance without a root. Equals treats a null root as
            // equal only to the same instance.
            return null;
        }

        #endregion // ExtractRootAppearance

		#region Equals
		/// <summary>
		/// Compares whether the given object is the same as the current instance. Two
		/// appearances are equal only if both of them are the same instance.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current instance</param>
        public override bool Equals(object obj)
        {
			// The identity check comes first so an instance always equals itself, even a rootless
			// linked appearance whose extracted root is null.
			if ( object.ReferenceEquals( this, obj ) )
				return true;

            // This is designed around scenarios where you have multiple linked
            // appearances that are linked up in various ways. We need to check
            // to see if the linked appearance ends up with the same (exact same) root
            // appearance. A non-linked appearance counts as its own root.
            // 
            Appearance a = ExtractRootAppearance( this );
            // Comparison is by reference on the roots, never by property values. Two separate
            // appearances with identical settings are unequal unless they share one root.
            Appearance b = ExtractRootAppearance( obj );
            // Example: linked appearances L1 and L2 that both have root R give R and R, so
            // L1.Equals(L2) is true. R.Equals(L1) is also true, because R counts as its own root.
            return null != a && object.ReferenceEquals( a, b );
        }
        #endregion // Equals

		#region GetHashCode

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>Returns a hash code for the current instance.</returns>
		public override int GetHashCode()
		{
            // The hash follows the same root that Equals uses, so objects that are equal through a
            // shared root also hash alike. A linked appearance with root R returns R's hash code.
            Appearance a = ExtractRootAppearance( this );
            // This skips the delegation when the root is this instance. Calling a.GetHashCode() on
            // itself would recurse without end.
            if ( null != a && (object)a != this )
                return a.GetHashCode( );

			// This is reached by a plain Appearance, and by a linked appearance without a root.
			// The rootless case uses the base hash, since Equals treats it as equal only to itself.
			return base.GetHashCode();
		}

		#endregion GetHashCode

		#region Abstract Members

		/// <summary>
		/// Export notes:
		/// Rather then on the Interface, we're making the InternalAppearanceData property abstract so that we
		/// don't allow users to make any further direct changes to it after being serialized.  This would probably
		/// cause difficult to debug problems, because it would deserialize properly (overriding any new settings) 
		/// anyways, but since the AppearancePropFlags get changed with the Accessors, they would appear
		/// that they'd been set the next time they go to serialize it.
		/// </summary>		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		public abstract AppearanceData Data
		{
			get;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public abstract bool ShouldSerialize();

		/// <summary>
		/// This is implemented by subclasses to copy values into target. The ref flags let an
		/// implementation clear the properties it has supplied, so that several appearances can be
		/// merged in priority order.
		/// </summary>
		public abstract void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps );

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public abstract void Reset();

		#endregion Abstract Members

		#region Properties

		#region BackColor

		/// <summary>
		/// Gets or sets the background color
		/// </summary>
        /// <remarks>
        /// <para class="body">Represents the primary background color of an element when drawn in the active or normal state.</para>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColor")]
		public abstract System.Drawing.Color BackColor
		{
			get;
			set;
		}

		#endregion BackColor

		#region BackColor2

		/// <summary>
		/// Gets or sets the color used in conjunction with BackColor for colors that are used as part of a gradient. If both the BackColor and BackColor2 coors are set but gradient style is not set then UltraGrid renders gradient using Vertical Front to Back which renders color of BackColor on top and gets lighter towards BackColor2.
		/// </summary>
        /// <remarks>
        /// <para class="body">Represents the secondary background color of an element when drawn in the active or normal state.</para>
        /// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColor2")]
		public abstract System.Drawing.Color BackColor2
		{
			get;
			set;
		}

		#endregion BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Gets or sets the background color the element in a Disabled state
		/// </summary>
        /// <remarks>
        /// <para class="body">Represents the primary background color of an element when drawn in the disabled state.</para>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled")]
		public abstract System.Drawing.Color BackColorDisabled
		{
			get;
			set;
		}

		#endregion BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Gets or sets the color used in conjunction with BackColorDisabled for colors that are used as part of a gradient in a Disabled state.
		/// </summary>
        /// <remarks>
        /// <para class="body">Represents the secondary background color of an element in a disabled state.</para>
        /// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled2")]
		public abstract System.Drawing.Color BackColorDisabled2
		{
			get;
			set;
		}

		#endregion BackColorDisabled2

		#region BackColorAlpha

		/// <summary>
		/// Gets or sets the Alpha channel property of the object
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>: Area alpha such as the BackColorAlpha are only supported when the AppStyling.RoundedRenderingMode is set to anything other than None.</para>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorAlpha")]
		public abstract Alpha BackColorAlpha
		{
			get;
			set;
		}

		#endregion BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Indicates if/how the background should be drawn with a hatch style
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackHatchStyle")]
		[ Editor(typeof(Design.BackHatchStyleEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public abstract BackHatchStyle BackHatchStyle
		{
			get;
			set;
		}

		#endregion BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Specifies how the back color should be drawn with the gradient.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientAlignment")]
		public abstract GradientAlignment BackGradientAlignment
		{
			get;
			set;
		}

		#endregion BackGradientAlignment

		#region BackGradientStyle

		/// <summary>
		/// Specifies how the back color should be drawn.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientStyle")]
		[Editor(typeof(Design.GradientStyleEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public abstract GradientStyle BackGradientStyle
		{
			get;
			set;
		}

		#endregion BackGradientStyle

		#region ForeColor

		/// <summary>
		/// Gets or sets the foreground color
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ForeColor")]
		public abstract System.Drawing.Color ForeColor
		{
			get;
			set;
		}

		#endregion ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Gets or sets the foreground color of the element in a Disabled state
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ForeColorDisabled")]
		public abstract System.Drawing.Color ForeColorDisabled
		{
			get;
			set;
		}

		#endregion ForeColorDisabled

		#region ForegroundAlpha

		/// <summary>
		/// Gets or sets the alpha channel property of the foreground
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ForegroundAlpha")]
		public abstract Alpha ForegroundAlpha
		{
			get;
			set;
		}

		#endregion ForegroundAlpha

		#region BorderColor

		/// <summary>
		/// Gets or sets the border color
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderColor")]
		public abstract System.Drawing.Color BorderColor
		{
			get;
			set;
		}

		#endregion BorderColor

		#region BorderColor2

		/// <summary>
		/// Gets or sets the secondary border color, which is used to highlight the top/left edges of 3D elements
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderColor2")]
		public abstract System.Drawing.Color BorderColor2
		{
			get;
			set;
		}

		#endregion BorderColor2

		#region BorderColor3DBase

		/// <summary>
		/// The base color from which 3D border colors are derived.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderColor3DBase")]
		public abstract System.Drawing.Color BorderColor3DBase
		{
			get;
			set;
		}

		#endregion BorderColor3DBase

		#region BorderAlpha

		/// <summary>
		/// Gets or sets the Alpha channel property of the object
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>: Area alpha such as the borderAlpha are only supported when the AppStyling.RoundedRenderingMode is set to anything other than None.</para>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderAlpha")]
		public abstract Alpha BorderAlpha
		{
			get;
			set;
		}

		#endregion BorderAlpha

		#region TextTrimming

		/// <summary>
		/// The behavior of trimming text that's too long to display.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextTrimming")]
		public abstract TextTrimming TextTrimming
		{
			get;
			set;
		}

		#endregion TextTrimming

		#region TextHAlign

		/// <summary>
		/// The horizontal alignment of the text within the element if specified.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextHAlign")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public abstract HAlign TextHAlign
		{
			get;
			set;
		}

		#endregion TextHAlign

		#region TextVAlign

		/// <summary>
		/// The vertical alignment of the text within the element if specified.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextVAlign")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public abstract VAlign TextVAlign
		{
			get;
			set;
		}
		#endregion TextVAlign

		#region ImageHAlign

		/// <summary>
		/// The horizontal alignment of the element's image within the element.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageHAlign")]
		public abstract HAlign ImageHAlign
		{
			get;
			set;
		}

		#endregion ImageHAlign

		#region ImageVAlign

		/// <summary>
		/// The vertical alignment of the element's image within the element.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageVAlign")]
		public abstract VAlign ImageVAlign
		{
			get;
			set;
		}

		#endregion ImageVAlign
	
		#region FontData

		/// <summary>
		/// The Font data associated with the element if any.
		/// </summary>
		/// <remarks>
		/// <para class="body">The FontData specifies the font that will be used when rendering text or other elements that use fonts.</para>
		///	<para class="body">It is recommended that the individual properties of the FontData be set rather than the FontData as a whole. 
		/// If any individual property, such as <see cref="FontData.Bold">FontData.Bold</see>, is set the FontData object will be created 
		/// but will only contain the properties that have been explicitly set, the rest will be inherited. When setting the FontData
		/// as a whole it is recommended that you first get the FontData by accessing the property so that you leave the inheritance
		/// structure of the underlying properties intact.</para>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_FontData")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public abstract FontData FontData
		{
			get;
		}

		/// <summary>
		/// Returns true if the FontData should be serialized.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public abstract bool ShouldSerializeFontData();

		/// <summary>
		/// Resets the FontData.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public abstract void ResetFontData();
		#endregion FontData
	
		#region Cursor

		/// <summary>
		/// Gets or sets the cursor to use when over the element
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_Cursor")]
			[TypeConverter(typeof(Appearance.AppearanceCursorConverter))]
		public abstract System.Windows.Forms.Cursor Cursor
		{
			get;
			set;
		}

		#endregion Cursor

		#region Image

		/// <summary>
		/// Gets or sets the image to display in the element.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The 'Image' property must be set with either an actual Image or an image index. If the apperance used is part of a command then string based image keys are also supported. Use <see cref="GetImage"/> to resolve an image index against an image list.</para>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_Image")]
		[Editor(typeof(Design.AppearanceImageEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
			[TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
		public abstract object Image
		{
			get;
			set;
		}
		#endregion Image

		#region GetImage

        /// <summary>
        /// Returns the Image used by the appearance.
        /// </summary>
        /// <param name="imageList"><see cref="ImageList"/> that contains the image.</param>
        /// <returns>Image set on the appearance.</returns>
        /// <remarks>This method will return an image whether the object has the image set directly with the Image property as an actual image or if it was set to use an image from an image list.</remarks>
        /// <seealso cref="Image"/>
        /// <seealso cref="Appearance"/>
		public abstract System.Drawing.Image GetImage( System.Windows.Forms.ImageList imageList );
		#endregion GetImage
		
		#region ImageAlpha

		/// <summary>
		/// The amount of transparency for the element's image during rendering.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageAlpha")]
		public abstract Alpha ImageAlpha
		{
			get;
			set;
		}

		#endregion ImageAlpha

		#region ImageBackground

		/// <summary>
		/// The image used to display the background of the element.
		/// </summary>
        /// <remarks>
        /// <para class="body"><b>Note:</b> It may also be desirable to clear <see cref="BackHatchStyle"/>, <see cref="BackColor"/>, etc. 
        /// The background image may be drawn over the back colors and hatch style and/or draw will be skipped as determined by the <see cref="ImageBackgroundStyle"/> property value.</para>
        /// <para class="note"><b>Note:</b> The 'ImageBackground' can be an 'Image' or an image identified by an index to an imagelist, use the <see cref="GetImageBackground"/> method to retrieve the correct background image.</para>
        /// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackground")]
		public abstract System.Drawing.Image ImageBackground
		{
			get;
			set;
		}

		#endregion ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// The amount of transparency for the element's background image during rendering.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundAlpha")]
		public abstract Alpha ImageBackgroundAlpha
		{
			get;
			set;
		}

		#endregion ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Property: specifies whether ImageBackgroundStyle points are relative to the owning element or its owning grid.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundOrigin")]
		public abstract ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get;
			set;
		}

		#endregion ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Obtains/Specifies how the element should draw its background image.
		/// </summary>
		/// <seealso cref="ImageBackgroundOrigin"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundStyle")]
		public abstract ImageBackgroundStyle ImageBackgroundStyle
		{
			get;
			set;
		}

		#endregion ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Obtains/Specifies how transparent the element should draw itself. Valid levels are [0, 100] with 
        /// 0 being Fully transparent, 50 will draw appearance as half transparent and 100 will not do any blending with the colors it finds underneath it.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_AlphaLevel")]
		[Editor(typeof(Design.AlphaLevelEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public abstract short AlphaLevel
		{
			get;
			set;
		}

		#endregion AlphaLevel

		#region HasFontData

		/// <summary>
		/// Specifies whether the FontData property currently 
		/// has valid font data.
		/// </summary>
		[ Browsable(false)]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public abstract bool HasFontData
		{
			get;
		}
		#endregion HasFontData

		#region HasPropertyBeenSet
		/// <summary>
		/// Returns a bool indicating whether the given
		/// property has been set on this instance.
		/// </summary>
		/// <param name="requestedProp">AppearancePropFlag to query for.</param>
		/// <returns>True if the property has been set, otherwise false.</returns>
		public abstract bool HasPropertyBeenSet( AppearancePropFlags requestedProp );
		#endregion HasPropertyBeenSet
				
		#region HavePropertiesBeenSet
		/// <summary>
		/// Returns a bool indicating whether any of the given
		/// properties have been set on this instance.
		/// </summary>
		/// <param name="propertiesToCheck">AppearancePropFlag(s) to query for.</param>
		/// <returns>True if any of the given properties have been set.</returns>
		public abstract bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck );
		#endregion HavePropertiesBeenSet

        #region ThemedElementAlpha

        /// <summary>
        /// Controls the transparency of the entire rounded themed element when enabled. The value is a 
        /// percentage with 100 being fully opaque and 0 being completely transparent. Values in the range 
        /// 0-100 are valid. This setting is only valid when the UltraControlBase.UseAppStyling property 
        /// is true and when the appopriate RoundedRenderingMode property of AppStyling.Rounded... is set 
        /// to a value other than 'None'.
        /// </summary>
        [ LocalizedDescription("LD_AppearanceBase_P_ThemedElementAlpha") ]
        public abstract Alpha ThemedElementAlpha
        {
            get;
            set;
        }

        #endregion // ThemedElementAlpha

		#region CreateFont
		/// <summary>
		/// Creates a new <see cref="System.Drawing.Font"/> using the current merged FontData settings and the provided baseFont. Returns null if no FontData settings have been set on the current instance.
		/// </summary>
		/// <param name="baseFont">The base font to use for missing FontData properties.</param>
		/// <param name="scalingFactor">Amount to scale the font by.</param>
		public abstract Font CreateFont( Font baseFont, float scalingFactor );

		/// <summary>
		/// Creates a new <see cref="System.Drawing.Font"/> using the current merged FontData settings and the provided baseFont. Returns null if no FontData settings have been set on the current instance.
		/// </summary>
		/// <param name="baseFont">The base font to use for missing FontData properties.</param>
		public abstract Font CreateFont( Font baseFont );
		#endregion CreateFont

		#region ImageBackgroundStretchMargins

		/// <summary>
		/// Obtains/specifies the unstretchable margins of the 
		/// image/ImageBackground when it's drawn with one of the 
		/// stretch modes, such as ScaledX/ScaledY/Stretched.
		/// </summary>
		/// <remarks>
		/// These margins prevent the image from stretching as part
		/// of a stretch operation, because it's contents would
		/// get distorted.
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundStretchMargins") ]
		public abstract ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get;
			set;
		}

		#endregion ImageBackgroundStretchMargins

		#region NonDefaultSettings
		/// <summary>
		/// Returns the AppearancePropFlags used on this instance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false) ]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public abstract AppearancePropFlags NonDefaultSettings
		{
			get;
		}
		#endregion NonDefaultSettings

		#region ImageBackgroundDisabled

		/// <summary>
		/// The image used to display the background of the element in a Disabled state.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundDisabled")]
		public abstract System.Drawing.Image ImageBackgroundDisabled
		{
			get;
			set;
		}

		#endregion ImageBackgroundDisabled

		#region GetImageBackground

		/// <summary>
		/// Returns the ImageBackground used by the appearance.
		/// </summary>
		/// <param name="enabled">If true then returns the ImageBackground value. If false the ImageBackgroundDisabled value is returned (not if it's null, in which the ImageBackground is returned).</param>
		/// <returns>Image set on the appearance</returns>
		/// <remarks>Calls the ImageListProvider's GetImage method with a context type ImageBackground. If the object has the image set directly with the ImageBackground and/or ImageBackgroundDisabled property as an actual image it will be returned. If ImageBackgroundDisabled returns null the ImageBackground value will be returned.</remarks>
		public abstract System.Drawing.Image GetImageBackground( bool enabled );

		#endregion GetImageBackground

		#region InternalID

		/// <summary>
		/// Internal ID not used at this time
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public int InternalID
		{
			get
			{
				return this.internalIDValue;
			}
		}
		#endregion InternalID

		#endregion Properties

		#region  Code for serialization
		#region ShouldSerializeXXX-ResetXXX methods for colors, and long properties

		#region ShouldSerializeBackColor / ResetBackColor

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBackColor()
		{
			// Color.Empty means the property is not set, so only an explicit colour is written by
			// the designer. The same rule applies to BackColor2, the disabled colours, ForeColor
			// and the border colours below.
			return this.BackColor != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBackColor2()
		{
			return this.BackColor2 != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBackColorDisabled()
		{
			return this.BackColorDisabled != Color.Empty;
		}
    
		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBackColorDisabled2()
		{
			return this.BackColorDisabled2 != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBackColor()
		{
			// The reset stores Color.Empty, the value the matching ShouldSerialize treats as
			// unset, so a reset property is no longer serialized.
			this.BackColor = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBackColorDisabled( )
		{
			this.BackColorDisabled = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBackColor2()
		{
			this.BackColor2 = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBackColorDisabled2()
		{
			this.BackColorDisabled2 = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBackColorAlpha()
		{
			// Alpha.Default is the unset value for every Alpha property here. Both ShouldSerialize
			// and Reset must use it, or a reset property would still be saved.
			return Alpha.Default != this.BackColorAlpha;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBackColorAlpha()
		{
			this.BackColorAlpha = Alpha.Default;
		}

		#endregion ShouldSerializeBackColor / ResetBackColor

		#region ShouldSerializeBackHatchStyle / ResetBackHatchStyle

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBackHatchStyle()
		{
			return this.BackHatchStyle != BackHatchStyle.Default;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBackHatchStyle()
		{
			this.BackHatchStyle = BackHatchStyle.Default;
		}

		#endregion ShouldSerializeBackHatchStyle / ResetBackHatchStyle

		#region ShouldSerialize / Reset : BackGradientAlignment & BackGradientStyle

        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]	
        protected bool ShouldSerializeBackGradientAlignment()
        {
            return this.BackGradientAlignment != GradientAlignment.Default;
        }

        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]	
        public void ResetBackGradientAlignment()
        {
            this.BackGradientAlignment = GradientAlignment.Default;
        }


        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]	
        protected bool ShouldSerializeBackGradientStyle()
        {
            return this.BackGradientStyle != GradientStyle.Default;
        }

        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]	
        public void ResetBackGradientStyle()
        {
            this.BackGradientStyle = GradientStyle.Default;
        }
		#endregion // ShouldSerialize / Reset : BackGradientAlignment & BackGradientStyle
        		
		#region ShouldSerializeForeColor / ResetForeColor

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeForeColor()
		{
			return this.ForeColor != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeForeColorDisabled()
		{
			return this.ForeColorDisabled != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetForeColor()
		{
			this.ForeColor = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetForeColorDisabled()
		{
			this.ForeColorDisabled = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeForegroundAlpha()
		{
			return Alpha.Default != this.ForegroundAlpha;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetForegroundAlpha()
		{
			this.ForegroundAlpha = Alpha.Default;
		}
		#endregion ShouldSerializeForeColor / ResetForeColor

		#region ShouldSerializeBorderColor / ResetBorderColor
		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBorderColor()
		{
			return this.BorderColor != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBorderColor()
		{
			this.BorderColor = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBorderColor2()
		{
			return this.BorderColor2 != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBorderColor2()
		{
			this.BorderColor2 = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBorderColor3DBase()
		{
			return this.BorderColor3DBase != Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBorderColor3DBase()
		{
			this.BorderColor3DBase = Color.Empty;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeBorderAlpha()
		{
			return Alpha.Default != this.BorderAlpha;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetBorderAlpha()
		{
			this.BorderAlpha = Alpha.Default;
		}
		#endregion ShouldSerializeBorderColor / ResetBorderColor
		
		#region ShouldSerializeTextTrimming / ResetTextTrimming

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeTextTrimming()
		{
			return this.TextTrimming != TextTrimming.Default;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetTextTrimming()
		{
			this.TextTrimming = TextTrimming.Default;
		}
		#endregion ShouldSerializeTextTrimming / ResetTextTrimming

		#region ShouldSerializeTextHAlign / ResetTextHAlign

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeTextHAlign()
		{
			return this.TextHAlign != HAlign.Default;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetTextHAlign()
		{
			this.TextHAlign = HAlign.Default;
		}
		#endregion ShouldSerializeTextHAlign / ResetTextHAlign

		#region ShouldSerializeTextVAlign / ResetTextVAlign

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeTextVAlign()
		{
			return this.TextVAlign != VAlign.Default;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetTextVAlign()
		{
			this.TextVAlign = VAlign.Default;
		}
		#endregion ShouldSerializeTextVAlign / ResetTextVAlign

		#region ShouldSerializeImageHAlign / ResetImageHAlign

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageHAlign()
		{
			return this.ImageHAlign != HAlign.Default;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageHAlign()
		{
			this.ImageHAlign = HAlign.Default;
		}
		#endregion ShouldSerializeImageHAlign / ResetImageHAlign

		#region ShouldSerializeImageVAlign / ResetImageVAlign

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageVAlign()
		{
			return this.ImageVAlign != VAlign.Default;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageVAlign()
		{
			this.ImageVAlign = VAlign.Default;
		}
		#endregion ShouldSerializeImageVAlign / ResetImageVAlign

		#region ShouldSerializeCursor / ResetCursor

		/// <summary>
		/// Defines if Cursor should be serialized.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeCursor()
		{
			return this.Cursor != null;
		}

		/// <summary>
		/// Resets the Cursor.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetCursor()
		{
			this.Cursor = null;
		}
		#endregion ShouldSerializeCursor / ResetCursor

        #region ShouldSerializeImage / ResetImage

        /// <summary>
        /// Special serialization methods.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]	
        protected bool ShouldSerializeImage()
        {
			// Unlike the other properties, this does not compare against a default. Whether the
			// Image is saved depends on Utils.IsSafelySerializable, because Image is typed as
			// object and may hold an Image or an index.
			return Utils.IsSafelySerializable(this.Image);
        }

        /// <summary>
        /// Resets the Image.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]	
        public void ResetImage()
        {
			this.Image = null;
        }

		#endregion ShouldSerializeImage / ResetImage

		#region ShouldSerializeImageAlpha / ResetImageAlpha

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageAlpha()
		{
			return Alpha.Default != this.ImageAlpha;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageAlpha()
		{
			this.ImageAlpha = Alpha.Default;
		}
		#endregion ShouldSerializeImageAlpha / ResetImageAlpha

		#region ShouldSerializeImageBackground / ResetImageBackground
  
		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageBackground()
		{
			// For these Image-typed properties, null is the unset value, so any assigned image is
			// serialized.
			return null != this.ImageBackground;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageBackground()
		{
			this.ImageBackground = null;
		}
		#endregion ShouldSerializeImageBackground / ResetImageBackground

		#region ShouldSerializeImageBackgroundAlpha / ResetImageBackgroundAlpha

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageBackgroundAlpha()
		{
			return Alpha.Default != this.ImageBackgroundAlpha;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageBackgroundAlpha()
		{
			this.ImageBackgroundAlpha = Alpha.Default;
		}
		#endregion ShouldSerializeImageBackgroundAlpha / ResetImageBackgroundAlpha

		#region ShouldSerializeImageBackgroundOrigin / ResetImageBackgroundOrigin

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageBackgroundOrigin()
		{
			// The reset value for the origin is ImageBackgroundOrigin.Relative and not a Default
			// member. ShouldSerialize and Reset must keep using the same value.
			return this.ImageBackgroundOrigin != ImageBackgroundOrigin.Relative;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageBackgroundOrigin()
		{
			this.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative;
		}
		#endregion ShouldSerializeImageBackgroundOrigin / ResetImageBackgroundOrigin

		#region ShouldSerializeImageBackgroundStyle / ResetImageBackgroundStyle

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageBackgroundStyle()
		{
			return this.ImageBackgroundStyle != ImageBackgroundStyle.Default;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageBackgroundStyle()
		{
			this.ImageBackgroundStyle = ImageBackgroundStyle.Default;
		}
		#endregion ShouldSerializeImageBackgroundStyle / ResetImageBackgroundStyle

		#region ShouldSerializeAlphaLevel / ResetAlphaLevel

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeAlphaLevel()
		{
			// Zero is treated as unset, and only positive levels are serialized. Negative values
			// are neither saved nor reset by the designer.
			return this.AlphaLevel > 0;
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetAlphaLevel()
		{
			// Resetting to 0 matches the unset test above. The AlphaLevel summary describes 0 as
			// fully transparent, but this code uses 0 as the unset value.
			this.AlphaLevel = 0;
		}
		#endregion ShouldSerializeAlphaLevel / ResetAlphaLevel

        #region ShouldSerializeThemedElementAlpha / ResetThemedElementAlpha

        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
        protected bool ShouldSerializeThemedElementAlpha()
        {
            return Alpha.Default != this.ThemedElementAlpha;
        }

        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
        public void ResetThemedElementAlpha()
        {
            this.ThemedElementAlpha = Alpha.Default;
        }

        #endregion // ShouldSerializeThemedElementAlpha / ResetThemedElementAlpha

        #region ShouldSerialize/Reset ImageBackgroundStretchMargins

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		protected bool ShouldSerializeImageBackgroundStretchMargins()
		{
			// Empty.Equals is called on the constant, so the check does not dereference the
			// property value.
			return !ImageBackgroundStretchMargins.Empty.Equals( this.ImageBackgroundStretchMargins );
		}

		/// <summary>
		/// Exported from AppearanceBase to AppearanceData
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]	
		public void ResetImageBackgroundStretchMargins()
		{
			this.ImageBackgroundStretchMargins = ImageBackgroundStretchMargins.Empty;
		}
		#endregion ImageBackgroundStretchMargins
		#endregion

		#region HAlign and VAlign Serialization
		/// <summary>
		/// Gets or sets the TextHAlign as a string
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		[DefaultValue("Default")]
		[Browsable(false)]
		[Localizable(true)]
		public string TextHAlignAsString
		{
			get
			{
				// Enum.GetName returns null for a value with no named member, such as a
				// combination of flags or a cast integer.
				return Enum.GetName(typeof(HAlign), this.TextHAlign );
			}

			set
			{
				// An unparsable or null string silently becomes HAlign.Default instead of
				// throwing. The matching [DefaultValue("Default")] relies on the enum having a
				// member named "Default".
				this.TextHAlign = (HAlign)StringToEnum(value, HAlign.Default);
			}
		}

		/// <summary>
		/// Gets or sets the TextVAlign as a string.
		/// </summary>
		[Localizable(true)]
		[DefaultValue("Default")]
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public string TextVAlignAsString
		{
			get
			{
				return Enum.GetName(typeof(VAlign), this.TextVAlign );
			}

			set
			{
				// An unparsable or null string silently becomes VAlign.Default instead of
				// throwing.
				this.TextVAlign = (VAlign)StringToEnum(value, VAlign.Default);
			}
		}

		
		/// <summary>
		/// Converts a string to an enum of a specific type
		/// </summary>
		private static Enum StringToEnum(string value, Enum defaultValue)
		{
			// This is the fallback result. It is returned whenever Enum.Parse throws, for example
			// on a null, empty or unknown name.
			Enum result = defaultValue;
			try
			{
				// Parsing ignores case, and the target type is taken from defaultValue. The
				// caller's cast must therefore name the same enum as the default it passes.
				result = (Enum)Enum.Parse(defaultValue.GetType(), value, true);
			}
			catch
			{
				// do nothing
			}
			return result;
		}		
		#endregion HAlign and VAlign Serialization

        #region ShouldSerialize/Reset ImageBackgroundDisabled

        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
        [EditorBrowsableAttribute( EditorBrowsableState.Never )]
        protected bool ShouldSerializeImageBackgroundDisabled()
        {
            return null != this.ImageBackgroundDisabled;
        }

        /// <summary>
        /// Exported from AppearanceBase to AppearanceData
        /// </summary>
        [EditorBrowsableAttribute( EditorBrowsableState.Never )]
        public void ResetImageBackgroundDisabled()
        {
            this.ImageBackgroundDisabled = null;
        }

        #endregion ImageBackgroundDisabled

		#endregion  Code for serialization

		#region ICloneable Members

		/// <summary>
		/// Returns a deep copy of an appearance object.
		/// </summary>
		/// <returns>Copy of the appearance object.</returns>
		public abstract object Clone();

		#endregion // ICloneable Members
	}

	#endregion AppearanceBase class
}
