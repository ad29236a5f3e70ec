// Parsing formatted text, and showing it and clicking its links.
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Xunit;
using LinkClickedEventArgs = Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs;

namespace Win.Tests
{
	/// <summary>
	/// Checks formatted-text markup from both sides. First the parsed value: writing it back, its
	/// plain text, error reporting and style strings. Then elements placed in a shown TestHost:
	/// their drawing, layout, hover and clicks.
	/// </summary>
	public class FormattedTextTests
	{
		#region Helpers

		/// <summary>
		/// Parses the markup and writes it back. Tests can then compare against the normalized
		/// form, such as lower-case tags, a fixed attribute order and capitalised style values.
		/// </summary>
		private static string RoundTrip( string markup )
		{
			return new ParsedFormattedTextValue( markup ).ToString();
		}

		/// <summary>
		/// Gives only the text of the markup: entities are decoded, and breaks, paragraphs and
		/// rules become Environment.NewLine.
		/// </summary>
		private static string Plain( string markup )
		{
			return new ParsedFormattedTextValue( markup ).GetText( true );
		}

		/// <summary>
		/// Measures parsed markup in the default control font on a 1 by 1 bitmap's Graphics. In the
		/// tests, width 0 leaves the text on one line and a positive width makes it wrap.
		/// </summary>
		private static Size Measure( string markup, int width )
		{
			// A fresh AppearanceData, passed by ref as CalcSize takes it; the tests leave it at
			// its defaults.
			AppearanceData appearance = new AppearanceData();
			using ( Bitmap bitmap = new Bitmap( 1, 1 ) )
			using ( Graphics g = Graphics.FromImage( bitmap ) )
				return new ParsedFormattedTextValue( markup ).CalcSize( g, Control.DefaultFont, ref appearance, width );
		}

		// A label: a formatted text element that records its link clicks and opens nothing.
		private class Label : FormattedTextUIElement
		{
			/// <summary>
			/// Holds the arguments of the last click; tests set it to null before a click that
			/// should raise nothing.
			/// </summary>
			public LinkClickedEventArgs Clicked;
			public Label( UIElement parent ) : base( parent ) { }

			protected override void OnLinkClicked( LinkClickedEventArgs e )
			{
				this.Clicked = e;
				// OpenLink is cleared before the base call so the click opens nothing. The link is
				// still recorded as visited afterwards, as the visited asserts show.
				e.OpenLink = false;
				base.OnLinkClicked( e );
			}
		}

		// A shown host, so that the mouse can be put over it: the elements read its position.
		private static TestHost Show( Form form, Size size )
		{
			// With a white background, neither IsBlue (red must be below 100) nor IsPurple (green
			// must be below 60) matches, so the pixel counts see only link text.
			TestHost host = new TestHost { Size = size, BackColor = Color.White };
			form.Controls.Add( host );
			// Showing the form gives the host a screen position, which Click needs to place the
			// cursor.
			form.Show();
			return host;
		}

		private static Bitmap Draw( TestHost host )
		{
			// Draws the host's whole element tree into a new bitmap of the host's size; the caller
			// disposes it.
			Bitmap bitmap = new Bitmap( host.Width, host.Height );
			using ( Graphics g = Graphics.FromImage( bitmap ) )
				host.Root.Draw( g, new Rectangle( Point.Empty, host.Size ), false, AlphaBlendMode.Disabled );
			return bitmap;
		}

		private static int Count( Bitmap bitmap, Func<Color, bool> match )
		{
			int count = 0;
			// Reads every pixel with GetPixel; the largest host here is 200 by 80.
			for ( int x = 0; x < bitmap.Width; x++ )
				for ( int y = 0; y < bitmap.Height; y++ )
					if ( match( bitmap.GetPixel( x, y ) ) )
						count++;
			return count;
		}

		/// <summary>
		/// Strong blue with little red or green, as an unvisited link is drawn; pure blue passes.
		/// </summary>
		private static bool IsBlue( Color c ) { return c.B > 150 && c.R < 100 && c.G < 100; }
		/// <summary>
		/// Red and blue both above 80 with green below 60, as a visited link is drawn; pure blue
		/// fails because its red is 0.
		/// </summary>
		private static bool IsPurple( Color c ) { return c.R > 80 && c.B > 80 && c.G < 60; }

