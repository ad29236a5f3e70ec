using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The state of a tab, used to resolve its appearance.
	/// </summary>
	[Flags]
	public enum TabState
	{
		/// <summary>No special state.</summary>
		Normal = 0,
		/// <summary>The mouse is over the tab.</summary>
		Hot = 1,
	}
}
