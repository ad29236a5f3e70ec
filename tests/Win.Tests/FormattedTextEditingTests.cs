// The formatted-text editor.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinSpellChecker;
using Xunit;

namespace Win.Tests
{
	public class FormattedTextEditingTests
	{
		#region Helpers

		// An editor in edit mode on a shown host, over the markup.
		private sealed class Editing : IDisposable
		{
			/// <summary>
			/// The host sits on a real form, and the form is shown before the element is built, so
			/// the host is on screen when the element is laid out and edit mode starts; Dispose
			/// closes this form.
			/// </summary>
			public Form Form = new Form();
			public TestHost Host;
			public EditorTests.TestOwner Owner;
			/// <summary>
			/// A new editor for each Editing, so no test starts with edits or undo steps left by
			/// another; KeyActionsAndTheirRefusalsInEachState depends on that when it expects Undo
			/// to be refused.
			/// </summary>
			public FormattedLinkEditor Editor = new FormattedLinkEditor( true );
			public FormattedLinkEmbeddableUIElement Element;

			/// <summary>
			/// The default host is 300 by 60 pixels; WheelAndCaretScrollTheValue passes a shorter
			/// one so that its eight lines cannot all fit.
			/// </summary>
			public Editing( string markup ) : this( markup, new Size( 300, 60 ) ) { }

			public Editing( string markup, Size size )
			{
				// The order matters: the host is shown, the owner gets the markup and the host as
				// its control, the element is made under the host's root, and the root is dirtied
				// and verified so the element has its rects before EnterEditMode; the assert makes
				// every test start in edit mode.
				this.Host = new TestHost { Size = size, BackColor = Color.White };
				this.Form.Controls.Add( this.Host );
				this.Form.Show();
				this.Owner = new EditorTests.TestOwner { Value = markup, Control = this.Host };
				this.Element = (FormattedLinkEmbeddableUIElement)this.Editor.GetEmbeddableElement( this.Host.Root, this.Owner, null, false, false, false, false, null );
				this.Host.Root.Child = this.Element;
				this.Host.Root.DirtyChildElements();
				this.Host.Root.VerifyChildElements();
				Assert.True( this.Editor.EnterEditMode( this.Element ) );
			}

			/// <summary>
			/// The editor's value is read back as markup after each edit, so the assertions compare
			/// whole markup strings, with tags and entities.
			/// </summary>
			public string Markup { get { return (string)this.Editor.Value; } }

			/// <summary>
			/// Returns whether the editor carried out the action, which the tests assert to check
			/// refusals; the last argument is always false here.
			/// </summary>
			public bool Do( FormattedLinkEditorAction action, bool shift = false )
			{
				return this.Editor.PerformAction( action, shift, false );
			}

			// Moves the caret to the position, selecting from the pivot with shift.
			public void Caret( int position, bool shift = false )
			{
				// DocumentBegin first gives a fixed starting point, so the count of Right steps is
				// the position: Caret(3) ends at 3. With shift the pivot is where the caret stood
				// before, so a selection can stretch back to it.
				this.Do( FormattedLinkEditorAction.DocumentBegin, shift );
				// Each Right passes one caret stop, and a line break is a stop of its own, so
				// positions after a break count it.
				for ( int i = 0; i < position; i++ )
					this.Do( FormattedLinkEditorAction.Right, shift );
			}

			public void Select( int start, int length )
			{
				// The caret is placed without shift, which drops any old selection, before
				// shift+Right stretches a new one: Select(6, 4) on "Hello bold world" covers stops
				// 6 to 10, "bold".
				this.Caret( start );
				for ( int i = 0; i < length; i++ )
					this.Do( FormattedLinkEditorAction.Right, true );
			}

			public T Internal<T>( string name )
			{
				// Reads a non-public instance property of the edit info by reflection; a wrong
				// name leaves property null and the next line throws a NullReferenceException.
				PropertyInfo property = typeof( FormattedTextEditInfo ).GetProperty( name, BindingFlags.Instance | BindingFlags.NonPublic );
				return (T)property.GetValue( this.Editor.EditInfo );
			}

			public int CaretPosition { get { return this.Internal<int>( "CaretPosition" ); } }
			public int SelectionStart { get { return this.Internal<int>( "SelectionStart" ); } }
			public int SelectionLength { get { return this.Internal<int>( "SelectionLength" ); } }

