using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An element the user adjusts by dragging. A left button going down in its adjustable area
	/// starts an adjustment: the element takes the mouse, the moves report the deltas from the
	/// starting point, kept within the range the element gives, and the button going up applies
	/// the final delta.
	/// </summary>
	public abstract class AdjustableUIElement : UIElement
	{
		#region Member Variables

		/// <summary>
		/// True when an up/down adjustment starts from the bottom border, false from the top
		/// border. <see cref="PointInAdjustableArea"/> may set it for the point it accepts.
		/// </summary>
		protected bool initialUpDownAdjustmentPointInBottomBorder = true;

		/// <summary>
		/// True when a left/right adjustment starts from the right border, false from the left
		/// border. <see cref="PointInAdjustableArea"/> may set it for the point it accepts.
		/// </summary>
		protected bool initialLeftRightAdjustmentPointInRightBorder = true;

		private bool supportsUpDownAdjustments;
		private bool supportsLeftRightAdjustments;

		private bool isAdjusting = false;
		private bool isUpDownAdjustment = false;
		private bool isLeftRightAdjustment = false;
		private UIElementAdjustmentRangeParams range = null;
		private Point startPoint = Point.Empty;
		private Point delta = Point.Empty;
		private bool isAdjustmentBarVisible = false;

		private Point lastMousePoint = Point.Empty;
		private bool isMouseOverAdjustableArea = false;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates an adjustable element under the given parent.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="supportsUpDownAdjustments">True if the element can be dragged up and down.</param>
		/// <param name="supportsLeftRightAdjustments">True if the element can be dragged left and right.</param>
		protected AdjustableUIElement( UIElement parent, bool supportsUpDownAdjustments, bool supportsLeftRightAdjustments ) : base( parent )
		{
			this.supportsUpDownAdjustments = supportsUpDownAdjustments;
			this.supportsLeftRightAdjustments = supportsLeftRightAdjustments;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Determines whether the element adjustment takes the position of the control into
		/// account: when true the mouse is tracked in screen coordinates, so an adjustment that
		/// moves the control does not change the delta. False by default.
		/// </summary>
		protected virtual bool AdjustForControlPosition
		{
			get { return false; }
		}

		/// <summary>
		/// True to draw a reversible line where the adjusted border would go while the mouse
		/// is dragged; true by default.
		/// </summary>
		protected virtual bool DrawAdjustmentBarWhileSizing
		{
			get { return true; }
		}

		/// <summary>
		/// True if an up/down adjustment can start from the bottom border; true by default.
		/// </summary>
		protected virtual bool SupportsUpDownAdjustmentsFromBottomBorder
		{
			get { return true; }
		}

		/// <summary>
		/// True if an up/down adjustment can start from the top border; false by default.
		/// </summary>
		protected virtual bool SupportsUpDownAdjustmentsFromTopBorder
		{
			get { return false; }
		}

		/// <summary>
		/// True if a left/right adjustment can start from the right border; true by default.
		/// </summary>
		protected virtual bool SupportsLeftRightAdjustmentsFromRightBorder
		{
			get { return true; }
		}

		/// <summary>
		/// True if a left/right adjustment can start from the left border; false by default.
		/// </summary>
		protected virtual bool SupportsLeftRightAdjustmentsFromLeftBorder
		{
			get { return false; }
		}

		#endregion //Properties

		#region Adjustment

		/// <summary>
		/// Returns true if an adjustment can start at the point, in the control's client
		/// coordinates.
		/// </summary>
		public abstract bool PointInAdjustableArea( Point point );

		/// <summary>
		/// Returns the cursor shown while the mouse is over the adjustable area or dragging.
		/// </summary>
		/// <param name="point">The mouse location, in the control's client coordinates.</param>
		public abstract Cursor GetAdjustableCursor( Point point );

		/// <summary>
		/// Returns the range of an adjustment that starts at the point.
		/// </summary>
		public abstract void GetAdjustmentRange( Point point, out UIElementAdjustmentRangeParams range );

		/// <summary>
		/// Applies the delta of an adjustment.
		/// </summary>
		public abstract void ApplyAdjustment( Point delta );

		/// <summary>
		/// Returns true if an adjustment can start on the mouse down; true by default.
		/// </summary>
		protected virtual bool CanStartAdjustment( MouseEventArgs e )
		{
			return true;
		}

		/// <summary>
		/// Called when an adjustment starts: records which directions it takes and from which
		/// borders.
		/// </summary>
		protected virtual void OnElementAdjustmentStart( bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder )
		{
			this.isAdjusting = true;
			this.isUpDownAdjustment = isUpDownAdjustment;
			this.isLeftRightAdjustment = isLeftRightAdjustment;
			this.initialUpDownAdjustmentPointInBottomBorder = initialUpDownAdjustmentPointInBottomBorder;
			this.initialLeftRightAdjustmentPointInRightBorder = initialLeftRightAdjustmentPointInRightBorder;
			this.delta = Point.Empty;
		}

		/// <summary>
		/// Called when the horizontal delta of the drag changes. Does nothing by default.
		/// </summary>
		/// <param name="newDeltaX">The horizontal delta from where the drag started.</param>
		protected virtual void OnNewDeltaX( int newDeltaX )
		{
		}

		/// <summary>
		/// Called when the vertical delta of the drag changes. Does nothing by default.
		/// </summary>
		/// <param name="newDeltaY">The vertical delta from where the drag started.</param>
		protected virtual void OnNewDeltaY( int newDeltaY )
		{
		}

		/// <summary>
		/// Called when the adjustment ends; applies the delta.
		/// </summary>
		/// <param name="delta">The delta from where the drag started.</param>
		public virtual void OnElementAdjusted( Point delta )
		{
			this.ApplyAdjustment( delta );
		}

		/// <summary>
		/// The mouse location that deltas are measured in: in screen coordinates when the
		/// adjustment takes the control's position into account.
		/// </summary>
		private Point GetTrackingPoint( Point point )
		{
			return this.AdjustForControlPosition ? this.Control.PointToScreen( point ) : point;
		}

		/// <summary>
		/// Draws the adjustment bars at the current delta, or erases them when drawn there.
		/// </summary>
		private void InvertAdjustmentBars()
		{
			Control control = this.Control;

			if ( this.isUpDownAdjustment )
				InvertBar( control, this.range.upDownAdjustmentBar, 0, this.delta.Y );

			if ( this.isLeftRightAdjustment )
				InvertBar( control, this.range.leftRightAdjustmentBar, this.delta.X, 0 );

			this.isAdjustmentBarVisible = ! this.isAdjustmentBarVisible;
		}

		private static void InvertBar( Control control, Rectangle bar, int deltaX, int deltaY )
		{
			bar.Offset( deltaX, deltaY );
			ControlPaint.DrawReversibleLine( control.PointToScreen( bar.Location ), control.PointToScreen( new Point( bar.Right, bar.Bottom ) ), SystemColors.Control );
		}

		#endregion //Adjustment

		#region Cursor

		/// <summary>
		/// Supplies the adjustable cursor while the mouse is over the adjustable area or
		/// dragging.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.Cursor ) &&
				( this.isAdjusting || this.isMouseOverAdjustableArea ) )
			{
				Cursor cursor = this.GetAdjustableCursor( this.lastMousePoint );

				if ( null != cursor )
				{
					appearance.Cursor = cursor;
					requestedProps &= ~AppearancePropFlags.Cursor;
				}
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion //Cursor

		#region Mouse

		/// <summary>
		/// Starts an adjustment when the left button goes down in the adjustable area: takes the
		/// mouse and gets the range.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			Point point = new Point( e.X, e.Y );

			if ( MouseButtons.Left != e.Button || ! this.PointInAdjustableArea( point ) || ! this.CanStartAdjustment( e ) )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			bool upDown = this.supportsUpDownAdjustments && ( this.initialUpDownAdjustmentPointInBottomBorder
				? this.SupportsUpDownAdjustmentsFromBottomBorder
				: this.SupportsUpDownAdjustmentsFromTopBorder );
			bool leftRight = this.supportsLeftRightAdjustments && ( this.initialLeftRightAdjustmentPointInRightBorder
				? this.SupportsLeftRightAdjustmentsFromRightBorder
				: this.SupportsLeftRightAdjustmentsFromLeftBorder );

			if ( ! upDown && ! leftRight )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			this.GetAdjustmentRange( point, out this.range );
			this.startPoint = this.GetTrackingPoint( point );
			this.lastMousePoint = point;
			captureMouseForElement = this;

			this.OnElementAdjustmentStart( upDown, this.initialUpDownAdjustmentPointInBottomBorder, leftRight, this.initialLeftRightAdjustmentPointInRightBorder );

			if ( this.DrawAdjustmentBarWhileSizing )
				this.InvertAdjustmentBars();

			return true;
		}

		/// <summary>
		/// While adjusting, reports the new deltas, kept within the range; otherwise notes
		/// whether the mouse is over the adjustable area, for the cursor.
		/// </summary>
		protected internal override void OnMouseMove( MouseEventArgs e )
		{
			Point point = new Point( e.X, e.Y );
			this.lastMousePoint = point;

			if ( ! this.isAdjusting )
			{
				this.isMouseOverAdjustableArea = this.PointInAdjustableArea( point );
				return;
			}

			Point trackingPoint = this.GetTrackingPoint( point );
			int deltaX = this.isLeftRightAdjustment ? Math.Max( this.range.maxDeltaLeft, Math.Min( this.range.maxDeltaRight, trackingPoint.X - this.startPoint.X ) ) : 0;
			int deltaY = this.isUpDownAdjustment ? Math.Max( this.range.maxDeltaUp, Math.Min( this.range.maxDeltaDown, trackingPoint.Y - this.startPoint.Y ) ) : 0;

			if ( deltaX == this.delta.X && deltaY == this.delta.Y )
				return;

			if ( this.isAdjustmentBarVisible )
				this.InvertAdjustmentBars();

			if ( deltaX != this.delta.X )
			{
				this.delta.X = deltaX;
				this.OnNewDeltaX( deltaX );
			}

			if ( deltaY != this.delta.Y )
			{
				this.delta.Y = deltaY;
				this.OnNewDeltaY( deltaY );
			}

			if ( this.DrawAdjustmentBarWhileSizing )
				this.InvertAdjustmentBars();
		}

		/// <summary>
		/// Ends the adjustment: erases the bars and applies the delta reached by the drag.
		/// </summary>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			if ( ! this.isAdjusting )
				return base.OnMouseUp( e );

			if ( this.isAdjustmentBarVisible )
				this.InvertAdjustmentBars();

			this.isAdjusting = false;
			this.OnElementAdjusted( this.delta );

			return true;
		}

		/// <summary>
		/// The mouse is no longer over the adjustable area.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.isMouseOverAdjustableArea = false;
		}

		#endregion //Mouse
	}
}
