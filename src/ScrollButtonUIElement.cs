using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A button with an arrow pointing in its scroll direction. While the mouse is held down on
	/// it, it clicks at once, then again after the initial delay and every auto-repeat delay.
	/// </summary>
	public class ScrollButtonUIElement : ButtonUIElementBase
	{
		#region Member Variables

		private ScrollButton direction;
		private int autoRepeatDelay;
		private int initialDelay;
		private bool autoScrollEnabled = true;
		private Timer timer = null;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates a scroll button.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="direction">The direction the arrow points in.</param>
		/// <param name="autoRepeatDelay">Milliseconds between repeated clicks while the button is held.</param>
		/// <param name="initialDelay">Milliseconds before the first repeated click.</param>
		public ScrollButtonUIElement( UIElement parent, ScrollButton direction, int autoRepeatDelay, int initialDelay ) : base( parent )
		{
			this.Initialize( direction, autoRepeatDelay, initialDelay );
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The direction the arrow points in.
		/// </summary>
		public ScrollButton ScrollButtonType
		{
			get { return this.direction; }
		}

		/// <summary>
		/// Gets or sets whether holding the button down repeats its click.
		/// </summary>
		public bool AutoScrollEnabled
		{
			get { return this.autoScrollEnabled; }
			set { this.autoScrollEnabled = value; }
		}

		/// <summary>
		/// True to size the arrow from the system's scroll bar size, false to size it from the
		/// element.
		/// </summary>
		protected virtual bool BaseArrowSizeOnSystemSize
		{
			get { return true; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Sets the direction and the delays.
		/// </summary>
		public void Initialize( ScrollButton direction, int autoRepeatDelay, int initialDelay )
		{
			this.direction = direction;
			this.autoRepeatDelay = autoRepeatDelay;
			this.initialDelay = initialDelay;
		}

		/// <summary>
		/// Draws the arrow in the fore color, grey when disabled.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.RectInsideBorders;
			int extent = BaseArrowSizeOnSystemSize
				? Math.Min( SystemInformation.VerticalScrollBarWidth, Math.Min( rect.Width, rect.Height ) )
				: Math.Min( rect.Width, rect.Height );
			int half = Math.Max( 1, extent / 4 );
			Point center = new Point( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2 );

			if ( UIElementButtonState.MouseDownAndOver == ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) )
				center.Offset( 1, 1 );

			Point[] arrow;

			switch ( this.direction )
			{
				case ScrollButton.Up:
					arrow = new Point[] { new Point( center.X - half, center.Y + half / 2 ), new Point( center.X + half, center.Y + half / 2 ), new Point( center.X, center.Y - half / 2 - 1 ) };
					break;
				case ScrollButton.Down:
					arrow = new Point[] { new Point( center.X - half, center.Y - half / 2 ), new Point( center.X + half, center.Y - half / 2 ), new Point( center.X, center.Y + half / 2 + 1 ) };
					break;
				case ScrollButton.Left:
					arrow = new Point[] { new Point( center.X + half / 2, center.Y - half ), new Point( center.X + half / 2, center.Y + half ), new Point( center.X - half / 2 - 1, center.Y ) };
					break;
				case ScrollButton.Right:
					arrow = new Point[] { new Point( center.X - half / 2, center.Y - half ), new Point( center.X - half / 2, center.Y + half ), new Point( center.X + half / 2 + 1, center.Y ) };
					break;
				default:
					return;
			}

			Color color = this.Enabled ? drawParams.AppearanceData.ForeColor : SystemColors.GrayText;

			using ( SolidBrush brush = new SolidBrush( color.IsEmpty ? SystemColors.ControlText : color ) )
				drawParams.Graphics.FillPolygon( brush, arrow );
		}

		/// <summary>
		/// Presses the button; with auto scroll it clicks at once and starts repeating.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( ! base.OnMouseDown( e, adjustableArea, ref captureMouseForElement ) )
				return false;

			if ( this.autoScrollEnabled )
			{
				this.OnElementClick();
				this.StartTimer( this.initialDelay );
			}

			return true;
		}

		/// <summary>
		/// Releases the button and stops repeating.
		/// </summary>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			this.StopTimer();
			return base.OnMouseUp( e );
		}

		/// <summary>
		/// Clicks the button unless auto scroll already clicked it when it was pressed.
		/// </summary>
		protected internal override void OnClick()
		{
			if ( ! this.autoScrollEnabled )
				base.OnClick();
		}

		private void StartTimer( int interval )
		{
			this.StopTimer();
			this.timer = new Timer();
			this.timer.Interval = Math.Max( 1, interval );
			this.timer.Tick += new EventHandler( this.OnTimerTick );
			this.timer.Start();
		}

		private void StopTimer()
		{
			if ( null == this.timer )
				return;

			this.timer.Stop();
			this.timer.Dispose();
			this.timer = null;
		}

		private void OnTimerTick( object sender, EventArgs e )
		{
			if ( ! this.IsMouseDown || ! this.Enabled )
			{
				this.StopTimer();
				return;
			}

			this.timer.Interval = Math.Max( 1, this.autoRepeatDelay );

			if ( this.IsMouseOver )
				this.OnElementClick();
		}

		/// <summary>
		/// Stops repeating.
		/// </summary>
		protected override void OnDispose()
		{
			this.StopTimer();
		}

		#endregion //Methods
	}
}
