using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Xunit;

namespace Win.Tests
{
	// The highlight of a hot-tracked tab.
	public class TabHighlightTests
	{
		private class Tab : ITabItem, ITabProvider
		{
			public TabState State;
			public bool Hot = true;

			public bool HotTrack { get { return this.Hot; } }

			public TabState GetTabItemState( ITabItem tab ) { return this.State; }

			public void ResolveAppearance( TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				appearance.BorderColor = appearance.BorderColor2 = Color.Red;
				requestedProps &= ~( AppearancePropFlags.BorderColor | AppearancePropFlags.BorderColor2 );
			}
		}

		// A solid border shows where the base border drawing runs instead of the glow.
		private class BorderedHighlight : TabHighlightUIElement
		{
			public BorderedHighlight( UIElement parent, ITabItem tab, TabManager tabManager ) : base( parent, tab, tabManager ) { }

			public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }
		}

		// Draws a tab highlight at (44, 22, 30, 24) on the white root of the host control.
		private static Bitmap Draw( TabStyle style, TabState state, bool selected, bool hotTrack = true )
		{
			Tab tab = new Tab { State = state, Hot = hotTrack };
			TabManager manager = new TabManager( tab ) { StyleResolved = style, SelectedTabItem = selected ? tab : null };
			Bitmap bitmap = new Bitmap( 80, 50 );

			using ( ElementTests.HostControl control = new ElementTests.HostControl() )
			using ( Graphics g = Graphics.FromImage( bitmap ) )
			{
				ElementTests.HostRoot root = control.Root;
				root.Rect = control.ClientRectangle;
				root.VerifyChildElements();
				root.ChildElements.Add( new BorderedHighlight( root, tab, manager ) { Rect = new Rectangle( 44, 22, 30, 24 ) } );
				root.Draw( g, new Rectangle( 0, 0, 80, 50 ), false, AlphaBlendMode.Disabled );
			}

			return bitmap;
		}

		[Fact]
		public void TabGlowDrawsOnlyWhenHotInTheRibbonStyle()
		{
			Office2007ColorTable.ColorScheme = Office2007ColorScheme.Blue;
			int white = Color.White.ToArgb();
			int baseBorder = SystemColors.ControlDark.ToArgb();

			// The selected tab glows in its own border colors: red at alpha 225 on the inner column.
			using ( Bitmap bitmap = Draw( TabStyle.Office2007Ribbon, TabState.Hot, true ) )
			{
				Color glow = bitmap.GetPixel( 72, 34 );
				Assert.True( glow.R > 240 && glow.G < 60 && glow.B < 60, glow.ToString() );
				Assert.NotEqual( baseBorder, bitmap.GetPixel( 44, 34 ).ToArgb() );
			}

			// An unselected tab glows in the table colors, and draws no base border.
			using ( Bitmap bitmap = Draw( TabStyle.Office2007Ribbon, TabState.Hot, false ) )
			{
				Color glow = bitmap.GetPixel( 45, 34 );
				Assert.True( glow.R > 240 && glow.B < 200, glow.ToString() );
				Assert.Equal( white, bitmap.GetPixel( 44, 34 ).ToArgb() );
			}

			// Not hot, not hot tracking, or another style: the base border and no glow.
			foreach ( Bitmap bitmap in new[] { Draw( TabStyle.Office2007Ribbon, TabState.Normal, true ), Draw( TabStyle.Office2007Ribbon, TabState.Hot, true, false ), Draw( TabStyle.Standard, TabState.Hot, true ) } )
			{
				using ( bitmap )
				{
					Assert.Equal( baseBorder, bitmap.GetPixel( 44, 34 ).ToArgb() );
					Assert.Equal( white, bitmap.GetPixel( 45, 34 ).ToArgb() );
					Assert.Equal( white, bitmap.GetPixel( 72, 34 ).ToArgb() );
				}
			}
		}
	}
}
