using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The state of a button element.
	/// </summary>
	[Flags]
	public enum UIElementButtonState
	{
		/// <summary>Normal.</summary>
		None = 0,
		/// <summary>The mouse is over the button.</summary>
		MouseOver = 1,
		/// <summary>The mouse is down on the button.</summary>
		MouseDown = 2,
		/// <summary>The mouse is down on the button and over it.</summary>
		MouseDownAndOver = MouseDown | MouseOver,
		/// <summary>A state button (a check box, say) is checked.</summary>
		StateButtonDown = 4,
		/// <summary>A state button is indeterminate.</summary>
		Indeterminate = 8,
		/// <summary>The button is disabled.</summary>
		Inactive = 16,
	}
}
