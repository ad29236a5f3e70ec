namespace Infragistics.Win
{
	/// <summary>
	/// Lets a caller change the elements a control creates.
	/// </summary>
	public interface IUIElementCreationFilter
	{
	}
}
