using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// A context menu with a look that follows the display style of the editor it belongs to.
	/// </summary>
	public class IGContextMenu : ContextMenu
	{
		private MenuStyle style = MenuStyle.Default;

		/// <summary>
		/// The look of the menu.
		/// </summary>
		public MenuStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		/// <summary>
		/// Returns the menu look that goes with an editor's display style.
		/// </summary>
		public static MenuStyle DisplayStyleToMenuStyle( EmbeddableElementDisplayStyle displayStyle )
		{
			return EmbeddableElementDisplayStyle.Office2007 == displayStyle ? MenuStyle.Office2007 : MenuStyle.Default;
		}
	}
}
