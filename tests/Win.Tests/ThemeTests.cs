using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

namespace Win.Tests
{
	// Theme items.
	public class ThemeTests
	{
		[Fact]
		public void ThemeItemsAreHandedOutAndFallBackWithoutThemes()
		{
			ThemedExplorer explorer = XPThemes.Explorer;
			// Explorer hands out one shared instance.
			Assert.Same( explorer, XPThemes.Explorer );
			// Themes are not supported here, so every draw below returns false and every size and
			// colour is Empty. Callers then draw for themselves.
			Assert.False( XPThemes.ThemesSupported );
			Assert.False( XPThemes.IsThemeActive );

			// The draw params' Graphics is not read on the unsupported path.
			UIElementDrawParams drawParams = default( UIElementDrawParams );
			Rectangle rect = new Rectangle( 0, 0, 16, 16 );
			using ( Bitmap bitmap = new Bitmap( 16, 16 ) )
			using ( Graphics g = Graphics.FromImage( bitmap ) )
			{
				Assert.False( explorer.DrawButton( ThemedExplorer.ExplorerButtonType.HeaderClose, ThemedExplorer.ExplorerButtonState.Normal, ref drawParams, rect, rect ) );
				Assert.False( explorer.DrawButton( ThemedExplorer.ExplorerButtonType.NormalGroupExpand, ThemedExplorer.ExplorerButtonState.Hot, ref drawParams, rect, rect ) );
				Assert.False( explorer.DrawBackground( ThemedExplorer.BackgroundType.Header, ref drawParams, rect, rect ) );
				Assert.Equal( Size.Empty, explorer.GetButtonSize( ThemedExplorer.ExplorerButtonType.NormalGroupCollapse, ThemedExplorer.ExplorerButtonState.Normal, ref drawParams ) );
				// The overload taking a Graphics falls back the same way.
				Assert.Equal( Size.Empty, explorer.GetButtonSize( ThemedExplorer.ExplorerButtonType.HeaderClose, ThemedExplorer.ExplorerButtonState.Pressed, g ) );
			}
			Assert.Equal( Color.Empty, explorer.GroupFillColor );

			Assert.False( XPThemes.ScrollBar.DrawScrollThumb( Orientation.Vertical, ref drawParams, rect, rect, UIElementButtonState.MouseOver, true ) );
			Assert.False( XPThemes.SpinButton.DrawSpinButton( ScrollButton.Up, ref drawParams, rect, rect, UIElementButtonState.None ) );
		}
	}
}
