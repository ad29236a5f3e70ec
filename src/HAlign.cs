namespace Infragistics.Win
{
	/// <summary>
	/// A horizontal alignment.
	/// </summary>
	public enum HAlign
	{
		/// <summary>Taken from the resolved appearance.</summary>
		Default,
		/// <summary>At the left.</summary>
		Left,
		/// <summary>In the center.</summary>
		Center,
		/// <summary>At the right.</summary>
		Right,
	}
}
