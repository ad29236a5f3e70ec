using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Holds the resolved settings of a set of tabs (style, orientation, selected tab) and
	/// answers the questions their elements ask while drawing.
	/// </summary>
	public class TabManager
	{
		#region Member Variables

		private ITabProvider tabProvider;
		private TabStyle styleResolved = TabStyle.Standard;
		private TabOrientation tabOrientationResolved = TabOrientation.TopLeft;
		private ITabItem selectedTabItem = null;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates a manager for the tabs of the given provider.
		/// </summary>
		public TabManager( ITabProvider tabProvider )
		{
			if ( null == tabProvider )
				throw new ArgumentNullException( "tabProvider" );

			this.tabProvider = tabProvider;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The owner of the tabs, which reports the state of each.
		/// </summary>
		public ITabProvider TabProvider
		{
			get { return this.tabProvider; }
		}

		/// <summary>
		/// The style the tabs are drawn in, as resolved by their owner.
		/// </summary>
		public TabStyle StyleResolved
		{
			get { return this.styleResolved; }
			set { this.styleResolved = value; }
		}

		/// <summary>
		/// The orientation of the tabs, as resolved by their owner.
		/// </summary>
		public TabOrientation TabOrientationResolved
		{
			get { return this.tabOrientationResolved; }
			set { this.tabOrientationResolved = value; }
		}

		/// <summary>
		/// The selected tab; null if none is.
		/// </summary>
		public ITabItem SelectedTabItem
		{
			get { return this.selectedTabItem; }
			set { this.selectedTabItem = value; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the state of the tab as its provider reports it; <see cref="TabState.Normal"/>
		/// for no tab.
		/// </summary>
		public TabState GetTabItemState( ITabItem tab )
		{
			if ( null == tab )
				return TabState.Normal;

			return this.tabProvider.GetTabItemState( tab );
		}

		/// <summary>
		/// Returns true if the highlight element of the tab should draw nothing at all: when
		/// there is no tab.
		/// </summary>
		public bool ShouldSuppressTabHighlightGlow( ITabItem tab )
		{
			return null == tab;
		}

		/// <summary>
		/// Returns the accessible name of a button that scrolls the tabs: the first button of its
		/// parent scrolls back, any other scrolls forward.
		/// </summary>
		public string GetSpinScrollButtonText( UIElement button )
		{
			UIElement parent = null != button ? button.Parent : null;

			if ( null != parent && parent.HasChildElements && parent.ChildElements.IndexOf( button ) > 0 )
				return "Scroll Next";

			return "Scroll Previous";
		}

		#endregion //Methods
	}
}
