namespace Infragistics.Win
{
	/// <summary>
	/// The hatch pattern drawn over a background.
	/// </summary>
	public enum BackHatchStyle
	{
		/// <summary>No hatch pattern.</summary>
		Default,
		/// <summary>A 50 percent hatch pattern.</summary>
		Percent50,
	}
}
