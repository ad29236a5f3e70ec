#region using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion // using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	internal partial class PositionElementsCache
	{
		#region Initialize

		/// <summary>
		/// Sets the cache up for the owner and graphics: the base font, the owner's default
		/// appearance, the text smoothing of the graphics and the text trimming.
		/// </summary>
		/// <param name="owner">The owner the value is laid out for.</param>
		/// <param name="graphics">The graphics to measure with.</param>
		/// <param name="releaseGraphicsOnDispose">True when the cache took the graphics from a cache and must give it back.</param>
		/// <param name="editInfo">The edit info when the value is being edited, else null.</param>
		private void Initialize( IFormattedLinkLabelOwner owner, Graphics graphics, bool releaseGraphicsOnDispose, FormattedTextEditInfo editInfo )
		{
			if ( null == owner )
				throw new ArgumentNullException( "owner" );

			this.owner = owner;
			this.graphics = graphics;
			this.releaseGraphicsOnDispose = releaseGraphicsOnDispose;
			this.editInfo = editInfo;

			this.baseFont = owner.BaseFont;
			if ( null == this.baseFont )
				this.baseFont = Control.DefaultFont;

			// What the owner resolves is the fallback of every node's appearance.
			this.DefaultAppearanceData = new AppearanceData( );
			ResolveAppearanceContext context = new ResolveAppearanceContext( owner, this.baseFont );
			owner.ResolveAppearance( ref this.DefaultAppearanceData, ref context );

			this.textSmoothingModeSetter = new TextSmoothingModeSetter( owner, graphics );

			this.InitializeTextTrimmingInfo( );
		}

		#endregion // Initialize

		#region ReMeasureParts

		/// <summary>
		/// Measures the parts startPart to endPart of the text (part i runs from parts[i] to
		/// parts[i + 1]) in the context of the whole text, and stores their widths in lineWidths.
		/// The parts are measured at most MAX_MEASURE_PARTS at a time; lineHeight gets the
		/// height of the tallest part, or the font height when no part has characters.
		/// </summary>
		internal void ReMeasureParts( string text, int[] parts, float[] lineWidths, int startPart, int endPart, Font font, out float lineHeight )
		{
			lineHeight = 0;

			// A trailing space is measured only when something follows it.
			string measuredText = text;
			if ( text.Length > 0 && Parser.IsWhiteSpace( text, text.Length - 1 ) )
				measuredText += "W";

			StringFormat stringFormat = this.MeasureTextStringFormat;
			RectangleF layoutRect = new RectangleF( 0, 0, Single.MaxValue, Single.MaxValue );
			CharacterRange[] ranges = new CharacterRange[ MAX_MEASURE_PARTS ];
			int[] rangeParts = new int[ MAX_MEASURE_PARTS ];
			int part = startPart;

			while ( part <= endPart )
			{
				int rangeCount = 0;

				// Empty parts are 0 wide and are not measured.
				for ( ; part <= endPart && rangeCount < MAX_MEASURE_PARTS; part++ )
				{
					int length = parts[ part + 1 ] - parts[ part ];

					lineWidths[ part ] = 0;

					if ( length <= 0 )
						continue;

					ranges[ rangeCount ] = new CharacterRange( parts[ part ], length );
					rangeParts[ rangeCount ] = part;
					rangeCount++;
				}

				if ( 0 == rangeCount )
					continue;

				stringFormat.SetMeasurableCharacterRanges( this.GetSubRangesHelper( ranges, rangeCount ) );

				Region[] regions;
				try
				{
					regions = this.Graphics.MeasureCharacterRanges( measuredText, font, layoutRect, stringFormat );
				}
				finally
				{
					stringFormat.SetMeasurableCharacterRanges( new CharacterRange[ 0 ] );
				}

				for ( int i = 0; i < regions.Length; i++ )
				{
					if ( i < rangeCount )
					{
						RectangleF bounds = regions[ i ].GetBounds( this.Graphics );
						lineWidths[ rangeParts[ i ] ] = bounds.Width;
						lineHeight = Math.Max( lineHeight, bounds.Height );
					}

					regions[ i ].Dispose( );
				}
			}

			if ( lineHeight <= 0 )
				lineHeight = this.GetFontHeight( font );
		}

		#endregion // ReMeasureParts
	}
}
