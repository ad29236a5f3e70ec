using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Example
{
	/// <summary>
	/// A drop-down the user resizes: its element tree shows a line of text and holds a
	/// <see cref="DropDownResizeHandleUIElement"/> in its bottom right corner. Dragging the grip
	/// resizes the drop-down form within <see cref="MinimumDropDownSize"/> and
	/// <see cref="MaximumDropDownSize"/>, which the handle takes as its own Minimum and Maximum
	/// sizes.
	/// </summary>
	public class ResizableDropDown : UltraControlBase
	{
		private ResizableDropDownElement root;

		public ResizableDropDown()
		{
			this.BackColor = Color.White;
			this.ForeColor = Color.DimGray;
		}

		/// <summary>The smallest size the grip resizes the drop-down to.</summary>
		public Size MinimumDropDownSize { get; set; } = new Size( 120, 48 );

		/// <summary>The largest size the grip resizes the drop-down to.</summary>
		public Size MaximumDropDownSize { get; set; } = new Size( 400, 300 );

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.root ?? ( this.root = new ResizableDropDownElement( this ) ); }
		}

		/// <summary>
		/// Drops a <see cref="ResizableDropDown"/> down for the owner under the edit rectangle
		/// (in the owner's coordinates), as wide as the rectangle; its close-up disposes it.
		/// </summary>
		public static void Open( Control owner, Rectangle editRect )
		{
			ResizableDropDown dropDown = new ResizableDropDown();
			Size size = new Size( Math.Max( 160, editRect.Width ), 96 );

			DropDownManager.DropDown( new DropDownManagerParameters( owner, dropDown, null,
				( sender, e ) => dropDown.Dispose(), editRect, size, new Point( editRect.Left, editRect.Bottom ), false ) );
		}

		/// <summary>
		/// The root element: draws the text and puts the resize handle in the bottom right
		/// corner.
		/// </summary>
		private class ResizableDropDownElement : ControlUIElementBase
		{
			private const int HandleSize = 16;
			private DropDownResizeHandleUIElement handle;

			public ResizableDropDownElement( ResizableDropDown control ) : base( control, null )
			{
			}

			protected override void PositionChildElements()
			{
				ResizableDropDown control = (ResizableDropDown)this.Control;

				this.ChildElements.Clear();

				if ( null == this.handle )
					this.handle = new DropDownResizeHandleUIElement( this );

				DropDownResizeHandleUIElement handle = this.handle;
				handle.MinimumSize = control.MinimumDropDownSize;
				handle.MaximumSize = control.MaximumDropDownSize;
				handle.Rect = new Rectangle( this.Rect.Right - HandleSize, this.Rect.Bottom - HandleSize, HandleSize, HandleSize );
				this.ChildElements.Add( handle );
			}

			protected override void DrawBorders( ref UIElementDrawParams drawParams )
			{
				Rectangle rect = this.Rect;
				drawParams.Graphics.DrawRectangle( SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1 );
			}

			protected override void DrawForeground( ref UIElementDrawParams drawParams )
			{
				Rectangle rect = this.Rect;
				string text = "Drag the corner to resize: " + rect.Width + " x " + rect.Height;

				using ( SolidBrush brush = new SolidBrush( drawParams.AppearanceData.ForeColor ) )
					drawParams.Graphics.DrawString( text, this.Control.Font, brush, new RectangleF( rect.X + 6, rect.Y + 6, rect.Width - 12, rect.Height - 12 ) );
			}
		}
	}
}
