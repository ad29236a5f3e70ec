namespace Infragistics.Win
{
	/// <summary>
	/// The gradient drawn on a background between its two colors.
	/// </summary>
	public enum GradientStyle
	{
		/// <summary>Taken from the resolved appearance.</summary>
		Default,
		/// <summary>No gradient: the first color only.</summary>
		None,
		/// <summary>From the top to the bottom.</summary>
		Vertical,
		/// <summary>From the left to the right.</summary>
		Horizontal,
		/// <summary>A glass look, its top 20 percent lit.</summary>
		GlassTop20,
		/// <summary>A glass look, its top half lit.</summary>
		GlassTop50,
		/// <summary>A glass look, its top half brightly lit.</summary>
		GlassTop50Bright,
		/// <summary>A glass look, its left 20 percent lit.</summary>
		GlassLeft20,
		/// <summary>A glass look, its left half lit.</summary>
		GlassLeft50,
		/// <summary>A glass look, its left half brightly lit.</summary>
		GlassLeft50Bright,
		/// <summary>A glass look, its bottom 20 percent lit.</summary>
		GlassBottom20,
	}
}
