/*
 * Hosts a custom vertical spin button in a minimal control and element tree, and drives it with
 * simulated mouse events. The spin records each click and moves a value between 0 and a maximum,
 * and CanSpin refuses a direction at its end. Laid out at 16 by 64, the four 16-pixel buttons from
 * the top are: last, up, down, first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

namespace Win.Tests
{
	// Spin buttons in an element tree.
	public class SpinButtonTests
	{
		private class CountingSpin : SpinButtonUIElement
		{
			public List<string> Clicks = new List<string>();
			public int Value = 0;
			public int Maximum = 3;

			/// <summary>
			/// Both button types are asked for, giving the four buttons in the 64 pixels.
			/// </summary>
			public CountingSpin( UIElement parent ) : base( Orientation.Vertical, parent, 50, 400, SpinButtonTypes.NextOrPreviousItem | SpinButtonTypes.FirstOrLast ) { }

			protected override void SpinButtonClick( ScrollButton direction, SpinButtonTypes buttonType )
			{
				// Records each click as direction plus type, for the tests to compare.
				this.Clicks.Add( ( ScrollButton.Up == direction ? "Up " : "Down " ) + buttonType );
				if ( SpinButtonTypes.FirstOrLast == buttonType )
					this.Value = ScrollButton.Up == direction ? this.Maximum : 0;
				else
					this.Value += ScrollButton.Up == direction ? 1 : -1;
			}

			protected override bool CanSpin( ScrollButton direction, SpinButtonTypes buttonType )
			{
				// Up only below Maximum and Down only above 0; a false here disables the button.
				return ScrollButton.Up == direction ? this.Value < this.Maximum : this.Value > 0;
			}
		}

		private class SpinRoot : ControlUIElementBase
		{
			public CountingSpin Spin;
			public SpinRoot( Control control ) : base( control, null ) { this.Spin = new CountingSpin( this ); }

			protected override void PositionChildElements()
			{
				// Each layout rebuilds the children and gives the spin the whole 16 by 64 control.
				this.ChildElements.Clear();
				this.Spin.Rect = new Rectangle( 0, 0, 16, 64 );
				this.ChildElements.Add( this.Spin );
			}
		}

		private class SpinControl : UltraControlBase
		{
			private SpinRoot root;
			public SpinRoot Root { get { return (SpinRoot)this.ControlUIElement; } }
			/// <summary>
			/// The root is created on first use, so the element tree exists as soon as anything
			/// asks for it.
			/// </summary>
			protected override ControlUIElementBase ControlUIElement { get { return this.root ?? ( this.root = new SpinRoot( this ) ); } }
		}

		private static void Press( Control control, int y, bool release )
		{
			MouseEventArgs e = new MouseEventArgs( MouseButtons.Left, 1, 8, y, 0 );
			// The move comes first so the spin is under the mouse. Release is optional so that a
			// held button can be tested.
			Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseMove, e );
			Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseDown, e );
			if ( release )
				Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseUp, e );
		}

		[Fact]
		public void ButtonsSpinByItemAndToTheEnds()
		{
			using ( SpinControl control = new SpinControl() )
			{
				control.Size = new Size( 16, 64 );
				CountingSpin spin = control.Root.Spin;

				// From the top: max (first or last), up, down, min.
				Press( control, 24, true );
				Assert.Equal( 1, spin.Value );
				Press( control, 8, true );
				Assert.Equal( 3, spin.Value );

				// Up cannot spin at the maximum: its button is disabled and does not fire.
				Press( control, 24, true );
				Press( control, 8, true );
				// At 3 both up buttons are disabled, so only the first two clicks were recorded.
				Assert.Equal( new[] { "Up NextOrPreviousItem", "Up FirstOrLast" }, spin.Clicks );

				Press( control, 56, true );
				// The bottom button jumps to the minimum, 0.
				Assert.Equal( 0, spin.Value );
			}
		}

		[Fact]
		public void HeldButtonRepeats()
		{
			using ( SpinControl control = new SpinControl() )
			{
				control.Size = new Size( 16, 64 );
				CountingSpin spin = control.Root.Spin;
				// A high maximum, so CanSpin does not stop the repeat.
				spin.Maximum = 100;

				using ( Form form = new Form() )
				{
					form.Controls.Add( control );
					form.Show();
					Press( control, 24, false );
					// The button stays down for 700 ms before release; a value above 2 shows that
					// the held button repeated.
					ToolTipTests.Pump( 700 );
					Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseUp, new MouseEventArgs( MouseButtons.Left, 1, 8, 24, 0 ) );

					Assert.True( spin.Value > 2, spin.Value.ToString() );
				}
			}
		}
	}
}
