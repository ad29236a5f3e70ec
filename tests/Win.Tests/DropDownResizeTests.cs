// Drop-down resize.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

namespace Win.Tests
{
	public class DropDownResizeTests
	{
		/// <summary>
		/// A root element with one drop-down resize handle in its bottom-right corner.
		/// </summary>
		private class ResizeRoot : ControlUIElementBase
		{
			public DropDownResizeHandleUIElement Handle;
			public Size MinimumSize, MaximumSize;

			public ResizeRoot( Control control ) : base( control, null ) { }

			protected override void PositionChildElements()
			{
				// The same handle from drag to drag: each drag starts from no delta.
				this.ChildElements.Clear();
				this.Handle = this.Handle ?? new DropDownResizeHandleUIElement( this );
				// The limits are copied on each layout, so limits set before the drop-down opens
				// reach the handle.
				this.Handle.MinimumSize = this.MinimumSize;
				this.Handle.MaximumSize = this.MaximumSize;
				// A 16 by 16 square in the root's bottom-right corner.
				this.Handle.Rect = new Rectangle( this.Rect.Right - 16, this.Rect.Bottom - 16, 16, 16 );
				this.ChildElements.Add( this.Handle );
			}
		}

		private class ResizeControl : UltraControlBase
		{
			private ResizeRoot root;
			public ResizeRoot Root { get { return (ResizeRoot)this.ControlUIElement; } }
			/// <summary>
			/// The root is created lazily, on first use, and reused after that.
			/// </summary>
			protected override ControlUIElementBase ControlUIElement { get { return this.root ?? ( this.root = new ResizeRoot( this ) ); } }
		}

		private static void Send( Control control, ControlUIElementBase.ProcessEvent processEvent, MouseButtons button, Point point )
		{
			// Every event goes through the element tree with a click count of 1.
			Utilities.ProcessEvent( control, processEvent, new MouseEventArgs( button, 1, point.X, point.Y, 0 ) );
		}

		// Drags the grab handle, 5 pixels in from the bottom right corner, by the offset.
		private static void DragHandle( Control control, Size offset )
		{
			// The handle takes its grab rect from its drawing.
			control.Refresh();
			// Five pixels in from the corner lies inside the 16-pixel handle.
			Point from = new Point( control.Width - 5, control.Height - 5 );
			// A move with no buttons comes first, so the element under the cursor is known before
			// the press.
			Send( control, ControlUIElementBase.ProcessEvent.MouseMove, MouseButtons.None, from );
			Send( control, ControlUIElementBase.ProcessEvent.MouseDown, MouseButtons.Left, from );
			Send( control, ControlUIElementBase.ProcessEvent.MouseMove, MouseButtons.Left, from + offset );
			Send( control, ControlUIElementBase.ProcessEvent.MouseUp, MouseButtons.Left, from + offset );
		}

		private static void WithDropDown( ResizeControl control, Action<Form> test )
		{
			using ( Form host = new Form() )
			{
				Button owner = new Button();
				owner.Bounds = new Rectangle( 10, 10, 100, 20 );
				host.Controls.Add( owner );
				host.Show();
				// Opens the control as a drop-down of a button on a shown form, with a drop-down
				// size of 120 by 80.
				DropDownManager.DropDown( new DropDownManagerParameters( owner, control, null, null, new Rectangle( 0, 0, 100, 20 ), new Size( 120, 80 ), new Point( 0, 20 ), false ) );
				try
				{
					// The drop-down form is the control's parent, and its size is what a drag
					// changes.
					Form form = (DropDownManager.DropDownFormBase)control.Parent;
					Assert.Equal( new Size( 120, 80 ), form.Size );
					test( form );
				}
				finally
				{
					// In finally, so that a failing assertion still closes the drop-down.
					DropDownManager.CloseDropDown( owner );
				}
			}
		}

		[Fact]
		public void DraggingTheGrabHandleResizesTheDropDown()
		{
			using ( ResizeControl control = new ResizeControl() )
			{
				WithDropDown( control, form =>
				{
					// Over the grip the cursor shows the diagonal resize.
					control.Refresh();
					// The point (115, 75) lies in the handle, which spans 104 to 120 across and 64
					// to 80 down.
					Send( control, ControlUIElementBase.ProcessEvent.MouseMove, MouseButtons.None, new Point( 115, 75 ) );
					Assert.Equal( Cursors.SizeNWSE, control.Cursor );

					DragHandle( control, new Size( 30, 20 ) );
					// The drag offset adds straight onto the size: 120 + 30 = 150 and 80 + 20 =
					// 100.
					Assert.Equal( new Size( 150, 100 ), form.Size );
				} );
			}
		}

		[Fact]
		public void DragStopsAtMaximumAndMinimumSize()
		{
			using ( ResizeControl control = new ResizeControl() )
			{
				// The limits are set on the root before it opens, and layout then passes them to
				// the handle.
				control.Root.MinimumSize = new Size( 60, 40 );
				control.Root.MaximumSize = new Size( 160, 110 );

				WithDropDown( control, form =>
				{
					DragHandle( control, new Size( 300, 300 ) );
					// 120 + 300 is clamped to 160, and 80 + 300 is clamped to 110.
					Assert.Equal( new Size( 160, 110 ), form.Size );

					DragHandle( control, new Size( -300, -300 ) );
					// The next drag starts from 160 by 110, and -300 is clamped to the minimum of
					// 60 by 40.
					Assert.Equal( new Size( 60, 40 ), form.Size );
				} );
			}
		}
	}
}
