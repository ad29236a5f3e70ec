/*
 * Tests drive a colour selector hosted in a shown form through a small subclass that exposes its
 * protected mouse and keyboard handlers. The tests check the palette layout, the two picked
 * colours, keyboard movement and scrolling, the colour dialog opened by a double-click, and the
 * palette's rules. Box positions are never hard-coded. Across and BoxPoint work them out from the
 * selector's width, the system scroll bar width and ColorBoxWidth, so the tests still hold when
 * those change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraImageEditor;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace Win.Tests
{
	// The colour selector.
	public class ColorSelectorTests
	{
		/// <summary>
		/// Exposes the protected input handlers so a test can feed the selector events without a
		/// real mouse or keyboard.
		/// </summary>
		private class Selector : ColorSelector
		{
			/// <summary>
			/// A single press with click count 1 at the given point; the button decides which of
			/// the two colours is picked.
			/// </summary>
			public void Press( MouseButtons button, Point point ) { this.OnMouseDown( new MouseEventArgs( button, 1, point.X, point.Y, 0 ) ); }
			public void Key( Keys key ) { this.OnKeyDown( new KeyEventArgs( key ) ); }
			/// <summary>
			/// Raises a mouse-down with click count 2 before the double-click, so the selector can
			/// tell which button the double-click used.
			/// </summary>
			public void DoubleClickWith( MouseButtons button ) { this.OnMouseDown( new MouseEventArgs( button, 2, 5, 5, 0 ) ); this.OnDoubleClick( EventArgs.Empty ); }
		}

		/// <summary>
		/// Every test gets a 216 by 160 selector inside a shown form, and the form is disposed
		/// afterwards even when an assertion throws.
		/// </summary>
		private static void WithSelector( Action<Selector> test )
		{
			using ( Form form = new Form() )
			{
				Selector selector = new Selector();
				selector.Bounds = new Rectangle( 0, 0, 216, 160 );
				form.Controls.Add( selector );
				form.Show();
				test( selector );
			}
		}

		// The number of colour boxes in a row.
		private static int Across( ColorSelector selector )
		{
			// The width left after the scroll bar, divided into whole boxes. For example, with a
			// 16-pixel scroll bar and 20-pixel boxes, (216 - 16) / 20 gives 10 boxes.
			return ( selector.Width - SystemInformation.VerticalScrollBarWidth ) / selector.ColorBoxWidth;
		}

		// The centre of the box of the colour at the index, on the first page.
		private static Point BoxPoint( ColorSelector selector, int index )
		{
			// Index to column and row, then half a box in to reach the centre. With 10 across and
			// 20-pixel boxes, index 12 is column 2, row 1, which gives the point (50, 30).
			int across = Across( selector );
			return new Point( index % across * selector.ColorBoxWidth + selector.ColorBoxWidth / 2, index / across * selector.ColorBoxWidth + selector.ColorBoxWidth / 2 );
		}

		[Fact]
		public void ShowsThePaletteAndLeftAndRightClicksPickTheTwoColours()
		{
			WithSelector( selector =>
			{
				// Greys first, then the hues.
				Assert.Equal( Color.FromArgb( 255, 255, 255 ).ToArgb(), selector.GetColorFromPoint( BoxPoint( selector, 0 ) ).ToArgb() );
				// Index 7 is the end of the eight greys, and index 8 starts the hues with pure
				// red.
				Assert.Equal( Color.FromArgb( 0, 0, 0 ).ToArgb(), selector.GetColorFromPoint( BoxPoint( selector, 7 ) ).ToArgb() );
				Assert.Equal( Color.FromArgb( 255, 0, 0 ).ToArgb(), selector.GetColorFromPoint( BoxPoint( selector, 8 ) ).ToArgb() );
				// The selector's first child control is expected to be its scroll bar, and it is
				// enabled at this size.
				UltraScrollBar scrollBar = Assert.IsType<UltraScrollBar>( selector.Controls[ 0 ] );
				Assert.True( scrollBar.Enabled );

				List<string> events = new List<string>();
				// Each selection is logged with its colour type and ARGB value, so the order of
				// the events and their colours can be compared in one array.
				selector.ColorSelected += ( sender, e ) => events.Add( e.ColorType + " " + e.Color.ToArgb() );
				selector.ColorClicked += ( sender, e ) => events.Add( "clicked" );

				Color fore = selector.GetColorFromPoint( BoxPoint( selector, 9 ) );
				Color back = selector.GetColorFromPoint( BoxPoint( selector, 20 ) );
				selector.Press( MouseButtons.Left, BoxPoint( selector, 9 ) );
				selector.Press( MouseButtons.Right, BoxPoint( selector, 20 ) );

				Assert.Equal( fore, selector.SelectedForeColor );
				Assert.Equal( back, selector.SelectedBackColor );
				// Each press raises ColorSelected before ColorClicked: left sets the fore colour,
				// right sets the back colour.
				Assert.Equal( new[] { "ForeColor " + fore.ToArgb(), "clicked", "BackColor " + back.ToArgb(), "clicked" }, events.ToArray() );
			} );
		}

		[Fact]
		public void SingleModeKeysMoveTheActiveColourAndEndScrollsToTheLast()
		{
			WithSelector( selector =>
			{
				// In Single mode the keys move the one active colour, which shows up as
				// SelectedForeColor.
				selector.ColorSelectorMode = ColorSelectorMode.Single;
				int across = Across( selector );

				selector.Key( Keys.Home );
				Color first = selector.SelectedForeColor;
				selector.Key( Keys.Right );
				selector.Key( Keys.Down );
				// Right then Down moves one column and one row, so the active colour is the box at
				// index 1 + across.
				Assert.Equal( selector.GetColorFromPoint( BoxPoint( selector, 1 + across ) ), selector.SelectedForeColor );
				selector.Key( Keys.Up );
				selector.Key( Keys.Left );
				Assert.Equal( first, selector.SelectedForeColor );

				// The last colour is scrolled into view: the last box shown holds it.
				selector.Key( Keys.End );
				// Scans one pixel in from each box's corner, stopping short of the scroll bar, and
				// keeps the visible box with the highest index. Because the comparison is strict,
				// a tie keeps the earlier point.
				Point last = Point.Empty;
				for ( int y = 1; y < selector.Height; y += selector.ColorBoxWidth )
					for ( int x = 1; x < across * selector.ColorBoxWidth; x += selector.ColorBoxWidth )
						if ( selector.GetIndexFromPoint( x, y ) > selector.GetIndexFromPoint( last.X, last.Y ) )
							last = new Point( x, y );
				// After End, the highest-index box on screen must hold the selected colour, which
				// shows the last colour was both selected and scrolled into view.
				Assert.Equal( selector.SelectedForeColor, selector.GetColorFromPoint( last ) );
			} );
		}

		[Fact]
		public void DoubleClickChoosesAColourThatJoinsThePalette()
		{
			WithSelector( selector =>
			{
				Color mixed = Color.FromArgb( 12, 34, 56 );
				Color offered = Color.Empty;
				// The dialog the double-click opens is modal, so the test cannot act after the
				// call. This WinForms timer instead ticks on the UI thread inside the dialog's
				// message loop and polls for the open chooser.
				Timer timer = new Timer { Interval = 100 };
				timer.Tick += ( sender, e ) =>
				{
					foreach ( Form form in Application.OpenForms )
					{
						ColorChooser chooser = form as ColorChooser;
						if ( null != chooser )
						{
							// Stopped first, so a later tick cannot act on the dialog a second
							// time while it closes.
							timer.Stop();
							offered = chooser.Color;
							chooser.Color = mixed;
							// Setting DialogResult on a modal form closes it, which returns
							// control to DoubleClickWith.
							chooser.DialogResult = DialogResult.OK;
							return;
						}
					}
				};
				timer.Start();

				// The right button chooses the back colour.
				selector.DoubleClickWith( MouseButtons.Right );
				timer.Dispose();

				// The chooser is expected to open on white.
				Assert.Equal( Color.White.ToArgb(), offered.ToArgb() );
				// The colour accepted in the dialog becomes the back colour, because the right
				// button was used, and it is added to the palette.
				Assert.Equal( mixed, selector.SelectedBackColor );
				Assert.True( selector.ContainsColor( mixed ) );
			} );
		}

		[Fact]
		public void PaletteRules()
		{
			Color named = Color.Red;
			// A named colour matches a plain ARGB colour with the same channels, but a system
			// colour does not match a copy of its ARGB value.
			Assert.True( ColorSelector.IsSameColor( named, Color.FromArgb( 255, 0, 0 ) ) );
			Assert.False( ColorSelector.IsSameColor( SystemColors.Window, Color.FromArgb( SystemColors.Window.ToArgb() ) ) );

			WithSelector( selector =>
			{
				// A box width of 3 is out of range for the setter.
				Assert.Throws<ArgumentOutOfRangeException>( () => selector.ColorBoxWidth = 3 );

				Color mine = Color.FromArgb( 1, 2, 3 );
				Assert.False( selector.ContainsColor( mine ) );
				selector.AddColorToPalette( mine );
				// Adding the same colour twice leaves a single user-defined entry.
				selector.AddColorToPalette( mine );
				Assert.True( selector.ContainsColor( mine ) );
				Assert.Equal( 1, selector.UserDefinedColors.Count );

				// A palette of its own: points past its last colour give no colour.
				CustomColorCollection palette = new CustomColorCollection();
				palette.Add( Color.Red );
				palette.Add( Color.Green );
				// Known colours and user colours are turned off so the grid holds only the two
				// colours of the custom palette.
				selector.IncludeKnownColors = false;
				selector.UserDefinedColors.Clear();
				selector.ColorPalette = palette;
				Assert.Equal( Color.Green, selector.GetColorFromPoint( BoxPoint( selector, 1 ) ) );
				Assert.True( selector.GetColorFromPoint( BoxPoint( selector, 2 ) ).IsEmpty );

				palette.Add( Color.Blue );
				// A colour added to the collection after it was assigned shows up without
				// assigning the palette again.
				Assert.Equal( Color.Blue, selector.GetColorFromPoint( BoxPoint( selector, 2 ) ) );
			} );
		}
	}
}
