namespace Infragistics.Win
{
	/// <summary>
	/// How a node of formatted text lines up in the height of its line.
	/// </summary>
	public enum VerticalAlignment
	{
		/// <summary>Not set: on the baseline.</summary>
		Default,
		/// <summary>At the top of the line.</summary>
		Top,
		/// <summary>In the middle of the line.</summary>
		Middle,
		/// <summary>At the bottom of the line.</summary>
		Bottom,
	}
}