		private static void Click( TestHost host, Point point )
		{
			// The element reads where the mouse is when the click comes.
			Cursor.Position = host.PointToScreen( point );
			// ClickAt then sends the click at the same client point the cursor was moved to.
			TestHost.ClickAt( host, point.X, point.Y );
		}

		/// <summary>
		/// Collects every text section under the element in tree order. The match adds each one and
		/// returns false, so Find never stops early and walks the whole tree.
		/// </summary>
		private static System.Collections.Generic.List<TextSectionUIElement> Sections( UIElement element )
		{
			System.Collections.Generic.List<TextSectionUIElement> list = new System.Collections.Generic.List<TextSectionUIElement>();
			Find<TextSectionUIElement>( element, e => { list.Add( e ); return false; } );
			return list;
		}

		/// <summary>
		/// Depth-first search that tests the element before its children. A failed match on the
		/// element still searches its children, and the first subtree that yields a match ends the
		/// search. It returns null when nothing matches.
		/// </summary>
		internal static T Find<T>( UIElement element, Func<T, bool> match ) where T : UIElement
		{
			T found = element as T;
			if ( null != found && match( found ) )
				return found;
			if ( element.HasChildElements )
				foreach ( UIElement child in element.ChildElements )
					if ( null != ( found = Find( child, match ) ) )
						return found;
			return null;
		}

		#endregion // Helpers

		#region Parse

		[Fact]
		public void ParsedValueGivesMarkupBackAndPlainText()
		{
			// One string covers a titled link with nested bold, a break and an entity, so the
			// round trip, the decoding and the line break are all checked together.
			string markup = "Go to <a href=\"http://x.org/\" title=\"X\">the <b>site</b></a><br/>now &amp; then";
			ParsedFormattedTextValue value = new ParsedFormattedTextValue( markup );

			Assert.Equal( markup, value.ToString() );
			// GetText(false) is the markup itself, the same as ToString().
			Assert.Equal( markup, value.GetText( false ) );
			Assert.Equal( "Go to the site" + Environment.NewLine + "now & then", value.GetText( true ) );

			// The converter reads and writes the markup, and describes the value by its constructor.
			TypeConverter converter = TypeDescriptor.GetConverter( typeof( ParsedFormattedTextValue ) );
			ParsedFormattedTextValue converted = (ParsedFormattedTextValue)converter.ConvertFrom( markup );
			Assert.Equal( markup, converter.ConvertTo( converted, typeof( string ) ) );
			// An InstanceDescriptor describes the value as a constructor call with the markup;
			// invoking it must rebuild an equal value.
			InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo( converted, typeof( InstanceDescriptor ) );
			Assert.Equal( markup, ( (ParsedFormattedTextValue)descriptor.Invoke() ).ToString() );
		}

