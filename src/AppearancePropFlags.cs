using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Flags for the properties of an appearance: which are set, and which are still wanted when
	/// appearances are merged.
	/// </summary>
	[Flags]
	public enum AppearancePropFlags : long
	{
		/// <summary>The BackColor property.</summary>
		BackColor = 1L << 0,
		/// <summary>The BackColor2 property.</summary>
		BackColor2 = 1L << 1,
		/// <summary>The BackGradientStyle property.</summary>
		BackGradientStyle = 1L << 2,
		/// <summary>The BorderColor property.</summary>
		BorderColor = 1L << 3,
		/// <summary>The FontName property.</summary>
		FontName = 1L << 4,
		/// <summary>The FontSize property.</summary>
		FontSize = 1L << 5,
		/// <summary>The ForeColor property.</summary>
		ForeColor = 1L << 6,
		/// <summary>The BorderColor3DBase property.</summary>
		BorderColor3DBase = 1L << 7,
		/// <summary>The ThemedElementAlpha property.</summary>
		ThemedElementAlpha = 1L << 8,
		/// <summary>The BackColorAlpha property.</summary>
		BackColorAlpha = 1L << 9,
		/// <summary>The BackHatchStyle property.</summary>
		BackHatchStyle = 1L << 10,
		/// <summary>The BackGradientAlignment property.</summary>
		BackGradientAlignment = 1L << 11,
		/// <summary>The Image property.</summary>
		Image = 1L << 12,
		/// <summary>The ImageHAlign property.</summary>
		ImageHAlign = 1L << 13,
		/// <summary>The ImageVAlign property.</summary>
		ImageVAlign = 1L << 14,
		/// <summary>The FontBold property.</summary>
		FontBold = 1L << 15,
		/// <summary>The FontItalic property.</summary>
		FontItalic = 1L << 16,
		/// <summary>The FontUnderline property.</summary>
		FontUnderline = 1L << 17,
		/// <summary>The FontStrikeout property.</summary>
		FontStrikeout = 1L << 18,
		/// <summary>The Cursor property.</summary>
		Cursor = 1L << 19,
		/// <summary>The BackColorDisabled property.</summary>
		BackColorDisabled = 1L << 20,
		/// <summary>The BackColorDisabled2 property.</summary>
		BackColorDisabled2 = 1L << 21,
		/// <summary>The ForeColorDisabled property.</summary>
		ForeColorDisabled = 1L << 22,
		/// <summary>The ForegroundAlpha property.</summary>
		ForegroundAlpha = 1L << 23,
		/// <summary>The BorderColor2 property.</summary>
		BorderColor2 = 1L << 24,
		/// <summary>The BorderAlpha property.</summary>
		BorderAlpha = 1L << 25,
		/// <summary>The TextTrimming property.</summary>
		TextTrimming = 1L << 26,
		/// <summary>The TextHAlign property.</summary>
		TextHAlign = 1L << 27,
		/// <summary>The TextVAlign property.</summary>
		TextVAlign = 1L << 28,
		/// <summary>The ImageAlpha property.</summary>
		ImageAlpha = 1L << 29,
		/// <summary>The ImageBackground property.</summary>
		ImageBackground = 1L << 30,
		/// <summary>The ImageBackgroundDisabled property.</summary>
		ImageBackgroundDisabled = 1L << 31,
		/// <summary>The ImageBackgroundAlpha property.</summary>
		ImageBackgroundAlpha = 1L << 32,
		/// <summary>The ImageBackgroundOrigin property.</summary>
		ImageBackgroundOrigin = 1L << 33,
		/// <summary>The ImageBackgroundStyle property.</summary>
		ImageBackgroundStyle = 1L << 34,
		/// <summary>The ImageBackgroundStretchMargins property.</summary>
		ImageBackgroundStretchMargins = 1L << 35,
		/// <summary>The AlphaLevel property.</summary>
		AlphaLevel = 1L << 36,
		/// <summary>All the font properties.</summary>
		FontData = FontName | FontSize | FontBold | FontItalic | FontUnderline | FontStrikeout,
		/// <summary>Every property that affects drawing.</summary>
		AllRender = ( 1L << 37 ) - 1 & ~Cursor,
		/// <summary>Every property that affects drawing, and the cursor.</summary>
		AllRenderAndCursor = AllRender | Cursor,
	}
}
