using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The states of a role that a style library can style.
	/// </summary>
	[Flags]
	public enum RoleState
	{
		/// <summary>No state.</summary>
		None = 0,
		/// <summary>The normal state.</summary>
		Normal = 1,
		/// <summary>The mouse is over the element.</summary>
		Hot = 2,
		/// <summary>The mouse is over the element (the same state as Hot).</summary>
		HotTracked = Hot,
		/// <summary>The element is pressed.</summary>
		Pressed = 4,
		/// <summary>The element has the focus.</summary>
		Focused = 8,
		/// <summary>The element is disabled.</summary>
		Disabled = 16,
		/// <summary>The element is checked.</summary>
		CheckedNormal = 32,
		/// <summary>The element is indeterminate.</summary>
		CheckedIndeterminate = 64,
		/// <summary>The link has been visited.</summary>
		Visited = 128,
	}
}
