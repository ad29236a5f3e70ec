namespace Infragistics.Win.UltraWinSpellChecker
{   
    #region Using NameSpaces..
    using System;
    using System.Windows.Forms;
    #endregion
    /// <summary>
    /// Provides event information related to scroll events for ScrollBar and ScrollableControl.
    /// </summary>
    public class ScrolledEventArgs : System.EventArgs
    {
        #region Private Variables
        
        /// <summary>
        /// Set once by the constructor and never changed afterwards, so every listener sees the
        /// same end-of-scroll state.
        /// </summary>
        private bool isScrollEnd;
        /// <summary>
        /// Holds only the axis of the scroll, not its direction or amount.
        /// </summary>
        private Orientation scrollOrientation;

        #endregion
        #region Constructor
        /// <summary>
        /// Creates instance of ScrolledEventArgs with specified parameters.
        /// </summary>
        /// <param name="scrollOrientation">Orientation for Scroll</param>
        /// <param name="isScrollEnd">"true" if Scroll is ended else "false"</param>
        public ScrolledEventArgs(Orientation scrollOrientation, bool isScrollEnd)
		{
			// The arguments are stored as given, with no validation, because both types are value
			// types and cannot be null.
			this.scrollOrientation = scrollOrientation;
			this.isScrollEnd = isScrollEnd;
		}

		#endregion

		#region Public Properties
		/// <summary> 
		/// Returns true, if Scrolling ended 
		/// </summary> 
		public bool IsScrollEnd
        {
            get
            {
                return this.isScrollEnd;
            }
        }
        /// <summary> 
        /// Returns Orientation (Horizontal or Vertical) for the Control 
        /// </summary> 
        public Orientation ScrollOrientation
        {
            get
            {
                return this.scrollOrientation;
            }
        }
        #endregion
    }
}
