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

		/// <summary>
		/// True when running on version 1 of the runtime; never, as this library targets 4.8.
		/// </summary>
		public static bool IsClr1
		{
			get { return 1 == Environment.Version.Major; }
		}

		/// <summary>
		/// Adds a filter that sees the application's messages before they are dispatched.
		/// </summary>
		public static void AddPreFilterMessageFilter( IMessageFilter filter )
		{
			Application.AddMessageFilter( filter );
		}

		/// <summary>
		/// Removes a filter added by <see cref="AddPreFilterMessageFilter"/>.
		/// </summary>
		public static void RemovePreFilterMessageFilter( IMessageFilter filter )
		{
			Application.RemoveMessageFilter( filter );
		}

		/// <summary>
		/// Returns the x coordinate packed in the low word of a mouse message's LParam.
		/// </summary>
		public static int GetXLParam( IntPtr lParam )
		{
			return (short)( lParam.ToInt64() & 0xFFFF );
		}

		/// <summary>
		/// Returns the y coordinate packed in the high word of a mouse message's LParam.
		/// </summary>
		public static int GetYLParam( IntPtr lParam )
		{
			return (short)( ( lParam.ToInt64() >> 16 ) & 0xFFFF );
		}
	}
}
