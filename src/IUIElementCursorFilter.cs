namespace Infragistics.Win
{
	/// <summary>
	/// Lets a caller choose the cursors of a control's elements.
	/// </summary>
	public interface IUIElementCursorFilter
	{
	}
}
