using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Xunit;

namespace Win.Tests
{
	// The roles, component roles and shared object this test assembly declares; the style manager
	// finds it because the assembly references the library.
	public class TestStyleInfo : AssemblyStyleInfo
	{
		/// <summary>
		/// TestBase has no parent and supports BorderStyle. TestButton derives from TestBase and
		/// has Normal and Hot states.
		/// </summary>
		public override UIRoleDefinition[] GetRoles()
		{
			return new UIRoleDefinition[] {
				new UIRoleDefinition( "TestBase", null, RoleState.Normal, SupportedRoleProperties.BorderStyle ),
				new UIRoleDefinition( "TestButton", "TestBase", RoleState.Normal | RoleState.Hot ) };
		}

		public override ComponentRoleDefinition[] GetComponents()
		{
			// TestHost is tied to ElementTests.HostControl. It declares one custom int property,
			// Size, and supports UseFlatMode.
			ComponentRoleDefinition host = new ComponentRoleDefinition( "TestHost", typeof( ElementTests.HostControl ) );
			host.CustomProperties = new AppStyleProperty[] { new AppStyleProperty( "Size", typeof( int ) ) };
			host.SupportedProperties = SupportedComponentProperties.UseFlatMode;
			return new ComponentRoleDefinition[] { host };
		}

		public override SharedObjectDefinition[] GetSharedObjects()
		{
			// An empty array is returned, not null.
			return new SharedObjectDefinition[ 0 ];
		}
	}

	/// <summary>
	/// Tests in this collection share the static StyleManager, so they run one at a time.
	/// </summary>
	[CollectionDefinition( "StyleManager", DisableParallelization = true )]
	public class StyleManagerCollection
	{
	}

	internal class TestRole : ComponentRole
	{
		public int Changes;
		private System.Windows.Forms.Control control = new System.Windows.Forms.Control();
		public TestRole( string name ) : base( new Component(), name ) { }
		protected override ISynchronizeInvoke SynchronizingObject { get { return this.control; } }
		/// <summary>
		/// Counts style-change notifications, such as the one a Reset raises.
		/// </summary>
		protected override void OnStyleChanged() { this.Changes++; }
	}

	// The style library schema, loading a library and resolving roles from it.
	[Collection( "StyleManager" )]
	public class StylingTests : IDisposable
	{
		/// <summary>
		/// Base turns on flat mode and gives TestButton a black border and a gray back. Blue is the
		/// default set and is based on Base, adding the TestHost component and TestButton and
		/// TestBase styles. Both Blue and Red target Other. Hilite supplies the Hot state's
		/// colours.
		/// </summary>
		internal const string Library =
			"<styleLibrary>" +
			"<styleSets defaultStyleSet='Blue'>" +
			"<styleSet name='Base' useFlatMode='True'>" +
			"<styles><style role='TestButton'><state name='Normal' borderColor='Black' backColor='Gray'/></style></styles>" +
			"</styleSet>" +
			"<styleSet name='Blue' basedOn='Base' viewStyle='Office2007'>" +
			"<componentStyles><componentStyle name='TestHost' useOsThemes='False'><properties><property name='Size'>12</property></properties></componentStyle></componentStyles>" +
			"<styles>" +
			"<style role='TestButton' buttonStyle='Flat'><state name='Normal' backColor='Blue' fontBold='True'/><state name='Hot'><resource name='Hilite'/></state></style>" +
			"<style role='TestBase' borderStyle='Solid'><state name='Normal' foreColor='White' backColor='Green'/></style>" +
			"</styles>" +
			"<targetComponents><targetComponent name='Other'/></targetComponents>" +
			"</styleSet>" +
			"<styleSet name='Red'><targetComponents><targetComponent name='Other'/></targetComponents></styleSet>" +
			"</styleSets>" +
			"<resources><resource name='Hilite' backColor='Yellow' foreColor='#102030'/></resources>" +
			"</styleLibrary>";

