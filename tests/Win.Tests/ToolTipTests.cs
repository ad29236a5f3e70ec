/*
 * Tests the tool-tip window by showing it on a bare owning control, snapshotting it to a bitmap
 * and checking its pixels. Pump keeps the message loop running on the test thread, so the timed
 * show delay can pass. The first test sets a resolution callback that supplies the back colour.
 * The second test has the tip show a colour-picker editor's element, placed away from an exclusion
 * rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

namespace Win.Tests
{
	// The tool-tip window.
	public class ToolTipTests
	{
		/// <summary>
		/// Renders the control as it now looks into a bitmap of its own size, so tests can read its
		/// pixels; the caller disposes the bitmap.
		/// </summary>
		private static Bitmap Snapshot( Control control )
		{
			Bitmap bitmap = new Bitmap( control.Width, control.Height );
			control.DrawToBitmap( bitmap, new Rectangle( Point.Empty, control.Size ) );
			return bitmap;
		}

		/// <summary>
		/// Processes pending window messages, sleeping 10 ms between passes, until the wall-clock
		/// time has elapsed, so timer-driven behaviour can run.
		/// </summary>
		internal static void Pump( int milliseconds )
		{
			DateTime until = DateTime.Now.AddMilliseconds( milliseconds );
			while ( DateTime.Now < until )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep( 10 );
			}
		}

		[Fact]
		public void ShowsTextAfterTheDelayInTheResolvedColoursAndHides()
		{
			using ( Control owning = new Control() )
			using ( Infragistics.Win.ToolTip tip = new Infragistics.Win.ToolTip( owning ) )
			{
				tip.ToolTipText = "Hello tool tip";
				tip.InitialDelay = 150;
				// Sets a lime back colour and clears the BackColor flag; the pixel check below
				// expects lime inside the border.
				tip.AppearanceResolutionCallback = delegate( ref AppearanceData appearance, ref AppearancePropFlags flags, Control control )
				{
					Assert.Same( owning, control );
					appearance.BackColor = Color.Lime;
					flags &= ~AppearancePropFlags.BackColor;
				};

				tip.Show();
				// With a 150 ms delay the tip is not visible straight after Show; pumping for 400
				// ms lets the delay pass.
				Assert.False( tip.IsVisible );
				Pump( 400 );
				Assert.True( tip.IsVisible );

				// Sized to the text and margins, drawn in the callback's back colour with the text.
				Assert.True( tip.Control.Width > 40 && tip.Control.Height > 8 );
				using ( Bitmap bitmap = Snapshot( tip.Control ) )
				{
					// Pixel (1,1) lies just inside the one-pixel border and shows the back colour;
					// (0,0) is the border, drawn in InfoText.
					Assert.Equal( Color.Lime.ToArgb(), bitmap.GetPixel( 1, 1 ).ToArgb() );
					Assert.Equal( SystemColors.InfoText.ToArgb(), bitmap.GetPixel( 0, 0 ).ToArgb() );
					// Scans the interior, 2 pixels in from each edge, for any non-lime pixel,
					// taken as drawn text; both loops stop at the first one found.
					bool text = false;
					for ( int x = 2; x < bitmap.Width - 2 && ! text; x++ )
						for ( int y = 2; y < bitmap.Height - 2 && ! text; y++ )
							text = bitmap.GetPixel( x, y ).ToArgb() != Color.Lime.ToArgb();
					Assert.True( text );
				}

				tip.Hide();
				Assert.False( tip.IsVisible );
			}
		}

		[Fact]
		public void ShowsAnEditorsElementSizedToIt()
		{
			using ( Control owning = new Control() )
			using ( Infragistics.Win.ToolTip tip = new Infragistics.Win.ToolTip( owning ) )
			{
				// A zero delay lets Show make the tip visible at once, without pumping.
				tip.InitialDelay = 0;
				EditorTests.TestOwner owner = new EditorTests.TestOwner { Value = Color.Blue };
				ColorPickerEditor editor = new ColorPickerEditor();

				// The window leaves the exclusion rectangle clear.
				tip.Show( new Rectangle( 100, 100, 0, 0 ), true, true, true, new Rectangle( 90, 90, 50, 30 ), true, false, editor, owner, null );
				owner.Control = tip.Control;

				Assert.True( tip.IsVisible );
				Assert.Equal( 120, tip.Control.Top );
				Size size = editor.GetSize( owner, null, true, true, false, 0 );
				// Width is the editor's size plus both margins plus 2, one border pixel on each
				// side.
				Assert.Equal( size.Width + tip.LeftMargin + tip.RightMargin + 2, tip.Control.Width );

				// The colour box sits inside the border and the left margin.
				using ( Bitmap bitmap = Snapshot( tip.Control ) )
					Assert.Equal( Color.Blue.ToArgb(), bitmap.GetPixel( 1 + tip.LeftMargin + 10, tip.Control.Height / 2 ).ToArgb() );

				tip.Hide();
				Assert.False( tip.IsVisible );
			}
		}
	}
}
