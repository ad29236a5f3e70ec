using System.ComponentModel;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Type converter that shows a scroll bar look as an expandable object; named by attributes.
	/// </summary>
	public class ScrollBarLookTypeConverter : ExpandableObjectConverter
	{
	}
}
