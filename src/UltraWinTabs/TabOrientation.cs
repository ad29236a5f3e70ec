namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The side of the tab area the tabs sit on, then the end from which they are laid out.
	/// </summary>
	public enum TabOrientation
	{
		/// <summary>Tabs on top, laid out from the left.</summary>
		TopLeft,
		/// <summary>Tabs on top, laid out from the right.</summary>
		TopRight,
		/// <summary>Tabs at the bottom, laid out from the left.</summary>
		BottomLeft,
		/// <summary>Tabs at the bottom, laid out from the right.</summary>
		BottomRight,
		/// <summary>Tabs on the left, laid out from the top.</summary>
		LeftTop,
		/// <summary>Tabs on the left, laid out from the bottom.</summary>
		LeftBottom,
		/// <summary>Tabs on the right, laid out from the top.</summary>
		RightTop,
		/// <summary>Tabs on the right, laid out from the bottom.</summary>
		RightBottom,
	}
}
