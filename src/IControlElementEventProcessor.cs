using System.Collections;

namespace Infragistics.Win
{
	/// <summary>
	/// Implemented by a control that routes its events to more root elements than its main one.
	/// </summary>
	public interface IControlElementEventProcessor
	{
		/// <summary>
		/// The other root elements that get the control's events.
		/// </summary>
		ArrayList ControlUIElements { get; }

		/// <summary>
		/// Returns true if there are other root elements.
		/// </summary>
		bool HasControlUIElements { get; }
	}
}
