using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The state of a value list's drop-down, which decides the actions its keys perform.
	/// </summary>
	[Flags]
	public enum ValueListDropDownStates
	{
		/// <summary>No state.</summary>
		None = 0,
		/// <summary>An item is selected.</summary>
		HasSelectedItem = 1,
		/// <summary>The first item is selected.</summary>
		FirstItemIsSelected = 2,
		/// <summary>The last item is selected.</summary>
		LastItemIsSelected = 4,
		/// <summary>The list is dropped down.</summary>
		IsDroppedDown = 8,
	}
}
