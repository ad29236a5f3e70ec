/*
 * Tests Appearance and its helpers. MergeData fills requested values and clears each flag it
 * satisfies, so the source merged first wins. The tests also cover reset and serialization checks,
 * independent clones, change notification through AppearanceHolder, a binary round trip,
 * LinkedAppearance equality with its root, font creation and image lookup.
 */
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.Shared;
using Infragistics.Win;
using Xunit;

namespace Win.Tests
{
	// Appearances.
	public class AppearanceTests
	{
		[Fact]
		public void SetValuesAreMergedSerializedAndReset()
		{
			Appearance appearance = new Appearance();
			appearance.BackColor = Color.Red;
			appearance.TextHAlignAsString = "center";
			appearance.FontData.Bold = DefaultableBoolean.True;

			AppearanceData data = new AppearanceData();
			AppearancePropFlags wanted = AppearancePropFlags.AllRender;
			// MergeData takes each requested value the appearance sets and clears its flag in
			// wanted. ForeColor is unset, so its flag stays requested for a later source.
			appearance.MergeData( ref data, ref wanted );

			Assert.Equal( Color.Red, data.BackColor );
			Assert.Equal( HAlign.Center, data.TextHAlign );
			Assert.Equal( DefaultableBoolean.True, data.FontData.Bold );
			Assert.Equal( 0, (long)( wanted & ( AppearancePropFlags.BackColor | AppearancePropFlags.TextHAlign | AppearancePropFlags.FontBold ) ) );
			Assert.NotEqual( 0, (long)( wanted & AppearancePropFlags.ForeColor ) );
			Assert.True( appearance.ShouldSerialize() );

			// Reset clears every set value, so NonDefaultSettings drops to 0 and BackColor reads
			// Color.Empty again.
			appearance.Reset();
			Assert.False( appearance.ShouldSerialize() );
			Assert.Equal( (AppearancePropFlags)0, appearance.NonDefaultSettings );
			Assert.Equal( Color.Empty, appearance.BackColor );
		}

		[Fact]
		public void ValuesAlreadyInTheTargetWinAndOnlyRequestedOnesAreTaken()
		{
			Appearance first = new Appearance();
			first.ForeColor = Color.Blue;
			Appearance second = new Appearance();
			second.ForeColor = Color.Green;
			second.BackColor = Color.Yellow;
			second.BorderColor = Color.Black;

			AppearanceData data = new AppearanceData();
			AppearancePropFlags wanted = AppearancePropFlags.ForeColor | AppearancePropFlags.BackColor;
			// Blue from first clears the ForeColor flag, so Green from second is skipped.
			// BackColor is still wanted and comes from second. BorderColor was never requested.
			first.MergeData( ref data, ref wanted );
			second.MergeData( ref data, ref wanted );

			Assert.Equal( Color.Blue, data.ForeColor );
			Assert.Equal( Color.Yellow, data.BackColor );
			Assert.False( data.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) );
			Assert.Equal( (AppearancePropFlags)0, wanted );

			AppearanceData target = new AppearanceData();
			target.BackColor = Color.White;
			AppearanceData source = second.Data;
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			// Merge keeps a value already set in the target and leaves its flag. White stays, and
			// flags still holds BackColor.
			AppearanceData.Merge( ref target, ref source, ref flags );
			Assert.Equal( Color.White, target.BackColor );
			Assert.Equal( AppearancePropFlags.BackColor, flags );
		}

		[Fact]
		public void ClonesAndDataCopiesAreIndependent()
		{
			Appearance appearance = new Appearance();
			appearance.FontData.Name = "Arial";
			Appearance clone = (Appearance)appearance.Clone();

			// Clone copies the font data, so renaming the clone's font leaves the original alone.
			// Data hands back a copy, so writing through it leaves the name Arial.
			clone.FontData.Name = "Courier New";
			appearance.Data.FontData.Name = "Verdana";

			Assert.Equal( "Arial", appearance.FontData.Name );
			Assert.Equal( "Courier New", clone.FontData.Name );
			Assert.False( appearance.Equals( clone ) );
		}

