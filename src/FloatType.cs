namespace Infragistics.Win
{
	/// <summary>
	/// Where a node of formatted text floats, with the text flowing round it.
	/// </summary>
	public enum FloatType
	{
		/// <summary>Not set: it does not float.</summary>
		Default,
		/// <summary>At the left.</summary>
		Left,
		/// <summary>At the right.</summary>
		Right,
	}
}
