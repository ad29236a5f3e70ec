namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The parts of a scroll bar, in the order of their roles.
	/// </summary>
	public enum ScrollBarItem
	{
		/// <summary>The whole bar.</summary>
		ScrollBar,
		/// <summary>The thumb.</summary>
		Thumb,
		/// <summary>The track.</summary>
		Track,
		/// <summary>The track above the thumb.</summary>
		SubTrackUp,
		/// <summary>The track below the thumb.</summary>
		SubTrackDown,
		/// <summary>The track left of the thumb.</summary>
		SubTrackLeft,
		/// <summary>The track right of the thumb.</summary>
		SubTrackRight,
		/// <summary>The up arrow.</summary>
		ArrowUp,
		/// <summary>The down arrow.</summary>
		ArrowDown,
		/// <summary>The left arrow.</summary>
		ArrowLeft,
		/// <summary>The right arrow.</summary>
		ArrowRight,
		/// <summary>The button to the minimum of a vertical bar.</summary>
		MinMaxUp,
		/// <summary>The button to the maximum of a vertical bar.</summary>
		MinMaxDown,
		/// <summary>The button to the minimum of a horizontal bar.</summary>
		MinMaxLeft,
		/// <summary>The button to the maximum of a horizontal bar.</summary>
		MinMaxRight,
		/// <summary>Any button of the bar.</summary>
		ScrollBarButton,
	}
}
