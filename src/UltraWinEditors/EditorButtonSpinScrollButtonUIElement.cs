using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A button of an <see cref="EditorButtonSpinButtonUIElement"/>: its clicks and enabled state
	/// go through the parent to its <see cref="SpinEditorButton"/>.
	/// </summary>
	public class EditorButtonSpinScrollButtonUIElement : SpinScrollButtonUIElement
	{
		/// <summary>
		/// Creates the button in the editor button's spin element.
		/// </summary>
		/// <param name="parent">The spin element.</param>
		/// <param name="direction">The direction of the arrow.</param>
		/// <param name="autoRepeatDelay">The time between repeats, in milliseconds.</param>
		/// <param name="initialDelay">The time before the first repeat, in milliseconds.</param>
		/// <param name="buttonType">The kind of step the button takes.</param>
		public EditorButtonSpinScrollButtonUIElement( EditorButtonSpinButtonUIElement parent, ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType )
			: base( parent, direction, autoRepeatDelay, initialDelay, buttonType )
		{
		}
	}
}