		[Fact]
		public void ChangesArePassedOnWithTheirSource()
		{
			AppearanceHolder holder = new AppearanceHolder();
			PropChangeInfo change = null;
			// The handler keeps only the latest change reported.
			holder.SubObjectPropChanged += info => change = info;

			Assert.False( holder.HasAppearance );
			holder.Appearance.ForeColor = Color.Red;
			// The appearance is created on first use and wired to the holder. The change's source
			// is the holder's RootAppearance.
			Assert.Same( holder.RootAppearance, change.Source );
			Assert.Equal( AppearancePropIds.ForeColor, change.PropId );

			// A font change is reported under FontData, with the FontData itself as the source of
			// the trigger.
			holder.Appearance.FontData.Italic = DefaultableBoolean.True;
			Assert.Equal( AppearancePropIds.FontData, change.PropId );
			Assert.IsType<FontData>( change.Trigger.Source );

			// Setting the color it already has raises no change.
			change = null;
			holder.Appearance.ForeColor = Color.Red;
			Assert.Null( change );

			// Reset drops the appearance, so the holder has nothing left to serialize.
			holder.Reset();
			Assert.False( holder.HasAppearance );
			Assert.False( holder.ShouldSerialize() );
		}

		[Fact]
		public void HoldersSurviveSerialization()
		{
			AppearanceHolder holder = new AppearanceHolder();
			holder.Appearance.BackColor = Color.Teal;
			holder.Appearance.FontData.SizeInPoints = 12f;
			holder.Appearance.ImageBackground = new Bitmap( 3, 2 );

			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize( stream, holder );
			stream.Position = 0;
			AppearanceHolder copy = (AppearanceHolder)formatter.Deserialize( stream );

			Assert.Equal( Color.Teal, copy.Appearance.BackColor );
			Assert.Equal( 12f, copy.Appearance.FontData.SizeInPoints );
			Assert.Equal( new Size( 3, 2 ), copy.Appearance.ImageBackground.Size );

			// After deserialization the copy's appearance still reports changes to its holder.
			PropChangeInfo change = null;
			copy.SubObjectPropChanged += info => change = info;
			copy.Appearance.BackColor = Color.Red;
			Assert.NotNull( change );
		}

		[Fact]
		public void LinkedAppearancesEqualTheirRoot()
		{
			Appearance root = new Appearance();
			root.BackColor = Color.Red;
			root.ForeColor = Color.Gray;
			LinkedAppearance first = new LinkedAppearance( root );
			LinkedAppearance second = new LinkedAppearance( root );
			first.ForeColor = Color.Black;

			// Linked appearances compare by their root, so first's own ForeColor does not make it
			// unequal to second. Two links with no root are never equal.
			Assert.True( first.Equals( second ) );
			Assert.True( root.Equals( first ) );
			Assert.Equal( root.GetHashCode(), first.GetHashCode() );
			Assert.False( first.Equals( new LinkedAppearance( new Appearance() ) ) );
			Assert.False( new LinkedAppearance( null ).Equals( new LinkedAppearance( null ) ) );

			AppearanceData data = new AppearanceData();
			AppearancePropFlags wanted = AppearancePropFlags.ForeColor | AppearancePropFlags.BackColor;
			// First's own ForeColor wins over the root's Gray. BackColor, which first does not
			// set, comes from the root.
			first.MergeData( ref data, ref wanted );
			Assert.Equal( Color.Black, data.ForeColor );
			Assert.Equal( Color.Red, data.BackColor );
		}

		[Fact]
		public void FontDataReachesCreatedFonts()
		{
			Appearance appearance = new Appearance();
			using ( Font baseFont = new Font( FontFamily.GenericSansSerif, 10f ) )
			{
				// With no font values set, CreateFont returns null.
				Assert.Null( appearance.CreateFont( baseFont ) );

				appearance.FontData.SizeInPoints = 14f;
				appearance.FontData.Bold = DefaultableBoolean.True;
				// Values left unset, such as the name, come from the base font.
				using ( Font font = appearance.CreateFont( baseFont ) )
				{
					Assert.Equal( 14f, font.SizeInPoints );
					Assert.True( font.Bold );
					Assert.Equal( baseFont.Name, font.Name );
				}

				// The second argument scales the size: 14 * 2 = 28 points.
				using ( Font scaled = appearance.CreateFont( baseFont, 2f ) )
					Assert.Equal( 28f, scaled.SizeInPoints );
			}
		}

		[Fact]
		public void ImagesComeFromTheImageListByIndexOrKey()
		{
			Appearance appearance = new Appearance();
			System.Windows.Forms.ImageList images = new System.Windows.Forms.ImageList();
			images.Images.Add( "first", new Bitmap( 4, 4 ) );

			// An integer is an index: 0 finds the one image and 3 finds nothing. A string is a
			// key. With no list there is no image.
			appearance.Image = 0;
			Assert.NotNull( appearance.GetImage( images ) );
			appearance.Image = 3;
			Assert.Null( appearance.GetImage( images ) );
			appearance.Image = "first";
			Assert.NotNull( appearance.GetImage( images ) );
			Assert.Null( appearance.GetImage( null ) );
		}
	}
}
