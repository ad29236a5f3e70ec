#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Text;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A run of text. When laid out, the text is broken into words and spaces, and the words that
	/// fit on a line become one item of that line.
	/// </summary>
	internal partial class NodeText : NodeBase
	{
		#region Constants

		/// <summary>
		/// Ends a trimmed run of text.
		/// </summary>
		internal const string ELLIPSIS = "\u2026";

		#endregion // Constants

		#region Private Members

		private string text;

		#endregion // Private Members

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeText instance with the text.
		/// </summary>
		/// <param name="text">The text of the node; null is taken as empty.</param>
		public NodeText( string text )
		{
			this.text = null != text ? text : string.Empty;
		}
		#endregion Constructor(s)

		#region Properties

			#region Text
		/// <summary>
		/// The text of the node.
		/// </summary>
		internal string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = null != value ? value : string.Empty;
			}
		}
			#endregion //Text

			#region TextSmoothingMode
		/// <summary>
		/// The text smoothing mode of the nearest node (this one or an ancestor) whose style sets
		/// one; Default when none does.
		/// </summary>
		internal TextSmoothingMode TextSmoothingMode
		{
			get
			{
				for ( NodeBase n = this; null != n; n = n.Parent )
				{
					StyleInfo s = n.StyleIfAllocated;
					if ( null != s && s.IsTextSmoothingModeSet )
						return s.TextSmoothingMode;
				}

				return TextSmoothingMode.Default;
			}
		}
			#endregion //TextSmoothingMode

		#endregion Properties

		#region Base class overrides

			#region XmlElementName
		/// <summary>
		/// Null: text is written as character data, not as an element.
		/// </summary>
		public override string XmlElementName
		{
			get
			{
				return null;
			}
		}
			#endregion //XmlElementName

			#region AppendText
		/// <summary>
		/// Writes the text as is in the plain text. In the markup, the characters the parser reads
		/// as markup are escaped, and a run of two or more spaces is written as non-breaking
		/// spaces so that the parser does not collapse it.
		/// </summary>
		internal override void AppendText( StringBuilder sb, bool withoutFormatting )
		{
			if ( withoutFormatting )
			{
				sb.Append( this.text );
				return;
			}

			string escaped = Parser.EscapeText( this.text, true );

			ArrayList parts;
			Parser.SplitAtMultipleConsecutiveSpaces( escaped, out parts );

			if ( null == parts )
			{
				sb.Append( escaped );
				return;
			}

			foreach ( string part in parts )
			{
				if ( part.Length > 1 && Parser.IsWhiteSpace( part ) )
				{
					for ( int i = 0; i < part.Length; i++ )
						sb.Append( '&' ).Append( Parser.NBSP ).Append( ';' );
				}
				else
					sb.Append( part );
			}
		}
			#endregion //AppendText

			#region PrefixCaretPositionCount
		internal override int PrefixCaretPositionCount
		{
			get
			{
				// One caret position per character.
				return this.text.Length;
			}
		}
			#endregion //PrefixCaretPositionCount

			#region PositionSelf
		/// <summary>
		/// Breaks the text into words and the spaces between them, and adds as many of them as fit
		/// on each line as one item of that line. Spaces at the start of a line and where a line
		/// is wrapped are dropped; a word longer than an empty line is put on it anyway. Without
		/// wrapping, text that does not fit is trimmed as the owner's text trimming says.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionSelf( ref PositionElementsInfo info )
		{
			string text = this.text;
			if ( text.Length == 0 )
				return;

			PositionElementsCache cache = info.Cache;
			cache.InitializeTextSmoothingMode( this );

			bool disposeFont;
			Font font = cache.GetFont( this, out disposeFont );

			try
			{
				int descent, height, maxHeight;
				TextLayoutInfo.GetDescentAndHeight( ref info, font, out descent, out height, out maxHeight );

				int[] parts = GetParts( text );
				float lineHeight;
				float[] widths = cache.MeasureParts( text, parts, font, out lineHeight );
				int count = widths.Length;
				int i = 0;

				while ( i < count )
				{
					PositionElementsInfo.LineInfo line = info.currLineInfo;

					if ( line.IsTrimmed )
						break;

					bool isSpace = Parser.IsWhiteSpace( text, parts[ i ] );

					// Spaces do not start a line.
					if ( isSpace && ! line.HasContent )
					{
						i++;
						continue;
					}

					bool wrap = info.wrapText && line.IsConstrained;
					float available = line.AvailableWidth;
					float runWidth = 0;
					int j = i;

					while ( j < count )
					{
						bool isPartSpace = Parser.IsWhiteSpace( text, parts[ j ] );

						if ( wrap && ! isPartSpace && runWidth + widths[ j ] > available )
							break;

						runWidth += widths[ j ];
						j++;
					}

					if ( j == i )
					{
						// The next word does not fit on what is left of the line.
						if ( line.HasContent )
						{
							info.FinishCurrentLine( );
							continue;
						}

						// Floats may leave room further down.
						if ( info.MoveBelowFloats( ) )
							continue;

						runWidth = widths[ i ];
						j = i + 1;
					}

					bool wrapsAfter = j < count;

					// The spaces where the line is wrapped are not shown.
					int runEnd = j;
					if ( wrapsAfter && runEnd - 1 > i && Parser.IsWhiteSpace( text, parts[ runEnd - 1 ] ) )
					{
						runEnd--;
						runWidth -= widths[ runEnd ];
					}

					int start = parts[ i ];
					string runText = text.Substring( start, parts[ runEnd ] - start );

					bool trimmed = ! info.wrapText && line.IsConstrained && runWidth > line.AvailableWidth && null != cache.textTrimmingInfo && cache.textTrimmingInfo.TrimsText;
					if ( trimmed )
					{
						runText = this.TrimRun( cache, font, runText, line.AvailableWidth, cache.textTrimmingInfo );
						runWidth = cache.MeasureText( runText, 0, runText.Length, font ).Width;
					}

					if ( runText.Length > 0 )
					{
						TextLayoutInfo layoutInfo = new TextLayoutInfo( start, parts[ runEnd ] - start, runText );
						LineItem item = new LineItem( this, new Size( (int)Math.Ceiling( runWidth ), height ), layoutInfo, ref info );
						if ( LineItem.LineItemOffsetType.FromBaseline == item.OffsetType )
							item.Offset = height - descent;

						info.AddLineItem( item );
					}

					// Nothing more goes on a line whose text has been trimmed.
					if ( trimmed )
						line.IsTrimmed = true;

					i = j;

					if ( wrapsAfter && ! line.IsTrimmed )
						info.FinishCurrentLine( );
				}
			}
			finally
			{
				if ( disposeFont )
					font.Dispose( );
			}
		}

		/// <summary>
		/// Returns the boundaries of the words and of the runs of spaces of the text, 0 and the
		/// length included.
		/// </summary>
		private static int[] GetParts( string text )
		{
			ArrayList list = new ArrayList( );
			list.Add( 0 );

			for ( int i = 1; i < text.Length; i++ )
			{
				if ( Parser.IsWhiteSpace( text, i ) != Parser.IsWhiteSpace( text, i - 1 ) )
					list.Add( i );
			}

			list.Add( text.Length );

			return (int[])list.ToArray( typeof( int ) );
		}

		/// <summary>
		/// Returns the longest start of the run that fits in the width together with the
		/// ellipsis, if the trimming shows one; cut at a word when the trimming says so.
		/// </summary>
		private string TrimRun( PositionElementsCache cache, Font font, string runText, float width, PositionElementsInfo.TextTrimmingInfo trimmingInfo )
		{
			string ellipsis = trimmingInfo.ShowEllipsis ? ELLIPSIS : string.Empty;
			float room = width - ( ellipsis.Length > 0 ? cache.MeasureText( ellipsis, 0, ellipsis.Length, font ).Width : 0 );

			int length = room > 0 ? cache.GetClosestCaretLocation( runText, font, (int)room ) : 0;
			while ( length > 0 && cache.MeasureCaretLocation( runText, length, font ) > room )
				length--;

			if ( trimmingInfo.TrimAtWord && length < runText.Length )
			{
				int wordEnd = length;
				while ( wordEnd > 0 && ! Parser.IsWhiteSpace( runText, wordEnd ) )
					wordEnd--;

				if ( wordEnd > 0 )
					length = wordEnd;
			}

			return runText.Substring( 0, length ).TrimEnd( ) + ellipsis;
		}
			#endregion //PositionSelf

			#region CreateUIElement
		/// <summary>
		/// Creates the text element of one item of the text: its run of words, at the origin, the
		/// size of the item.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="item"></param>
		public override void CreateUIElement( ref PositionElementsInfo info, ItemBase item )
		{
			TextLayoutInfo layoutInfo = item.ItemInfo as TextLayoutInfo;
			if ( null == layoutInfo )
			{
				base.CreateUIElement( ref info, item );
				return;
			}

			TextSectionUIElement elem = item.ContainerElemInfo.CreateTextElement( this, layoutInfo.Text );
			elem.Rect = new Rectangle( Point.Empty, item.size );

			LineItem lineItem = item as LineItem;
			elem.textBaseLine = null != lineItem ? lineItem.Offset : item.size.Height;
			elem.CaretRange = new FormattedTextEditInfo.Range( layoutInfo.Start, layoutInfo.Length );

			item.Elem = elem;
		}
			#endregion //CreateUIElement

		#endregion Base class overrides

		#region TextLayoutInfo

		/// <summary>
		/// The part of the text of a node that one line item shows, and the font metrics the text
		/// is laid out with.
		/// </summary>
		internal class TextLayoutInfo
		{
			private int start;
			private int length;
			private string text;

			/// <summary>
			/// Creates the layout info of the characters from start on, shown as the given text
			/// (the characters themselves, or their trimmed form).
			/// </summary>
			internal TextLayoutInfo( int start, int length, string text )
			{
				this.start = start;
				this.length = length;
				this.text = text;
			}

			/// <summary>
			/// The index in the text of the node of the first character of the item.
			/// </summary>
			internal int Start
			{
				get
				{
					return this.start;
				}
			}

			/// <summary>
			/// The number of characters of the text of the node the item stands for.
			/// </summary>
			internal int Length
			{
				get
				{
					return this.length;
				}
			}

			/// <summary>
			/// The text the item shows.
			/// </summary>
			internal string Text
			{
				get
				{
					return this.text;
				}
			}

			/// <summary>
			/// Gives the metrics of the font on the graphics of the layout: the descent below the
			/// baseline, the line height, and the larger of the line height and the cell height.
			/// </summary>
			internal static void GetDescentAndHeight( ref PositionElementsInfo info, Font font, out int descent, out int height, out int maxHeight )
			{
				PositionElementsCache cache = info.Cache;
				FontFamily family = font.FontFamily;
				FontStyle style = font.Style;

				float emHeight = family.GetEmHeight( style );
				float sizeInPixels = font.SizeInPoints * cache.Graphics.DpiY / 72f;
				float pixelsPerUnit = emHeight > 0 ? sizeInPixels / emHeight : 0;

				height = cache.GetFontHeight( font );
				descent = Math.Min( height, (int)Math.Ceiling( family.GetCellDescent( style ) * pixelsPerUnit ) );
				maxHeight = Math.Max( height, (int)Math.Ceiling( ( family.GetCellAscent( style ) + family.GetCellDescent( style ) ) * pixelsPerUnit ) );
			}
		}

		#endregion // TextLayoutInfo
	}
}
