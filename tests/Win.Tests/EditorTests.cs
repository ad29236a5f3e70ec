using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Xunit;

namespace Win.Tests
{
	// Editor buttons, and the embeddable editor framework and its helpers.
	public class EditorTests
	{
		/// <summary>
		/// Its answers come straight from its fields; every other owner question falls back to the
		/// base class.
		/// </summary>
		internal class TestOwner : EmbeddableEditorOwnerBase
		{
			public object Value;
			public Control Control;
			public bool AlwaysRaise;

			public override object GetValue( object ownerContext ) { return this.Value; }
			public override Control GetControl( object ownerContext ) { return this.Control; }
			public override bool AlwaysRaiseEditorButtonEvents( object ownerContext ) { return this.AlwaysRaise; }
		}

		// An editor element that holds one editor-button spin element.
		private class SpinHostElement : EmbeddableUIElementBase
		{
			public EditorButtonSpinButtonUIElement Spin;

			public SpinHostElement( UIElement parent, TestOwner owner, EmbeddableEditorBase editor, Orientation orientation )
				: base( parent, owner, editor, "context", true, true, false, false )
			{
				// Combining both spin button types gives four buttons: first or last, and next or
				// previous.
				this.Spin = new EditorButtonSpinButtonUIElement( orientation, this, 50, 400, SpinButtonTypes.NextOrPreviousItem | SpinButtonTypes.FirstOrLast );
			}

			protected override void PositionChildElements()
			{
				this.ChildElements.Clear();
				// The spin element fills the host element, so each of its buttons takes a share of
				// the host's size.
				this.Spin.Rect = this.Rect;
				this.ChildElements.Add( this.Spin );
			}
		}

		private static TestHost SpinHost( Orientation orientation, out SpinHostElement element, out SpinEditorButton button, out ColorPickerEditor editor, out TestOwner owner )
		{
			TestHost host = new TestHost();
			// A 16 by 64 host for vertical, 64 by 16 for horizontal: a long strip with room for
			// four 16-pixel buttons.
			host.Size = Orientation.Vertical == orientation ? new Size( 16, 64 ) : new Size( 64, 16 );
			owner = new TestOwner { Value = Color.Red, Control = host };
			editor = new ColorPickerEditor();
			element = new SpinHostElement( ( (IUltraControlElement)host ).MainUIElement, owner, editor, orientation );
			host.Root.Child = element;
			button = new SpinEditorButton( editor );
			// Connects the spin element to the editor button that raises the Click events.
			element.Spin.Button = button;
			return host;
		}

		[Fact]
		public void SpinEditorButtonClicksBecomeItemsPerOrientation()
		{
			SpinHostElement element;
			SpinEditorButton button;
			ColorPickerEditor editor;
			TestOwner owner;
			List<SpinButtonClickEventArgs> clicks = new List<SpinButtonClickEventArgs>();

			using ( TestHost host = SpinHost( Orientation.Vertical, out element, out button, out editor, out owner ) )
			{
				button.Click += ( sender, e ) => clicks.Add( e );
				// The button raises events only in edit mode here, so edit mode is entered first.
				Assert.True( editor.EnterEditMode( element ) );

				// From the top: last, next, previous, first.
				TestHost.ClickAt( host, 8, 8 );
				// Clicks land at 8, 24, 40 and 56, the centres of the four 16-pixel quarters.
				TestHost.ClickAt( host, 8, 24 );
				TestHost.ClickAt( host, 8, 40 );
				TestHost.ClickAt( host, 8, 56 );
				Assert.Equal( new[] { SpinButtonItem.Last, SpinButtonItem.NextItem, SpinButtonItem.PreviousItem, SpinButtonItem.First }, clicks.ConvertAll( e => e.ButtonType ).ToArray() );
				Assert.Same( owner, clicks[ 0 ].Owner );
				// The click args carry the owner and the "context" value passed to the element's
				// base constructor.
				Assert.Equal( "context", clicks[ 0 ].OwnerContext );

				// A step the button cannot take disables its button.
				button.CanSpinNextItem = false;
				TestHost.ClickAt( host, 8, 24 );
				// The click on the next button is dropped, so the count stays at 4.
				Assert.Equal( 4, clicks.Count );
			}

			// Cleared so the horizontal clicks are compared on their own.
			clicks.Clear();

			using ( TestHost host = SpinHost( Orientation.Horizontal, out element, out button, out editor, out owner ) )
			{
				button.Click += ( sender, e ) => clicks.Add( e );
				editor.EnterEditMode( element );

				// From the left: first, previous, next, last.
				TestHost.ClickAt( host, 8, 8 );
				TestHost.ClickAt( host, 24, 8 );
				TestHost.ClickAt( host, 40, 8 );
				TestHost.ClickAt( host, 56, 8 );
				Assert.Equal( new[] { SpinButtonItem.First, SpinButtonItem.PreviousItem, SpinButtonItem.NextItem, SpinButtonItem.Last }, clicks.ConvertAll( e => e.ButtonType ).ToArray() );
			}
		}

