/*
 * Drives the scroll bar control with simulated clicks and drags on a 17 by 200 vertical bar, and
 * checks that the look's colours reach the drawn track and thumb. It also tests how the look
 * resolves appearances by orientation, and how it serializes, clones, reports changes and resets.
 * The class is in the StyleManager test collection, so its tests do not run in parallel with
 * others in that collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace Win.Tests
{
	// The scroll bar look and the scroll bar control.
	[Collection( "StyleManager" )]
	public class ScrollBarTests
	{
		[Fact]
		public void ArrowsTrackAndThumbMoveTheValue()
		{
			using ( UltraScrollBar bar = new UltraScrollBar() )
			{
				bar.Size = new Size( 17, 200 );
				// Minimum 0, maximum 100, small change 1, large change 10; the highest value
				// reachable is 100 - 10 + 1 = 91, as the clamp further on shows.
				bar.Initialize( 0, 100, 1, 10 );
				List<ScrollEventType> scrolls = new List<ScrollEventType>();
				int changes = 0;
				bar.Scroll += ( sender, e ) => scrolls.Add( e.Type );
				bar.ValueChanged += ( sender, e ) => changes++;

				// y 190 lies in the bottom arrow, y 150 in the track below the thumb, and y 5 in
				// the top arrow.
				TestHost.ClickAt( bar, 8, 190 );
				Assert.Equal( 1, bar.Value );
				TestHost.ClickAt( bar, 8, 150 );
				Assert.Equal( 11, bar.Value );
				TestHost.ClickAt( bar, 8, 5 );
				Assert.Equal( 10, bar.Value );
				Assert.Equal( new[] { ScrollEventType.SmallIncrement, ScrollEventType.LargeIncrement, ScrollEventType.SmallDecrement }, scrolls.ToArray() );
				// Each of the three clicks changed the value once.
				Assert.Equal( 3, changes );

				// The thumb sits at 17 + 150 * 10 / 91 = 33; dragging it 75 pixels moves half the range.
				MouseEventArgs down = new MouseEventArgs( MouseButtons.Left, 1, 8, 40, 0 );
				// Moving first puts the element under the mouse, so the press at y 40 lands on the
				// thumb, which starts at 33 and is 16 long.
				Utilities.ProcessEvent( bar, ControlUIElementBase.ProcessEvent.MouseMove, down );
				Utilities.ProcessEvent( bar, ControlUIElementBase.ProcessEvent.MouseDown, down );
				Utilities.ProcessEvent( bar, ControlUIElementBase.ProcessEvent.MouseMove, new MouseEventArgs( MouseButtons.Left, 0, 8, 115, 0 ) );
				Utilities.ProcessEvent( bar, ControlUIElementBase.ProcessEvent.MouseUp, new MouseEventArgs( MouseButtons.Left, 1, 8, 115, 0 ) );
				// 75 of 150 pixels is half of 91, 45.5, and 10 + 45.5 ends at 56.
				Assert.Equal( 56, bar.Value );
				Assert.Contains( ScrollEventType.ThumbTrack, scrolls );
				Assert.Equal( ScrollEventType.EndScroll, scrolls[ scrolls.Count - 1 ] );

				bar.Value = 1000;
				// Values above the highest reachable value clamp to 91.
				Assert.Equal( 91, bar.Value );
				Assert.Equal( 91, bar.MaximumDragValue );
				bar.PerformAction( ScrollBarAction.First );
				Assert.Equal( 0, bar.Value );

				bar.Enabled = false;
				// A disabled bar ignores the click.
				TestHost.ClickAt( bar, 8, 190 );
				Assert.Equal( 0, bar.Value );
			}
		}

		[Fact]
		public void BarIsDrawnWithItsLook()
		{
			using ( UltraScrollBar bar = new UltraScrollBar() )
			using ( Bitmap bitmap = new Bitmap( 17, 200 ) )
			{
				bar.Size = new Size( 17, 200 );
				bar.Initialize( 0, 100, 1, 10 );
				bar.ScrollBarLook.TrackAppearance.BackColor = Color.Red;
				// No gradient, so the track is one flat colour and a single pixel compares
				// exactly.
				bar.ScrollBarLook.TrackAppearance.BackGradientStyle = GradientStyle.None;
				bar.ScrollBarLook.ThumbAppearance.BackColor = Color.Blue;

				using ( Graphics g = Graphics.FromImage( bitmap ) )
					( (IUltraControlElement)bar ).MainUIElement.Draw( g, new Rectangle( 0, 0, 17, 200 ), false, AlphaBlendMode.Disabled );

				// At value 0 the thumb spans y 17 to 33, so y 150 is track and y 25 is thumb.
				Assert.Equal( Color.Red.ToArgb(), bitmap.GetPixel( 8, 150 ).ToArgb() );
				Assert.Equal( Color.Blue.ToArgb(), bitmap.GetPixel( 8, 25 ).ToArgb() );
			}
		}

		[Fact]
		public void LookResolvesOrientationBeforeGeneralAndDefaultsLast()
		{
			ScrollBarLook look = new ScrollBarLook();
			look.Appearance.BackColor = Color.Blue;
			look.AppearanceVertical.BackColor = Color.Red;
			look.ThumbAppearance.ForeColor = Color.Green;

			AppearanceData vertical = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
			look.ResolveAppearance( ref vertical, ref flags, Orientation.Vertical );
			// The vertical appearance outranks the general one for a vertical bar.
			Assert.Equal( Color.Red, vertical.BackColor );
			// Each flag is cleared once its property is filled; zero means ForeColor was supplied
			// as well, by the defaults.
			Assert.Equal( (AppearancePropFlags)0, flags );

			AppearanceData horizontal = new AppearanceData();
			flags = AppearancePropFlags.BackColor;
			look.ResolveAppearance( ref horizontal, ref flags, Orientation.Horizontal );
			// With no horizontal appearance, the general Appearance supplies the blue.
			Assert.Equal( Color.Blue, horizontal.BackColor );

			AppearanceData thumb = new AppearanceData();
			flags = AppearancePropFlags.ForeColor | AppearancePropFlags.BackColor;
			look.ResolveScrollThumbAppearance( ref thumb, ref flags, Orientation.Vertical );
			// The thumb's own appearance supplies its foreground.
			Assert.Equal( Color.Green, thumb.ForeColor );

			// A bar of the control colour has the system trough, and resolving creates no general appearance.
			ScrollBarLook plain = new ScrollBarLook();
			plain.AppearanceVertical.BackColor = SystemColors.Control;
			AppearanceData track = new AppearanceData();
			flags = AppearancePropFlags.BackColor;
			plain.ResolveScrollTrackAppearance( ref track, ref flags, Orientation.Vertical );
			Assert.Equal( SystemColors.ScrollBar, track.BackColor );
			Assert.False( plain.HasAppearance );
		}

		[Fact]
		public void LookRoundTripsClonesAndResets()
		{
			ScrollBarLook look = new ScrollBarLook();
			look.ButtonAppearance.BackColor = Color.Orange;
			look.ViewStyle = ScrollBarViewStyle.Office2007;

			// The BinaryFormatter round trip checks that the look keeps its sub-appearances and
			// view style.
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize( stream, look );
			stream.Position = 0;
			ScrollBarLook copy = (ScrollBarLook)formatter.Deserialize( stream );
			Assert.Equal( Color.Orange, copy.ButtonAppearance.BackColor );
			Assert.Equal( ScrollBarViewStyle.Office2007, copy.ViewStyle );

			// Each part's appearance reports its own change.
			List<PropChangeInfo> changes = new List<PropChangeInfo>();
			look.SubObjectPropChanged += change => changes.Add( change );
			look.TrackAppearanceVertical.BackColor = Color.Teal;
			look.TrackAppearanceHorizontal.BackColor = Color.Teal;
			// The property ids come in the order the changes were made.
			Assert.Equal( new Enum[] { ScrollBarPropertyIds.TrackAppearanceVertical, ScrollBarPropertyIds.TrackAppearanceHorizontal }, changes.ConvertAll( change => change.PropId ) );

			ScrollBarLook clone = look.Clone();
			clone.ButtonAppearance.BackColor = Color.Teal;
			// The clone has its own appearances, so changing the clone leaves the original orange.
			Assert.Equal( Color.Orange, look.ButtonAppearance.BackColor );

			Assert.Contains( "ThumbAppearance", ( (ISupportPresets)look ).GetPresetProperties( PresetType.Appearance ) );
			Assert.Equal( "ScrollBarLook", ( (ISupportPresets)look ).GetPresetTargetTypeName() );

			look.ViewStyle = ScrollBarViewStyle.Default;
			// Setting the view style back to its default still leaves the orange button appearance
			// to serialize, until Reset clears it.
			Assert.True( look.ShouldSerialize() );
			look.Reset();
			Assert.False( look.ShouldSerialize() );
			// A negative minimum thumb width is refused.
			Assert.Throws<ArgumentOutOfRangeException>( () => look.MinimumThumbWidth = -1 );
		}
	}
}
