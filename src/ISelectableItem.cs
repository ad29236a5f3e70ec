namespace Infragistics.Win
{
	/// <summary>
	/// An item that can be selected in a control.
	/// </summary>
	public interface ISelectableItem
	{
	}
}
