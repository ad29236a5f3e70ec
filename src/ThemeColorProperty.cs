namespace Infragistics.Win
{
	/// <summary>
	/// The theme color properties a theme item reads, valued as the Windows theme property ids.
	/// </summary>
	public enum ThemeColorProperty
	{
		/// <summary>The border color.</summary>
		BORDERCOLOR = 3801,
		/// <summary>The fill color.</summary>
		FILLCOLOR = 3802,
		/// <summary>The text color.</summary>
		TEXTCOLOR = 3803,
		/// <summary>The first gradient color.</summary>
		GRADIENTCOLOR1 = 3810,
		/// <summary>The second gradient color.</summary>
		GRADIENTCOLOR2 = 3811,
	}
}
