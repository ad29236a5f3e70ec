namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// When a scroll bar is shown.
	/// </summary>
	public enum ScrollBarDisplayStyle
	{
		/// <summary>Never.</summary>
		Never,
		/// <summary>When the content does not fit.</summary>
		Automatic,
		/// <summary>Always.</summary>
		Always,
	}
}
