using System.Drawing;

using Infragistics.Win.IGControls;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// A spell checker that an editor's owner hands in: it marks the errors of a target and
	/// offers the suggestions for the word at a point.
	/// </summary>
	public interface IUltraSpellChecker
	{
		/// <summary>Draws the marks under the target's spelling errors.</summary>
		void DrawErrors( ISpellCheckTarget target, ref UIElementDrawParams drawParams );

		/// <summary>Returns the menu items for the word at the point, or null.</summary>
		MenuItemDefinition[] GetContextMenuItemsAt( ISpellCheckTarget target, Point location );
	}
}
