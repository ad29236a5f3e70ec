using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Helpers shared by the controls.
	/// </summary>
	public sealed class Utilities
	{
		private Utilities()
		{
		}

		/// <summary>
		/// Routes a control's event into its element trees: the main element of an
		/// <see cref="IUltraControlElement"/>, and the other root elements of an
		/// <see cref="IControlElementEventProcessor"/>.
		/// </summary>
		public static void ProcessEvent( Control control, ControlUIElementBase.ProcessEvent processEvent, EventArgs e )
		{
			IUltraControlElement controlElement = control as IUltraControlElement;
			ControlUIElementBase mainElement = null != controlElement ? controlElement.MainUIElement : null;

			if ( null != mainElement )
				mainElement.ProcessControlEvent( processEvent, e );

			IControlElementEventProcessor processor = control as IControlElementEventProcessor;

			if ( null != processor && processor.HasControlUIElements )
			{
				foreach ( ControlUIElementBase element in processor.ControlUIElements.ToArray() )
				{
					if ( element != mainElement )
						element.ProcessControlEvent( processEvent, e );
				}
			}
		}
	}
}
