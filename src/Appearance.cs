using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// An appearance that holds its own values and reports each change.
	/// </summary>
	[Serializable]
	public class Appearance : AppearanceBase, ISerializable
	{
		#region Private Members

		private AppearanceData data;

		/// <summary>
		/// The font values whose changes this appearance passes on.
		/// </summary>
		private FontData hookedFontData = null;

		#endregion //Private Members

		#region Constructors

		/// <summary>
		/// Creates an appearance with no values set.
		/// </summary>
		public Appearance()
		{
		}

		/// <summary>
		/// Creates an appearance from serialized data.
		/// </summary>
		protected Appearance( SerializationInfo info, StreamingContext context ) : base( info.GetString( "Key" ) )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "BackColor":
						this.data.BackColor = (Color)entry.Value;
						break;
					case "BackColor2":
						this.data.BackColor2 = (Color)entry.Value;
						break;
					case "BackColorDisabled":
						this.data.BackColorDisabled = (Color)entry.Value;
						break;
					case "BackColorDisabled2":
						this.data.BackColorDisabled2 = (Color)entry.Value;
						break;
					case "BackColorAlpha":
						this.data.BackColorAlpha = (Alpha)entry.Value;
						break;
					case "BackHatchStyle":
						this.data.BackHatchStyle = (BackHatchStyle)entry.Value;
						break;
					case "BackGradientAlignment":
						this.data.BackGradientAlignment = (GradientAlignment)entry.Value;
						break;
					case "BackGradientStyle":
						this.data.BackGradientStyle = (GradientStyle)entry.Value;
						break;
					case "ForeColor":
						this.data.ForeColor = (Color)entry.Value;
						break;
					case "ForeColorDisabled":
						this.data.ForeColorDisabled = (Color)entry.Value;
						break;
					case "ForegroundAlpha":
						this.data.ForegroundAlpha = (Alpha)entry.Value;
						break;
					case "BorderColor":
						this.data.BorderColor = (Color)entry.Value;
						break;
					case "BorderColor2":
						this.data.BorderColor2 = (Color)entry.Value;
						break;
					case "BorderColor3DBase":
						this.data.BorderColor3DBase = (Color)entry.Value;
						break;
					case "BorderAlpha":
						this.data.BorderAlpha = (Alpha)entry.Value;
						break;
					case "TextTrimming":
						this.data.TextTrimming = (TextTrimming)entry.Value;
						break;
					case "TextHAlign":
						this.data.TextHAlign = (HAlign)entry.Value;
						break;
					case "TextVAlign":
						this.data.TextVAlign = (VAlign)entry.Value;
						break;
					case "ImageHAlign":
						this.data.ImageHAlign = (HAlign)entry.Value;
						break;
					case "ImageVAlign":
						this.data.ImageVAlign = (VAlign)entry.Value;
						break;
					case "Cursor":
						this.data.Cursor = (Cursor)entry.Value;
						break;
					case "Image":
						this.data.Image = (object)entry.Value;
						break;
					case "ImageAlpha":
						this.data.ImageAlpha = (Alpha)entry.Value;
						break;
					case "ImageBackground":
						this.data.ImageBackground = (Image)entry.Value;
						break;
					case "ImageBackgroundDisabled":
						this.data.ImageBackgroundDisabled = (Image)entry.Value;
						break;
					case "ImageBackgroundAlpha":
						this.data.ImageBackgroundAlpha = (Alpha)entry.Value;
						break;
					case "ImageBackgroundOrigin":
						this.data.ImageBackgroundOrigin = (ImageBackgroundOrigin)entry.Value;
						break;
					case "ImageBackgroundStyle":
						this.data.ImageBackgroundStyle = (ImageBackgroundStyle)entry.Value;
						break;
					case "ImageBackgroundStretchMargins":
						this.data.ImageBackgroundStretchMargins = (ImageBackgroundStretchMargins)entry.Value;
						break;
					case "AlphaLevel":
						this.data.AlphaLevel = (short)entry.Value;
						break;
					case "ThemedElementAlpha":
						this.data.ThemedElementAlpha = (Alpha)entry.Value;
						break;
					case "FontName":
						this.data.FontData.Name = (string)entry.Value;
						break;
					case "FontSize":
						this.data.FontData.SizeInPoints = (float)entry.Value;
						break;
					case "FontBold":
						this.data.FontData.Bold = (DefaultableBoolean)entry.Value;
						break;
					case "FontItalic":
						this.data.FontData.Italic = (DefaultableBoolean)entry.Value;
						break;
					case "FontUnderline":
						this.data.FontData.Underline = (DefaultableBoolean)entry.Value;
						break;
				}
			}
		}

		#endregion //Constructors

		#region ISerializable

		/// <summary>
		/// Writes the key and each value that is set.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "Key", this.Key );

			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				info.AddValue( "BackColor", this.data.BackColor );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				info.AddValue( "BackColor2", this.data.BackColor2 );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
				info.AddValue( "BackColorDisabled", this.data.BackColorDisabled );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
				info.AddValue( "BackColorDisabled2", this.data.BackColorDisabled2 );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackColorAlpha ) )
				info.AddValue( "BackColorAlpha", this.data.BackColorAlpha );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackHatchStyle ) )
				info.AddValue( "BackHatchStyle", this.data.BackHatchStyle );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackGradientAlignment ) )
				info.AddValue( "BackGradientAlignment", this.data.BackGradientAlignment );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				info.AddValue( "BackGradientStyle", this.data.BackGradientStyle );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				info.AddValue( "ForeColor", this.data.ForeColor );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
				info.AddValue( "ForeColorDisabled", this.data.ForeColorDisabled );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ForegroundAlpha ) )
				info.AddValue( "ForegroundAlpha", this.data.ForegroundAlpha );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				info.AddValue( "BorderColor", this.data.BorderColor );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
				info.AddValue( "BorderColor2", this.data.BorderColor2 );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
				info.AddValue( "BorderColor3DBase", this.data.BorderColor3DBase );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
				info.AddValue( "BorderAlpha", this.data.BorderAlpha );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.TextTrimming ) )
				info.AddValue( "TextTrimming", this.data.TextTrimming );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
				info.AddValue( "TextHAlign", this.data.TextHAlign );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
				info.AddValue( "TextVAlign", this.data.TextVAlign );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
				info.AddValue( "ImageHAlign", this.data.ImageHAlign );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
				info.AddValue( "ImageVAlign", this.data.ImageVAlign );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
				info.AddValue( "Cursor", this.data.Cursor );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.Image ) )
				info.AddValue( "Image", this.data.Image );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageAlpha ) )
				info.AddValue( "ImageAlpha", this.data.ImageAlpha );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageBackground ) )
				info.AddValue( "ImageBackground", this.data.ImageBackground );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundDisabled ) )
				info.AddValue( "ImageBackgroundDisabled", this.data.ImageBackgroundDisabled );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundAlpha ) )
				info.AddValue( "ImageBackgroundAlpha", this.data.ImageBackgroundAlpha );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundOrigin ) )
				info.AddValue( "ImageBackgroundOrigin", this.data.ImageBackgroundOrigin );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundStyle ) )
				info.AddValue( "ImageBackgroundStyle", this.data.ImageBackgroundStyle );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundStretchMargins ) )
				info.AddValue( "ImageBackgroundStretchMargins", this.data.ImageBackgroundStretchMargins );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.AlphaLevel ) )
				info.AddValue( "AlphaLevel", this.data.AlphaLevel );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) )
				info.AddValue( "ThemedElementAlpha", this.data.ThemedElementAlpha );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
				info.AddValue( "FontName", this.data.FontData.Name );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontSize ) )
				info.AddValue( "FontSize", this.data.FontData.SizeInPoints );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
				info.AddValue( "FontBold", this.data.FontData.Bold );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontItalic ) )
				info.AddValue( "FontItalic", this.data.FontData.Italic );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontUnderline ) )
				info.AddValue( "FontUnderline", this.data.FontData.Underline );
		}

		#endregion //ISerializable

		#region Properties

		/// <summary>
		/// A copy of the values.
		/// </summary>
		public override AppearanceData Data
		{
			get { return this.data.Copy(); }
		}

		/// <summary>
		/// Gets or sets the background color.
		/// </summary>
		public override Color BackColor
		{
			get { return this.data.BackColor; }
			set
			{
				if ( this.data.BackColor == value )
					return;

				this.data.BackColor = value;
				this.NotifyPropChange( AppearancePropIds.BackColor );
			}
		}

		/// <summary>
		/// Gets or sets the second background color of a gradient.
		/// </summary>
		public override Color BackColor2
		{
			get { return this.data.BackColor2; }
			set
			{
				if ( this.data.BackColor2 == value )
					return;

				this.data.BackColor2 = value;
				this.NotifyPropChange( AppearancePropIds.BackColor2 );
			}
		}

		/// <summary>
		/// Gets or sets the background color when disabled.
		/// </summary>
		public override Color BackColorDisabled
		{
			get { return this.data.BackColorDisabled; }
			set
			{
				if ( this.data.BackColorDisabled == value )
					return;

				this.data.BackColorDisabled = value;
				this.NotifyPropChange( AppearancePropIds.BackColorDisabled );
			}
		}

		/// <summary>
		/// Gets or sets the second background color when disabled.
		/// </summary>
		public override Color BackColorDisabled2
		{
			get { return this.data.BackColorDisabled2; }
			set
			{
				if ( this.data.BackColorDisabled2 == value )
					return;

				this.data.BackColorDisabled2 = value;
				this.NotifyPropChange( AppearancePropIds.BackColorDisabled2 );
			}
		}

		/// <summary>
		/// Gets or sets the transparency of the background.
		/// </summary>
		public override Alpha BackColorAlpha
		{
			get { return this.data.BackColorAlpha; }
			set
			{
				if ( this.data.BackColorAlpha == value )
					return;

				this.data.BackColorAlpha = value;
				this.NotifyPropChange( AppearancePropIds.BackColorAlpha );
			}
		}

		/// <summary>
		/// Gets or sets the hatch style of the background.
		/// </summary>
		public override BackHatchStyle BackHatchStyle
		{
			get { return this.data.BackHatchStyle; }
			set
			{
				if ( this.data.BackHatchStyle == value )
					return;

				this.data.BackHatchStyle = value;
				this.NotifyPropChange( AppearancePropIds.BackHatchStyle );
			}
		}

		/// <summary>
		/// Gets or sets the area the background gradient is aligned to.
		/// </summary>
		public override GradientAlignment BackGradientAlignment
		{
			get { return this.data.BackGradientAlignment; }
			set
			{
				if ( this.data.BackGradientAlignment == value )
					return;

				this.data.BackGradientAlignment = value;
				this.NotifyPropChange( AppearancePropIds.BackGradientAlignment );
			}
		}

		/// <summary>
		/// Gets or sets the gradient style of the background.
		/// </summary>
		public override GradientStyle BackGradientStyle
		{
			get { return this.data.BackGradientStyle; }
			set
			{
				if ( this.data.BackGradientStyle == value )
					return;

				this.data.BackGradientStyle = value;
				this.NotifyPropChange( AppearancePropIds.BackGradientStyle );
			}
		}

		/// <summary>
		/// Gets or sets the foreground color.
		/// </summary>
		public override Color ForeColor
		{
			get { return this.data.ForeColor; }
			set
			{
				if ( this.data.ForeColor == value )
					return;

				this.data.ForeColor = value;
				this.NotifyPropChange( AppearancePropIds.ForeColor );
			}
		}

		/// <summary>
		/// Gets or sets the foreground color when disabled.
		/// </summary>
		public override Color ForeColorDisabled
		{
			get { return this.data.ForeColorDisabled; }
			set
			{
				if ( this.data.ForeColorDisabled == value )
					return;

				this.data.ForeColorDisabled = value;
				this.NotifyPropChange( AppearancePropIds.ForeColorDisabled );
			}
		}

		/// <summary>
		/// Gets or sets the transparency of the foreground.
		/// </summary>
		public override Alpha ForegroundAlpha
		{
			get { return this.data.ForegroundAlpha; }
			set
			{
				if ( this.data.ForegroundAlpha == value )
					return;

				this.data.ForegroundAlpha = value;
				this.NotifyPropChange( AppearancePropIds.ForegroundAlpha );
			}
		}

		/// <summary>
		/// Gets or sets the border color.
		/// </summary>
		public override Color BorderColor
		{
			get { return this.data.BorderColor; }
			set
			{
				if ( this.data.BorderColor == value )
					return;

				this.data.BorderColor = value;
				this.NotifyPropChange( AppearancePropIds.BorderColor );
			}
		}

		/// <summary>
		/// Gets or sets the second border color.
		/// </summary>
		public override Color BorderColor2
		{
			get { return this.data.BorderColor2; }
			set
			{
				if ( this.data.BorderColor2 == value )
					return;

				this.data.BorderColor2 = value;
				this.NotifyPropChange( AppearancePropIds.BorderColor2 );
			}
		}

		/// <summary>
		/// Gets or sets the base color of 3D borders.
		/// </summary>
		public override Color BorderColor3DBase
		{
			get { return this.data.BorderColor3DBase; }
			set
			{
				if ( this.data.BorderColor3DBase == value )
					return;

				this.data.BorderColor3DBase = value;
				this.NotifyPropChange( AppearancePropIds.BorderColor3DBase );
			}
		}

		/// <summary>
		/// Gets or sets the transparency of the border.
		/// </summary>
		public override Alpha BorderAlpha
		{
			get { return this.data.BorderAlpha; }
			set
			{
				if ( this.data.BorderAlpha == value )
					return;

				this.data.BorderAlpha = value;
				this.NotifyPropChange( AppearancePropIds.BorderAlpha );
			}
		}

		/// <summary>
		/// Gets or sets the trimming of text that does not fit.
		/// </summary>
		public override TextTrimming TextTrimming
		{
			get { return this.data.TextTrimming; }
			set
			{
				if ( this.data.TextTrimming == value )
					return;

				this.data.TextTrimming = value;
				this.NotifyPropChange( AppearancePropIds.TextTrimming );
			}
		}

		/// <summary>
		/// Gets or sets the horizontal alignment of the text.
		/// </summary>
		public override HAlign TextHAlign
		{
			get { return this.data.TextHAlign; }
			set
			{
				if ( this.data.TextHAlign == value )
					return;

				this.data.TextHAlign = value;
				this.NotifyPropChange( AppearancePropIds.TextHAlign );
			}
		}

		/// <summary>
		/// Gets or sets the vertical alignment of the text.
		/// </summary>
		public override VAlign TextVAlign
		{
			get { return this.data.TextVAlign; }
			set
			{
				if ( this.data.TextVAlign == value )
					return;

				this.data.TextVAlign = value;
				this.NotifyPropChange( AppearancePropIds.TextVAlign );
			}
		}

		/// <summary>
		/// Gets or sets the horizontal alignment of the image.
		/// </summary>
		public override HAlign ImageHAlign
		{
			get { return this.data.ImageHAlign; }
			set
			{
				if ( this.data.ImageHAlign == value )
					return;

				this.data.ImageHAlign = value;
				this.NotifyPropChange( AppearancePropIds.ImageHAlign );
			}
		}

		/// <summary>
		/// Gets or sets the vertical alignment of the image.
		/// </summary>
		public override VAlign ImageVAlign
		{
			get { return this.data.ImageVAlign; }
			set
			{
				if ( this.data.ImageVAlign == value )
					return;

				this.data.ImageVAlign = value;
				this.NotifyPropChange( AppearancePropIds.ImageVAlign );
			}
		}

		/// <summary>
		/// Gets or sets the cursor.
		/// </summary>
		public override Cursor Cursor
		{
			get { return this.data.Cursor; }
			set
			{
				if ( this.data.Cursor == value )
					return;

				this.data.Cursor = value;
				this.NotifyPropChange( AppearancePropIds.Cursor );
			}
		}

		/// <summary>
		/// Gets or sets the image: an Image, or an index or key into an image list.
		/// </summary>
		public override object Image
		{
			get { return this.data.Image; }
			set
			{
				if ( object.Equals( this.data.Image, value ) )
					return;

				this.data.Image = value;
				this.NotifyPropChange( AppearancePropIds.Image );
			}
		}

		/// <summary>
		/// Gets or sets the transparency of the image.
		/// </summary>
		public override Alpha ImageAlpha
		{
			get { return this.data.ImageAlpha; }
			set
			{
				if ( this.data.ImageAlpha == value )
					return;

				this.data.ImageAlpha = value;
				this.NotifyPropChange( AppearancePropIds.ImageAlpha );
			}
		}

		/// <summary>
		/// Gets or sets the background image.
		/// </summary>
		public override Image ImageBackground
		{
			get { return this.data.ImageBackground; }
			set
			{
				if ( this.data.ImageBackground == value )
					return;

				this.data.ImageBackground = value;
				this.NotifyPropChange( AppearancePropIds.ImageBackground );
			}
		}

		/// <summary>
		/// Gets or sets the background image when disabled.
		/// </summary>
		public override Image ImageBackgroundDisabled
		{
			get { return this.data.ImageBackgroundDisabled; }
			set
			{
				if ( this.data.ImageBackgroundDisabled == value )
					return;

				this.data.ImageBackgroundDisabled = value;
				this.NotifyPropChange( AppearancePropIds.ImageBackgroundDisabled );
			}
		}

		/// <summary>
		/// Gets or sets the transparency of the background image.
		/// </summary>
		public override Alpha ImageBackgroundAlpha
		{
			get { return this.data.ImageBackgroundAlpha; }
			set
			{
				if ( this.data.ImageBackgroundAlpha == value )
					return;

				this.data.ImageBackgroundAlpha = value;
				this.NotifyPropChange( AppearancePropIds.ImageBackgroundAlpha );
			}
		}

		/// <summary>
		/// Gets or sets the origin of the background image.
		/// </summary>
		public override ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get { return this.data.ImageBackgroundOrigin; }
			set
			{
				if ( this.data.ImageBackgroundOrigin == value )
					return;

				this.data.ImageBackgroundOrigin = value;
				this.NotifyPropChange( AppearancePropIds.ImageBackgroundOrigin );
			}
		}

		/// <summary>
		/// Gets or sets the how the background image is drawn.
		/// </summary>
		public override ImageBackgroundStyle ImageBackgroundStyle
		{
			get { return this.data.ImageBackgroundStyle; }
			set
			{
				if ( this.data.ImageBackgroundStyle == value )
					return;

				this.data.ImageBackgroundStyle = value;
				this.NotifyPropChange( AppearancePropIds.ImageBackgroundStyle );
			}
		}

		/// <summary>
		/// Gets or sets the margins of the background image that are not stretched.
		/// </summary>
		public override ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get { return this.data.ImageBackgroundStretchMargins; }
			set
			{
				if ( this.data.ImageBackgroundStretchMargins.Equals( value ) )
					return;

				this.data.ImageBackgroundStretchMargins = value;
				this.NotifyPropChange( AppearancePropIds.ImageBackgroundStretchMargins );
			}
		}

		/// <summary>
		/// Gets or sets the alpha level used where an Alpha is UseAlphaLevel.
		/// </summary>
		public override short AlphaLevel
		{
			get { return this.data.AlphaLevel; }
			set
			{
				if ( this.data.AlphaLevel == value )
					return;

				this.data.AlphaLevel = value;
				this.NotifyPropChange( AppearancePropIds.AlphaLevel );
			}
		}

		/// <summary>
		/// Gets or sets the transparency of themed elements.
		/// </summary>
		public override Alpha ThemedElementAlpha
		{
			get { return this.data.ThemedElementAlpha; }
			set
			{
				if ( this.data.ThemedElementAlpha == value )
					return;

				this.data.ThemedElementAlpha = value;
				this.NotifyPropChange( AppearancePropIds.ThemedElementAlpha );
			}
		}

		/// <summary>
		/// The font values.
		/// </summary>
		public override FontData FontData
		{
			get
			{
				FontData fontData = this.data.FontData;

				if ( fontData != this.hookedFontData )
				{
					fontData.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.hookedFontData = fontData;
				}

				return fontData;
			}
		}

		/// <summary>
		/// Returns true if any font value is set.
		/// </summary>
		public override bool HasFontData
		{
			get { return this.data.HasFontData; }
		}

		/// <summary>
		/// The flags of the values that are set.
		/// </summary>
		public override AppearancePropFlags NonDefaultSettings
		{
			get { return this.data.SetFlags; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Passes a change of the font values on as a FontData change.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( AppearancePropIds.FontData, propChange );
		}

		/// <summary>
		/// Returns true if any of the given properties is set.
		/// </summary>
		public override bool HasPropertyBeenSet( AppearancePropFlags requestedProp )
		{
			return this.data.HasPropertyBeenSet( requestedProp );
		}

		/// <summary>
		/// Returns true if any of the given properties is set.
		/// </summary>
		public override bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck )
		{
			return this.data.HasPropertyBeenSet( propertiesToCheck );
		}

		/// <summary>
		/// Copies into the target each requested value that this appearance has and the target
		/// lacks, and clears the flag of each value copied.
		/// </summary>
		public override void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps )
		{
			AppearanceData.Merge( ref target, ref this.data, ref requestedProps );
		}

		/// <summary>
		/// Returns true if any value or the Tag is set.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return 0 != this.NonDefaultSettings || this.ShouldSerializeTag();
		}

		/// <summary>
		/// Returns true if any font value is set.
		/// </summary>
		public override bool ShouldSerializeFontData()
		{
			return this.HasFontData;
		}

		/// <summary>
		/// Clears the font values.
		/// </summary>
		public override void ResetFontData()
		{
			if ( this.HasFontData )
				this.FontData.Reset();
		}

		/// <summary>
		/// Clears every value, reporting each one that was set.
		/// </summary>
		public override void Reset()
		{

			this.ResetBackColor();
			this.ResetBackColor2();
			this.ResetBackColorDisabled();
			this.ResetBackColorDisabled2();
			this.ResetBackColorAlpha();
			this.ResetBackHatchStyle();
			this.ResetBackGradientAlignment();
			this.ResetBackGradientStyle();
			this.ResetForeColor();
			this.ResetForeColorDisabled();
			this.ResetForegroundAlpha();
			this.ResetBorderColor();
			this.ResetBorderColor2();
			this.ResetBorderColor3DBase();
			this.ResetBorderAlpha();
			this.ResetTextTrimming();
			this.ResetTextHAlign();
			this.ResetTextVAlign();
			this.ResetImageHAlign();
			this.ResetImageVAlign();
			this.ResetCursor();
			this.ResetImage();
			this.ResetImageAlpha();
			this.ResetImageBackground();
			this.ResetImageBackgroundDisabled();
			this.ResetImageBackgroundAlpha();
			this.ResetImageBackgroundOrigin();
			this.ResetImageBackgroundStyle();
			this.ResetImageBackgroundStretchMargins();
			this.ResetAlphaLevel();
			this.ResetThemedElementAlpha();
			this.ResetFontData();
		}

		/// <summary>
		/// Returns the image: the Image itself, or the image that an index or key picks from the
		/// image list.
		/// </summary>
		public override Image GetImage( ImageList imageList )
		{
			return this.data.GetImage( imageList );
		}

		/// <summary>
		/// Returns the background image for the enabled or the disabled state; the disabled state
		/// falls back to the enabled image.
		/// </summary>
		public override Image GetImageBackground( bool enabled )
		{
			if ( ! enabled && null != this.ImageBackgroundDisabled )
				return this.ImageBackgroundDisabled;

			return this.ImageBackground;
		}

		/// <summary>
		/// Returns a font made from the base font and the font values; null if they do not
		/// change it.
		/// </summary>
		public override Font CreateFont( Font baseFont )
		{
			return this.data.CreateFont( baseFont );
		}

		/// <summary>
		/// Returns a font made from the base font and the font values, its size scaled by the
		/// factor; null if the result equals the base font.
		/// </summary>
		public override Font CreateFont( Font baseFont, float scalingFactor )
		{
			return this.data.CreateFont( baseFont, scalingFactor );
		}

		/// <summary>
		/// Returns a new appearance with the same values.
		/// </summary>
		public override object Clone()
		{
			Appearance clone = new Appearance();
			clone.data = this.data.Copy();
			return clone;
		}

		#endregion //Methods

		#region AppearanceCursorConverter

		/// <summary>
		/// Type converter of the Cursor property.
		/// </summary>
		public class AppearanceCursorConverter : CursorConverter
		{
		}

		#endregion //AppearanceCursorConverter

		#region AppearanceImageTypeConverter

		/// <summary>
		/// Type converter of the Image property.
		/// </summary>
		public class AppearanceImageTypeConverter : TypeConverter
		{
		}

		#endregion //AppearanceImageTypeConverter
	}
}