		[Fact]
		public void EachTagReadsAndWritesBack()
		{
			string nl = Environment.NewLine;

			// Tag names come back lower-case, and strong and em stay distinct from b and i.
			Assert.Equal( "<b>b</b><strong>s</strong><i>i</i><em>e</em><u>u</u>", RoundTrip( "<B>b</B><strong>s</strong><i>i</i><em>e</em><u>u</u>" ) );
			// An empty br pair is written in the self-closing form.
			Assert.Equal( "a<br/>b<br/>c", RoundTrip( "a<br></br>b<br/>c" ) );
			// Font attributes are written as face, size, color, whatever order they were read in.
			Assert.Equal( "<font face=\"Arial\" size=\"+2\" color=\"#102030\">f</font>", RoundTrip( "<font color=\"#102030\" face=\"Arial\" size=\"+2\">f</font>" ) );
			// Colour names are capitalised and every style entry ends with a semicolon.
			Assert.Equal( "<span style=\"color:Red; font-weight:bold;\">s</span>", RoundTrip( "<span style=\"color:red; font-weight:bold\">s</span>" ) );
			Assert.Equal( "<p style=\"text-align:Center;\" wrap=\"false\">p</p>", RoundTrip( "<p style=\"text-align:center\" wrap=\"false\">p</p>" ) );
			// Legacy hr attributes move into the style: width stays a percentage, size 3 becomes
			// height 3px, and align is capitalised.
			Assert.Equal( "<hr style=\"width:50%; height:3px;\" noshade=\"true\" align=\"Right\"/>", RoundTrip( "<hr width=\"50%\" size=\"3\" noshade=\"true\" align=\"right\"/>" ) );
			// Image width, height and border move into the style, vspace 2 becomes the margin "2px
			// auto", and align left becomes float Left.
			Assert.Equal( "<img style=\"border-style:Solid; width:10px; height:5px; margin:2px auto; float:Left;\" src=\"x.png\" alt=\"X\"/>",
				RoundTrip( "<img src=\"x.png\" alt=\"X\" width=\"10\" height=\"5\" border=\"solid\" vspace=\"2\" align=\"left\"/>" ) );
			Assert.Equal( "<a href=\"h\">a</a>", RoundTrip( "<a href=\"h\">a</a>" ) );

			// An unknown tag keeps its content only; blocks and rules start lines in the plain text.
			Assert.Equal( "x", RoundTrip( "<blink>x</blink>" ) );
			// A newline where the paragraph starts and another after it: "a", newline, "b",
			// newline.
			Assert.Equal( "a" + nl + "b" + nl, Plain( "a<p>b</p>" ) );
			// The rule puts two newlines between a and b.
			Assert.Equal( "a" + nl + nl + "b", Plain( "a<hr/>b" ) );
		}

		[Fact]
		public void EntitiesAndSpaces()
		{
			// A run of &nbsp; is one node of spaces, not spaces and text (the slip mended in Parser).
			Assert.Equal( "a&nbsp;&nbsp;b", RoundTrip( "a&nbsp;&nbsp;b" ) );
			// Each &nbsp; gives one space in the plain text.
			Assert.Equal( "a  b", Plain( "a&nbsp;&nbsp;b" ) );
			// This entity is kept as written through the round trip.
			Assert.Equal( "a&edsp;b", RoundTrip( "a&edsp;b" ) );
			Assert.Equal( "x &lt;y&gt; &amp;", RoundTrip( "x &lt;y&gt; &amp;" ) );
			Assert.Equal( "x <y> &", Plain( "x &lt;y&gt; &amp;" ) );

			// Runs of white space collapse; raw text keeps them as non-breaking spaces.
			Assert.Equal( "a b", RoundTrip( "a \r\n\t b" ) );
			Exception error;
			// In raw text, two spaces become two &nbsp; and CRLF becomes a br.
			Assert.Equal( "a&nbsp;&nbsp;b<br/>c", ParsedFormattedTextValue.Parse( "a  b\r\nc", ParsedFormattedTextValue.ValueType.Raw, out error ).ToString() );
			// AutoDetect turns a bare URL into a link whose text is the URL.
			Assert.Equal( "<a href=\"http://x.org/\">http://x.org/</a>", ParsedFormattedTextValue.Parse( "http://x.org/", ParsedFormattedTextValue.ValueType.AutoDetect, out error ).ToString() );
		}

		[Fact]
		public void MalformedMarkupReportsTheError()
		{
			Exception error;
			// Parse does not throw on bad markup: it returns null and hands back the XmlException
			// through out.
			Assert.Null( ParsedFormattedTextValue.Parse( "<b>open", ParsedFormattedTextValue.ValueType.FormattedText, out error ) );
			Assert.IsType<System.Xml.XmlException>( error );
			// AutoDetect also returns null for a mismatched close tag.
			Assert.Null( ParsedFormattedTextValue.Parse( "a <b>x</i>", ParsedFormattedTextValue.ValueType.AutoDetect, out error ) );
			Assert.NotNull( error );
			// The constructor throws instead of returning an error.
			Assert.ThrowsAny<Exception>( () => new ParsedFormattedTextValue( "<b>open" ) );

			// The editor falls back to the raw text and tells its ParseError handlers.
			FormattedLinkEditor editor = new FormattedLinkEditor( false );
			int errors = 0;
			editor.ParseError += ( sender, e ) => errors++;
			// The fallback value's text is the input as typed, unclosed tag included.
			Assert.Equal( "<b>open", editor.ParseValue( "<b>open", null, null ).GetText( true ) );
			// The handler runs exactly once for the one failed parse.
			Assert.Equal( 1, errors );
		}

