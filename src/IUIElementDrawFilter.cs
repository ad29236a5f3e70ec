namespace Infragistics.Win
{
	/// <summary>
	/// Lets a caller take over parts of the drawing of a control's elements.
	/// </summary>
	public interface IUIElementDrawFilter
	{
	}
}
