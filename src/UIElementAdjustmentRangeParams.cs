using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// How far an <see cref="AdjustableUIElement"/> may be dragged from where the adjustment
	/// started, and where its adjustment bars are drawn. The limits up and left are negative (or
	/// zero), those down and right positive (or zero).
	/// </summary>
	public class UIElementAdjustmentRangeParams
	{
		/// <summary>The smallest vertical delta: the farthest the drag may go up, as a negative value.</summary>
		public int maxDeltaUp = 0;

		/// <summary>The largest vertical delta: the farthest the drag may go down.</summary>
		public int maxDeltaDown = 0;

		/// <summary>The smallest horizontal delta: the farthest the drag may go left, as a negative value.</summary>
		public int maxDeltaLeft = 0;

		/// <summary>The largest horizontal delta: the farthest the drag may go right.</summary>
		public int maxDeltaRight = 0;

		/// <summary>
		/// The bar shown for an up/down adjustment at its start, in the control's client
		/// coordinates; a zero height makes it a horizontal line.
		/// </summary>
		public Rectangle upDownAdjustmentBar = Rectangle.Empty;

		/// <summary>
		/// The bar shown for a left/right adjustment at its start, in the control's client
		/// coordinates; a zero width makes it a vertical line.
		/// </summary>
		public Rectangle leftRightAdjustmentBar = Rectangle.Empty;
	}
}