		[Fact]
		public void StyleNamesReadAndWriteBack()
		{
			// One entry of each of 23 kinds, already in the writer's order and spelling, so the
			// string must come back unchanged.
			string style = "color:Red; background-color:#102030; background-color2:Blue; border-color:Green; border-color-3d-base:Gray; "
				+ "background-gradient-style:Vertical; font-family:Arial; font-style:italic; font-weight:bold; text-decoration:underline; "
				+ "border-style:Solid; border-sides:top left; font-size:12pt; min-width:5px; width:50%; height:20px; margin:1px 2px; "
				+ "padding:1px 2px 3px 4px; solid-border-width:2; clear:All; float:Right; vertical-align:Middle; text-align:Justify;";
			Assert.Equal( style, new StyleInfo( style ).ToString() );
			Assert.Equal( 23, new StyleInfo( style ).GetSetAttributes().Length );
			// "both" is read as All.
			Assert.Equal( "clear:All;", new StyleInfo( "clear:both" ).ToString() );
			Assert.Equal( "text-smoothing-mode:AntiAlias;", new StyleInfo( "text-smoothing-mode:antialias" ).ToString() );
			// An unknown name and an unreadable value are both dropped, so nothing is left to
			// write.
			Assert.Equal( "", new StyleInfo( "nonsense:1; width:wide" ).ToString() );

			// Bare numbers get px.
			Assert.Equal( "1px 2px 3px 4px", StyleInfo.MarginsInfo.Parse( "1px 2 3px 4" ).ToString() );
			// A single value fills all four sides.
			Assert.Equal( "5px 5px 5px 5px", StyleInfo.MarginsInfo.Parse( "5px" ).ToString() );
			Assert.Equal( "50%", StyleInfo.DimensionInfo.Parse( "50%" ).ToString() );
			// "auto" is not a dimension, so Parse gives null.
			Assert.Null( StyleInfo.DimensionInfo.Parse( "auto" ) );
			TypeConverter fontSize = TypeDescriptor.GetConverter( typeof( StyleInfo.FontSizeInfo ) );
			// A relative font size keeps its sign and unit through the converter; -1 has no unit
			// and gets none.
			Assert.Equal( "+2pt", fontSize.ConvertTo( fontSize.ConvertFrom( "+2pt" ), typeof( string ) ) );
			Assert.Equal( "-1", fontSize.ConvertTo( fontSize.ConvertFrom( "-1" ), typeof( string ) ) );
		}

		#endregion // Parse

		#region Show

