using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The corners of a rectangle that are rounded.
	/// </summary>
	[Flags]
	public enum Corners
	{
		/// <summary>No corner.</summary>
		None = 0,
		/// <summary>The top left corner.</summary>
		TopLeft = 1,
		/// <summary>The top right corner.</summary>
		TopRight = 2,
		/// <summary>The bottom left corner.</summary>
		BottomLeft = 4,
		/// <summary>The bottom right corner.</summary>
		BottomRight = 8,
		/// <summary>Every corner.</summary>
		All = TopLeft | TopRight | BottomLeft | BottomRight,
	}
}
