namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Where a scroll bar shows its arrow buttons.
	/// </summary>
	public enum ScrollBarArrowStyle
	{
		/// <summary>Taken from the style; OneAtEachEnd if nothing sets it.</summary>
		Default,
		/// <summary>One arrow at each end of the bar.</summary>
		OneAtEachEnd,
	}
}
