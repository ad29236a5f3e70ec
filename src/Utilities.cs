using System;
using System.ComponentModel;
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
		/// Returns true if the property is requested and the appearance does not set it yet.
		/// </summary>
		public static bool ShouldSetAppearanceProperty( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearancePropFlags property )
		{
			return 0 != ( requestedProps & property ) && ! appearance.HasPropertyBeenSet( property );
		}

		/// <summary>
		/// Throws an InvalidEnumArgumentException if the value is not a member of its enum.
		/// </summary>
		public static void VerifyEnumIsValid( Enum value, string argumentName )
		{
			if ( ! Enum.IsDefined( value.GetType(), value ) )
				throw new InvalidEnumArgumentException( argumentName, Convert.ToInt32( value ), value.GetType() );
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
