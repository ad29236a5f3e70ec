namespace Infragistics.Win
{
	/// <summary>
	/// Implemented by a control whose drawing and input go through an element tree.
	/// </summary>
	public interface IUltraControlElement
	{
		/// <summary>
		/// The root element of the control.
		/// </summary>
		ControlUIElementBase MainUIElement { get; }
	}
}
