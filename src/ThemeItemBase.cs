using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of the items that draw the parts of one theme class with the operating system's
	/// visual styles. The Windows theme calls are not available in this build, so nothing is
	/// drawn: the drawing methods return false, the sizes Size.Empty and the colors Color.Empty,
	/// and callers take their non-themed path.
	/// </summary>
	public abstract class ThemeItemBase
	{
		#region Private Members

		// The theme class whose parts the item draws, for example "SCROLLBAR".
		private string className;

		#endregion //Private Members

		#region Constructors

		/// <summary>
		/// Creates an item for the named theme class.
		/// </summary>
		/// <param name="className">The theme class whose parts the item draws.</param>
		protected ThemeItemBase( string className )
		{
			this.className = className;
		}

		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Called when the theme changes, so a derived item can drop what it cached for the old
		/// theme. Nothing calls it in this build, where themes are not supported.
		/// </summary>
		protected virtual void ThemeHandleReset()
		{
		}

		/// <summary>
		/// Draws a part at the size the theme gives it, stretched into rect. The Windows theme
		/// call is not available in this build: nothing is drawn and false is returned.
		/// </summary>
		/// <returns>True if the part was drawn.</returns>
		protected bool DrawSystemSizeItemPart( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect )
		{
			return false;
		}

		/// <summary>
		/// Draws the background of a part into rect, clipped to clipRect. The Windows theme call is
		/// not available in this build: nothing is drawn and false is returned.
		/// </summary>
		/// <returns>True if the part was drawn.</returns>
		protected bool DrawThemeBackground( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, Rectangle clipRect )
		{
			return false;
		}

		/// <summary>
		/// Gets a color of a part in a state. The Windows theme call is not available in this
		/// build: returns Color.Empty.
		/// </summary>
		protected Color GetThemeColor( int partId, int stateId, ThemeColorProperty prop )
		{
			return Color.Empty;
		}

		/// <summary>
		/// Gets the size the theme gives a part in a state, measured for the draw params'
		/// graphics. The Windows theme call is not available in this build: returns Size.Empty.
		/// </summary>
		protected Size GetThemeItemSize( ref UIElementDrawParams drawParams, int partId, int stateId )
		{
			return Size.Empty;
		}

		/// <summary>
		/// Gets the size the theme gives a part in a state, measured for a graphics. The Windows
		/// theme call is not available in this build: returns Size.Empty.
		/// </summary>
		protected Size GetThemeItemSize( Graphics graphics, int partId, int stateId )
		{
			return Size.Empty;
		}

		#endregion //Methods
	}
}