		[Fact]
		public void SpinEditorButtonOutsideEditModeIsIgnoredUnlessOwnerAsks()
		{
			SpinHostElement element;
			SpinEditorButton button;
			ColorPickerEditor editor;
			TestOwner owner;
			int clicks = 0;

			using ( TestHost host = SpinHost( Orientation.Vertical, out element, out button, out editor, out owner ) )
			{
				button.Click += ( sender, e ) => clicks++;
				TestHost.ClickAt( host, 8, 24 );
				// Outside edit mode the click raises nothing.
				Assert.Equal( 0, clicks );

				owner.AlwaysRaise = true;
				TestHost.ClickAt( host, 8, 24 );
				// The owner's AlwaysRaiseEditorButtonEvents answer lets the click through even
				// outside edit mode.
				Assert.Equal( 1, clicks );

				// Without an editor button every spin button is disabled.
				element.Spin.Button = null;
				TestHost.ClickAt( host, 8, 24 );
				Assert.Equal( 1, clicks );
			}
		}

		[Fact]
		public void ColorPickerElementDrawsBoxAndName()
		{
			using ( TestHost host = new TestHost() )
			{
				host.Size = new Size( 120, 20 );
				host.BackColor = Color.White;
				TestOwner owner = new TestOwner { Value = Color.Red, Control = host };
				ColorPickerEditor editor = new ColorPickerEditor();
				// Asks the editor for its element instead of building one, and checks that a
				// colour picker element is what comes back.
				EmbeddableUIElementBase element = editor.GetEmbeddableElement( ( (IUltraControlElement)host ).MainUIElement, owner, null, false, false, false, false, null );
				Assert.IsType<EmbeddableColorPickerUIElement>( element );
				host.Root.Child = element;

				Func<Bitmap> draw = () =>
				{
					Bitmap bitmap = new Bitmap( 120, 20 );
					using ( Graphics g = Graphics.FromImage( bitmap ) )
						host.Root.Draw( g, new Rectangle( 0, 0, 120, 20 ), false, AlphaBlendMode.Disabled );
					return bitmap;
				};

				Func<Bitmap, bool> hasText = bitmap =>
				{
					// Scans from x = 24 onward, which skips the colour box, and counts any pixel
					// darker than half brightness on the white background as drawn text.
					for ( int x = 24; x < 120; x++ )
						for ( int y = 0; y < 20; y++ )
							if ( bitmap.GetPixel( x, y ).GetBrightness() < 0.5f )
								return true;
					return false;
				};

				using ( Bitmap red = draw() )
				{
					// Pixel (10, 10) is inside the colour box.
					Assert.Equal( Color.Red.ToArgb(), red.GetPixel( 10, 10 ).ToArgb() );
					Assert.True( hasText( red ) );
				}

				Assert.Equal( "Red", editor.DataValueToText( Color.Red, owner, null, true ) );
				// A named colour is shown by its name; any other colour as its red, green and blue
				// values.
				Assert.Equal( "16, 32, 48", editor.DataValueToText( Color.FromArgb( 16, 32, 48 ), owner, null, true ) );

				// No colour: an empty box and no name.
				owner.Value = null;
				// Marks the children to be rebuilt so the next draw reads the new null value.
				element.DirtyChildElements();
				using ( Bitmap empty = draw() )
				{
					Assert.Equal( Color.White.ToArgb(), empty.GetPixel( 10, 10 ).ToArgb() );
					Assert.False( hasText( empty ) );
				}
			}
		}