		[Fact]
		public void LabelDrawsLinkAndClickRaisesLinkClickedAndVisits()
		{
			using ( Form form = new Form() )
			{
				TestHost host = Show( form, new Size( 200, 40 ) );
				Label label = new Label( host.Root );
				host.Root.Child = label;
				// A link between two runs of plain text splits the text into three sections.
				label.Value = new ParsedFormattedTextValue( "Go <a href=\"http://label.test/\" title=\"Tip\">there</a> now" );

				using ( Bitmap bitmap = Draw( host ) )
				{
					// Before any click the link is drawn blue, with no purple at all.
					Assert.True( Count( bitmap, IsBlue ) > 10, "blue" );
					Assert.Equal( 0, Count( bitmap, IsPurple ) );
				}

				// "Go ", "there", " now".
				TextSectionUIElement link = Sections( label )[ 1 ];
				// Three pixels in from the link's top-left corner, so the point is inside the link
				// and not on its edge.
				Point inLink = new Point( link.Rect.X + 3, link.Rect.Y + 3 );
				// A move with no button down is enough to set the hand cursor over a link.
				Utilities.ProcessEvent( host, ControlUIElementBase.ProcessEvent.MouseMove, new MouseEventArgs( MouseButtons.None, 0, inLink.X, inLink.Y, 0 ) );
				Assert.Equal( Cursors.Hand, host.Root.CurrentCursor );

				// Hovering the titled link gives its title as the tool tip; plain text has none.
				Assert.Equal( "Tip", link.ToolTipItem.GetToolTipInfo( inLink, link, null, new ToolTipInfo() ).ToolTipText );
				TextSectionUIElement plain = Sections( label )[ 0 ];
				// Plain text has no title, so its tip text is null.
				Assert.Null( plain.ToolTipItem.GetToolTipInfo( Point.Empty, plain, null, new ToolTipInfo() ).ToolTipText );

				Click( host, inLink );
				Assert.Equal( "http://label.test/", label.Clicked.LinkRef );
				Assert.Equal( "there", label.Clicked.LinkText );
				// No visited-links manager is set for the label, so the click is recorded in the
				// shared static FormattedLinkEditor.VisitedLinks.
				Assert.True( FormattedLinkEditor.VisitedLinks.IsLinkVisited( "http://label.test/" ), "visited" );

				// Now drawn as visited.
				using ( Bitmap bitmap = Draw( host ) )
					Assert.True( Count( bitmap, IsPurple ) > 10, "purple " + Count( bitmap, IsPurple ) + " blue " + Count( bitmap, IsBlue ) );

				// A click outside the link raises nothing.
				label.Clicked = null;
				// This point lies in "Go ", before the link.
				Click( host, new Point( 4, 4 ) );
				Assert.Null( label.Clicked );
				// 200 by 40 holds this one-line value.
				Assert.True( label.IsDataFullyVisible );
			}
		}

		[Fact]
		public void EditorElementShowsOwnerValueAndRaisesLinkClicked()
		{
			using ( Form form = new Form() )
			{
				TestHost host = Show( form, new Size( 200, 40 ) );
				// The element reads its value and control through this owner.
				EditorTests.TestOwner owner = new EditorTests.TestOwner { Value = "<b>Bold</b> <a href=\"http://editor.test/\">link</a>", Control = host };
				FormattedLinkEditor editor = new FormattedLinkEditor( false );
				VisitedLinksCollection visited = new VisitedLinksCollection();
				// A private visited collection, so this click is recorded there and not in the
				// shared static one, as checked after the click.
				editor.VisitedLinksManager = visited;
				string clicked = null;
				// Clearing OpenLink in the handler keeps the click from opening the link.
				editor.LinkClicked += ( sender, e ) => { clicked = e.LinkRef; e.OpenLink = false; };

				// The element comes from the editor, so its clicks go through the editor's
				// LinkClicked and visited manager.
				EmbeddableUIElementBase element = editor.GetEmbeddableElement( host.Root, owner, null, false, false, false, false, null );
				Assert.IsType<FormattedLinkEmbeddableUIElement>( element );
				host.Root.Child = element;

				using ( Bitmap bitmap = Draw( host ) )
					Assert.True( Count( bitmap, IsBlue ) > 10 );

				// "Bold", " ", "link".
				TextSectionUIElement link = Sections( element )[ 2 ];
				// A laid-out element has a text baseline below its top.
				Assert.True( editor.GetTextBaseLine( (FormattedLinkEmbeddableUIElement)element ) > 0 );
				Click( host, new Point( link.Rect.X + 3, link.Rect.Y + 3 ) );
				Assert.Equal( "http://editor.test/", clicked );
				Assert.True( visited.IsLinkVisited( "http://editor.test/" ) );
				Assert.False( FormattedLinkEditor.VisitedLinks.IsLinkVisited( "http://editor.test/" ) );

				// The editor measures the value as the element lays it out, borders added.
				Size size = editor.GetSize( owner, null, true, true, true, 0 );
				// The measured width goes past the link's right edge, measured from the element's
				// left, because the borders are added.
				Assert.True( size.Width > link.Rect.Right - element.Rect.X && size.Height >= link.Rect.Height );
				// With true, the owner's markup comes back as its plain text.
				Assert.Equal( "Bold link", editor.DataValueToText( owner.Value, owner, null, true ) );
			}
		}

