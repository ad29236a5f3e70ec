using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Base class of button elements: tracks whether the mouse is over the button and down on
	/// it, draws the button's border by its style, and raises ElementClick when it is clicked.
	/// </summary>
	public abstract class ButtonUIElementBase : UIElement
	{
		#region Member Variables

		private bool mouseOver = false;
		private bool mouseDown = false;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates a button element under the given parent.
		/// </summary>
		protected ButtonUIElementBase( UIElement parent ) : base( parent )
		{
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Occurs when the button is clicked.
		/// </summary>
		public event UIElementEventHandler ElementClick;

		/// <summary>
		/// Raises ElementClick if the button is enabled.
		/// </summary>
		protected virtual void OnElementClick()
		{
			UIElementEventHandler handler = this.ElementClick;

			if ( null != handler && this.Enabled )
				handler( this, new UIElementEventArgs( this ) );
		}

		#endregion //Events

		#region Properties

		/// <summary>
		/// The state of the button: mouse over, mouse down, disabled.
		/// </summary>
		public virtual UIElementButtonState ButtonState
		{
			get
			{
				if ( ! this.Enabled )
					return UIElementButtonState.Inactive;

				UIElementButtonState state = UIElementButtonState.None;

				if ( this.mouseOver )
					state |= UIElementButtonState.MouseOver;
				if ( this.mouseDown )
					state |= UIElementButtonState.MouseDown;

				return state;
			}
		}

		/// <summary>
		/// The look of the button.
		/// </summary>
		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Button3D; }
		}

		/// <summary>
		/// How the button behaves; a push button by default.
		/// </summary>
		public virtual UIElementButtonType ButtonType
		{
			get { return UIElementButtonType.PushButton; }
		}

		/// <summary>
		/// True while the mouse is over the button.
		/// </summary>
		protected bool IsMouseOver
		{
			get { return this.mouseOver; }
		}

		/// <summary>
		/// True while the mouse button is down on the button.
		/// </summary>
		protected bool IsMouseDown
		{
			get { return this.mouseDown; }
		}

		#endregion //Properties

		#region Appearance and drawing

		/// <summary>
		/// Resolves the inherited values, then the button's defaults.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			base.InitAppearance( ref appearance, ref requestedProps );
			this.InitializeDefaultAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Supplies the button's default colors: the control colors.
		/// </summary>
		protected virtual void InitializeDefaultAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			if ( Utilities.ShouldSetAppearanceProperty( ref appearanceData, ref requestedProps, AppearancePropFlags.BackColor ) )
			{
				appearanceData.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearanceData, ref requestedProps, AppearancePropFlags.ForeColor ) )
			{
				appearanceData.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Draws the button's border: raised, or sunken while pressed; flat styles draw a single
		/// line only while the mouse is over them or the border color is set.
		/// </summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			UIElementButtonState state = this.ButtonState;
			bool pressed = UIElementButtonState.MouseDownAndOver == ( state & UIElementButtonState.MouseDownAndOver );

			switch ( this.ButtonStyle )
			{
				case UIElementButtonStyle.Flat:
				case UIElementButtonStyle.FlatBorderless:
				case UIElementButtonStyle.Office2000TableBorder:
				case UIElementButtonStyle.OfficeXPTableBorder:
					if ( 0 != ( state & UIElementButtonState.MouseOver ) || drawParams.AppearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
						drawParams.DrawBorders( UIElementBorderStyle.Solid, this.BorderSides, drawParams.AppearanceData.BorderColor, this.Rect, this.ClipRect );
					break;

				default:
					ControlPaint.DrawBorder3D( drawParams.Graphics, this.Rect, pressed ? Border3DStyle.SunkenOuter : Border3DStyle.Raised );
					break;
			}
		}

		#endregion //Appearance and drawing

		#region Mouse

		/// <summary>Tracks the mouse entering the button.</summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;
			this.Invalidate();
		}

		/// <summary>Tracks the mouse leaving the button.</summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;
			this.Invalidate();
		}

		/// <summary>Tracks whether the mouse is over the button while it has the capture.</summary>
		protected internal override void OnMouseMove( MouseEventArgs e )
		{
			bool over = this.Rect.Contains( e.X, e.Y );

			if ( over != this.mouseOver )
			{
				this.mouseOver = over;
				this.Invalidate();
			}
		}

		/// <summary>Presses the button and captures the mouse.</summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( MouseButtons.Left != e.Button || ! this.Enabled )
				return false;

			this.mouseDown = true;
			this.mouseOver = true;
			captureMouseForElement = this;
			this.Invalidate();
			return true;
		}

		/// <summary>Releases the button.</summary>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			bool wasDown = this.mouseDown;
			this.mouseDown = false;
			this.Invalidate();
			return wasDown;
		}

		/// <summary>Raises ElementClick.</summary>
		protected internal override void OnClick()
		{
			this.OnElementClick();
		}

		#endregion //Mouse

		#region ButtonElementAccessibleObject

		/// <summary>
		/// The accessible object of a button element: a push button with the given name that
		/// clicks the button as its default action.
		/// </summary>
		public class ButtonElementAccessibleObject : UIElementAccessibleObject
		{
			private ButtonUIElementBase button;

			/// <summary>
			/// Creates the accessible object of a button with the given name.
			/// </summary>
			public ButtonElementAccessibleObject( ButtonUIElementBase button, string name )
				: base( button, AccessibleRole.PushButton, name )
			{
				this.button = button;
			}

			/// <summary>
			/// This object as an AccessibleObject.
			/// </summary>
			public AccessibleObject AccessibleObject
			{
				get { return this; }
			}

			/// <summary>
			/// Clicks the button.
			/// </summary>
			public override void DoDefaultAction()
			{
				this.button.OnElementClick();
			}
		}

		#endregion //ButtonElementAccessibleObject
	}
}