		[Fact]
		public void EditModeHooksKeysAndMovesTheCaret()
		{
			using ( TestHost host = new TestHost() )
			{
				host.Size = new Size( 120, 20 );
				TestOwner owner = new TestOwner { Value = Color.Red, Control = host };
				KeyEditor editor = new KeyEditor();
				EmbeddableUIElementBase element = editor.GetEmbeddableElement( ( (IUltraControlElement)host ).MainUIElement, owner, null, false, false, false, false, null );
				host.Root.Child = element;
				// The caret manager is internal: the editors' edit infos create it.
				Type caretType = typeof( EmbeddableEditorBase ).Assembly.GetType( "Infragistics.Win.EditorCaretManager" );
				BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				// Built through reflection with its non-public constructor, which takes the
				// editor. It is disposed at the end of the test.
				IDisposable caret = (IDisposable)Activator.CreateInstance( caretType, flags, null, new object[] { editor }, null );
				Func<object> currentControl = () => caretType.GetProperty( "CurrentControl", flags ).GetValue( caret );
				List<string> events = new List<string>();
				editor.AfterEnterEditMode += ( sender, e ) => events.Add( "enter" );
				editor.AfterExitEditMode += ( sender, e ) => events.Add( "exit" );

				// Value is only available in edit mode.
				Assert.Throws<InvalidOperationException>( () => editor.Value );

				// A press on the element tells the editor; its handler starts editing.
				EmbeddableMouseDownEventArgs down = null;
				editor.MouseDown += ( sender, e ) => { down = e; editor.EnterEditMode( e.EmbeddableElement ); };
				TestHost.ClickAt( host, 60, 10 );
				Assert.Same( element, down.EmbeddableElement );
				// A press on the element's text area is reported as Text, not as a button.
				Assert.Equal( EmbeddableClickEventArgs.EmbeddableElementType.Text, down.ElementType );
				Assert.False( down.IsButton );
				// A second request returns false while the element is already in edit mode.
				Assert.False( editor.EnterEditMode( element ) );
				Assert.True( element.IsInEditMode );
				// While editing, the caret manager follows the host control.
				Assert.Same( host, currentControl() );
				Assert.Equal( Color.Red, editor.Value );
				Assert.Equal( "Red", editor.CurrentEditText );

				// The native caret is Windows-only: setting it does nothing else and does not throw.
				caretType.GetProperty( "CaretRect", flags ).SetValue( caret, new Rectangle( 4, 2, 1, 14 ) );
				caretType.GetProperty( "ShowCursor", flags ).SetValue( caret, true );
				Assert.Equal( new Rectangle( 4, 2, 1, 14 ), caretType.GetProperty( "CaretRect", flags ).GetValue( caret ) );

				host.Key( Keys.A );
				Assert.True( editor.ExitEditMode() );
				// After edit mode ends, keys no longer reach the editor, so only A is recorded.
				host.Key( Keys.B );

				Assert.Equal( new[] { "enter", "exit" }, events );
				Assert.Equal( new[] { Keys.A }, editor.Keys.ToArray() );
				Assert.False( element.IsInEditMode );
				caret.Dispose();
			}
		}

		private class KeyEditor : ColorPickerEditor
		{
			public List<Keys> Keys = new List<Keys>();
			/// <summary>
			/// Records key codes without calling the base class, which lets the test see which keys
			/// reached the editor.
			/// </summary>
			protected override void OnOwnerKeyDown( KeyEventArgs e ) { this.Keys.Add( e.KeyCode ); }
		}

		[Fact]
		public void DefaultEditorOwnerAnswersOnlyWhatItsSettingsSet()
		{
			DefaultEditorOwner bare = new DefaultEditorOwner();
			int maxLength;
			string mask;
			Infragistics.Win.UltraWinMaskedEdit.MaskMode data, display, clip;
			UIElementButtonStyle style;

			// A bare owner reports false for every optional setting.
			Assert.False( bare.GetMaxLength( null, out maxLength ) );
			Assert.False( bare.GetMaskInfo( null, out mask, out data, out display, out clip ) );
			Assert.False( bare.GetButtonStyle( null, out style ) );
			Assert.Null( bare.GetMinValue( null ) );
			// The default data type is string, and the default transparent colour is
			// Color.Transparent.
			Assert.Equal( typeof( string ), bare.GetDataType( null ) );
			Assert.Equal( Color.Transparent, bare.GetImageTransparentColor( null ) );
			// Even a bare owner returns a constraint object, with no minimum set.
			Assert.NotNull( bare.GetConstraints( null ) );
			Assert.Null( bare.GetConstraints( null ).MinInclusive );

			DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
			settings.MaxLength = 5;
			settings.MaskInput = "###";
			settings.ButtonStyle = UIElementButtonStyle.Flat;
			settings.DataType = typeof( int );
			settings.ValueConstraint.MinInclusive = 3;
			DefaultEditorOwner owner = new DefaultEditorOwner( settings );

			Assert.True( owner.GetMaxLength( null, out maxLength ) );
			Assert.Equal( 5, maxLength );
			Assert.True( owner.GetMaskInfo( null, out mask, out data, out display, out clip ) );
			Assert.Equal( "###", mask );
			Assert.True( owner.GetButtonStyle( null, out style ) );
			Assert.Equal( UIElementButtonStyle.Flat, style );
			Assert.Equal( typeof( int ), owner.GetDataType( null ) );

			// The constraints are merged into a new object each time: the settings' stay as set.
			ValueConstraint merged = owner.GetConstraints( null );
			Assert.NotSame( settings.ValueConstraint, merged );
			Assert.Equal( 3, merged.MinInclusive );
			merged.MinInclusive = 9;
			Assert.Equal( 3, settings.ValueConstraint.MinInclusive );
		}
	}
}