		[Fact]
		public void LinesWrapAtTheWidthAndCalcSizeMeasuresThem()
		{
			// One word at width 0 sets the unit: its width, and the height of one line.
			Size one = Measure( "word", 0 );
			Size line = Measure( "word word word word", 0 );
			// Ten pixels more than one word leaves no room for a space and a second word, so each
			// of the four words gets its own line.
			Size wrapped = Measure( "word word word word", one.Width + 10 );

			// Unconstrained: one line. Constrained: a word a line, none wider than the width.
			Assert.Equal( one.Height, line.Height );
			Assert.True( line.Width > 3 * one.Width );
			Assert.Equal( 4 * one.Height, wrapped.Height );
			Assert.True( wrapped.Width <= one.Width + 10 );
			// With wrap false the paragraph ignores the width and measures exactly as the one-line
			// text.
			Assert.Equal( line, Measure( "<p wrap=\"false\">word word word word</p>", one.Width + 10 ) );

			// Breaks and paragraphs add lines; a paragraph after text leaves a blank line.
			Assert.Equal( 2 * one.Height, Measure( "word<br/>word", 0 ).Height );
			// Word, a blank line, then word: three lines.
			Assert.Equal( 3 * one.Height, Measure( "word<p>word</p>", 0 ).Height );

			// A floating image sits beside the text and makes it no taller than itself.
			Assert.Equal( new Size( one.Width + 4, 40 ), Measure( "word<img style=\"width:4px; height:40px; float:left\"/>", 0 ) );
		}

		[Fact]
		public void LayoutPlacesStyledBlocksImagesAndRules()
		{
			using ( Form form = new Form() )
			{
				TestHost host = Show( form, new Size( 200, 80 ) );
				Label label = new Label( host.Root );
				host.Root.Child = label;
				// A right-aligned yellow paragraph with padding, a rule and a bordered image,
				// stacked down the label.
				label.Value = new ParsedFormattedTextValue( "<p style=\"text-align:right; background-color:Yellow; padding:2px\">right</p><hr/><img style=\"width:20px; height:10px; border-style:solid\"/>" );

				using ( Bitmap bitmap = Draw( host ) )
					Assert.True( Count( bitmap, c => c.R > 200 && c.G > 200 && c.B < 50 ) > 500 );

				// Excluding the label itself makes the search go on to the paragraph's block
				// inside it.
				BlockUIElement block = Find<BlockUIElement>( label, e => e != label );
				TextSectionUIElement text = Find<TextSectionUIElement>( block, e => true );
				HRUIElement rule = Find<HRUIElement>( label, e => true );
				ImageSectionUIElement image = Find<ImageSectionUIElement>( label, e => true );

				// The root's default padding is 2 on the left and right.
				Assert.Equal( new Rectangle( 2, 0, 196, text.Rect.Height + 4 ), block.Rect );
				// Right alignment puts the text against the block's 2 px right padding.
				Assert.Equal( block.Rect.Right - 2, text.Rect.Right );
				Assert.Equal( 196, rule.Rect.Width );
				// The rule starts below the block's bottom, not touching it.
				Assert.True( rule.Rect.Top > block.Rect.Bottom );
				// The border is around the image's 20 by 10.
				Assert.Equal( new Size( 22, 12 ), image.Rect.Size );
				// The image comes after the rule.
				Assert.True( image.Rect.Top > rule.Rect.Bottom );

				// Too small for its value: not fully visible.
				host.Size = new Size( 200, 20 );
				// Dirtying and then verifying lays the elements out again at the new 20-pixel
				// height, which IsDataFullyVisible then reflects.
				host.Root.DirtyChildElements( true );
				host.Root.VerifyChildElements();
				Assert.False( label.IsDataFullyVisible );
			}
		}

		#endregion // Show
	}
}
