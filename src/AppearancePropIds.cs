namespace Infragistics.Win
{
	/// <summary>
	/// Ids of the appearance properties, reported in change notifications.
	/// </summary>
	public enum AppearancePropIds
	{
		/// <summary>The background color.</summary>
		BackColor,
		/// <summary>The second background color of a gradient.</summary>
		BackColor2,
		/// <summary>The background color when disabled.</summary>
		BackColorDisabled,
		/// <summary>The second background color when disabled.</summary>
		BackColorDisabled2,
		/// <summary>The transparency of the background.</summary>
		BackColorAlpha,
		/// <summary>The hatch style of the background.</summary>
		BackHatchStyle,
		/// <summary>The area the background gradient is aligned to.</summary>
		BackGradientAlignment,
		/// <summary>The gradient style of the background.</summary>
		BackGradientStyle,
		/// <summary>The foreground color.</summary>
		ForeColor,
		/// <summary>The foreground color when disabled.</summary>
		ForeColorDisabled,
		/// <summary>The transparency of the foreground.</summary>
		ForegroundAlpha,
		/// <summary>The border color.</summary>
		BorderColor,
		/// <summary>The second border color.</summary>
		BorderColor2,
		/// <summary>The base color of 3D borders.</summary>
		BorderColor3DBase,
		/// <summary>The transparency of the border.</summary>
		BorderAlpha,
		/// <summary>The trimming of text that does not fit.</summary>
		TextTrimming,
		/// <summary>The horizontal alignment of the text.</summary>
		TextHAlign,
		/// <summary>The vertical alignment of the text.</summary>
		TextVAlign,
		/// <summary>The horizontal alignment of the image.</summary>
		ImageHAlign,
		/// <summary>The vertical alignment of the image.</summary>
		ImageVAlign,
		/// <summary>The cursor.</summary>
		Cursor,
		/// <summary>The image.</summary>
		Image,
		/// <summary>The transparency of the image.</summary>
		ImageAlpha,
		/// <summary>The background image.</summary>
		ImageBackground,
		/// <summary>The background image when disabled.</summary>
		ImageBackgroundDisabled,
		/// <summary>The transparency of the background image.</summary>
		ImageBackgroundAlpha,
		/// <summary>The origin of the background image.</summary>
		ImageBackgroundOrigin,
		/// <summary>The how the background image is drawn.</summary>
		ImageBackgroundStyle,
		/// <summary>The margins of the background image that are not stretched.</summary>
		ImageBackgroundStretchMargins,
		/// <summary>The alpha level used where an Alpha is UseAlphaLevel.</summary>
		AlphaLevel,
		/// <summary>The transparency of themed elements.</summary>
		ThemedElementAlpha,
		/// <summary>The font.</summary>
		FontData,
	}
}