			public void Dispose()
			{
				// Edit mode is left first, while the host and its form still exist, and only then
				// is the form disposed.
				this.Editor.ExitEditMode();
				this.Form.Dispose();
			}
		}

		#endregion // Helpers

		[Fact]
		public void EditorTakesTypingThroughTheOwnersControlAndGivesMarkupBack()
		{
			using ( Editing e = new Editing( "Hello <b>bold</b> world" ) )
			{
				// To the end, then typing and Enter through the control's key events.
				e.Host.Key( Keys.Control | Keys.End );
				e.Host.Type( "!" );
				e.Host.Key( Keys.Enter );
				// After the Enter key, the typed carriage return gives no second break: the markup
				// shows one break before "Next".
				e.Host.Type( "\rNext" );
				Assert.Equal( "Hello <b>bold</b> world!<br/>Next", e.Markup );

				// Typing over a selection inside the bold text keeps it bold.
				e.Select( 6, 4 );
				e.Host.Type( "BOLD" );
				// Stops 6 to 10 are "bold" (H, e, l, l, o and the space are 0 to 5), so the new
				// text takes the bold of the text it replaces.
				Assert.Equal( "Hello <b>BOLD</b> world!<br/>Next", e.Markup );

				// Backspace and Delete.
				e.Host.Key( Keys.Back );
				// Back removes the "D" left of the caret after "BOLD"; Home then goes to stop 0 of
				// the first line, and Delete removes the "H".
				e.Host.Key( Keys.Home );
				e.Host.Key( Keys.Delete );
				Assert.Equal( "ello <b>BOL</b> world!<br/>Next", e.Markup );
				// CurrentEditText is the plain text, where the break becomes Environment.NewLine
				// and the tags are gone.
				Assert.Equal( "ello BOL world!" + Environment.NewLine + "Next", e.Editor.CurrentEditText );
			}
		}

		#region Key actions

		[Fact]
		public void KeyActionsAndTheirRefusalsInEachState()
		{
			using ( Editing e = new Editing( "ab" ) )
			{
				// Nothing selected, nothing to undo: copying, cutting, formatting, undo and redo are
				// refused, and so are Backspace at the start and Delete at the end.
				Assert.Equal( (FormattedLinkEditorState)0, e.Editor.CurrentState );
				e.Do( FormattedLinkEditorAction.DocumentBegin );
				foreach ( FormattedLinkEditorAction action in new[] { FormattedLinkEditorAction.Copy, FormattedLinkEditorAction.Cut, FormattedLinkEditorAction.ToggleBold,
					FormattedLinkEditorAction.Undo, FormattedLinkEditorAction.Redo, FormattedLinkEditorAction.Backspace } )
					Assert.False( e.Do( action ), action.ToString() );
				e.Do( FormattedLinkEditorAction.DocumentEnd );
				Assert.False( e.Do( FormattedLinkEditorAction.Delete ) );
				// Ctrl+Z with nothing to undo changes nothing and throws nothing.
				e.Host.Key( Keys.Control | Keys.Z );
				Assert.Equal( "ab", e.Markup );

				// Selected: Left leaves the caret at the selection's start.
				Assert.True( e.Do( FormattedLinkEditorAction.SelectAll ) );
				Assert.Equal( FormattedLinkEditorState.Selected, e.Editor.CurrentState );
				Assert.True( e.Do( FormattedLinkEditorAction.Copy ) );
				// Copy is not an edit: once Left collapses the selection to stop 0, the state is
				// back to 0 and not CanUndo.
				e.Do( FormattedLinkEditorAction.Left );
				Assert.Equal( 0, e.CaretPosition );
				Assert.Equal( (FormattedLinkEditorState)0, e.Editor.CurrentState );

				// An edit can be undone, and an undone edit redone (Ctrl+Z, Ctrl+Y).
				e.Host.Type( "x" );
				// Typing "x" at stop 0 gives "xab"; the state is exactly CanUndo, since nothing
				// has been undone.
				Assert.Equal( FormattedLinkEditorState.CanUndo, e.Editor.CurrentState );
				e.Host.Key( Keys.Control | Keys.Z );
				Assert.Equal( "ab", e.Markup );
				// After the single edit is undone, nothing is left to undo, so the state is
				// CanRedo alone.
				Assert.Equal( FormattedLinkEditorState.CanRedo, e.Editor.CurrentState );

				// A disabled element is read-only: no typing, no edits; moving and copying go on.
				e.Element.Enabled = false;
				e.Host.Type( "y" );
				Assert.Equal( "ab", e.Markup );
				// Redo is refused here although the state was CanRedo: a disabled element makes no
				// edits of any kind.
				foreach ( FormattedLinkEditorAction action in new[] { FormattedLinkEditorAction.Delete, FormattedLinkEditorAction.InsertLineBreak,
					FormattedLinkEditorAction.Paste, FormattedLinkEditorAction.Redo } )
					Assert.False( e.Do( action ), action.ToString() );
				Assert.True( e.Do( FormattedLinkEditorAction.Right ) );
				Assert.True( e.Do( FormattedLinkEditorAction.SelectAll ) );
				Assert.True( e.Do( FormattedLinkEditorAction.Copy ) );
				Assert.False( e.Do( FormattedLinkEditorAction.Cut ) );
				Assert.Equal( "ab", e.Markup );
			}
		}