		internal static Stream ToStream( string xml )
		{
			return new MemoryStream( Encoding.UTF8.GetBytes( xml ) );
		}

		internal static AppearanceData Resolve( UIRole role, RoleState state )
		{
			AppearanceData data = new AppearanceData();
			// AllRender asks for every render property to be resolved.
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			role.ResolveAppearance( ref data, ref flags, state );
			return data;
		}

		public void Dispose()
		{
			StyleManager.Reset();
		}

		[Fact]
		public void SchemaListsEnumValuesOnRequest()
		{
			XmlSchema plain = StyleManager.GetSchema( false );
			XmlSchema withValues = StyleManager.GetSchema( true );

			XmlSchemaSimpleType Type( XmlSchema schema, string name )
			{
				return schema.Items.OfType<XmlSchemaSimpleType>().Single( t => t.Name == name );
			}

			// The plain schema leaves enum types without facets. Only the schema requested with
			// values lists them.
			Assert.Empty( ( (XmlSchemaSimpleTypeRestriction)Type( plain, "defaultablBoolEnum" ).Content ).Facets );
			string[] values = ( (XmlSchemaSimpleTypeRestriction)Type( withValues, "defaultablBoolEnum" ).Content ).Facets
				.Cast<XmlSchemaEnumerationFacet>().Select( f => f.Value ).ToArray();
			Assert.Equal( new[] { "Default", "True", "False" }, values );
			Assert.Contains( "Hand", ( (XmlSchemaSimpleTypeRestriction)Type( withValues, "cursorEnum" ).Content ).Facets.Cast<XmlSchemaEnumerationFacet>().Select( f => f.Value ) );
		}

		[Fact]
		public void LoadedLibraryStylesRolesAndComponents()
		{
			int changed = 0;
			StyleChangedEventHandler handler = ( sender, e ) => changed++;
			StyleManager.StyleChanged += handler;

			try
			{
				StyleManager.Load( ToStream( Library ) );
				// One load raises StyleChanged exactly once.
				Assert.Equal( 1, changed );
				Assert.Equal( "Blue", StyleManager.DefaultStyleSetName );

				using ( TestRole component = new TestRole( "TestHost" ) )
				{
					UIRole button = component.GetRole( "TestButton" );
					AppearanceData normal = Resolve( button, RoleState.Normal );

					// Values come from several places. Blue's own TestButton style gives the back
					// colour and bold. The White fore colour is inherited from the TestBase role.
					// The Black border comes from the Base set through basedOn.
					Assert.Equal( Color.Blue, normal.BackColor );
					Assert.Equal( DefaultableBoolean.True, normal.FontData.Bold );
					Assert.Equal( Color.White, normal.ForeColor );
					Assert.Equal( Color.Black, normal.BorderColor );
					Assert.True( button.HasAppearancePropertyBeenSet( RoleState.Normal, AppearancePropFlags.BorderColor ) );

					AppearanceData hot = Resolve( button, RoleState.Hot );
					// The Hot state gets its colours through the Hilite resource. #102030 is red
					// 0x10, green 0x20, blue 0x30.
					Assert.Equal( Color.Yellow, hot.BackColor );
					Assert.Equal( Color.FromArgb( 0x10, 0x20, 0x30 ), hot.ForeColor );

					// Flat mode is inherited from Base, while OS themes, view style and Size come
					// from Blue itself.
					Assert.Equal( DefaultableBoolean.True, component.UseFlatMode );
					Assert.Equal( DefaultableBoolean.False, component.UseOsThemes );
					Assert.Equal( ViewStyle.Office2007, component.ViewStyle );
					Assert.Equal( 12, component.GetProperty( "Size" ) );

					// Reset notifies the role once and clears all styling, and the resolution
					// order falls back to ControlOnly.
					StyleManager.Reset();
					Assert.Equal( 1, component.Changes );
					Assert.False( Resolve( button, RoleState.Normal ).HasPropertyBeenSet( AppearancePropFlags.BackColor ) );
					Assert.Equal( ResolutionOrder.ControlOnly, component.ResolutionOrder );
				}
			}
			finally
			{
				StyleManager.StyleChanged -= handler;
			}
		}

