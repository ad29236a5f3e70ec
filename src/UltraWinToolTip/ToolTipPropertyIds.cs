namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// Ids of the properties of an UltraToolTipInfo.
	/// </summary>
	public enum ToolTipPropertyIds
	{
		/// <summary>Appearance.</summary>
		Appearance,
		/// <summary>ToolTipTitleAppearance.</summary>
		ToolTipTitleAppearance,
		/// <summary>ToolTipImage.</summary>
		ToolTipImage,
		/// <summary>ToolTipTitle.</summary>
		ToolTipTitle,
		/// <summary>ToolTipText.</summary>
		ToolTipText,
		/// <summary>Enabled.</summary>
		Enabled,
		/// <summary>ToolTipTextFormatted.</summary>
		ToolTipTextFormatted,
		/// <summary>ToolTipTextStyle.</summary>
		ToolTipTextStyle,
	}
}