		[Fact]
		public void CaretMovesByCharactersWordsAndLines()
		{
			using ( Editing e = new Editing( "one two<br/>three&nbsp;&nbsp;four" ) )
			{
				// Caret stops: "one two", the break, "three", two spaces, "four".
				Assert.Equal( 19, e.Internal<int>( "MaxCaretPosition" ) );
				e.Do( FormattedLinkEditorAction.WordRight );
				// WordRight stops at the start of the next word: 4 is the start of "two"; the next
				// stop, 8, is past the break at the start of "three".
				Assert.Equal( 4, e.CaretPosition );
				e.Do( FormattedLinkEditorAction.WordRight );
				Assert.Equal( 8, e.CaretPosition );
				e.Do( FormattedLinkEditorAction.WordLeft );
				Assert.Equal( 4, e.CaretPosition );
				e.Do( FormattedLinkEditorAction.LineEnd );
				Assert.Equal( 7, e.CaretPosition );
				e.Do( FormattedLinkEditorAction.LineBegin, true );
				Assert.Equal( "one two", ( (ISpellCheckTarget)e.Editor.GetSpellCheckTarget() ).SelectedText );

				// Down keeps to the caret's column on the next line, Up comes back.
				e.Caret( 1 );
				e.Do( FormattedLinkEditorAction.Down );
				// Column 1 of the first line is stop 1; column 1 of the second line is 8 + 1 = 9.
				Assert.Equal( 9, e.CaretPosition );
				e.Do( FormattedLinkEditorAction.Up );
				Assert.Equal( 1, e.CaretPosition );
				e.Do( FormattedLinkEditorAction.Up );
				// Up on the first line leaves the caret where it is.
				Assert.Equal( 1, e.CaretPosition );

				// The spaces are caret stops of their own: typing between them splits the run.
				e.Caret( 14 );
				e.Host.Type( "x" );
				Assert.Equal( "one two<br/>three&nbsp;x&nbsp;four", e.Markup );
			}
		}

		#endregion // Key actions

		#region Undo and formatting

		[Fact]
		public void UndoAndRedoTypingAndFormatting()
		{
			using ( Editing e = new Editing( "ab" ) )
			{
				e.Do( FormattedLinkEditorAction.DocumentEnd );
				e.Host.Type( "cd" );
				Assert.Equal( "abcd", e.Markup );
				Assert.True( e.Do( FormattedLinkEditorAction.Undo ) );
				Assert.Equal( "abc", e.Markup );
				// Undo took back only the "d", so here each typed character is an undo step of its
				// own, and the caret returns to 3, after "abc".
				Assert.Equal( 3, e.CaretPosition );
				Assert.True( e.Do( FormattedLinkEditorAction.Redo ) );
				Assert.Equal( "abcd", e.Markup );

				// Ctrl+B on the selection; undo brings back the value and the selection.
				e.Select( 1, 2 );
				e.Host.Key( Keys.Control | Keys.B );
				Assert.Equal( "a<b>bc</b>d", e.Markup );
				e.Host.Key( Keys.Control | Keys.Z );
				Assert.Equal( "abcd", e.Markup );
				Assert.Equal( 1, e.SelectionStart );
				Assert.Equal( 2, e.SelectionLength );
				e.Host.Key( Keys.Control | Keys.Y );
				Assert.Equal( "a<b>bc</b>d", e.Markup );

				// An edit after an undo leaves nothing to redo.
				e.Do( FormattedLinkEditorAction.Undo );
				// The Undo above brought back the selection of stops 1 to 3 ("bc"), so "z"
				// replaces it: a + z + d gives "azd".
				e.Host.Type( "z" );
				Assert.Equal( "azd", e.Markup );
				Assert.False( e.Do( FormattedLinkEditorAction.Redo ) );

				// Setting the value is an edit too.
				e.Editor.Value = "<i>new</i>";
				Assert.Equal( "<i>new</i>", e.Markup );
				e.Do( FormattedLinkEditorAction.Undo );
				Assert.Equal( "azd", e.Markup );
			}
		}

