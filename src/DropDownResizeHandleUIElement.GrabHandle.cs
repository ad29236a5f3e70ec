using System;
using System.Drawing;

namespace Infragistics.Win
{
	public partial class DropDownResizeHandleUIElement
	{
		#region DrawGrabHandle

		/// <summary>
		/// The distance between two grip dots; a dot and its highlight take 3 pixels.
		/// </summary>
		private const int GripDotPitch = 4;

		/// <summary>
		/// Draws the grab handle at the <see cref="GrabHandleLocation"/> of the element's rect and
		/// keeps its rectangle as the area where a drag can start. A corner handle is a
		/// triangle of dots that points into its corner, <see cref="PreferredMinimumSize"/> big;
		/// an edge handle is a strip of that thickness along the edge with three dots in its
		/// middle.
		/// </summary>
		protected void DrawGrabHandle( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.Rect;
			Size size = this.PreferredMinimumSize;
			Rectangle handleRect;

			switch ( this.grabHandleLocation )
			{
				case GrabHandleLocation.Top:
					handleRect = new Rectangle( rect.Left, rect.Top, rect.Width, size.Height );
					break;
				case GrabHandleLocation.Bottom:
					handleRect = new Rectangle( rect.Left, rect.Bottom - size.Height, rect.Width, size.Height );
					break;
				case GrabHandleLocation.Left:
					handleRect = new Rectangle( rect.Left, rect.Top, size.Width, rect.Height );
					break;
				case GrabHandleLocation.Right:
					handleRect = new Rectangle( rect.Right - size.Width, rect.Top, size.Width, rect.Height );
					break;
				case GrabHandleLocation.TopLeft:
					handleRect = new Rectangle( rect.Left, rect.Top, size.Width, size.Height );
					break;
				case GrabHandleLocation.TopRight:
					handleRect = new Rectangle( rect.Right - size.Width, rect.Top, size.Width, size.Height );
					break;
				case GrabHandleLocation.BottomLeft:
					handleRect = new Rectangle( rect.Left, rect.Bottom - size.Height, size.Width, size.Height );
					break;
				default:
					handleRect = new Rectangle( rect.Right - size.Width, rect.Bottom - size.Height, size.Width, size.Height );
					break;
			}

			handleRect.Intersect( rect );
			this.grabHandleRect = handleRect;

			Graphics g = drawParams.Graphics;

			if ( this.CanResizeVertically && this.CanResizeHorizontally )
			{
				// A 3 by 3 grid of dots, of which those whose column and row, counted towards
				// the corner, add up to 2 or more: 1, 2 and 3 dots from the far side in.
				for ( int row = 0; row < 3; row++ )
				{
					for ( int column = 0; column < 3; column++ )
					{
						int towardsX = this.IsAdjustmentFromRightBorder ? column : 2 - column;
						int towardsY = this.IsAdjustmentFromBottomBorder ? row : 2 - row;

						if ( towardsX + towardsY >= 2 )
							DrawGripDot( g, handleRect.Left + column * GripDotPitch, handleRect.Top + row * GripDotPitch );
					}
				}
			}
			else
			{
				// Three dots across the middle of the strip: in a row along a top or bottom
				// edge, in a column along a left or right one.
				int length = 2 * GripDotPitch + 3;
				bool isRow = this.CanResizeVertically;
				int x = handleRect.Left + ( handleRect.Width - ( isRow ? length : 3 ) ) / 2;
				int y = handleRect.Top + ( handleRect.Height - ( isRow ? 3 : length ) ) / 2;

				for ( int i = 0; i < 3; i++ )
				{
					if ( isRow )
						DrawGripDot( g, x + i * GripDotPitch, y );
					else
						DrawGripDot( g, x, y + i * GripDotPitch );
				}
			}
		}

		/// <summary>
		/// Draws one grip dot: a dark 2 by 2 square over a light one a pixel down and right.
		/// </summary>
		private static void DrawGripDot( Graphics g, int x, int y )
		{
			g.FillRectangle( SystemBrushes.ControlLightLight, x + 1, y + 1, 2, 2 );
			g.FillRectangle( SystemBrushes.ControlDark, x, y, 2, 2 );
		}

		#endregion //DrawGrabHandle
	}
}
