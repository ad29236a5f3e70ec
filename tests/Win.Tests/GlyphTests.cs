/*
 * Builds check box and radio button glyph sets from a strip of 16 by 16 cells, with one column per
 * button state and one row per check state. The tests check which cell a state draws, the
 * replacement and saving of single cells, and the size and read-only rules.
 */
using System;
using System.Drawing;
using System.IO;
using Infragistics.Win;
using Xunit;

namespace Win.Tests
{
	// Check box and radio button glyphs.
	public class GlyphTests
	{
		private static Bitmap Strip( int rows )
		{
			// Each of the 5 columns (disabled, normal, over, pressed, pressed and over) gets its
			// own shade of red, each row its own shade of green.
			Bitmap strip = new Bitmap( 80, 16 * rows );
			using ( Graphics g = Graphics.FromImage( strip ) )
			{
				for ( int col = 0; col < 5; col++ )
					for ( int row = 0; row < rows; row++ )
						using ( SolidBrush brush = new SolidBrush( Color.FromArgb( 40 * col + 20, 60 * row + 20, 0 ) ) )
							g.FillRectangle( brush, col * 16, row * 16, 16, 16 );
			}
			return strip;
		}

		[Fact]
		public void GlyphsDrawTheCellOfTheState()
		{
			// With three rows, row 0 is unchecked, row 1 checked and row 2 indeterminate, as the
			// asserts below show.
			CheckBoxGlyphInfo glyphs = new CheckBoxGlyphInfo( Strip( 3 ) );

			using ( Bitmap target = new Bitmap( 16, 16 ) )
			{
				using ( Graphics g = Graphics.FromImage( target ) )
					glyphs.DrawGlyph( g, new Rectangle( 0, 0, 16, 16 ), UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown );
				// Red 100 is column 2 (over) and green 80 is row 1. So MouseOver with
				// StateButtonDown draws the checked row's over cell, not the pressed column.
				Assert.Equal( Color.FromArgb( 100, 80, 0 ).ToArgb(), target.GetPixel( 8, 8 ).ToArgb() );
			}

			// Red 180 is column 4 and green 20 is row 0: the unchecked pressed-and-over cell.
			Assert.Equal( Color.FromArgb( 180, 20, 0 ).ToArgb(), glyphs.UncheckedPressedAndOver.GetPixel( 4, 4 ).ToArgb() );
			// Column 0, row 2: the indeterminate disabled cell.
			Assert.Equal( Color.FromArgb( 20, 140, 0 ).ToArgb(), glyphs.IndeterminateDisabled.GetPixel( 4, 4 ).ToArgb() );

			Bitmap blue = new Bitmap( 16, 16 );
			using ( Graphics g = Graphics.FromImage( blue ) )
				g.Clear( Color.Blue );
			// A 16 by 16 bitmap replaces just that one cell.
			glyphs.CheckedNormal = blue;
			Assert.Equal( Color.Blue.ToArgb(), glyphs.CheckedNormal.GetPixel( 3, 3 ).ToArgb() );

			string file = Path.GetTempFileName();
			try
			{
				// Writes the cells back as one strip, the replaced cell included.
				glyphs.SaveCombinedImage( file );
				using ( Bitmap saved = new Bitmap( file ) )
				{
					Assert.Equal( new Size( 80, 48 ), saved.Size );
					// Checked normal is column 1, row 1, so its (3, 3) is (19, 19) in the strip;
					// 48 is 3 rows of 16.
					Assert.Equal( Color.Blue.ToArgb(), saved.GetPixel( 16 + 3, 16 + 3 ).ToArgb() );
				}
			}
			finally
			{
				File.Delete( file );
			}
		}

		[Fact]
		public void WrongSizesAndReadOnlyGlyphsAreRefused()
		{
			// A radio button set takes two rows, so a three-row strip is refused.
			Assert.Throws<ArgumentException>( () => new RadioButtonGlyphInfo( Strip( 3 ) ) );
			RadioButtonGlyphInfo radio = new RadioButtonGlyphInfo( Strip( 2 ) );
			// A replacement cell must be 16 by 16; 8 by 8 is refused.
			Assert.Throws<ArgumentException>( () => radio.SelectedNormal = new Bitmap( 8, 8 ) );

			// With true the set is read-only: setting a cell or calling InitializeFrom throws.
			CheckBoxGlyphInfo readOnly = new CheckBoxGlyphInfo( Strip( 3 ), true );
			InvalidOperationException error = Assert.Throws<InvalidOperationException>( () => readOnly.CheckedNormal = new Bitmap( 16, 16 ) );
			Assert.Equal( "The glyph info is read-only.", error.Message );
			Assert.Throws<InvalidOperationException>( () => readOnly.InitializeFrom( null ) );
		}
	}
}
