/*
 * Builds a small element tree inside an UltraControlBase and drives it by sending events through
 * Utilities.ProcessEvent. The root rebuilds its children on each layout: a 40-pixel blue box at
 * the origin, a 10-pixel green box inside it at (10, 10), and a red picture at (50, 0). It counts
 * how often layout runs. The box elements count their clicks, double-clicks, enters and leaves,
 * and can turn down clicks, so the tests can check drawing, hit testing, click routing, enter and
 * leave order, child collection rules and accessibility against known points in that layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

// Windows Forms under Mono is not safe to drive from several threads at once.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Win.Tests
{
	// An element tree in a caller's control.
	public class ElementTests
	{
		internal class BoxElement : UIElement
		{
			public Color Fill;
			public int Clicks, DoubleClicks, Enters, Leaves;
			public bool WantsClicks = true;

			public BoxElement( UIElement parent, Color fill, Rectangle rect ) : base( parent )
			{
				this.Fill = fill;
				this.Rect = rect;
			}

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				// Supplies the back colour and clears its flag, so the base class does not resolve
				// it again.
				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = this.Fill;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
				base.InitAppearance( ref appearance, ref requestedProps );
			}

			protected override bool WantsInputNotification( UIElementInputType inputType, Point point )
			{
				// Turns down only mouse clicks, and only when WantsClicks is false; every other
				// input is still wanted.
				return this.WantsClicks || UIElementInputType.MouseClick != inputType;
			}

			public override bool IsAccessibleElement { get { return true; } }
			protected override void OnClick() { this.Clicks++; }
			protected override void OnDoubleClick( bool adjustableArea ) { this.DoubleClicks++; }
			protected override void OnMouseEnter() { this.Enters++; }
			protected override void OnMouseLeave() { this.Leaves++; }
		}

		internal class HostRoot : ControlUIElementBase
		{
			public BoxElement Box;
			public BoxElement Inner;
			public ImageUIElement Picture;
			public int Positioned;

			public HostRoot( Control control, IUltraControl ultraControl ) : base( control, ultraControl ) { }

			protected override void PositionChildElements()
			{
				// Counts each layout, so a test can see when a resize triggers a new one.
				this.Positioned++;
				// Cleared first because every layout builds new elements; earlier references held
				// by a test go stale.
				this.ChildElements.Clear();
				this.Box = new BoxElement( this, Color.Blue, new Rectangle( 0, 0, 40, 40 ) );
				this.Inner = new BoxElement( this.Box, Color.Green, new Rectangle( 10, 10, 10, 10 ) );
				this.Box.ChildElements.Add( this.Inner );
				Bitmap red = new Bitmap( 8, 8 );
				using ( Graphics g = Graphics.FromImage( red ) )
					g.Clear( Color.Red );
				this.Picture = new ImageUIElement( this, red );
				this.Picture.Rect = new Rectangle( 50, 0, 20, 20 );
				this.ChildElements.Add( this.Box );
				this.ChildElements.Add( this.Picture );
			}
		}

		internal class HostControl : UltraControlBase
		{
			private HostRoot root;
			public int Entered, Exited;

			public HostControl()
			{
				this.Size = new Size( 80, 50 );
				this.BackColor = Color.White;
				// These count the control's own events, one per element entered or left.
				this.MouseEnterElement += ( s, e ) => this.Entered++;
				this.MouseLeaveElement += ( s, e ) => this.Exited++;
			}

			public HostRoot Root { get { return (HostRoot)this.ControlUIElement; } }

			protected override ControlUIElementBase ControlUIElement
			{
				get
				{
					// Created on first use, and the same root is returned after that.
					if ( null == this.root )
						this.root = new HostRoot( this, this );
					return this.root;
				}
			}
		}

		private static void Mouse( Control control, ControlUIElementBase.ProcessEvent e, int x, int y )
		{
			// Sent as a left-button event with a click count of 1.
			Utilities.ProcessEvent( control, e, new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) );
		}

		[Fact]
		public void ControlDrawsHitTestsAndRoutesClicks()
		{
			using ( HostControl control = new HostControl() )
			using ( Bitmap bitmap = new Bitmap( 80, 50 ) )
			{
				using ( Graphics g = Graphics.FromImage( bitmap ) )
					control.Root.Draw( g, new Rectangle( 0, 0, 80, 50 ), false, AlphaBlendMode.Disabled );

				Assert.Equal( Color.Blue.ToArgb(), bitmap.GetPixel( 2, 2 ).ToArgb() );
				Assert.Equal( Color.Green.ToArgb(), bitmap.GetPixel( 15, 15 ).ToArgb() );
				Assert.Equal( Color.Red.ToArgb(), bitmap.GetPixel( 60, 10 ).ToArgb() );
				// Pixel (75, 45) is outside every child, so it shows the control's white back
				// colour.
				Assert.Equal( Color.White.ToArgb(), bitmap.GetPixel( 75, 45 ).ToArgb() );

				Mouse( control, ControlUIElementBase.ProcessEvent.MouseMove, 5, 5 );
				Mouse( control, ControlUIElementBase.ProcessEvent.MouseDown, 5, 5 );
				// Down and up on the same element count as one click.
				Mouse( control, ControlUIElementBase.ProcessEvent.MouseUp, 5, 5 );
				Assert.Equal( 1, control.Root.Box.Clicks );

				// Down on one element and up on another is not a click.
				Mouse( control, ControlUIElementBase.ProcessEvent.MouseDown, 5, 5 );
				Mouse( control, ControlUIElementBase.ProcessEvent.MouseUp, 60, 5 );
				Assert.Equal( 1, control.Root.Box.Clicks );

				Mouse( control, ControlUIElementBase.ProcessEvent.MouseMove, 15, 15 );
				// The double-click goes to the element last moved over, the inner box at (15, 15).
				Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.DoubleClick, EventArgs.Empty );
				Assert.Equal( 1, control.Root.Inner.DoubleClicks );
			}
		}

		[Fact]
		public void HitTestingPicksTheDeepestElementThatWantsTheInput()
		{
			using ( HostControl control = new HostControl() )
			{
				HostRoot root = control.Root;
				// Lays out the children now, because Box and Inner are null until the first
				// layout.
				root.VerifyChildElements();
				Assert.Same( root.Inner, root.ElementFromPoint( new Point( 15, 15 ) ) );
				Assert.Same( root, root.ElementFromPoint( new Point( 75, 45 ) ) );
				// Points outside the control hit nothing, while points inside the control but
				// outside every child hit the root.
				Assert.Null( root.ElementFromPoint( new Point( 100, 100 ) ) );

				root.Inner.WantsClicks = false;
				// With clicks turned down, a click query at the same point falls through to the
				// parent box.
				Assert.Same( root.Box, root.ElementFromPoint( new Point( 15, 15 ), UIElementInputType.MouseClick ) );
				Assert.Same( root.Box, root.Inner.GetAncestor( typeof( BoxElement ) ) );
				Assert.Same( root.Picture, root.GetDescendant( typeof( ImageUIElement ) ) );

				// Resizing positions the children again before they are next used.
				int positioned = root.Positioned;
				control.Size = new Size( 90, 60 );
				// Any use after a resize lays the children out once more.
				root.ElementFromPoint( new Point( 1, 1 ) );
				Assert.Equal( positioned + 1, root.Positioned );
			}
		}

		[Fact]
		public void EnterAndLeaveFireOncePerElement()
		{
			using ( HostControl control = new HostControl() )
			{
				Mouse( control, ControlUIElementBase.ProcessEvent.MouseMove, 2, 2 );
				// A second move inside the same element raises no second enter.
				Mouse( control, ControlUIElementBase.ProcessEvent.MouseMove, 3, 3 );
				BoxElement box = control.Root.Box;
				Assert.Equal( 1, box.Enters );
				Assert.Equal( 1, control.Entered );

				Mouse( control, ControlUIElementBase.ProcessEvent.MouseMove, 15, 15 );
				// Moving onto the inner box counts as leaving the outer one, even though the inner
				// box is its child.
				Assert.Equal( 1, box.Leaves );
				Assert.Equal( 1, control.Root.Inner.Enters );

				Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseLeave, EventArgs.Empty );
				Assert.Equal( 1, control.Root.Inner.Leaves );
				// Leaving the control makes the inner box leave, and the control has now counted
				// two leaves: one for the box and one for the inner box.
				Assert.Equal( 2, control.Exited );
			}
		}

		[Fact]
		public void CollectionsTakeOnlyElementsAndNoSelfNesting()
		{
			using ( HostControl control = new HostControl() )
			{
				BoxElement box = new BoxElement( control.Root, Color.Black, Rectangle.Empty );
				UIElementsCollection children = box.ChildElements;

				Assert.Throws<ArgumentException>( () => children.Add( "text" ) );
				Assert.Throws<ArgumentException>( () => children.Insert( 0, (object)"text" ) );
				// Adding an element to its own children is refused, as are objects that are not
				// elements.
				Assert.Throws<ArgumentException>( () => children.Add( box ) );
				Assert.Empty( children );
			}
		}

		[Fact]
		public void AccessibleObjectsReportTheElement()
		{
			using ( Form form = new Form() )
			using ( HostControl control = new HostControl() )
			{
				form.Controls.Add( control );
				form.Show();
				control.Root.VerifyChildElements();
				// Built straight from the box, with the role and name passed in.
				UIElementAccessibleObject box = new UIElementAccessibleObject( control.Root.Box, AccessibleRole.Grouping, "Box" );

				Assert.Equal( AccessibleRole.Grouping, box.Role );
				Assert.Equal( "Box", box.Name );
				Assert.Equal( 1, box.GetChildCount() );
				// The one child is the inner box's own accessible object.
				Assert.Same( control.Root.Inner.AccessibilityInstance, box.GetChild( 0 ) );
				// The bounds are the box's rectangle mapped to screen coordinates.
				Assert.Equal( control.RectangleToScreen( control.Root.Box.Rect ), box.Bounds );
				Assert.Equal( AccessibleStates.None, box.State );

				control.Enabled = false;
				// Disabling the control makes the element unavailable.
				Assert.Equal( AccessibleStates.Unavailable, box.State );
				form.Hide();
				// Once the form is hidden, the element reports empty bounds.
				Assert.Equal( Rectangle.Empty, box.Bounds );
			}
		}
	}
}
