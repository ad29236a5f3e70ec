namespace Infragistics.Win
{
	/// <summary>
	/// How the lines of a block of formatted text line up.
	/// </summary>
	public enum LineAlignment
	{
		/// <summary>Not set: inherited, else left.</summary>
		Default,
		/// <summary>At the left.</summary>
		Left,
		/// <summary>In the centre.</summary>
		Center,
		/// <summary>At the right.</summary>
		Right,
		/// <summary>Spread to both edges.</summary>
		Justify,
	}
}