		[Fact]
		public void FormattingTogglesOverNodeBoundaries()
		{
			using ( Editing e = new Editing( "ab<b>cd</b>ef" ) )
			{
				// Bold across a text/bold boundary joins the bold; again, takes it off the selection.
				e.Select( 1, 2 );
				e.Do( FormattedLinkEditorAction.ToggleBold );
				Assert.Equal( "a<b>bcd</b>ef", e.Markup );
				// The selection is still "bc" after the first toggle; as all of it is bold now,
				// the toggle takes the bold off and only "d" keeps it.
				e.Do( FormattedLinkEditorAction.ToggleBold );
				Assert.Equal( "abc<b>d</b>ef", e.Markup );

				// Italics and underline wrap the formatting already there.
				e.Select( 0, 6 );
				e.Host.Key( Keys.Control | Keys.I );
				Assert.Equal( "<i>abc<b>d</b>ef</i>", e.Markup );
				// Stops 2 to 4 are "c", plain, and "d", bold; the underline wraps both, the bold
				// staying inside.
				e.Select( 2, 2 );
				e.Host.Key( Keys.Control | Keys.U );
				Assert.Equal( "<i>ab<u>c<b>d</b></u>ef</i>", e.Markup );
				e.Host.Key( Keys.Control | Keys.U );
				Assert.Equal( "<i>abc<b>d</b>ef</i>", e.Markup );
			}

			using ( Editing e = new Editing( "<a href=\"h\"><b>abc</b></a>" ) )
			{
				// Taking bold off part of a link cuts the bold, not the link.
				e.Select( 1, 1 );
				e.Do( FormattedLinkEditorAction.ToggleBold );
				Assert.Equal( "<a href=\"h\"><b>a</b>b<b>c</b></a>", e.Markup );
				e.Do( FormattedLinkEditorAction.ToggleBold );
				Assert.Equal( "<a href=\"h\"><b>abc</b></a>", e.Markup );
			}

			using ( Editing e = new Editing( "<p>ab</p><p>cd</p>" ) )
			{
				// Across paragraphs each gets its own bold.
				e.Select( 1, 2 );
				e.Do( FormattedLinkEditorAction.ToggleBold );
				Assert.Equal( "<p>a<b>b</b></p><p><b>c</b>d</p>", e.Markup );
			}
		}

		[Fact]
		public void StylesAndLinksApplyToTheSelection()
		{
			using ( Editing e = new Editing( "one two" ) )
			{
				// Finds a non-public method of the edit info by name and by the runtime types of
				// the arguments: a boxed false looks for a bool parameter and a string array for
				// string[]; the method is then called on the editor's edit info.
				Action<string, object[]> call = ( name, args ) =>
					typeof( FormattedTextEditInfo ).GetMethod( name, BindingFlags.Instance | BindingFlags.NonPublic, null,
						Array.ConvertAll( args, a => a.GetType() ), null ).Invoke( e.Editor.EditInfo, args );

				// Stops 4 to 7 are "two".
				e.Select( 4, 3 );
				call( "ApplyStyle", new object[] { "color:Red", false } );
				Assert.Equal( "one <span style=\"color:Red;\">two</span>", e.Markup );
				call( "ClearStyleAttributes", new object[] { new[] { "color" } } );
				Assert.Equal( "one two", e.Markup );
				// Only the href of the markup is used; the selected text stays as the link's text,
				// and "ignored" is dropped.
				call( "MakeSelectionIntoLink", new object[] { "<a href=\"http://x.test/\">ignored</a>" } );
				Assert.Equal( "one <a href=\"http://x.test/\">two</a>", e.Markup );

				// The link is found at a point of its text, not at the plain text's.
				Type anchor = typeof( FormattedLinkEditor ).Assembly.GetType( "Infragistics.Win.FormattedLinkLabel.NodeAnchor" );
				MethodInfo nodeFromPoint = typeof( FormattedTextEditInfo ).GetMethod( "GetNodeFromPoint", BindingFlags.Instance | BindingFlags.NonPublic );
				// The first text section found is the plain "one "; the next one that is not the
				// first is the link's.
				TextSectionUIElement first = FormattedTextTests.Find<TextSectionUIElement>( e.Element, t => true );
				TextSectionUIElement link = FormattedTextTests.Find<TextSectionUIElement>( e.Element, t => t != first );
				// The points are 2 pixels inside each section, so each lands in that section's
				// text.
				Assert.NotNull( nodeFromPoint.Invoke( e.Editor.EditInfo, new object[] { new Point( link.Rect.X + 2, link.Rect.Y + 2 ), anchor } ) );
				Assert.Null( nodeFromPoint.Invoke( e.Editor.EditInfo, new object[] { new Point( first.Rect.X + 2, first.Rect.Y + 2 ), anchor } ) );
				call( "ApplyStyle", new object[] { "text-align:center", true } );
				// The alignment comes back written as "Center" with a trailing semicolon, not as
				// it was passed.
				Assert.Equal( "<p style=\"text-align:Center;\">one <a href=\"http://x.test/\">two</a></p>", e.Markup );

				// Undo takes the edits back one at a time.
				e.Do( FormattedLinkEditorAction.Undo );
				e.Do( FormattedLinkEditorAction.Undo );
				Assert.Equal( "one two", e.Markup );
			}
		}

