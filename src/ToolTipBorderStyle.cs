namespace Infragistics.Win
{
	/// <summary>
	/// The border of a tool-tip window, as a style sets it.
	/// </summary>
	public enum ToolTipBorderStyle
	{
		/// <summary>The tool tip's own border.</summary>
		Default,
		/// <summary>No border.</summary>
		None,
		/// <summary>A solid line.</summary>
		Solid,
	}
}
