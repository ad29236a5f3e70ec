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

		/// <summary>
		/// Returns the control's parent, or null.
		/// </summary>
		public static Control GetParent( Control control )
		{
			return null != control ? control.Parent : null;
		}

		/// <summary>
		/// Gives the mouse capture to the control, or takes it back.
		/// </summary>
		public static void SetControlCapture( Control control, bool capture )
		{
			control.Capture = capture;
		}

		/// <summary>
		/// Returns a new Windows Forms timer, not yet enabled.
		/// </summary>
		public static Timer CreateTimer()
		{
			return new Timer();
		}

		/// <summary>
		/// Returns true if the control is on the application's active form: the one Windows
		/// reports active, or the one holding the focus where no form is reported active (Mono
		/// without a window manager).
		/// </summary>
		public static bool IsControlOnActiveForm( Control control )
		{
			Form form = null != control ? control.FindForm() : null;

			return null != form && ( form == Form.ActiveForm || ( null == Form.ActiveForm && form.ContainsFocus ) );
		}

		/// <summary>
		/// Throws an ArgumentNullException if the value is null.
		/// </summary>
		public static void VerifyNonNull( object value )
		{
			if ( null == value )
				throw new ArgumentNullException();
		}
	}
}
