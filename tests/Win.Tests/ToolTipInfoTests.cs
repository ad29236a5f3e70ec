using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace Win.Tests
{
	// Tool-tip settings.
	public class ToolTipInfoTests
	{
		[Fact]
		public void SettingsAreSerializedAndResetToTheirDefaults()
		{
			UltraToolTipInfo info = new UltraToolTipInfo();
			// A new info has nothing worth saving.
			Assert.False( info.ShouldSerialize() );

			info.ToolTipText = "Save";
			info.ToolTipTitle = "File";
			info.ToolTipImage = ToolTipImage.Info;
			info.Enabled = DefaultableBoolean.False;
			info.ToolTipTextFormatted = "<b>Save</b>";
			info.ToolTipTextStyle = ToolTipTextStyle.Formatted;
			Assert.True( info.ShouldSerializeToolTipText() && info.ShouldSerializeToolTipTitle() && info.ShouldSerializeToolTipImage() );
			Assert.True( info.ShouldSerializeEnabled() && info.ShouldSerializeToolTipTextFormatted() && info.ShouldSerializeToolTipTextStyle() );
			// ToString shows only the text, and it is empty once the text is reset.
			Assert.Equal( "ToolTipText: Save", info.ToString() );

			info.ResetToolTipText();
			info.ResetToolTipTitle();
			info.ResetToolTipImage();
			info.ResetEnabled();
			info.ResetToolTipTextFormatted();
			info.ResetToolTipTextStyle();
			// The text resets to an empty string, while the title resets to null.
			Assert.Equal( string.Empty, info.ToolTipText );
			Assert.Null( info.ToolTipTitle );
			Assert.Equal( ToolTipImage.Default, info.ToolTipImage );
			Assert.Equal( DefaultableBoolean.Default, info.Enabled );
			Assert.Equal( string.Empty, info.ToolTipTextFormatted );
			Assert.Equal( ToolTipTextStyle.Default, info.ToolTipTextStyle );
			Assert.False( info.ShouldSerialize() );
			Assert.Equal( string.Empty, info.ToString() );

			// Reading an appearance creates it, but only a set value makes it worth saving.
			Assert.Equal( Color.Empty, info.Appearance.BackColor );
			Assert.False( info.ShouldSerializeAppearance() );
			info.Appearance.BackColor = Color.Red;
			// The title appearance is assigned before it is changed.
			info.ToolTipTitleAppearance = new Appearance();
			info.ToolTipTitleAppearance.ForeColor = Color.Blue;
			Assert.True( info.ShouldSerializeAppearance() && info.ShouldSerializeToolTipTitleAppearance() );
			Assert.True( info.ShouldSerialize() );

			info.ResetAppearance();
			info.ResetToolTipTitleAppearance();
			Assert.False( info.ShouldSerializeAppearance() || info.ShouldSerializeToolTipTitleAppearance() );
			Assert.False( info.ShouldSerialize() );
			// After a reset, reading an appearance gives a fresh one with nothing set.
			Assert.Equal( Color.Empty, info.Appearance.BackColor );
			Assert.Equal( Color.Empty, info.ToolTipTitleAppearance.ForeColor );
		}

		[Fact]
		public void ChangesAreReportedWithTheirPropertyIds()
		{
			UltraToolTipInfo info = new UltraToolTipInfo();
			List<PropChangeInfo> changes = new List<PropChangeInfo>();
			info.SubObjectPropChanged += changes.Add;

			info.ToolTipText = "Save";
			info.ToolTipTitle = "File";
			info.ToolTipImage = ToolTipImage.Warning;
			// Setting the same image again raises no second change.
			info.ToolTipImage = ToolTipImage.Warning;
			info.Enabled = DefaultableBoolean.True;
			info.ToolTipTextFormatted = "<b>Save</b>";
			info.ToolTipTextStyle = ToolTipTextStyle.Raw;
			Appearance appearance = new Appearance();
			// Assigning the appearance reports Appearance once. Changing its BackColor reports
			// Appearance again, with the appearance as the trigger's source, which is change 7.
			info.Appearance = appearance;
			appearance.BackColor = Color.Red;
			// Reading the title appearance creates it, and its change is reported as
			// ToolTipTitleAppearance, which is change 8.
			info.ToolTipTitleAppearance.ForeColor = Color.Blue;
			// The reset reports Appearance. After that, the detached appearance's change reports
			// nothing, so the list ends here.
			info.ResetAppearance();
			appearance.BackColor = Color.Green;

			Assert.Equal( new Enum[]
				{
					ToolTipPropertyIds.ToolTipText, ToolTipPropertyIds.ToolTipTitle, ToolTipPropertyIds.ToolTipImage,
					ToolTipPropertyIds.Enabled, ToolTipPropertyIds.ToolTipTextFormatted, ToolTipPropertyIds.ToolTipTextStyle,
					ToolTipPropertyIds.Appearance, ToolTipPropertyIds.Appearance, ToolTipPropertyIds.ToolTipTitleAppearance,
					ToolTipPropertyIds.Appearance,
				},
				changes.ConvertAll( change => change.PropId ) );
			Assert.All( changes, change => Assert.Same( info, change.Source ) );
			Assert.Same( appearance, changes[ 7 ].Trigger.Source );
			Assert.Same( info.ToolTipTitleAppearance, changes[ 8 ].Trigger.Source );
		}

		[Fact]
		public void ConverterDescribesTheConstructorCall()
		{
			// The constructor arguments are text, image, title and enabled, in that order.
			UltraToolTipInfo info = new UltraToolTipInfo( "Save", ToolTipImage.Error, "File", DefaultableBoolean.False );
			TypeConverter converter = TypeDescriptor.GetConverter( info );
			Assert.True( converter.CanConvertTo( typeof( InstanceDescriptor ) ) );

			InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo( info, typeof( InstanceDescriptor ) );
			// The descriptor is incomplete, so designer serialization still sets further
			// properties after the constructor call.
			Assert.False( descriptor.IsComplete );

			UltraToolTipInfo copy = (UltraToolTipInfo)descriptor.Invoke();
			Assert.NotSame( info, copy );
			Assert.Equal( "Save", copy.ToolTipText );
			Assert.Equal( ToolTipImage.Error, copy.ToolTipImage );
			Assert.Equal( "File", copy.ToolTipTitle );
			Assert.Equal( DefaultableBoolean.False, copy.Enabled );
		}
	}
}
