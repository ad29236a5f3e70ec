/*
 * Tests the value-list drop-down, with ListOwner as its owner on a shown form. WithList fills a
 * list with 20 items, shows 5 at a time, runs the test body and disposes the list afterwards. Keys
 * and wheel turns go straight into the owner's protected handlers. Clicks are invoked by
 * reflection on the drop-down's first child control, found through DropDownForm. Each close-up is
 * counted through OnCloseUp, and each commit through SelectionChangeCommitted.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace Win.Tests
{
	// The value-list drop-down.
	public class ValueListTests
	{
		/// <summary>
		/// A minimal owner that hosts the list as its own control and returns defaults or null for
		/// the look it is asked about. Key and Wheel call the protected handlers directly, so no
		/// real input is needed.
		/// </summary>
		private class ListOwner : Control, IValueListOwner
		{
			public int CloseUps;

			public void Key( Keys key ) { this.OnKeyDown( new KeyEventArgs( key ) ); }
			/// <summary>
			/// The delta is passed as the wheel amount; tests give it in multiples of
			/// SystemInformation.MouseWheelScrollDelta, one per notch.
			/// </summary>
			public void Wheel( int delta ) { this.OnMouseWheel( new MouseEventArgs( MouseButtons.None, 0, 0, 0, delta ) ); }

			Control IValueListOwner.Control { get { return this; } }
			IUltraControl IValueListOwner.UltraControl { get { return null; } }
			EmbeddableElementDisplayStyle IValueListOwner.DisplayStyle { get { return EmbeddableElementDisplayStyle.Standard; } }
			ImageList IValueListOwner.ImageList { get { return null; } }
			ScrollBarLook IValueListOwner.ScrollBarLook { get { return null; } }
			ScrollBarViewStyle IValueListOwner.ScrollBarViewStyle { get { return ScrollBarViewStyle.Standard; } }
			void IValueListOwner.ResolveValueListAppearance( ref AppearanceData appearance, AppearancePropFlags requestedProps ) { }
			void IValueListOwner.OnCloseUp() { this.CloseUps++; }
		}

		/// <summary>
		/// Supplies the recent values 7 and 2; the test expects navigation to visit 7, then 2,
		/// before the ordinary items.
		/// </summary>
		private class Recent : IMRUListProvider
		{
			public bool SupportsMRUList { get { return true; } }
			public int MaxItems { get { return 5; } }
			public ArrayList MRUList { get; } = new ArrayList { 7, 2 };
		}

		private static readonly Rectangle EditRect = new Rectangle( 0, 0, 100, 20 );

		/// <summary>
		/// Each item's value equals its index, shown as "Item n", so a value such as 7 from the
		/// recent list matches SelectedIndex 7. The finally block disposes the list even when an
		/// assertion throws.
		/// </summary>
		private static void WithList( Action<ValueList, ListOwner> test )
		{
			using ( Form form = new Form() )
			{
				ListOwner owner = new ListOwner();
				owner.Bounds = new Rectangle( 10, 10, 100, 20 );
				form.Controls.Add( owner );
				form.Show();
				owner.Focus();

				ValueList list = new ValueList( owner );
				for ( int i = 0; i < 20; i++ )
					list.ValueListItems.Add( i, "Item " + i );
				list.MaxDropDownItems = 5;

				try
				{
					test( list, owner );
				}
				finally
				{
					list.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns the first open form of the drop-down base type, or null when none is open.
		/// </summary>
		private static Form DropDownForm()
		{
			foreach ( Form form in Application.OpenForms )
				if ( form is DropDownManager.DropDownFormBase )
					return form;
			return null;
		}

		// A click in the drop-down, at a point of its client area.
		private static void Click( Point point )
		{
			// Sends move, down, then up to the drop-down's first child, in the order a real left
			// click would arrive.
			Control dropDown = DropDownForm().Controls[ 0 ];
			MouseEventArgs e = new MouseEventArgs( MouseButtons.Left, 1, point.X, point.Y, 0 );
			foreach ( string name in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" } )
				typeof( Control ).GetMethod( name, BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( dropDown, new object[] { e } );
		}

		[Fact]
		public void DropsDownUnderTheEditRectAndCommitsOnEnter()
		{
			WithList( ( list, owner ) =>
			{
				int changes = 0, commits = 0;
				list.SelectedIndexChanged += ( sender, e ) => changes++;
				list.SelectionChangeCommitted += ( sender, e ) => commits++;

				// The drop-down opens with item 2 selected, at the screen point of the owner's
				// (0,20), the bottom-left of EditRect.
				Assert.True( list.ShowDropDown( EditRect, 2 ) );
				Assert.True( list.IsDroppedDown );
				Form form = DropDownForm();
				Assert.Equal( owner.PointToScreen( new Point( 0, 20 ) ), form.Location );
				Assert.True( form.Width >= 100 );

				// Down moves 2 to 3 and raises SelectedIndexChanged without committing; Enter then
				// commits, closes the list and calls OnCloseUp once.
				owner.Key( Keys.Down );
				Assert.Equal( 3, list.SelectedIndex );
				Assert.Equal( 1, changes );
				Assert.Equal( 0, commits );

				owner.Key( Keys.Enter );
				Assert.Equal( 1, commits );
				Assert.False( list.IsDroppedDown );
				Assert.Equal( 1, owner.CloseUps );
				Assert.Equal( "Item 3", list.SelectedItem.DisplayString );
			} );
		}

		[Fact]
		public void KeysStopAtTheEndsPageByTheVisibleItemsAndEscapeDoesNotCommit()
		{
			WithList( ( list, owner ) =>
			{
				int commits = 0;
				list.SelectionChangeCommitted += ( sender, e ) => commits++;
				list.ShowDropDown( EditRect, 0 );

				// Up at the first item stays at 0.
				owner.Key( Keys.Up );
				Assert.Equal( 0, list.SelectedIndex );

				// PageDown moves by the 5 visible items: 0 to 5, then 10 and 15, then 19, where it
				// clamps instead of reaching 20.
				owner.Key( Keys.PageDown );
				Assert.Equal( 5, list.SelectedIndex );
				for ( int i = 0; i < 4; i++ )
					owner.Key( Keys.PageDown );
				Assert.Equal( 19, list.SelectedIndex );
				owner.Key( Keys.Down );
				Assert.Equal( 19, list.SelectedIndex );

				// Home goes to the first item in view: the last page shows 15 to 19.
				owner.Key( Keys.Home );
				Assert.Equal( 15, list.SelectedIndex );
				// From 15, PageUp moves back one page to 10.
				owner.Key( Keys.PageUp );
				Assert.Equal( 10, list.SelectedIndex );

				owner.Key( Keys.Escape );
				Assert.False( list.IsDroppedDown );
				Assert.Equal( 0, commits );
			} );
		}

		[Fact]
		public void APressOutsideTheListAndTheEditRectClosesItWithoutCommitting()
		{
			WithList( ( list, owner ) =>
			{
				int commits = 0;
				list.SelectionChangeCommitted += ( sender, e ) => commits++;
				// Reads the message filter held in the private static field; it is cleared once
				// the list closes.
				FieldInfo filterField = typeof( DropDownManager ).GetField( "pressFilter", BindingFlags.Static | BindingFlags.NonPublic );

				// A press as the application's filters see it: client points, or screen points where non-client.
				Action<int, Control, Point> press = ( msg, control, point ) =>
				{
					// The point is packed into the parameter with X in the low 16 bits and Y in
					// the high 16; a false result means the filter lets the message through.
					Message down = Message.Create( control.Handle, msg, IntPtr.Zero, (IntPtr)( point.X | ( point.Y << 16 ) ) );
					Assert.False( ( (IMessageFilter)filterField.GetValue( null ) ).PreFilterMessage( ref down ) );
				};

				list.ShowDropDown( EditRect, 2 );
				// Presses inside the drop-down and inside the owner's edit area leave the list
				// open.
				press( 0x201, DropDownForm().Controls[ 0 ], new Point( 10, 5 ) );
				press( 0x204, owner, new Point( 50, 10 ) );
				Assert.True( list.IsDroppedDown );

				// A press at form point (250,250), outside both, closes it without a commit and
				// keeps index 2.
				press( 0x201, owner.Parent, new Point( 250, 250 ) );
				Assert.False( list.IsDroppedDown );
				Assert.Equal( 1, owner.CloseUps );
				Assert.Equal( 0, commits );
				Assert.Equal( 2, list.SelectedIndex );
				Assert.Null( filterField.GetValue( null ) );

				list.ShowDropDown( EditRect, 2 );
				press( 0xA1, owner.Parent, owner.Parent.PointToScreen( new Point( 250, 250 ) ) );
				Assert.False( list.IsDroppedDown );
			} );
		}

		[Fact]
		public void WheelScrollsWithinRangeAndAClickCommitsTheItemInView()
		{
			WithList( ( list, owner ) =>
			{
				int commits = 0;
				list.SelectionChangeCommitted += ( sender, e ) => commits++;
				// (10,5) falls in the top visible row.
				Point firstRow = new Point( 10, 5 );

				list.ShowDropDown( EditRect, 0 );
				// Three notches down put item 3 at the top, so clicking the top row selects 3,
				// commits once and closes.
				owner.Wheel( -3 * SystemInformation.MouseWheelScrollDelta );
				Click( firstRow );
				Assert.Equal( 3, list.SelectedIndex );
				Assert.Equal( 1, commits );
				Assert.False( list.IsDroppedDown );

				// The wheel stops where the last item shows at the bottom, and at the top.
				list.ShowDropDown( EditRect, 0 );
				// Scrolling stops at top index 15, where 15 to 19 fill the 5 rows; 100 notches up
				// from 15 stop at 0.
				owner.Wheel( -100 * SystemInformation.MouseWheelScrollDelta );
				Click( firstRow );
				Assert.Equal( 15, list.SelectedIndex );

				list.ShowDropDown( EditRect, 15 );
				owner.Wheel( 100 * SystemInformation.MouseWheelScrollDelta );
				Click( firstRow );
				Assert.Equal( 0, list.SelectedIndex );
			} );
		}

		[Fact]
		public void RecentValuesComeFirstAndTheListKeepsItsMinimumWidth()
		{
			WithList( ( list, owner ) =>
			{
				list.MRUListProvider = new Recent();
				// The 300 minimum outweighs EditRect's width of 100.
				list.DropDownListMinWidth = 300;
				// Opening with -1 selects nothing, so the first Down goes to recent value 7, then
				// 2, then item 0.
				list.ShowDropDown( EditRect, -1 );
				Assert.True( DropDownForm().Width >= 300 );

				owner.Key( Keys.Down );
				Assert.Equal( 7, list.SelectedIndex );
				owner.Key( Keys.Down );
				Assert.Equal( 2, list.SelectedIndex );
				owner.Key( Keys.Down );
				Assert.Equal( 0, list.SelectedIndex );
			} );
		}

		[Fact]
		public void ItemsShowTheirImagesAndTheSelectionIsHighlighted()
		{
			WithList( ( list, owner ) =>
			{
				Bitmap red = new Bitmap( 10, 10 );
				using ( Graphics g = Graphics.FromImage( red ) )
					g.Clear( Color.Red );
				list.ValueListItems[ 0 ].Appearance.Image = red;
				list.ShowDropDown( EditRect, 0 );

				Control dropDown = DropDownForm().Controls[ 0 ];
				using ( Bitmap bitmap = new Bitmap( dropDown.Width, dropDown.Height ) )
				{
					dropDown.DrawToBitmap( bitmap, new Rectangle( Point.Empty, dropDown.Size ) );
					// Row height is the client height minus the 2 border pixels, divided by the 5
					// rows. x lies 4 pixels left of the vertical scroll bar, inside the row's
					// fill.
					int rowHeight = ( dropDown.Height - 2 ) / 5;
					int x = dropDown.Width - SystemInformation.VerticalScrollBarWidth - 4;

					// The selected first item: highlighted, its image inside the border and padding.
					Assert.Equal( Color.Red.ToArgb(), bitmap.GetPixel( 6, 1 + rowHeight / 2 ).ToArgb() );
					Assert.Equal( SystemColors.Highlight.ToArgb(), bitmap.GetPixel( x, 1 + rowHeight / 2 ).ToArgb() );
					// The middle of the second row is unselected, so it shows the window colour.
					Assert.Equal( SystemColors.Window.ToArgb(), bitmap.GetPixel( x, 1 + rowHeight + rowHeight / 2 ).ToArgb() );
				}
			} );
		}
	}
}
