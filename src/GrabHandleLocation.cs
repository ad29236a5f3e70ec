using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where a drop-down's resize grab handle sits, and so which edges a drag moves.
	/// </summary>
	public enum GrabHandleLocation
	{
		/// <summary>Along the top edge: the drag moves the top edge.</summary>
		Top,
		/// <summary>Along the bottom edge: the drag moves the bottom edge.</summary>
		Bottom,
		/// <summary>Along the left edge: the drag moves the left edge.</summary>
		Left,
		/// <summary>Along the right edge: the drag moves the right edge.</summary>
		Right,
		/// <summary>In the top left corner: the drag moves the top and left edges.</summary>
		TopLeft,
		/// <summary>In the top right corner: the drag moves the top and right edges.</summary>
		TopRight,
		/// <summary>In the bottom left corner: the drag moves the bottom and left edges.</summary>
		BottomLeft,
		/// <summary>In the bottom right corner: the drag moves the bottom and right edges.</summary>
		BottomRight,
	}
}
