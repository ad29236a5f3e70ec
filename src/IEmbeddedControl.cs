namespace Infragistics.Win
{
	/// <summary>
	/// A control shown inside an element of another control (an editor's text box): the
	/// element that owns it.
	/// </summary>
	public interface IEmbeddedControl
	{
		/// <summary>The element the control is shown in, or null.</summary>
		UIElement OwningElement { get; }
	}
}
