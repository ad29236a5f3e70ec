namespace Infragistics.Win
{
	/// <summary>
	/// Supplies ink input to editors; editors ask it whether to show their ink button.
	/// </summary>
	public interface IInkProvider
	{
	}
}
