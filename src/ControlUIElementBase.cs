using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The root element of a control. It fills the control's client area, draws the tree and
	/// routes the control's mouse and size events into it.
	/// </summary>
	public abstract class ControlUIElementBase : UIElement
	{
		#region ProcessEvent

		/// <summary>
		/// The control events that are routed into the element tree.
		/// </summary>
		public enum ProcessEvent
		{
			/// <summary>The control was clicked.</summary>
			Click,
			/// <summary>The control was double clicked.</summary>
			DoubleClick,
			/// <summary>The control's font changed.</summary>
			FontChanged,
			/// <summary>The control got the focus.</summary>
			GotFocus,
			/// <summary>A key went down.</summary>
			KeyDown,
			/// <summary>The control lost the focus.</summary>
			LostFocus,
			/// <summary>A mouse button went down.</summary>
			MouseDown,
			/// <summary>The mouse entered the control.</summary>
			MouseEnter,
			/// <summary>The mouse rested over the control.</summary>
			MouseHover,
			/// <summary>The mouse left the control.</summary>
			MouseLeave,
			/// <summary>The mouse moved.</summary>
			MouseMove,
			/// <summary>A mouse button went up.</summary>
			MouseUp,
			/// <summary>The control's parent changed.</summary>
			ParentChanged,
			/// <summary>The control was resized.</summary>
			Resize,
			/// <summary>The control was shown or hidden.</summary>
			VisibleChanged,
		}

		#endregion //ProcessEvent

		#region Member Variables

		private Control control;
		private IUltraControl ultraControl;

		private UIElement elementUnderMouse = null;
		private UIElement toolTipElement = null;
		private ToolTip toolTip = null;
		private UIElement captureElement = null;
		private UIElement mouseDownClickElement = null;
		private Point lastMousePosition = Point.Empty;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the root element of a control.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="ultraControl">What the tree asks for settings and notifies of element enter and leave; may be null.</param>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl ) : base( null )
		{
			this.control = control;
			this.ultraControl = ultraControl;
			this.rectValue = control.ClientRectangle;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The control.
		/// </summary>
		public override Control Control
		{
			get { return this.control; }
		}

		/// <summary>
		/// What the tree asks for settings and notifies of element enter and leave.
		/// </summary>
		public IUltraControl UltraControl
		{
			get { return this.ultraControl; }
		}

		/// <summary>
		/// The component role that styles the control, or null.
		/// </summary>
		public ComponentRole ComponentRole
		{
			get { return null != this.ultraControl ? this.ultraControl.ComponentRole : null; }
		}

		/// <summary>
		/// Returns true if the control is enabled.
		/// </summary>
		public override bool Enabled
		{
			get { return this.control.Enabled; }
		}

		/// <summary>
		/// The cursor of the element that has the mouse (the one that captured it, else the one
		/// under it), from its resolved appearance; null if no element sets one.
		/// </summary>
		public Cursor CurrentCursor
		{
			get
			{
				UIElement element = null != this.captureElement ? this.captureElement : this.ElementFromPoint( this.lastMousePosition );

				if ( null == element )
					return null;

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;
				element.ResolveParentAppearance( ref appearance, ref requestedProps );

				return appearance.Cursor;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Supplies the control's back and fore colors.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = this.control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = this.control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Draws the tree within the invalid rectangle, through a buffer when asked to.
		/// </summary>
		public void Draw( Graphics g, Rectangle invalidRect, bool doubleBuffer, AlphaBlendMode alphaBlendMode )
		{
			this.Rect = this.control.ClientRectangle;
			invalidRect.Intersect( this.rectValue );

			if ( invalidRect.Width <= 0 || invalidRect.Height <= 0 )
				return;

			if ( ! doubleBuffer )
			{
				this.DrawElement( g, invalidRect );
				return;
			}

			using ( Bitmap buffer = new Bitmap( invalidRect.Width, invalidRect.Height ) )
			{
				using ( Graphics bufferGraphics = Graphics.FromImage( buffer ) )
				{
					bufferGraphics.TranslateTransform( -invalidRect.X, -invalidRect.Y );
					this.DrawElement( bufferGraphics, invalidRect );
				}

				g.DrawImageUnscaled( buffer, invalidRect.Location );
			}
		}

		/// <summary>
		/// Routes a control event into the tree: the mouse to the element under it or that
		/// captured it, with enter and leave as it moves between elements; size and font changes
		/// position the children again.
		/// </summary>
		internal void ProcessControlEvent( ProcessEvent processEvent, EventArgs e )
		{
			MouseEventArgs mouse = e as MouseEventArgs;

			if ( null != mouse )
				this.lastMousePosition = new Point( mouse.X, mouse.Y );

			switch ( processEvent )
			{
				case ProcessEvent.MouseMove:
				{
					this.SetElementUnderMouse( this.ElementFromPoint( this.lastMousePosition, UIElementInputType.MouseEnterLeave ) );

					UIElement target = null != this.captureElement ? this.captureElement : this.ElementFromPoint( this.lastMousePosition );

					if ( null != target && null != mouse )
						target.OnMouseMove( mouse );

					break;
				}
				case ProcessEvent.MouseDown:
				{
					this.mouseDownClickElement = this.ElementFromPoint( this.lastMousePosition, UIElementInputType.MouseClick );

					UIElement element = this.ElementFromPoint( this.lastMousePosition, UIElementInputType.MouseDownUp );
					UIElement capture = null;

					if ( null != element && null != mouse )
						element.OnMouseDown( mouse, false, ref capture );

					this.captureElement = capture;
					break;
				}
				case ProcessEvent.MouseUp:
				{
					UIElement target = null != this.captureElement ? this.captureElement : this.ElementFromPoint( this.lastMousePosition, UIElementInputType.MouseDownUp );
					UIElement clickElement = this.mouseDownClickElement;

					this.captureElement = null;
					this.mouseDownClickElement = null;

					if ( null != target && null != mouse )
						target.OnMouseUp( mouse );

					if ( null != clickElement && clickElement == this.ElementFromPoint( this.lastMousePosition, UIElementInputType.MouseClick ) )
						clickElement.OnClick();

					break;
				}
				case ProcessEvent.DoubleClick:
				{
					UIElement element = this.ElementFromPoint( this.lastMousePosition, UIElementInputType.MouseDoubleClick );

					if ( null != element )
						element.OnDoubleClick( false );

					break;
				}
				case ProcessEvent.MouseLeave:
					if ( null == this.captureElement )
						this.SetElementUnderMouse( null );
					break;

				case ProcessEvent.Resize:
					this.Rect = this.control.ClientRectangle;
					this.control.Invalidate();
					break;

				case ProcessEvent.FontChanged:
					this.DirtyChildElements( true );
					break;
			}
		}

		/// <summary>
		/// Ends the mouse capture of an element: it gets a mouse up, then the mouse goes to the
		/// element under it again.
		/// </summary>
		public void TerminateCapture()
		{
			UIElement element = this.captureElement;
			this.captureElement = null;
			this.mouseDownClickElement = null;

			if ( null != element )
				element.OnMouseUp( new MouseEventArgs( MouseButtons.Left, 0, this.lastMousePosition.X, this.lastMousePosition.Y, 0 ) );
		}

		/// <summary>
		/// Tells the element the mouse left and the one it entered, once each.
		/// </summary>
		private void SetElementUnderMouse( UIElement element )
		{
			if ( element == this.elementUnderMouse )
				return;

			UIElement oldElement = this.elementUnderMouse;
			this.elementUnderMouse = element;

			if ( null != oldElement )
			{
				oldElement.OnMouseLeave();

				if ( null != this.ultraControl )
					this.ultraControl.FireMouseLeaveElement( new UIElementEventArgs( oldElement ) );
			}

			if ( null != element )
			{
				element.OnMouseEnter();

				if ( null != this.ultraControl )
					this.ultraControl.FireMouseEnterElement( new UIElementEventArgs( element ) );
			}

			this.UpdateToolTip( element );
		}

		/// <summary>
		/// Shows the tool tip that the element or its nearest ancestor with a tool-tip item gives,
		/// after the hover time where it asks to wait; hides it where there is none.
		/// </summary>
		private void UpdateToolTip( UIElement element )
		{
			UIElement owner = element;

			while ( null != owner && null == owner.ToolTipItem )
				owner = owner.Parent;

			ToolTipInfo info = null != owner ? owner.ToolTipItem.GetToolTipInfo( this.lastMousePosition, element, this.toolTipElement, new ToolTipInfo() ) : null;

			if ( null == info || string.IsNullOrEmpty( info.ToolTipText ) )
			{
				this.toolTipElement = null;

				if ( null != this.toolTip )
					this.toolTip.Hide();

				return;
			}

			if ( null == this.toolTip )
				this.toolTip = new ToolTip( this.control );

			this.toolTipElement = element;
			this.toolTip.ToolTipText = info.ToolTipText;
			this.toolTip.InitialDelay = info.DelayUntilMouseHover ? SystemInformation.MouseHoverTime : 0;
			this.toolTip.Show();
		}

		/// <summary>
		/// Releases the tool tip of the tree.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.toolTip )
				this.toolTip.Dispose();

			this.toolTip = null;
			base.OnDispose();
		}

		#endregion //Methods
	}
}
