namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The owner of the tabs a <see cref="TabManager"/> shows: it knows the state of each tab.
	/// </summary>
	public interface ITabProvider
	{
		/// <summary>
		/// Returns the current state of the tab.
		/// </summary>
		TabState GetTabItemState( ITabItem tab );
	}
}