		#endregion // Undo and formatting

		#region Clipboard and context menu

		[Fact]
		public void ClipboardRoundTripKeepsTheMarkup()
		{
			using ( Editing e = new Editing( "Hello <b>bold</b> world" ) )
			{
				// Copy of stops 6 to 10, the bold "bold", then a paste at the end keeps its bold
				// tag.
				e.Select( 6, 4 );
				e.Host.Key( Keys.Control | Keys.C );
				e.Host.Key( Keys.Control | Keys.End );
				e.Host.Key( Keys.Control | Keys.V );
				Assert.Equal( "Hello <b>bold</b> world<b>bold</b>", e.Markup );

				// Cut and paste back where it was.
				e.Select( 0, 6 );
				e.Host.Key( Keys.Control | Keys.X );
				Assert.Equal( "<b>bold</b> world<b>bold</b>", e.Markup );
				e.Host.Key( Keys.Control | Keys.Home );
				e.Host.Key( Keys.Shift | Keys.Insert );
				Assert.Equal( "Hello <b>bold</b> world<b>bold</b>", e.Markup );

				// Plain text from elsewhere goes in as text, its lines as breaks.
				bool clipboardWorks = true;
				// SetText can throw where the system clipboard cannot be used, as off an STA
				// thread; then the plain-text check is skipped instead of failing the test.
				try { Clipboard.SetText( "x" + Environment.NewLine + "y" ); }
				catch ( Exception ) { clipboardWorks = false; }
				if ( clipboardWorks )
				{
					// The caret is still at 6, after the pasted "Hello ", so the text goes in
					// before the bold, with its line break as a break tag.
					e.Do( FormattedLinkEditorAction.Paste );
					Assert.Equal( "Hello x<br/>y<b>bold</b> world<b>bold</b>", e.Markup );
				}
			}
		}

