using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The sides of a node of formatted text that have a border.
	/// </summary>
	[Flags]
	public enum BorderSides
	{
		/// <summary>Not set.</summary>
		Default = 0,
		/// <summary>The left side.</summary>
		Left = 1,
		/// <summary>The top side.</summary>
		Top = 2,
		/// <summary>The right side.</summary>
		Right = 4,
		/// <summary>The bottom side.</summary>
		Bottom = 8,
		/// <summary>Every side.</summary>
		All = Left | Top | Right | Bottom,
		/// <summary>No side.</summary>
		None = 16,
	}
}
