namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// A tab shown by a <see cref="TabManager"/>.
	/// </summary>
	public interface ITabItem
	{
		/// <summary>
		/// Returns true if the tab takes a hot-tracked look while the mouse is over it.
		/// </summary>
		bool HotTrack { get; }

		/// <summary>
		/// Resolves the tab's appearance in the given state into the data, clearing the flag of
		/// each value supplied.
		/// </summary>
		void ResolveAppearance( TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps );
	}
}
