namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Ids of the properties of a scroll bar look.
	/// </summary>
	public enum ScrollBarPropertyIds
	{
		/// <summary>Appearance.</summary>
		Appearance,
		/// <summary>AppearanceHorizontal.</summary>
		AppearanceHorizontal,
		/// <summary>AppearanceVertical.</summary>
		AppearanceVertical,
		/// <summary>ButtonAppearance.</summary>
		ButtonAppearance,
		/// <summary>ButtonAppearanceHorizontal.</summary>
		ButtonAppearanceHorizontal,
		/// <summary>ButtonAppearanceVertical.</summary>
		ButtonAppearanceVertical,
		/// <summary>ThumbAppearance.</summary>
		ThumbAppearance,
		/// <summary>ThumbAppearanceHorizontal.</summary>
		ThumbAppearanceHorizontal,
		/// <summary>ThumbAppearanceVertical.</summary>
		ThumbAppearanceVertical,
		/// <summary>TrackAppearance.</summary>
		TrackAppearance,
		/// <summary>TrackAppearanceHorizontal.</summary>
		TrackAppearanceHorizontal,
		/// <summary>TrackAppearanceVertical.</summary>
		TrackAppearanceVertical,
		/// <summary>MinMaxButtonsVisible.</summary>
		MinMaxButtonsVisible,
		/// <summary>ShowMinMaxButtons.</summary>
		ShowMinMaxButtons,
		/// <summary>ScrollBarArrowStyle.</summary>
		ScrollBarArrowStyle,
		/// <summary>MinimumThumbWidth.</summary>
		MinimumThumbWidth,
		/// <summary>MinimumThumbHeight.</summary>
		MinimumThumbHeight,
		/// <summary>ViewStyle.</summary>
		ViewStyle,
	}
}
