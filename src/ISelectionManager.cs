namespace Infragistics.Win
{
	/// <summary>
	/// Manages the selection of a control's selectable items.
	/// </summary>
	public interface ISelectionManager
	{
	}
}