		[Fact]
		public void ContextMenuOffersWhatCanBeDoneAndDoesIt()
		{
			using ( Editing e = new Editing( "ab" ) )
			{
				Type menuType = typeof( FormattedLinkEditor ).Assembly.GetType( "Infragistics.Win.FormattedLinkLabel.EditContextMenu" );
				// The menu is made by reflection through its non-public constructor, which takes
				// the editor.
				ContextMenu menu = (ContextMenu)Activator.CreateInstance( menuType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { e.Editor }, null );
				Func<object, MenuItem> popup = tag =>
				{
					// The protected OnPopup is called first so the items are brought up to date
					// for the editor's state; then the item whose tag equals the given value is
					// returned, or null when there is none.
					typeof( ContextMenu ).GetMethod( "OnPopup", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( menu, new object[] { EventArgs.Empty } );
					foreach ( MenuItem item in menu.MenuItems )
						if ( tag.Equals( item.Tag ) )
							return item;
					return null;
				};

				// The default items: cut and copy need a selection, undo an edit.
				Assert.False( popup( FormattedLinkEditorAction.Cut ).Enabled );
				Assert.False( popup( FormattedLinkEditorAction.Undo ).Enabled );
				Assert.True( popup( FormattedLinkEditorAction.SelectAll ).Enabled );
				// ToggleBold is not among the default items, so no item has its tag.
				Assert.Null( popup( FormattedLinkEditorAction.ToggleBold ) );

				e.Do( FormattedLinkEditorAction.SelectAll );
				MenuItem cut = popup( FormattedLinkEditorAction.Cut );
				Assert.True( cut.Enabled );
				cut.PerformClick();
				// Cut with everything selected leaves empty markup; Undo from the menu brings "ab"
				// back, and Redo is then enabled.
				Assert.Equal( "", e.Markup );
				popup( FormattedLinkEditorAction.Undo ).PerformClick();
				Assert.Equal( "ab", e.Markup );
				Assert.True( popup( FormattedLinkEditorAction.Redo ).Enabled );

				// All the items: bold is offered for a selection; the dialogs' items are not there.
				e.Editor.ContextMenuItems = (FormattedTextMenuItems)0x7fff;
				menu.Dispose();
				// The old menu is disposed and a new one made after the items setting changes.
				menu = (ContextMenu)Activator.CreateInstance( menuType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { e.Editor }, null );
				e.Do( FormattedLinkEditorAction.SelectAll );
				MenuItem bold = popup( FormattedLinkEditorAction.ToggleBold );
				Assert.True( bold.Visible && bold.Enabled );
				// The tag enum is a non-public nested type of the menu, so the tag value is got by
				// Enum.Parse on that type.
				Assert.False( popup( Enum.Parse( menuType.GetNestedType( "MenuItemTags", BindingFlags.NonPublic ), "ChangeFont" ) ).Visible );
				bold.PerformClick();
				Assert.Equal( "<b>ab</b>", e.Markup );
				e.Do( FormattedLinkEditorAction.Right );
				// After Right the selection is gone, and the bold item is no longer visible.
				Assert.False( popup( FormattedLinkEditorAction.ToggleBold ).Visible );
				menu.Dispose();
			}
		}

		#endregion // Clipboard and context menu

		#region Mouse, spell checking, scrolling

		private static void Mouse( TestHost host, ControlUIElementBase.ProcessEvent what, Point point )
		{
			// The real cursor is put on the point's screen position as well; then the event goes
			// to the host with the left button, or none for a move, one click and no wheel.
			Cursor.Position = host.PointToScreen( point );
			MouseButtons button = ControlUIElementBase.ProcessEvent.MouseMove == what ? MouseButtons.None : MouseButtons.Left;
			Utilities.ProcessEvent( host, what, new MouseEventArgs( button, 1, point.X, point.Y, 0 ) );
		}

		[Fact]
		public void MouseEntersEditModeAndDragsAndDoubleClicksSelections()
		{
			using ( Editing e = new Editing( "Hello world" ) )
			{
				TextSectionUIElement text = FormattedTextTests.Find<TextSectionUIElement>( e.Element, t => true );
				// y is the middle of the first text section, so every point below hits the text
				// line.
				int y = text.Rect.Top + text.Rect.Height / 2;

				// A press that starts editing puts the caret where it is.
				e.Editor.ExitEditMode();
				// The handler enters edit mode on the pressed element, so edit mode comes from the
				// mouse press itself.
				e.Editor.MouseDown += ( sender, args ) => e.Editor.EnterEditMode( args.EmbeddableElement );
				Point end = new Point( text.Rect.Right - 1, y );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.MouseDown, end );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.MouseUp, end );
				Assert.True( e.Editor.IsInEditMode );
				// The press is one pixel inside the right end of "Hello world", so the caret goes
				// to 11, after its last character.
				Assert.Equal( 11, e.CaretPosition );

				// A drag selects from the press to the release.
				Point start = new Point( text.Rect.Left + 1, y );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.MouseDown, start );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.MouseMove, new Point( text.Rect.Left + text.Rect.Width / 2, y ) );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.MouseUp, end );
				Assert.Equal( 0, e.SelectionStart );
				// From stop 0 at the left to 11 at the right: the whole text.
				Assert.Equal( 11, e.SelectionLength );

				// A double click selects the word under the mouse.
				Point inWorld = new Point( text.Rect.Right - 4, y );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.MouseDown, inWorld );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.MouseUp, inWorld );
				Mouse( e.Host, ControlUIElementBase.ProcessEvent.DoubleClick, inWorld );
				// Four pixels in from the right is inside "world", which starts at 6 and is 5
				// long.
				Assert.Equal( 6, e.SelectionStart );
				Assert.Equal( 5, e.SelectionLength );
			}
		}

		[Fact]
		public void SpellCheckerTargetMapsTextAndCaretPositions()
		{
			using ( Editing e = new Editing( "Helo <b>wrold</b><img style=\"width:4px; height:4px\"/>x" ) )
			{
				ISpellCheckTarget target = (ISpellCheckTarget)e.Editor.GetSpellCheckTarget();

				// The image is a space of the text.
				Assert.Equal( "Helo wrold x", target.Text );
				target.Replace( 5, 5, "world" );
				// The replacement keeps the bold; the image's style comes back with a trailing
				// semicolon.
				Assert.Equal( "Helo <b>world</b><img style=\"width:4px; height:4px;\"/>x", e.Markup );

				// Replacements in one update are one undo step.
				target.BeginUpdate();
				Assert.True( target.IsUpdating );
				target.Replace( 0, 4, "Hello" );
				// After the first replacement the text is one longer, "Hello world x", so the "x"
				// is at 12.
				target.Replace( 12, 1, "y" );
				target.EndUpdate();
				Assert.Equal( "Hello world y", target.Text );
				Assert.True( target.CanUndo );
				target.Undo();
				// The one Undo takes back both replacements made during the update, and neither
				// before it.
				Assert.Equal( "Helo world x", target.Text );

				target.SelectionStart = 5;
				target.SelectionLength = 5;
				Assert.Equal( "world", target.SelectedText );

				// A character's point maps back to it.
				Point point = target.GetPointFromCharIndex( 7 );
				Assert.True( target.GetCharWidth( 7 ) > 0 );
				// Index 7 is the "r" of "world"; a point one pixel right and two down of its
				// position maps back to 7.
				Assert.Equal( 7, target.GetCharIndexFromPoint( new Point( point.X + 1, point.Y + 2 ) ) );
				// Nothing has been scrolled, so the first visible character is 0.
				Assert.Equal( 0, target.GetFirstVisibleCharIndex() );
			}
		}

		[Fact]
		public void WheelAndCaretScrollTheValue()
		{
			using ( Editing e = new Editing( "1<br/>2<br/>3<br/>4<br/>5<br/>6<br/>7<br/>8", new Size( 200, 40 ) ) )
			{
				Func<int> firstLineTop = () => FormattedTextTests.Find<TextSectionUIElement>( e.Element, t => true ).Rect.Top;
				int top = firstLineTop();

				typeof( Control ).GetMethod( "OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic )
					.Invoke( e.Host, new object[] { new MouseEventArgs( MouseButtons.None, 0, 5, 5, -120 ) } );
				Point scrolled = e.Internal<Point>( "ScrollDelta" );
				Assert.True( scrolled.Y > 0 );
				// The first line's top moves up by exactly the vertical scroll delta.
				Assert.Equal( top - scrolled.Y, firstLineTop() );

				// The caret is kept in view: at the start, the value scrolls back.
				e.Do( FormattedLinkEditorAction.DocumentBegin );
				Assert.Equal( Point.Empty, e.Internal<Point>( "ScrollDelta" ) );
				e.Do( FormattedLinkEditorAction.DocumentEnd );
				// Eight digits and seven breaks give 15 stops.
				Assert.Equal( 15, e.CaretPosition );
				e.Do( FormattedLinkEditorAction.PageUp );
				// The caret was at column 1 of the last line; column 1 of the line above is 13, so
				// a caret below 13 has moved more than one line.
				Assert.True( e.CaretPosition < 13 );
				e.Do( FormattedLinkEditorAction.DocumentEnd );
				TextSectionUIElement last = null;
				// The predicate never matches, so Find visits every section, and last is left on
				// the final one visited.
				FormattedTextTests.Find<TextSectionUIElement>( e.Element, t => { last = t; return false; } );
				// DocumentEnd has scrolled the last line fully into the element's inner rect.
				Assert.True( last.Rect.Bottom <= e.Element.RectInsideBorders.Bottom && last.Rect.Top >= e.Element.RectInsideBorders.Top );
			}
		}

		#endregion // Mouse, spell checking, scrolling
	}
}
