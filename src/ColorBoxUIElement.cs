using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A box filled with a colour and framed in the fore colour, as a colour picker shows its value.
	/// </summary>
	public class ColorBoxUIElement : UIElement
	{
		private Color color = Color.Empty;

		/// <summary>
		/// Creates the box in the parent element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public ColorBoxUIElement( UIElement parent )
			: base( parent )
		{
		}

		/// <summary>
		/// The colour shown; with no colour only the frame is drawn.
		/// </summary>
		public Color Color
		{
			get { return this.color; }
			set
			{
				if ( value == this.color )
					return;

				this.color = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Mouse presses go to the embeddable element, which tells its editor.
		/// </summary>
		protected override bool WantsInputNotification( UIElementInputType inputType, Point point )
		{
			return false;
		}

		/// <summary>
		/// Fills the box with the colour, inside a one pixel frame.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.Rect;
			rect.Width--;
			rect.Height--;

			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			if ( ! this.color.IsEmpty )
			{
				using ( SolidBrush brush = new SolidBrush( this.color ) )
					drawParams.Graphics.FillRectangle( brush, rect );
			}

			Color frame = drawParams.AppearanceData.ForeColor;
			drawParams.Graphics.DrawRectangle( drawParams.GetPen( DrawCache.PenType.Solid, frame.IsEmpty ? SystemColors.WindowText : frame ), rect );
		}
	}
}
