namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The element that holds the buttons which scroll the tabs of a <see cref="TabManager"/>.
	/// </summary>
	public class TabScrollButtonUIElement : UIElement
	{
		#region Member Variables

		private TabManager tabManager;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the element under the given parent for the tabs of the given manager.
		/// </summary>
		public TabScrollButtonUIElement( UIElement parent, TabManager tabManager )
			: base( parent )
		{
			this.tabManager = tabManager;
		}

		#endregion //Constructor

		#region TabManager

		/// <summary>
		/// The manager whose tabs the buttons scroll.
		/// </summary>
		public TabManager TabManager
		{
			get { return this.tabManager; }
		}

		#endregion //TabManager
	}
}
