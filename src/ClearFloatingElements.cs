namespace Infragistics.Win
{
	/// <summary>
	/// The floating nodes that a node of formatted text goes below.
	/// </summary>
	public enum ClearFloatingElements
	{
		/// <summary>Not set: none.</summary>
		Default,
		/// <summary>Those at the left.</summary>
		Left,
		/// <summary>Those at the right.</summary>
		Right,
		/// <summary>All of them.</summary>
		All,
	}
}
