namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The look of a scroll bar.
	/// </summary>
	public enum ScrollBarViewStyle
	{
		/// <summary>Taken from the style; Standard if nothing sets it.</summary>
		Default,
		/// <summary>The standard look.</summary>
		Standard,
		/// <summary>The Office 2007 look.</summary>
		Office2007,
		/// <summary>The Outlook 2007 look.</summary>
		Outlook2007,
	}
}