		[Fact]
		public void StyleSetNameAndTargetsPickTheSet()
		{
			// Two sets target Other; a lazy load keeps the first.
			StyleManager.Load( ToStream( Library ) );

			using ( TestRole named = new TestRole( "TestHost" ) )
			using ( TestRole targeted = new TestRole( "Other" ) )
			{
				// Naming a set explicitly picks Base over the default Blue.
				named.StyleSetName = "Base";
				AppearanceData button = Resolve( named.GetRole( "TestButton" ), RoleState.Normal );
				Assert.Equal( Color.Black, button.BorderColor );
				Assert.Equal( Color.Gray, button.BackColor );
				// Other is targeted by both Blue and Red, and the lazy load keeps Blue, the first.
				Assert.Equal( "Blue", targeted.StyleSetNameResolved );
			}
		}

		[Fact]
		public void ValidatingLoadReportsErrorsThatALazyLoadIgnores()
		{
			// A component targeted by two style sets.
			Assert.Throws<InvalidOperationException>( () => StyleManager.Load( ToStream( Library ), true ) );
			// The same library loads without error when not validated.
			StyleManager.Load( ToStream( Library ), false );

			// C leads into the cycle without being in it, and is checked first.
			string circular = "<styleLibrary><styleSets><styleSet name='C' basedOn='A'/><styleSet name='A' basedOn='B'/><styleSet name='B' basedOn='A'/></styleSets></styleLibrary>";
			// C is not part of the cycle itself, but the check starting from C must still detect
			// the cycle it leads into.
			Assert.Throws<InvalidOperationException>( () => StyleManager.Load( ToStream( circular ), true ) );
			// A lazy load tolerates the cycle.
			StyleManager.Load( ToStream( circular ) );

			string duplicate = "<styleLibrary><styleSets><styleSet name='A'/><styleSet name='A'/></styleSets></styleLibrary>";
			Assert.Throws<InvalidOperationException>( () => StyleManager.Load( ToStream( duplicate ), true ) );

			// A wrong root element is refused even by a lazy load.
			Assert.Throws<InvalidOperationException>( () => StyleManager.Load( ToStream( "<styles/>" ) ) );
		}

		[Fact]
		public void ResolutionOrderDecidesBetweenStyleAndControl()
		{
			using ( TestRole role = new TestRole( "TestHost" ) )
			{
				// One cache slot is enough; every call below uses slot 0.
				role.PropertiesCacheCount = 1;
				// With ControlThenApplication the control value wins: style against 5 gives 5. A
				// control value equal to the third argument counts as unset, so style against 0
				// gives the style value.
				StyleManager.Load( ToStream( Library.Replace( "useOsThemes='False'", "resolutionOrder='ControlThenApplication'" ) ) );
				Assert.Equal( 5, role.CachePropertyValue( "style", 5, 0, null, 0 ) );
				Assert.Equal( "style", role.CachePropertyValue( "style", 0, 0, null, 0 ) );

				// Reloading the plain library brings back the Default order, where the style wins.
				// Examples: "style" beats 5, no style gives the control value 5, and with neither
				// the fifth argument, 7, is used.
				StyleManager.Load( ToStream( Library ) );
				Assert.Equal( ResolutionOrder.Default, role.ResolutionOrder );
				Assert.Equal( "style", role.CachePropertyValue( "style", 5, 0, null, 0 ) );
				Assert.Equal( 5, role.CachePropertyValue( null, 5, (object)null, null, 0 ) );
				Assert.Equal( 7, role.CachePropertyValue( null, null, (object)null, 7, 0 ) );
				Assert.True( role.GetCachedProperty( 0, out object cached ) );
			}
		}
	}
}
