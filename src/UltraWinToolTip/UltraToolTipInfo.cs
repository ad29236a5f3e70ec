using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// UltraToolTipInfo class, holds the ToolTipInfo properties.
	/// </summary>
    [TypeConverter(typeof(UltraToolTipInfo.UltraToolTipInfoConverter))]
    public class UltraToolTipInfo : Infragistics.Shared.SubObjectBase
	{

		private AppearanceHolder appearanceHolder = null;
		private AppearanceHolder toolTipTitleAppearanceHolder = null;
		private string toolTipText = String.Empty;
		private ToolTipImage toolTipImage = ToolTipImage.Default;
		private string toolTipTitle = null;
		private DefaultableBoolean enabled = DefaultableBoolean.Default;
		private ToolTipTextStyle toolTipTextStyle = ToolTipTextStyle.Default;
		private string toolTipTextFormatted = String.Empty;

		#region Constructors
		/// <summary>
		/// Constructor method for UltraToolTipInfo
		/// </summary>
		public UltraToolTipInfo()
		{
		}

		/// <summary>
		/// Initializes a new UltraToolTipInfo.
		/// </summary>
		/// <param name="toolTipText"></param>
		/// <param name="toolTipImage"></param>
		/// <param name="toolTipTitle"></param>
		/// <param name="enabled"></param>
		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage,
			string toolTipTitle, DefaultableBoolean enabled)
		{
			// Text is assigned through the property, so a null argument becomes an empty string
			// and the text field is never null. Title is stored raw and may stay null. Image and
			// enabled skip change notification because nothing can be listening yet during
			// construction.
			this.ToolTipText = toolTipText;
			this.toolTipImage = toolTipImage;
			this.toolTipTitle = toolTipTitle;
			this.enabled = enabled;
		}
		#endregion //Constructors

		#region Properties

			#region Appearance
		/// <summary>
		/// Returns or sets the border style object that defines the appearance of the ToolTip.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_Appearance")]
		public AppearanceBase Appearance
		{
			get 
			{
				// The holder is created on first read, and its change event is hooked up at that
				// point. Reading Appearance is therefore enough to allocate it. HasAppearance and
				// ShouldSerializeAppearance check the holder instead, so they never create one.
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					// Without this subscription, edits made inside the appearance would never
					// reach OnSubObjectPropChanged, and owners of this object would not learn that
					// the tooltip's look changed.
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.appearanceHolder.Appearance;
			}

			set 
			{
                // The value is assigned even when it equals the current one if the holder has no
                // appearance yet. That way a first assignment always lands in the holder and
                // always raises a notification.
                if (this.appearanceHolder == null
                    || !this.appearanceHolder.HasAppearance
                    || value != this.appearanceHolder.Appearance)
				{
                    if (this.appearanceHolder == null)
                    {
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    this.appearanceHolder.Appearance = value;                    

					this.NotifyPropChange( ToolTipPropertyIds.Appearance );
				}
			}
		}
		#endregion

	    internal bool HasAppearance
	    {
		    get
		    {
			    return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
		    }
	    }

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeAppearance()
        {
            // The HasAppearance check comes first so that the holder is known to be non-null
            // before ShouldSerialize is called on it.
            return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
	        // Resetting does nothing, and raises no notification, when no appearance was ever set.
	        if ( this.HasAppearance )
	        {
		        this.appearanceHolder.Reset();

		        this.NotifyPropChange( ToolTipPropertyIds.Appearance );
	        }
        }

		#region ToolTipTitleAppearance
		/// <summary>
		/// Returns or sets the border style object that defines the appearance of the ToolTip.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipTitleAppearance")]
		public AppearanceBase ToolTipTitleAppearance
		{
			get 
			{
				// This is the same lazy creation and subscription as for Appearance, but kept in a
				// separate holder. OnSubObjectPropChanged can then tell title changes apart by
				// their source.
				if (this.toolTipTitleAppearanceHolder == null)
				{
					this.toolTipTitleAppearanceHolder = new AppearanceHolder();
					this.toolTipTitleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.toolTipTitleAppearanceHolder.Appearance;
			}

			set 
			{
                // This follows the same rule as the Appearance setter: the first assignment always
                // goes through and raises a notification, even when the value compares equal.
                if (this.toolTipTitleAppearanceHolder == null
                    || !this.toolTipTitleAppearanceHolder.HasAppearance
                    || value != this.toolTipTitleAppearanceHolder.Appearance )
				{
                    if (this.toolTipTitleAppearanceHolder == null)
                    {
						this.toolTipTitleAppearanceHolder = new AppearanceHolder();
						this.toolTipTitleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    this.toolTipTitleAppearanceHolder.Appearance = value;

					this.NotifyPropChange( ToolTipPropertyIds.ToolTipTitleAppearance );
				}
			}
		}
		#endregion

		internal bool HasToolTipTitleAppearance
		{
			get
			{
				return this.toolTipTitleAppearanceHolder != null && this.toolTipTitleAppearanceHolder.HasAppearance;
			}
		}

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeToolTipTitleAppearance()
        {
            return this.HasToolTipTitleAppearance && this.toolTipTitleAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetToolTipTitleAppearance()
        {
	        if ( this.HasToolTipTitleAppearance )
	        {
		        this.toolTipTitleAppearanceHolder.Reset();

		        this.NotifyPropChange( ToolTipPropertyIds.ToolTipTitleAppearance );
	        }
        }

			#region ToolTipImage		
		/// <summary>
		/// Returns or sets whether an image is displayed alongside the tooltip, and what image is displayed.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipImage")]
		public ToolTipImage ToolTipImage
		{
			get
			{
				return toolTipImage;
			}

			set
			{
				if ( toolTipImage != value )
				{
					toolTipImage = value;
					NotifyPropChange( ToolTipPropertyIds.ToolTipImage );
				}
			}			
		}

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeToolTipImage()
        {
            return this.toolTipImage != ToolTipImage.Default;
        }

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetToolTipImage()
		{
			this.ToolTipImage = ToolTipImage.Default;
		}
			#endregion //ToolTipImage

			#region ToolTipTitle
		/// <summary>
		/// Returns or sets the text that appears as the caption for the ToolTip.
		/// </summary>
		[Editor(typeof(Infragistics.Win.Design.MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipTitle")]
		[Localizable(true)]
		public string ToolTipTitle
		{
			get
			{
				return toolTipTitle;
			}

			set
			{
				if ( toolTipTitle != value )
				{
					toolTipTitle = value;
					NotifyPropChange( ToolTipPropertyIds.ToolTipTitle );
				}
			}			
		}

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeToolTipTitle()
        {
            // A null title and an empty title both count as unset, so the designer writes neither.
            return this.toolTipTitle != null && this.toolTipTitle.Length > 0;
        }

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipTitle()
		{
			// The default for the title is null, not an empty string, which matches the field's
			// starting value.
			this.ToolTipTitle = null;
		}
			#endregion //ToolTipTitle 		

			#region ToolTipText
		/// <summary>
		/// Returns or sets the text that appears in the ToolTip.
		/// </summary>
		[Editor(typeof(Infragistics.Win.Design.MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipText")]
		[Localizable(true)]
		public string ToolTipText
		{
			get
			{
				return toolTipText;
			}

			set
			{
				// The comparison runs before null is mapped to empty. Setting null while the text
				// is already empty still passes this check, but the assignment that follows
				// changes nothing and still raises a notification.
				if ( toolTipText != value )
				{
					// Null is normalised to an empty string so that ToString and the serialization
					// checks can rely on a non-null text.
					if ( null == value )
						value = String.Empty;						

					toolTipText = value;
					NotifyPropChange( ToolTipPropertyIds.ToolTipText );
				}
			}			
		}

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeToolTipText()
		{
			return this.toolTipText != null && this.toolTipText.Length > 0;
		}

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipText()
		{
			this.ToolTipText = string.Empty;
		}
			#endregion //ToolTipText	

			#region Enabled
		/// <summary>
		/// Returns or sets whether the ToolTip is displayed.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolTip_P_Enabled")]
		public DefaultableBoolean Enabled
		{
			get
			{
				return this.enabled;
			}

			set
			{
				if ( this.enabled != value )
				{
					this.enabled = value;
					NotifyPropChange( ToolTipPropertyIds.Enabled );
				}
			}			
		}

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
	    public bool ShouldSerializeEnabled()
	    {
		    // Default is left out of serialization because it means the owning control decides
		    // whether the tooltip shows.
		    return this.enabled != DefaultableBoolean.Default;
	    }

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetEnabled()
        {
	        this.Enabled = DefaultableBoolean.Default;
        }
			#endregion //Enabled 		
		    	
		#endregion //Properties
	
		#region PropChanged handling

		/// <summary>
		/// Called when a sub object on this sub object has changed.
		/// </summary>
		/// <param name="propChange">Object encapsulating details about the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// A child change is passed on only when it comes from the root appearance of one of
			// the two holders. It is relabelled with the matching property id so listeners can
			// tell a body appearance change from a title appearance change.
			if (this.HasAppearance
				&& propChange.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( ToolTipPropertyIds.Appearance, propChange );
			
			if (this.HasToolTipTitleAppearance
				&& propChange.Source == this.toolTipTitleAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ToolTipPropertyIds.ToolTipTitleAppearance, propChange );
		}
		#endregion PropChanged handling

		/// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
		/// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerialize()
		{
			// The object is worth serializing if any single property differs from its default.
			// Tag's checks come from the base class.
			return	this.ShouldSerializeAppearance() ||
					this.ShouldSerializeToolTipImage() ||
					this.ShouldSerializeToolTipTitle() ||
					this.ShouldSerializeToolTipTitleAppearance() ||
					this.ShouldSerializeToolTipText() ||
					this.ShouldSerializeEnabled() ||
					this.ShouldSerializeTag() ||
					this.ShouldSerializeToolTipTextFormatted() ||
					this.ShouldSerializeToolTipTextStyle()
					;
		}

        /// <summary>
        /// Resets all properties back to their default values
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Reset()
		{
			// ToolTipTextFormatted and ToolTipTextStyle are not reset here, so a call to Reset
			// leaves both as they were.
			this.ResetAppearance();
			this.ResetToolTipImage();
			this.ResetToolTipTitle();
			this.ResetToolTipTitleAppearance();			
			this.ResetToolTipText();
			this.ResetEnabled();
			this.ResetTag();
		}

		/// <summary>
		/// Override ToString, returns ToolTipText
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// When the text is empty the result is an empty string rather than a labelled empty
			// value. With text "Save", this returns "ToolTipText: Save".
			if ( !this.ShouldSerializeToolTipText() )
				return String.Empty;

			return String.Format("ToolTipText: {0}", toolTipText );
		}

		/// <summary>
		/// Custom TypeConvertor for the UltraWinToolTip.UltraToolTipInfo
		/// </summary>
		public sealed class UltraToolTipInfoConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Overridden to indicate InstanceDescriptor converts
			/// </summary>
			/// <param name="context"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Advertising InstanceDescriptor lets the form designer generate code that
				// constructs this object, instead of only setting properties on one that already
				// exists.
				if ( typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType )
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Overridden to convert from the UltraToolTipInfo to an instance descriptor. 
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
			{
				// Any other destination type, or a value of another type, falls through to the
				// expandable-object behaviour of the base converter.
				if ( typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType &&
					value is UltraToolTipInfo)
				{
					UltraToolTipInfo instance = (UltraToolTipInfo)value;

					// The String and string entries are the same type. The first stands for the
					// text and the second for the title, matching the constructor's parameter
					// order.
					Type[] paramTypes =	{	typeof(String),
											typeof(ToolTipImage),
											typeof(string),
											typeof(DefaultableBoolean),
										};

					// Only text, image, title and enabled go through the constructor. The
					// appearances, formatted text, text style and tag are not among these
					// arguments, so the designer has to emit them as separate property sets, which
					// the false passed to InstanceDescriptor allows.
					object[] paramValues =	{
												instance.ToolTipText,
												instance.ToolTipImage,
												instance.ToolTipTitle,
												instance.Enabled,
											};

					// The constructor looked up here must match the four-argument constructor in
					// type, count and order, and the values below must follow the same order. If
					// that constructor changes, GetConstructor returns null and the descriptor
					// cannot rebuild the object.
					System.Reflection.ConstructorInfo ctorInfo = value.GetType().GetConstructor( paramTypes );
					System.ComponentModel.Design.Serialization.InstanceDescriptor desc = new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctorInfo, paramValues, false);

					if( null != desc )
						return desc;
				}
				return base.ConvertTo( context, culture, value, destinationType );

			}
		} // End UltraToolTipInfoConverter

	    #region ToolTipTextFormatted
	    /// <summary>
	    /// Returns or sets the formatted text that appears in the ToolTip.
	    /// </summary>
	    [LocalizedCategory("LC_Appearance")]
	    [LocalizedDescription("LD_UltraToolTip_P_ToolTipTextFormatted")]
	    [Localizable(true)]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics.Win.v6.3.Design, Version=6.3.20063.1059, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
	    public string ToolTipTextFormatted
	    {
	        get { return this.toolTipTextFormatted;}
	        set
	        {
                // As with ToolTipText, null is stored as an empty string, so this field never
                // becomes null once it has been set.
                if (this.toolTipTextFormatted != value)
                {
                    if (null == value)
                        value = String.Empty;

                    this.toolTipTextFormatted = value;
                    NotifyPropChange(ToolTipPropertyIds.ToolTipTextFormatted);
                }
	        }
	    }

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeToolTipTextFormatted()
        {
            return this.toolTipTextFormatted != null && this.toolTipTextFormatted.Length > 0;
        }

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipTextFormatted()
        {
            this.ToolTipTextFormatted = string.Empty;
        }
	    #endregion ToolTipTextFormatted

        #region ToolTipTextStyle

        /// <summary>
        /// Controls whether the ToolTipText should be interpreted as plain or formatted text. If this property
        /// is not set, then if either the ToolTipTextFormatted string is non-empty or the 
        /// ToolTipText string contains what appear to be html tags, then the ToolTipTextStyle will be 
        /// considered to be Formatted, otherwise it will be interpreted as Plain text.
        /// </summary>
        [LocalizedDescription("LD_UltraToolTip_P_ToolTipTextStyle")]
        [LocalizedCategory("LC_Appearance")]
        public ToolTipTextStyle ToolTipTextStyle
        {
            get
            {
                return this.toolTipTextStyle;
            }
            set
            {
                // Returning early when the value is unchanged avoids raising a change notification
                // for an assignment that does nothing.
                if (this.toolTipTextStyle == value)
                    return;

                this.toolTipTextStyle = value;

                base.NotifyPropChange(ToolTipPropertyIds.ToolTipTextStyle);
            }
        }

        /// <summary>
        /// Returns a value indicating whether anything has been customized that would warrant the toolbox adding code to serialize this object
        /// </summary>
        /// <returns>True if anything has been customized that would warrant the toolbox adding code to serialize this object, otherwise false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeToolTipTextStyle()
        {
            // Only a value other than Default is saved. With Default, the style is inferred from
            // the formatted text or from tags in the text, as the summary above describes.
            return this.toolTipTextStyle != ToolTipTextStyle.Default;
        }

        /// <summary>
        /// Resets the specified property back to its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipTextStyle()
        {
            this.ToolTipTextStyle = ToolTipTextStyle.Default;
        }
        #endregion ToolTipTextStyle
     } // UltraToolTipInfo
} // namespace Infragistics.Win.UltraWinToolTip
