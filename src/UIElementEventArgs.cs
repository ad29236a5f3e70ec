using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Event data naming an element.
	/// </summary>
	public class UIElementEventArgs : EventArgs
	{
		private UIElement element;

		/// <summary>
		/// Creates the event data for an element.
		/// </summary>
		public UIElementEventArgs( UIElement element )
		{
			this.element = element;
		}

		/// <summary>
		/// The element.
		/// </summary>
		public UIElement Element
		{
			get { return this.element; }
		}
	}

	/// <summary>
	/// Handles an event that names an element.
	/// </summary>
	public delegate void UIElementEventHandler( object sender, UIElementEventArgs e );
}
