/*
 * Builds a style library in code, saves it as XML and reads it back three ways: through the style
 * manager, into a fresh library from the manager, and as a reflected clone of its internal data.
 * It also checks that renaming or removing a shared resource reaches the state that references it,
 * and that a resource can be pasted back under a new name. Author builds the same library for
 * every test and hands back its Normal state and Warm resource so a test can change them
 * afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Xunit;

namespace Win.Tests
{
	// Authoring a style library and saving it.
	[Collection( "StyleManager" )]
	public class StyleLibraryTests : IDisposable
	{
		public void Dispose()
		{
			// The style manager is shared static state, so each test clears whatever it loaded;
			// the shared xUnit collection keeps these tests from running at the same time as
			// others using it.
			StyleManager.Reset();
		}

		/// <summary>
		/// Builds a default set "Blue" with a flat TestButton role whose Normal state is red and
		/// italic, a library resource Warm with an orange fore color, and a TestHost component
		/// style with flat mode and a custom Size of 3.
		/// </summary>
		private static ApplicationStyleLibrary Author( out StateSettings normal, out ResourceSettings warm )
		{
			ApplicationStyleLibrary library = new ApplicationStyleLibrary();
			StyleSetSettings blue = library.StyleSets.Add( "Blue" );
			library.DefaultStyleSet = "Blue";

			StyleSettings button = blue.RoleStyles.Add( "TestButton" );
			button.ButtonStyle = UIElementButtonStyle.Flat;
			normal = button.States.Add( RoleState.Normal );
			normal.Appearance.BackColor = Color.Red;
			normal.Appearance.FontData.Italic = DefaultableBoolean.True;

			warm = library.Resources.Add( "Warm" );
			warm.Appearance.ForeColor = Color.Orange;
			// The state refers to the library's resource, so later renames and removals of Warm
			// show up here.
			normal.Resources.Add( warm );

			ComponentStyleSettings host = blue.ComponentStyles.Add( "TestHost" );
			host.UseFlatMode = DefaultableBoolean.True;
			host.CustomProperties[ "Size" ] = 3;
			return library;
		}

		[Fact]
		public void AuthoredLibrarySavesAndLoadsBack()
		{
			StateSettings normal;
			ResourceSettings warm;
			ApplicationStyleLibrary library = Author( out normal, out warm );

			MemoryStream saved = new MemoryStream();
			library.Save( saved );
			string xml = Encoding.UTF8.GetString( saved.ToArray() );
			Assert.Contains( "<resource name=\"Warm\" foreColor=\"Orange\" />", xml );
			// The view style is never set, so the output must not mention it.
			Assert.DoesNotContain( "viewStyle", xml );

			StyleManager.Load( new MemoryStream( saved.ToArray() ), true );

			using ( TestRole role = new TestRole( "TestHost" ) )
			{
				AppearanceData data = StylingTests.Resolve( role.GetRole( "TestButton" ), RoleState.Normal );
				Assert.Equal( Color.Red, data.BackColor );
				// Orange is not set on the state itself; it comes only through the Warm resource.
				Assert.Equal( Color.Orange, data.ForeColor );
				Assert.Equal( DefaultableBoolean.True, data.FontData.Italic );
				Assert.Equal( DefaultableBoolean.True, role.UseFlatMode );
				Assert.Equal( 3, role.GetProperty( "Size" ) );
			}

			ApplicationStyleLibrary copy = new ApplicationStyleLibrary();
			copy.LoadFromStyleManager();
			StateSettings copied = copy.StyleSets[ "Blue" ].RoleStyles[ "TestButton" ].States[ RoleState.Normal ];
			Assert.Equal( Color.Red, copied.Appearance.BackColor );
			Assert.Equal( "Warm", copied.Resources[ 0 ].Name );
			Assert.Equal( UIElementButtonStyle.Flat, copy.StyleSets[ "Blue" ].RoleStyles[ "TestButton" ].ButtonStyle );

			// The authored library holds its style sets already parsed; a clone keeps their contents.
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			// Info and the Load overload that takes its type are non-public, so they are reached
			// by reflection.
			object info = typeof( ApplicationStyleLibrary ).GetProperty( "Info", flags ).GetValue( library, null );
			object cloneInfo = info.GetType().GetMethod( "Clone", flags ).Invoke( info, null );
			ApplicationStyleLibrary clone = new ApplicationStyleLibrary();
			typeof( ApplicationStyleLibrary ).GetMethod( "Load", flags, null, new Type[] { info.GetType() }, null ).Invoke( clone, new object[] { cloneInfo } );
			Assert.Equal( Color.Red, clone.StyleSets[ "Blue" ].RoleStyles[ "TestButton" ].States[ RoleState.Normal ].Appearance.BackColor );
			Assert.Equal( 3, clone.StyleSets[ "Blue" ].ComponentStyles[ "TestHost" ].CustomProperties[ "Size" ] );
		}

		[Fact]
		public void ResourceRenamesAndRemovalsReachTheStates()
		{
			StateSettings normal;
			ResourceSettings warm;
			ApplicationStyleLibrary library = Author( out normal, out warm );

			warm.Name = "Hot";
			Assert.Equal( "Hot", normal.Resources[ 0 ].Name );
			// Hot is now taken, so adding another resource with that name is refused.
			Assert.Throws<InvalidOperationException>( () => library.Resources.Add( "Hot" ) );

			// The first argument decides whether the state's resources are merged in: with true
			// the fore color is Orange, with false it stays empty.
			AppearanceBase merged = normal.CreateAppearance( true, false, false );
			Assert.Equal( Color.Orange, merged.ForeColor );
			Assert.Equal( Color.Empty, normal.CreateAppearance( false, false, false ).ForeColor );

			library.Resources.Remove( "Hot" );
			Assert.Empty( normal.Resources );
			// Pushes the edited library to the style manager, so the resolved role no longer gets
			// Orange.
			library.UpdateStyleManager();

			using ( TestRole role = new TestRole( "TestHost" ) )
				Assert.Equal( Color.Empty, StylingTests.Resolve( role.GetRole( "TestButton" ), RoleState.Normal ).ForeColor );

			// A library whose style sets were never read.
			ApplicationStyleLibrary fresh = new ApplicationStyleLibrary();
			// The same rename and removal must also work on a library whose style sets were never
			// read.
			fresh.Resources.Add( "Cold" ).Name = "Ice";
			fresh.Resources.Remove( "Ice" );
			Assert.Equal( 0, fresh.Resources.Count );
		}

		[Fact]
		public void ResourcesCopyThroughTheClipboard()
		{
			StateSettings normal;
			ResourceSettings warm;
			ApplicationStyleLibrary library = Author( out normal, out warm );

			warm.CopyToClipboard();
			Assert.True( library.CanPasteResource() );
			ResourceSettings pasted = library.PasteResource();

			// The pasted resource takes the name "Copy of" plus the source name, and keeps the
			// source's appearance.
			Assert.Equal( "Copy of Warm", pasted.Name );
			Assert.Equal( Color.Orange, pasted.Appearance.ForeColor );
		}
	}
}
