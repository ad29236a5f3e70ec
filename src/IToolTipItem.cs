using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Gives the tool tip of an element the mouse is over.
	/// </summary>
	public interface IToolTipItem
	{
		/// <summary>
		/// Returns the tool tip of the element at the mouse position: the default info, set or
		/// left unchanged.
		/// </summary>
		ToolTipInfo GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault );
	}
}
