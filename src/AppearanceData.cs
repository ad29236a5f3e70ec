using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The values of an appearance, with a flag for each value that has been set. Resolved
	/// appearances are built up in one of these, passed by reference.
	/// </summary>
	public struct AppearanceData
	{
		#region Private Members

		private AppearancePropFlags flags;
		private FontData fontData;

		private Color backColor;
		private Color backColor2;
		private Color backColorDisabled;
		private Color backColorDisabled2;
		private Alpha backColorAlpha;
		private BackHatchStyle backHatchStyle;
		private GradientAlignment backGradientAlignment;
		private GradientStyle backGradientStyle;
		private Color foreColor;
		private Color foreColorDisabled;
		private Alpha foregroundAlpha;
		private Color borderColor;
		private Color borderColor2;
		private Color borderColor3DBase;
		private Alpha borderAlpha;
		private TextTrimming textTrimming;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private Cursor cursor;
		private object image;
		private Alpha imageAlpha;
		private Image imageBackground;
		private Image imageBackgroundDisabled;
		private Alpha imageBackgroundAlpha;
		private ImageBackgroundOrigin imageBackgroundOrigin;
		private ImageBackgroundStyle imageBackgroundStyle;
		private ImageBackgroundStretchMargins imageBackgroundStretchMargins;
		private short alphaLevel;
		private Alpha themedElementAlpha;

		#endregion //Private Members

		#region Properties

		/// <summary>
		/// The background color.
		/// </summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				this.backColor = value;
				this.SetFlag( AppearancePropFlags.BackColor, value != Color.Empty );
			}
		}

		/// <summary>
		/// The second background color of a gradient.
		/// </summary>
		public Color BackColor2
		{
			get { return this.backColor2; }
			set
			{
				this.backColor2 = value;
				this.SetFlag( AppearancePropFlags.BackColor2, value != Color.Empty );
			}
		}

		/// <summary>
		/// The background color when disabled.
		/// </summary>
		public Color BackColorDisabled
		{
			get { return this.backColorDisabled; }
			set
			{
				this.backColorDisabled = value;
				this.SetFlag( AppearancePropFlags.BackColorDisabled, value != Color.Empty );
			}
		}

		/// <summary>
		/// The second background color when disabled.
		/// </summary>
		public Color BackColorDisabled2
		{
			get { return this.backColorDisabled2; }
			set
			{
				this.backColorDisabled2 = value;
				this.SetFlag( AppearancePropFlags.BackColorDisabled2, value != Color.Empty );
			}
		}

		/// <summary>
		/// The transparency of the background.
		/// </summary>
		public Alpha BackColorAlpha
		{
			get { return this.backColorAlpha; }
			set
			{
				this.backColorAlpha = value;
				this.SetFlag( AppearancePropFlags.BackColorAlpha, value != Alpha.Default );
			}
		}

		/// <summary>
		/// The hatch style of the background.
		/// </summary>
		public BackHatchStyle BackHatchStyle
		{
			get { return this.backHatchStyle; }
			set
			{
				this.backHatchStyle = value;
				this.SetFlag( AppearancePropFlags.BackHatchStyle, value != BackHatchStyle.Default );
			}
		}

		/// <summary>
		/// The area the background gradient is aligned to.
		/// </summary>
		public GradientAlignment BackGradientAlignment
		{
			get { return this.backGradientAlignment; }
			set
			{
				this.backGradientAlignment = value;
				this.SetFlag( AppearancePropFlags.BackGradientAlignment, value != GradientAlignment.Default );
			}
		}

		/// <summary>
		/// The gradient style of the background.
		/// </summary>
		public GradientStyle BackGradientStyle
		{
			get { return this.backGradientStyle; }
			set
			{
				this.backGradientStyle = value;
				this.SetFlag( AppearancePropFlags.BackGradientStyle, value != GradientStyle.Default );
			}
		}

		/// <summary>
		/// The foreground color.
		/// </summary>
		public Color ForeColor
		{
			get { return this.foreColor; }
			set
			{
				this.foreColor = value;
				this.SetFlag( AppearancePropFlags.ForeColor, value != Color.Empty );
			}
		}

		/// <summary>
		/// The foreground color when disabled.
		/// </summary>
		public Color ForeColorDisabled
		{
			get { return this.foreColorDisabled; }
			set
			{
				this.foreColorDisabled = value;
				this.SetFlag( AppearancePropFlags.ForeColorDisabled, value != Color.Empty );
			}
		}

		/// <summary>
		/// The transparency of the foreground.
		/// </summary>
		public Alpha ForegroundAlpha
		{
			get { return this.foregroundAlpha; }
			set
			{
				this.foregroundAlpha = value;
				this.SetFlag( AppearancePropFlags.ForegroundAlpha, value != Alpha.Default );
			}
		}

		/// <summary>
		/// The border color.
		/// </summary>
		public Color BorderColor
		{
			get { return this.borderColor; }
			set
			{
				this.borderColor = value;
				this.SetFlag( AppearancePropFlags.BorderColor, value != Color.Empty );
			}
		}

		/// <summary>
		/// The second border color.
		/// </summary>
		public Color BorderColor2
		{
			get { return this.borderColor2; }
			set
			{
				this.borderColor2 = value;
				this.SetFlag( AppearancePropFlags.BorderColor2, value != Color.Empty );
			}
		}

		/// <summary>
		/// The base color of 3D borders.
		/// </summary>
		public Color BorderColor3DBase
		{
			get { return this.borderColor3DBase; }
			set
			{
				this.borderColor3DBase = value;
				this.SetFlag( AppearancePropFlags.BorderColor3DBase, value != Color.Empty );
			}
		}

		/// <summary>
		/// The transparency of the border.
		/// </summary>
		public Alpha BorderAlpha
		{
			get { return this.borderAlpha; }
			set
			{
				this.borderAlpha = value;
				this.SetFlag( AppearancePropFlags.BorderAlpha, value != Alpha.Default );
			}
		}

		/// <summary>
		/// The trimming of text that does not fit.
		/// </summary>
		public TextTrimming TextTrimming
		{
			get { return this.textTrimming; }
			set
			{
				this.textTrimming = value;
				this.SetFlag( AppearancePropFlags.TextTrimming, value != TextTrimming.Default );
			}
		}

		/// <summary>
		/// The horizontal alignment of the text.
		/// </summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set
			{
				this.textHAlign = value;
				this.SetFlag( AppearancePropFlags.TextHAlign, value != HAlign.Default );
			}
		}

		/// <summary>
		/// The vertical alignment of the text.
		/// </summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set
			{
				this.textVAlign = value;
				this.SetFlag( AppearancePropFlags.TextVAlign, value != VAlign.Default );
			}
		}

		/// <summary>
		/// The horizontal alignment of the image.
		/// </summary>
		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set
			{
				this.imageHAlign = value;
				this.SetFlag( AppearancePropFlags.ImageHAlign, value != HAlign.Default );
			}
		}

		/// <summary>
		/// The vertical alignment of the image.
		/// </summary>
		public VAlign ImageVAlign
		{
			get { return this.imageVAlign; }
			set
			{
				this.imageVAlign = value;
				this.SetFlag( AppearancePropFlags.ImageVAlign, value != VAlign.Default );
			}
		}

		/// <summary>
		/// The cursor.
		/// </summary>
		public Cursor Cursor
		{
			get { return this.cursor; }
			set
			{
				this.cursor = value;
				this.SetFlag( AppearancePropFlags.Cursor, value != null );
			}
		}

		/// <summary>
		/// The image: an Image, or an index or key into an image list.
		/// </summary>
		public object Image
		{
			get { return this.image; }
			set
			{
				this.image = value;
				this.SetFlag( AppearancePropFlags.Image, null != value );
			}
		}

		/// <summary>
		/// The transparency of the image.
		/// </summary>
		public Alpha ImageAlpha
		{
			get { return this.imageAlpha; }
			set
			{
				this.imageAlpha = value;
				this.SetFlag( AppearancePropFlags.ImageAlpha, value != Alpha.Default );
			}
		}

		/// <summary>
		/// The background image.
		/// </summary>
		public Image ImageBackground
		{
			get { return this.imageBackground; }
			set
			{
				this.imageBackground = value;
				this.SetFlag( AppearancePropFlags.ImageBackground, value != null );
			}
		}

		/// <summary>
		/// The background image when disabled.
		/// </summary>
		public Image ImageBackgroundDisabled
		{
			get { return this.imageBackgroundDisabled; }
			set
			{
				this.imageBackgroundDisabled = value;
				this.SetFlag( AppearancePropFlags.ImageBackgroundDisabled, value != null );
			}
		}

		/// <summary>
		/// The transparency of the background image.
		/// </summary>
		public Alpha ImageBackgroundAlpha
		{
			get { return this.imageBackgroundAlpha; }
			set
			{
				this.imageBackgroundAlpha = value;
				this.SetFlag( AppearancePropFlags.ImageBackgroundAlpha, value != Alpha.Default );
			}
		}

		/// <summary>
		/// The origin of the background image.
		/// </summary>
		public ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get { return this.imageBackgroundOrigin; }
			set
			{
				this.imageBackgroundOrigin = value;
				this.SetFlag( AppearancePropFlags.ImageBackgroundOrigin, value != ImageBackgroundOrigin.Relative );
			}
		}

		/// <summary>
		/// The how the background image is drawn.
		/// </summary>
		public ImageBackgroundStyle ImageBackgroundStyle
		{
			get { return this.imageBackgroundStyle; }
			set
			{
				this.imageBackgroundStyle = value;
				this.SetFlag( AppearancePropFlags.ImageBackgroundStyle, value != ImageBackgroundStyle.Default );
			}
		}

		/// <summary>
		/// The margins of the background image that are not stretched.
		/// </summary>
		public ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get { return this.imageBackgroundStretchMargins; }
			set
			{
				this.imageBackgroundStretchMargins = value;
				this.SetFlag( AppearancePropFlags.ImageBackgroundStretchMargins, ! ImageBackgroundStretchMargins.Empty.Equals( value ) );
			}
		}

		/// <summary>
		/// The alpha level used where an Alpha is UseAlphaLevel.
		/// </summary>
		public short AlphaLevel
		{
			get { return this.alphaLevel; }
			set
			{
				this.alphaLevel = value;
				this.SetFlag( AppearancePropFlags.AlphaLevel, value != 0 );
			}
		}

		/// <summary>
		/// The transparency of themed elements.
		/// </summary>
		public Alpha ThemedElementAlpha
		{
			get { return this.themedElementAlpha; }
			set
			{
				this.themedElementAlpha = value;
				this.SetFlag( AppearancePropFlags.ThemedElementAlpha, value != Alpha.Default );
			}
		}

		/// <summary>
		/// The font values; created on first use.
		/// </summary>
		public FontData FontData
		{
			get
			{
				if ( null == this.fontData )
					this.fontData = new FontData();

				return this.fontData;
			}
		}

		/// <summary>
		/// Returns true if any font value is set.
		/// </summary>
		public bool HasFontData
		{
			get { return null != this.fontData && 0 != this.fontData.SetFlags; }
		}

		/// <summary>
		/// The flags of the values that are set.
		/// </summary>
		internal AppearancePropFlags SetFlags
		{
			get { return null == this.fontData ? this.flags : this.flags | this.fontData.SetFlags; }
		}

		#endregion //Properties

		#region Methods

		private void SetFlag( AppearancePropFlags flag, bool isSet )
		{
			if ( isSet )
				this.flags |= flag;
			else
				this.flags &= ~flag;
		}

		/// <summary>
		/// Returns true if any of the given properties is set.
		/// </summary>
		public bool HasPropertyBeenSet( AppearancePropFlags requestedProp )
		{
			return 0 != ( this.SetFlags & requestedProp );
		}

		/// <summary>
		/// Returns a copy that has its own font values.
		/// </summary>
		internal AppearanceData Copy()
		{
			AppearanceData copy = this;

			if ( null != this.fontData )
				copy.fontData = this.fontData.Clone();

			return copy;
		}

		/// <summary>
		/// Returns the image: the Image itself, or the image that an index or key picks from the
		/// image list; null if there is none.
		/// </summary>
		public Image GetImage( ImageList imageList )
		{
			if ( this.image is Image )
				return (Image)this.image;

			if ( null == imageList )
				return null;

			if ( this.image is int )
			{
				int index = (int)this.image;

				return 0 <= index && index < imageList.Images.Count ? imageList.Images[ index ] : null;
			}

			if ( this.image is string )
				return imageList.Images[ (string)this.image ];

			return null;
		}

		/// <summary>
		/// Returns a font made from the base font and the font values that are set; null if no
		/// value changes the base font.
		/// </summary>
		public Font CreateFont( Font baseFont )
		{
			return this.CreateFont( baseFont, 1f );
		}

		/// <summary>
		/// Returns a font made from the base font and the font values that are set, its size
		/// scaled by the factor; null if the result equals the base font.
		/// </summary>
		internal Font CreateFont( Font baseFont, float scalingFactor )
		{
			if ( null == baseFont || ( ! this.HasFontData && 1f == scalingFactor ) )
				return null;

			FontData font = this.FontData;
			string name = null != font.Name && 0 < font.Name.Length ? font.Name : baseFont.Name;
			float size = ( 0 < font.SizeInPoints ? font.SizeInPoints : baseFont.SizeInPoints ) * scalingFactor;
			FontStyle style = baseFont.Style;

			style = ApplyStyle( style, FontStyle.Bold, font.Bold );
			style = ApplyStyle( style, FontStyle.Italic, font.Italic );
			style = ApplyStyle( style, FontStyle.Underline, font.Underline );

			if ( name == baseFont.Name && size == baseFont.SizeInPoints && style == baseFont.Style )
				return null;

			return new Font( name, size, style, GraphicsUnit.Point );
		}

		private static FontStyle ApplyStyle( FontStyle style, FontStyle flag, DefaultableBoolean value )
		{
			if ( DefaultableBoolean.True == value )
				return style | flag;

			if ( DefaultableBoolean.False == value )
				return style & ~flag;

			return style;
		}

		/// <summary>
		/// Copies into the target each value that the flags ask for, that the source has and that
		/// the target lacks, and clears the flag of each value copied.
		/// </summary>
		public static void Merge( ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps )
		{
			AppearancePropFlags take = requestedProps & source.SetFlags & ~target.SetFlags;

			if ( 0 == take )
				return;

			if ( 0 != ( take & AppearancePropFlags.BackColor ) )
				target.BackColor = source.backColor;
			if ( 0 != ( take & AppearancePropFlags.BackColor2 ) )
				target.BackColor2 = source.backColor2;
			if ( 0 != ( take & AppearancePropFlags.BackColorDisabled ) )
				target.BackColorDisabled = source.backColorDisabled;
			if ( 0 != ( take & AppearancePropFlags.BackColorDisabled2 ) )
				target.BackColorDisabled2 = source.backColorDisabled2;
			if ( 0 != ( take & AppearancePropFlags.BackColorAlpha ) )
				target.BackColorAlpha = source.backColorAlpha;
			if ( 0 != ( take & AppearancePropFlags.BackHatchStyle ) )
				target.BackHatchStyle = source.backHatchStyle;
			if ( 0 != ( take & AppearancePropFlags.BackGradientAlignment ) )
				target.BackGradientAlignment = source.backGradientAlignment;
			if ( 0 != ( take & AppearancePropFlags.BackGradientStyle ) )
				target.BackGradientStyle = source.backGradientStyle;
			if ( 0 != ( take & AppearancePropFlags.ForeColor ) )
				target.ForeColor = source.foreColor;
			if ( 0 != ( take & AppearancePropFlags.ForeColorDisabled ) )
				target.ForeColorDisabled = source.foreColorDisabled;
			if ( 0 != ( take & AppearancePropFlags.ForegroundAlpha ) )
				target.ForegroundAlpha = source.foregroundAlpha;
			if ( 0 != ( take & AppearancePropFlags.BorderColor ) )
				target.BorderColor = source.borderColor;
			if ( 0 != ( take & AppearancePropFlags.BorderColor2 ) )
				target.BorderColor2 = source.borderColor2;
			if ( 0 != ( take & AppearancePropFlags.BorderColor3DBase ) )
				target.BorderColor3DBase = source.borderColor3DBase;
			if ( 0 != ( take & AppearancePropFlags.BorderAlpha ) )
				target.BorderAlpha = source.borderAlpha;
			if ( 0 != ( take & AppearancePropFlags.TextTrimming ) )
				target.TextTrimming = source.textTrimming;
			if ( 0 != ( take & AppearancePropFlags.TextHAlign ) )
				target.TextHAlign = source.textHAlign;
			if ( 0 != ( take & AppearancePropFlags.TextVAlign ) )
				target.TextVAlign = source.textVAlign;
			if ( 0 != ( take & AppearancePropFlags.ImageHAlign ) )
				target.ImageHAlign = source.imageHAlign;
			if ( 0 != ( take & AppearancePropFlags.ImageVAlign ) )
				target.ImageVAlign = source.imageVAlign;
			if ( 0 != ( take & AppearancePropFlags.Cursor ) )
				target.Cursor = source.cursor;
			if ( 0 != ( take & AppearancePropFlags.Image ) )
				target.Image = source.image;
			if ( 0 != ( take & AppearancePropFlags.ImageAlpha ) )
				target.ImageAlpha = source.imageAlpha;
			if ( 0 != ( take & AppearancePropFlags.ImageBackground ) )
				target.ImageBackground = source.imageBackground;
			if ( 0 != ( take & AppearancePropFlags.ImageBackgroundDisabled ) )
				target.ImageBackgroundDisabled = source.imageBackgroundDisabled;
			if ( 0 != ( take & AppearancePropFlags.ImageBackgroundAlpha ) )
				target.ImageBackgroundAlpha = source.imageBackgroundAlpha;
			if ( 0 != ( take & AppearancePropFlags.ImageBackgroundOrigin ) )
				target.ImageBackgroundOrigin = source.imageBackgroundOrigin;
			if ( 0 != ( take & AppearancePropFlags.ImageBackgroundStyle ) )
				target.ImageBackgroundStyle = source.imageBackgroundStyle;
			if ( 0 != ( take & AppearancePropFlags.ImageBackgroundStretchMargins ) )
				target.ImageBackgroundStretchMargins = source.imageBackgroundStretchMargins;
			if ( 0 != ( take & AppearancePropFlags.AlphaLevel ) )
				target.AlphaLevel = source.alphaLevel;
			if ( 0 != ( take & AppearancePropFlags.ThemedElementAlpha ) )
				target.ThemedElementAlpha = source.themedElementAlpha;

			if ( 0 != ( take & AppearancePropFlags.FontData ) )
				target.FontData.MergeFrom( source.fontData, take );

			requestedProps &= ~take;
		}

		#endregion //Methods
	}
}
