using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The double line between the recently used values and the items of a value list.
	/// </summary>
	public class ValueListDropDownMRUSeparatorUIElement : UIElement
	{
		/// <summary>
		/// The height of the separator.
		/// </summary>
		internal static readonly int defaultHeight = 4;

		/// <summary>
		/// Creates the separator in the drop-down element.
		/// </summary>
		public ValueListDropDownMRUSeparatorUIElement( UIElement parent )
			: base( parent )
		{
		}

		/// <summary>
		/// Draws two lines across the element in the fore colour.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Color color = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.WindowText : drawParams.AppearanceData.ForeColor;
			Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, color );
			Rectangle rect = this.Rect;
			drawParams.Graphics.DrawLine( pen, rect.Left, rect.Top + 1, rect.Right - 1, rect.Top + 1 );
			drawParams.Graphics.DrawLine( pen, rect.Left, rect.Top + 3, rect.Right - 1, rect.Top + 3 );
		}
	}
}
