using System;
using System.ComponentModel;



using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// An instance of the DefaultEditorOwner is used as the default owner for editors when an editor does not have an owner or its owner
	/// does not have a valid context for an operation. The values it provides come from an optional <see cref="DefaultEditorOwnerSettings"/> instance.
	/// </summary>
	public class DefaultEditorOwner : EmbeddableEditorOwnerBase
	{
		#region Private Variables

		/// <summary>
		/// May be null, and each getter then reports that nothing is provided.
		/// </summary>
		DefaultEditorOwnerSettings settings = null;

		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings">The settings that can be used to initialize the owner instance</param>
		public DefaultEditorOwner( DefaultEditorOwnerSettings settings ) : base()
		{
			this.settings = settings;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DefaultEditorOwner() : base()
		{
		}

		#endregion //Constructor

		#region Settings

		/// <summary>
		/// Gets or sets the settings used by the owner
		/// </summary>
		public DefaultEditorOwnerSettings Settings
		{
			get
			{
				return this.settings;
			}
			set
			{
				this.settings = value;
			}
		}

		#endregion //Settings

		#region Base Overrides

		#region DesignMode

		/// <summary>
		/// Returns true if running within a designer
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override bool DesignMode
		{
			get
			{
				// Always false, because this owner has no designer host to ask.
				return false;
			}
		}

		#endregion //DesignMode	
	
		#region GetValue

		/// <summary>
		/// Gets the editor's value. This method will not be called if the owner does not
		/// have a valid context (in which case the value should be stored on the editor
		/// itself)
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>The value to use in the editor</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override object GetValue(object ownerContext) {
			// Always null, because this owner has no context to hold a value.
			return null;
		}

		/// <summary>
		/// Gets the editor that the owner is providing a value for 
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>The editor that the value will be provided for</returns>
		public override EmbeddableEditorBase GetEditor(object ownerContext) {
			return null;
		}

		/// <summary>
		/// Returns the underlying data type of the value
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>A type reference which identifies the underyling data type. If 
		/// null is returned, the editor's default will be used.</returns>
		public override System.Type GetDataType( object ownerContext ) 
		{
			// A null DataType in the settings falls back to the base type.
			if (null != settings && null != settings.DataType) 
				return settings.DataType;

			return base.GetDataType( ownerContext );
		}

		/// <summary>
		/// Returns an instance of the EmbeddableUIElementBase for which the value will be
		/// displayed in.
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>An EmbeddableUIElementBase in which the value will be displayed.</returns>
		public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			return null;
		}

		#endregion //GetEditorElement
	
		#region GetValueList
		/// <summary>
		/// Gets access to the value list for the editor. If null is returned,
		/// the editor will use its own value list.
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>The value list to use in the editor or null to indicate
		/// that the editor should use its own value list.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override IValueList GetValueList(object ownerContext) {
			// The settings may hold a null list, which also makes the editor use its own list.
			if (null != this.settings)
				return this.settings.ValueList;
			return null; 
		}
		#endregion //GetValueList

		#region GetFormatInfo
		/// <summary>
		/// Returns the format and format information to use for the editor
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <param name="format">The format string to use in the editor. If null is returned, the editor will use its own format string</param>
		/// <param name="provider">The format provider object to use in the editor. If null is returned, the editor will use its own format provider</param>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override void GetFormatInfo(object ownerContext, out string format, out System.IFormatProvider provider) 
		{

			// Both outputs are null without settings, which makes the editor use its own format
			// and provider.
			if (this.settings != null) 
			{
				format = this.settings.Format;
				provider = this.settings.FormatProvider;
			}
			else 
			{
				format = null;
				provider = null;
			}
		}
		#endregion //GetFormatInfo

		#region GetMaskInfo
		/// <summary>
		/// Returns masking information to use for the value
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <param name="mask">The mask to use in the editor.</param>
		/// <param name="dataMode">The masking method to apply to the data value as it enters and leaves the control.</param>
		/// <param name="displayMode">The masking method to apply to the display text.</param>
		/// <param name="clipMode">Determines how literal characters are treated when copying/cutting to the clipboard.</param>
		/// <returns>true to provide the specified input information and false to instruct the control to use its default input mask.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override bool GetMaskInfo(object ownerContext, out string mask, out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode) 
		{
			// A mask is provided only when MaskInput is not null. Otherwise the modes are set to
			// Raw only to satisfy the out parameters, and false makes the editor use its default
			// mask.
			if (null != this.settings && null != this.settings.MaskInput) 
			{
				mask = this.settings.MaskInput;
				dataMode = this.settings.MaskDataMode;
				displayMode = this.settings.MaskDisplayMode;
				clipMode = this.settings.MaskClipMode;
				return true;
			}
			else 
			{
				mask = null;
				dataMode = MaskMode.Raw;
				displayMode = MaskMode.Raw;
				clipMode = MaskMode.Raw;
				return false;
			}
		}
		#endregion //GetMaskInfo

		#region GetMaxLength
		/// <summary>
		/// Returns the maximum number of characters to allow during data entry.
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <param name="maxLength">The maximum length to apply to the editor.</param>
		/// <remarks>Return true if the owner wants to provide the maxLength value and false to indicate that the editor should use its own length.</remarks>
		/// <returns>True to indicate that the owner provided the max length value and false to indicate that the owner does not want to provide a value.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override bool GetMaxLength(object ownerContext, out int maxLength) 
		{
			// Zero or a negative MaxLength counts as not set, so the editor keeps its own limit.
			if (this.settings != null && this.settings.MaxLength > 0) 
			{
				maxLength = this.settings.MaxLength;
				return true;
			}
			else 
			{
				maxLength = 0;
				return false;
			}
		}
		#endregion //GetMaxLength

		#region GetMaxValue
		/// <summary>
		/// Returns a value to use for any range validation to perform
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>The max value to allow in the control. If null is returned, the max value of the control's data type will be used.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override object GetMaxValue(object ownerContext) 
		{
			// The settings' MaxValue may itself be null, which means the same as having no
			// settings.
			if (this.settings != null)
				return this.settings.MaxValue;
			
			return null;
		}
		#endregion //GetMaxValue

		#region GetMinValue
		/// <summary>
		/// Returns a value to use for any range validation to perform
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>The min value to allow in the control. If null is returned, the min value of the control's data type will be used.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override object GetMinValue(object ownerContext) 
		{
			if (this.settings != null)
				return this.settings.MinValue;
			
			return null;
		}
		#endregion //GetMinValue

		#region GetButtonStyle
		/// <summary>
		/// Returns the style of any buttons to create
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <param name="buttonStyle">The button style to be applied to the editor</param>
		/// <returns>True to indicate that the button style should be applied and False to indicate that the default button style should be used.</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			// Default counts as not set, so the editor's default style is used.
			if (this.settings != null && this.settings.ButtonStyle != UIElementButtonStyle.Default) 
			{
				buttonStyle = this.settings.ButtonStyle;
				return true;
			}
			else 
			{
				buttonStyle = UIElementButtonStyle.Default;
				return false;
			}
		}
		#endregion //GetButtonStyle

		#region GetImageTransparentColor
		/// <summary>
		/// Returns the desired ImageTransparentColor to use
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>Returns the image transparency color to use in the editor</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override System.Drawing.Color GetImageTransparentColor(object ownerContext)
		{
			// Color.Empty in the settings means not set, and Transparent is returned instead.
			if (this.settings != null && this.settings.ImageTransparentColor != Color.Empty)
				return this.settings.ImageTransparentColor;
			else
				return Color.Transparent;
		}
		#endregion //GetImageTransparentColor

		#region GetTextBoxScrollBars
		/// <summary>
		/// Returns the ScrollbarStyle for the text box editor
		/// </summary>
		/// <param name="ownerContext">An object that identifies the context in which the owner will provide the value (e.g. the cell in a grid)</param>
		/// <returns>Returns the scroll bars display settings</returns>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override System.Windows.Forms.ScrollBars GetTextBoxScrollBars(object ownerContext)
		{
			// None is also the settings default, so the result is the same with or without
			// settings until a scroll bar style is set.
			if (this.settings != null)
				return this.settings.TextBoxScrollbars;

			return ScrollBars.None;
		}
		#endregion //GetTextBoxScrollBars

		#region GetConstraints
		/// <summary>
		/// Returns the constraints to apply to the value based on the current context. The method merges the constraints provided
		/// by the settings with the constraints provided by the base owner. The owner will always return a non-null
		/// ValueConstraint.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns>Returns the constraints to apply to the value</returns>
		public override ValueConstraint GetConstraints( object ownerContext )
		{
			// A new instance each call, so merging never changes the settings' or the base's
			// constraint object, and the result is never null.
			ValueConstraint constraints = new ValueConstraint( );

			// Merge the constrains in the settings first so the settings'
			// constraints take precedence.
			//
			if ( null != this.settings && this.settings.HasValueConstraint )
				constraints.Merge( this.settings.ValueConstraint );

			// The base constraints are merged second, so they only fill gaps left by the settings.
			ValueConstraint bcs = base.GetConstraints( ownerContext );
			if ( null != bcs )
				constraints.Merge( bcs );
			
			return constraints;
		}
		#endregion //GetConstraints

		#endregion //Base Overrides

	}

	/// <summary>
	/// Used to create an instance of the default editor owner
	/// </summary>
	public class DefaultEditorOwnerSettings
	{
		#region Private Variables

		private IValueList						valueList;
		private string							format;
		private IFormatProvider					formatProvider;
		private string							maskInput;
		private MaskMode						dataMode;
		private MaskMode						displayMode;
		private MaskMode						clipMode;
		private int								maxLength;
		private System.Object					maxValue;
		private System.Object					minValue;
		/// <summary>
		/// Default means "use the editor's own style" to DefaultEditorOwner.GetButtonStyle.
		/// </summary>
		private Infragistics.Win.UIElementButtonStyle	buttonStyle = Infragistics.Win.UIElementButtonStyle.Default;
		/// <summary>
		/// Color.Empty means not set. The owner then reports Color.Transparent.
		/// </summary>
		private Color							imageTransparentColor = Color.Empty;
		private System.Windows.Forms.ScrollBars	textboxScrollBars = ScrollBars.None;
		private System.Type						dataType = null; 
		/// <summary>
		/// Created on first read of ValueConstraint; HasValueConstraint checks for it without
		/// creating it.
		/// </summary>
		private ValueConstraint					valueConstraint = null;

		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public DefaultEditorOwnerSettings()
		{
		}

		#endregion //Constructor

		#region Properties

		#region ValueList
		/// <summary>
		/// Gets or sets the valuelist to use for the editor
		/// </summary>
		public IValueList ValueList 
		{ 
			get
			{
				return this.valueList; 
			}
			set
			{
				this.valueList = value; 
			}
		}
		#endregion //ValueList

		#region Format
		/// <summary>
		/// Gets or sets the current format value
		/// </summary>
		public string Format 
		{ 
			get
			{
				return this.format; 
			}
			set
			{
				this.format = value; 
			}
		}
		#endregion //Format
		
		#region FormatProvider
		/// <summary>
		/// Gets or sets the current format provider
		/// </summary>
		public System.IFormatProvider FormatProvider 
		{ 
			get
			{
				return this.formatProvider; 
			}
			set
			{
				this.formatProvider = value; 
			}
		}
		#endregion //FormatProvider
		
		#region MaskInput
		/// <summary>
		/// Gets or sets the mask input string
		/// </summary>
		public string MaskInput 
		{ 
			get
			{
				return this.maskInput; 
			}
			set
			{
				this.maskInput = value; 
			}
		}
		#endregion //MaskInput
		
		#region MaskDataMode
		/// <summary>
		/// Gets or sets the maskdatamode
		/// </summary>
		public MaskMode MaskDataMode 
		{ 
			get
			{
				return this.dataMode; 
			}
			set
			{
				// Rejects values cast from integers that no MaskMode member defines, by throwing
				// InvalidEnumArgumentException.
				if (!Enum.IsDefined(typeof(MaskMode), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(MaskMode));

				this.dataMode = value; 
			}
		}
		#endregion //MaskDataMode

		#region MaskDisplayMode			
		/// <summary>
		/// Gets or sets the maskdisplaymode
		/// </summary>
		public MaskMode MaskDisplayMode 
		{ 
			get
			{
				return this.displayMode; 
			}
			set
			{
				if (!Enum.IsDefined(typeof(MaskMode), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(MaskMode));

				this.displayMode = value; 
			}
		}
		#endregion //MaskDisplayMode
		
		#region MaskClipMode
		/// <summary>
		/// Gets or sets the maskclipmode
		/// </summary>
		public MaskMode MaskClipMode 
		{ 
			get
			{
				return this.clipMode; 
			}
			set
			{
				if (!Enum.IsDefined(typeof(MaskMode), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(MaskMode));

				this.clipMode = value; 
			}
		}
		#endregion //MaskClipMode

		#region MaxLength
		/// <summary>
		/// Gets or sets the maxlength
		/// </summary>
		public int MaxLength 
		{ 
			get
			{
				return this.maxLength; 
			}
			set
			{
				// Not validated. The owner treats zero or less as no limit.
				this.maxLength = value; 
			}
		}
		#endregion //MaxLength

		#region MaxValue
		/// <summary>
		/// Gets or sets the maxvalue
		/// </summary>
		public object MaxValue 
		{ 
			get
			{
				return this.maxValue; 
			}
			set
			{
				this.maxValue = value; 
			}
		}
		#endregion //MaxValue

		#region MinValue
		/// <summary>
		/// Gets or sets the minvalue
		/// </summary>
		public object MinValue 
		{ 
			get
			{
				return this.minValue; 
			}
			set
			{
				this.minValue = value; 
			}
		}
		#endregion //MinValue

		#region ButtonStyle
		/// <summary>
		/// Gets or sets the button style to use for the editor
		/// </summary>
		public UIElementButtonStyle ButtonStyle 
		{ 
			get
			{
				return this.buttonStyle; 
			}
			set
			{
				// Undefined values throw InvalidEnumArgumentException, just as the mask mode
				// setters do.
				if (!Enum.IsDefined(typeof(UIElementButtonStyle), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));

				this.buttonStyle = value;
			}
		}
		#endregion //ButtonStyle

		#region ImageTransparentColor
		/// <summary>
		/// Gets or sets the imageTransparentColor
		/// </summary>
		public Color ImageTransparentColor 
		{ 
			get
			{
				return this.imageTransparentColor; 
			}
			set
			{
				this.imageTransparentColor = value; 
			}
		}
		#endregion //ImageTransparentColor

		#region TextBoxScrollbar
		/// <summary>
		/// Gets or sets the textBoxScrollbor to use for the editor
		/// </summary>
		public ScrollBars TextBoxScrollbars 
		{ 
			get
			{
				return this.textboxScrollBars; 
			}
			set
			{
				// ScrollBars values are checked one by one with Enum.IsDefined.
				if (!Enum.IsDefined(typeof(ScrollBars), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(ScrollBars));

				this.textboxScrollBars = value;
			}
		}
		#endregion //TextBoxScrollbars
		
		#region DataType

		/// <summary>
		/// Gets or sets an instance of the data type. If not null returns a type reference which identifies the underyling data type.
		/// </summary>
		public System.Type DataType
		{
			get
			{
				return this.dataType;
			}
			set
			{
				this.dataType = value;
			}
		}
		#endregion // DataType

		#region ValueConstraint

		/// <summary>
		/// Gets or sets constraints instance on the editor.
		/// </summary>
		public ValueConstraint ValueConstraint
		{           
			get 
			{
				// Reading this property always creates the constraint, which makes
				// HasValueConstraint true from then on.
				if ( null == this.valueConstraint )
					this.valueConstraint = new ValueConstraint();

				return this.valueConstraint;
			}

			set 
			{
				// Setting null clears the constraint; the next read creates a new empty one.
				this.valueConstraint = value;
			}
		}

		#endregion // ValueConstraint

		#region HasValueConstraint

		/// <summary>
		/// The ValueConstraint property creates a new instance when none exists. This property can be used to determine if
		/// an instance has been created.
		/// </summary>
		public bool HasValueConstraint
		{
			get
			{
				return null != this.valueConstraint;
			}
		}

		#endregion // HasValueConstraint


		#endregion //Properties
		 
	}
}
