using System;
using System.Windows.Forms;
using System.Drawing;



namespace Infragistics.Win
{
	/// <summary>
	/// A UIElement used for resizing drop-down forms.
	/// </summary>
	public partial class DropDownResizeHandleUIElement : AdjustableUIElement
	{

		#region private Members

		/// <summary>
		/// Screen location where the mouse went down when a drag starts.
		/// </summary>
		private System.Drawing.Point originalMouseLocation;
		/// <summary>
		/// Set to the parent element's rect at drag start, then grown or moved by each new delta to
		/// give the outline frame drawn when the form is not resized live.
		/// </summary>
		private System.Drawing.Rectangle adjustBordersRectangle;		// rectangle which defines that size of the drop-down panel
		/// <summary>
		/// The last rect passed to InvertFrame, so the same outline can be drawn again to erase it.
		/// </summary>
		private System.Drawing.Rectangle lastDrawnRect;
		/// <summary>
		/// Cumulative deltas already applied in this drag. OnNewDeltaX and OnNewDeltaY receive
		/// totals from the drag start, so these turn each total into a step.
		/// </summary>
		private int  lastDeltaX = 0;
		private int  lastDeltaY = 0;
		/// <summary>
		/// Tracks whether the reversible frame is on screen. Each draw of the same rect flips it on
		/// or off.
		/// </summary>
		private bool isLastDrawnRectVisible = false;		//this var is used to make the lastDrawnRect invisible

		private DropDownManager.DropDownFormBase dropDownForm = null;
		private System.Drawing.Rectangle grabHandleRect;
		private GrabHandleLocation		grabHandleLocation = GrabHandleLocation.BottomRight;

		// if this is true then the control adjusts itself immediately when the
		// grab handle is being dragged
		private bool		shouldResizeImmediately = false;

		// When the control resizes immediately, ApplyAdjustment only adjusts
		// when this is set (from OnNewDeltaX and OnNewDeltaY).
		//
		private bool  forceAdjustment = false;
		/// <summary>
		/// Size.Empty means no caller minimum; MinimumSizeResolved then falls back to
		/// PreferredMinimumSize.
		/// </summary>
		private Size minimumSize = Size.Empty;
		public Size MinimumSize { get { return this.minimumSize; } set { if ( this.minimumSize != value ) this.minimumSize = value;  } }

        /// <summary>
        /// A zero Width or Height means no fixed maximum in that direction, and the screen edge
        /// limits the drag instead.
        /// </summary>
        private Size maximumSize = Size.Empty;
        public Size MaximumSize { get { return this.maximumSize; } set { if ( this.maximumSize != value ) this.maximumSize = value; } }
		/// <summary>
		/// Declared here but not read by any code in this class.
		/// </summary>
		private Rectangle totalScreenRect = Rectangle.Empty;

		#endregion // private Members
	
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="DropDownResizeHandleUIElement"/>
		/// </summary>
		public DropDownResizeHandleUIElement( UIElement parent): base(parent,true, true)
		{
            //set reference to drop-down form
            GetDropDownForm();		
		}
		#endregion // Constructor

		#region GrabHandleLocation

		/// <summary>
		/// Returns or sets the position of the resize grab handle adustment rect. Default is bottom right.
		/// </summary>
		public GrabHandleLocation GrabHandleLocation
		{
			get
			{
				return this.grabHandleLocation;
			}
			set
			{
				if ( this.grabHandleLocation != value )
					this.grabHandleLocation = value;
			}
		}
		#endregion // GrabHandleLocation

		#region MinimumSizeResolved

		/// <summary>
		/// MinimumSizeResolved
		/// </summary>
		public Size MinimumSizeResolved
		{
			get
			{
				// Both dimensions must meet the preferred minimum or the caller's size is dropped
				// as a whole. For example, a MinimumSize of 20x3 with a corner handle (11x11)
				// resolves to 11x11, not 20x11.
				if (this.minimumSize.Width >= this.PreferredMinimumSize.Width &&
					this.minimumSize.Height >= this.PreferredMinimumSize.Height)
					return this.minimumSize;
				else
					return this.PreferredMinimumSize;
			}
		}
		#endregion MinimumSizeResolved


		#region PreferredMinimumSize
		/// <summary>
		/// PreferredMinimumSize
		/// </summary>
		public Size PreferredMinimumSize
		{
			get
			{				
				// The smallest size for each handle location, so the handle still fits inside the
				// form.
				switch (this.grabHandleLocation)
				{
					case GrabHandleLocation.Top:
					case GrabHandleLocation.Bottom:
						return new Size(8, 5);
					case GrabHandleLocation.Left:					
					case GrabHandleLocation.Right:
						return new Size(5, 8);						
					case GrabHandleLocation.BottomLeft:
					case GrabHandleLocation.BottomRight:
					case GrabHandleLocation.TopLeft:
					case GrabHandleLocation.TopRight:
						return new Size(11, 11);

				}

				// Reached only for a location not listed above, which leaves no minimum.
				return Size.Empty;
			}
		}


		#endregion // PreferredMinimumSize
	
		#region protected Properties

		#region CanResizeVertically

		protected bool CanResizeVertically
		{
			get
			{
				// Left and Right handles move only the vertical edges, so they never change the
				// height.
				return	this.GrabHandleLocation != GrabHandleLocation.Left &&
						this.GrabHandleLocation != GrabHandleLocation.Right ;
			}
		}
		#endregion // CanResizeVertically

		#region CanResizeHorizontally
		protected bool CanResizeHorizontally
		{
			get
			{
				// Top and Bottom handles move only the horizontal edges, so they never change the
				// width.
				return	this.GrabHandleLocation != GrabHandleLocation.Top &&
						this.GrabHandleLocation != GrabHandleLocation.Bottom ;
			}
		}
		#endregion // CanResizeHorizontally

		#region IsAdjustmentFromBottomBorder

		protected bool IsAdjustmentFromBottomBorder
		{
			get
			{
				// False for Top, TopLeft and TopRight, which move the top edge instead.
				return	this.GrabHandleLocation == GrabHandleLocation.Bottom
						|| this.GrabHandleLocation == GrabHandleLocation.BottomLeft
						|| this.GrabHandleLocation == GrabHandleLocation.BottomRight;
			}

		}
		#endregion // IsAdjustmentFromBottomBorder

		#region IsAdjustmentFromRightBorder

		protected bool IsAdjustmentFromRightBorder
		{
			get
			{
				// False for Left, TopLeft and BottomLeft, which move the left edge instead.
				return this.GrabHandleLocation == GrabHandleLocation.BottomRight
						|| this.GrabHandleLocation == GrabHandleLocation.Right
						|| this.GrabHandleLocation == GrabHandleLocation.TopRight;

			}
		}
		#endregion // IsAdjustmentFromRightBorder

		#endregion // protected Properties
	
		#region Methods


		#region public Methods

		#region ApplyAdjustment
		/// <summary>
		/// Delta is the step to apply in pixels. When the form resizes live, the base calls this at
		/// drag end as well; forceAdjustment keeps only the steps sent from OnNewDeltaX and
		/// OnNewDeltaY.
		/// </summary>
		public override void ApplyAdjustment(System.Drawing.Point delta)
		{
			// When resizing immediately, only adjust when forced to.
			//
			if ( null == this.dropDownForm ||
				( this.shouldResizeImmediately && ! this.forceAdjustment ) )
				return;

			#region Adjust Horizontally
			if ( delta.X != 0 )
			{
				if ( this.IsAdjustmentFromRightBorder )
				{
					int		w = dropDownForm.Width;
					dropDownForm.Width = w + delta.X;	
				}
				else
				{
					// Moving Left and shrinking Width by the same amount keeps the right edge
					// fixed. For example, a delta of -10 moves Left 10 to the left and widens the
					// form by 10.
					dropDownForm.Left += delta.X;
					dropDownForm.Width -= delta.X;	
				}
			}
			#endregion Adjust Horizontally

			#region Adjust Vertically
			if ( delta.Y != 0 )
			{
				if ( this.IsAdjustmentFromBottomBorder )
				{
					int	h = dropDownForm.Height;
					dropDownForm.Height = h + delta.Y;	
				}
				else
				{
					// Same as the left edge: Top moves and Height changes in the opposite
					// direction, so the bottom edge stays put.
					dropDownForm.Top += delta.Y;
					dropDownForm.Height -= delta.Y;	
				}
			}
			#endregion Adjust Vertically

			// After a drag that drew only an outline, the final resize must re-layout the
			// children. In live mode the children are dirtied in OnElementAdjusted instead.
			if ( ! this.forceAdjustment && ! this.shouldResizeImmediately )
				this.Parent.DirtyChildElements( );
		}
		#endregion // ApplyAdjustment

		#region GetAdjustableCursor
		/// <summary>
		/// Returns the mouse cursor to use while over the adjustment bars.
		/// </summary>
		/// <param name="point">A location when the mouse is down/dragging.</param>
		/// <returns>The <see cref="Cursor"/> instance to use while over the adjustment bars.</returns>
		public override Cursor GetAdjustableCursor(System.Drawing.Point point) 
		{
			// The cursor matches the edge or corner being dragged; a diagonal uses the cursor for
			// its axis.
			switch( this.grabHandleLocation )
			{
				case GrabHandleLocation.Left:
				case GrabHandleLocation.Right:
					return System.Windows.Forms.Cursors.SizeWE;
				case GrabHandleLocation.Top:
				case GrabHandleLocation.Bottom:
					return System.Windows.Forms.Cursors.SizeNS;
				case GrabHandleLocation.BottomRight:
				case GrabHandleLocation.TopLeft:
					return System.Windows.Forms.Cursors.SizeNWSE;
				case GrabHandleLocation.BottomLeft:
				case GrabHandleLocation.TopRight:
					return System.Windows.Forms.Cursors.SizeNESW;
			}
			return null;
		}
		#endregion // GetAdjustableCursor

		#region GetAdjustmentRange
		/// <summary>
		/// Leaves range empty when the point is outside the grab handle, so no adjustment is
		/// possible there.
		/// </summary>
		public override void GetAdjustmentRange(System.Drawing.Point point,out UIElementAdjustmentRangeParams range)
		{
			#region Initialization

			range = new UIElementAdjustmentRangeParams();	
			Rectangle	rect = this.parentElement.Rect;
			
			#endregion //Initialization

			#region Test that we are over the grabHandleRect
			//make sure we are over the grab handle rectangle
			if ( grabHandleRect.Contains(point) )
			{
				#region Horizontal Adjustment
				{
					#region Rectangles for up/down adjustment
					//are we in the y range of the rectangles
					if ( this.CanResizeVertically )
					{
						//drop-rectangles
						range.upDownAdjustmentBar.X = 0;
						// The bar has zero height and spans the whole width, so it draws as a line
						// along the moving edge.
						range.upDownAdjustmentBar.Height = 0;

						//adjust by the form's width
						range.upDownAdjustmentBar.Width = rect.Width;

						if ( this.IsAdjustmentFromBottomBorder )
						{
							// With no maximum height, growth is limited by the distance from the
							// mouse to the bottom of its monitor.
							if ( this.MaximumSize.Height == 0 ) 
                                range.maxDeltaDown = this.GetMaxVerticalDeltaFromPoint( point );
							else
								range.maxDeltaDown = this.MaximumSize.Height - dropDownForm.Height;  

							// A negative limit. For example, a Height of 200 with a resolved
							// minimum of 11 allows moving up by at most 189.
							range.maxDeltaUp = -( dropDownForm.Height - this.MinimumSizeResolved.Height );

							range.upDownAdjustmentBar.X = rect.Left;
							range.upDownAdjustmentBar.Y = rect.Bottom;
						}
						else
						{
							// Dragging the top edge up grows the form, so the growth limit goes
							// into maxDeltaUp as a negative value.
							if ( this.MaximumSize.Height == 0 ) 
                                range.maxDeltaUp = this.GetMaxVerticalDeltaFromPoint( point );
							else
								range.maxDeltaUp = -( this.MaximumSize.Height - dropDownForm.Height );	
                
							// Dragging the top edge down shrinks the form, limited by the resolved
							// minimum height.
							range.maxDeltaDown = dropDownForm.Height - this.MinimumSizeResolved.Height;

							range.upDownAdjustmentBar.X = rect.Left;
							range.upDownAdjustmentBar.Y = rect.Top;
						}
					}
				
					#endregion Rectangles for up/down adjustmnet

					#region Rectangles for left-right adjustment
					//are we in the x-range of the rectangles
					if ( this.CanResizeHorizontally )
					{
						//same for the left-right adjustment bar
						range.leftRightAdjustmentBar.X = 0;
						range.leftRightAdjustmentBar.Width = 0;
				
						range.leftRightAdjustmentBar.Height = rect.Height;    

						if ( this.IsAdjustmentFromRightBorder )
						{
							// With no maximum width, growth stops at the right side of the monitor
							// under the mouse.
							if ( this.MaximumSize.Width == 0 ) 
                                range.maxDeltaRight = this.GetMaxHorizontalDeltaFromPoint( point );
							else
								range.maxDeltaRight = this.MaximumSize.Width - dropDownForm.Width;  

							// Negative shrink limit. For example, a Width of 300 with a minimum of
							// 11 gives -289.
							range.maxDeltaLeft = -( dropDownForm.Width - this.MinimumSizeResolved.Width  );
							range.leftRightAdjustmentBar.X = rect.Right;
							range.leftRightAdjustmentBar.Y = rect.Top + 1;
						}
						else
						{
							if ( this.MaximumSize.Width == 0 ) 
                                range.maxDeltaLeft = this.GetMaxHorizontalDeltaFromPoint( point );
							else
								range.maxDeltaLeft = -( this.MaximumSize.Width - dropDownForm.Width );
            
							// Moving the left edge right shrinks the form, down to the resolved
							// minimum width.
							range.maxDeltaRight = dropDownForm.Width - this.MinimumSizeResolved.Width;
							
							range.leftRightAdjustmentBar.X = rect.Left;
							range.leftRightAdjustmentBar.Y = rect.Top + 1;							
						}
					}
					#endregion Rectangles for left-right adjustment
				}

				#endregion //Horizontal Adjustment



			}
			#endregion //Test that we are over the grabHandleRect
		}
		#endregion

		#region PointInAdjustableArea
		public override bool PointInAdjustableArea(Point point)
		{
			// Before a handle rect exists, no point can start a resize.
			if ( grabHandleRect == Rectangle.Empty )return false;

			// Only the points inside the grab handle allow the adjustment.
			//
			bool inAdjustmentArea = this.grabHandleRect.Contains(point);
			
			if(inAdjustmentArea)
			{
				// These flags tell the base adjustment logic which border the drag comes from, and
				// they depend only on the handle location.
				if(this.SupportsLeftRightAdjustmentsFromLeftBorder)
					this.initialLeftRightAdjustmentPointInRightBorder = false;
				else
					this.initialLeftRightAdjustmentPointInRightBorder = true;

				if(this.SupportsUpDownAdjustmentsFromBottomBorder)
					this.initialUpDownAdjustmentPointInBottomBorder = true;
				else
					this.initialUpDownAdjustmentPointInBottomBorder = false;
			}

			return inAdjustmentArea;
		}

		#endregion // PointInAdjustableArea

		#endregion // public Methods

		#region protected/private Methods
		#region AdjustRectForResizeDirection
		/// <summary>
		/// Adjust the specified rect to reflect the amount of the resize operation
		/// </summary>
		/// <param name="rect"></param>
		/// <param name="deltaX"></param>
		/// <param name="deltaY"></param>
		protected void AdjustRectForResizeDirection( ref Rectangle rect, int deltaX, int deltaY )
		{
			if ( deltaX != 0)
			{
				// The step since the last call. For example, a previous total of 5 and a new total
				// of 12 move the edge by 7.
				int delta = deltaX - this.lastDeltaX;

				if ( this.IsAdjustmentFromRightBorder )
				{
					rect.Width += delta;
				}
				else
				{
					// For a left or top edge the rect moves by the step and shrinks by it, so the
					// opposite edge stays put.
					rect.Offset( delta, 0 );
					rect.Width -= delta;
				}		
			}

			if ( deltaY != 0)
			{
				int delta = deltaY - this.lastDeltaY;

				if ( this.IsAdjustmentFromBottomBorder )
				{
					rect.Height += delta;
				}
				else
				{
					rect.Offset( 0, delta );
					rect.Height -= delta;
				}		
			}
		}
		#endregion // AdjustRectForResizeDirection

		#region AdjustForControlPosition
		/// <summary>
		/// Determines whether the element adjustment takes the position of the control into account.
		/// </summary>
		protected override bool AdjustForControlPosition
		{
			get
			{
				// when we are resizing the popup towards the west or north we do
				// not want to move the control itself - we want to adjust our bounds
				// from top left
				//
				return !this.IsAdjustmentFromBottomBorder || !this.IsAdjustmentFromRightBorder;
			}
		}
		#endregion //AdjustForControlPosition

		#region CanStartAdjustment
		protected override bool CanStartAdjustment(MouseEventArgs e)
		{
			//make sure we have a dropdown form
			if (null == dropDownForm)
			{
				// The form may not have been found at construction, because Control can still be
				// null then, so the lookup is tried again here.
				this.GetDropDownForm();

                // If the dropDownForm is still null, means element was not found, just return false.
                // 
                if ( null == this.dropDownForm )
                    return false;
			}
			return true;
		}
		#endregion //CanStartAdjustment

		#region DrawAdjustmentBarWhileSizing

		/// <summary>
		/// The base draws no bar; this class draws its own reversible frame, or resizes live.
		/// </summary>
		protected override bool DrawAdjustmentBarWhileSizing
		{
			get
			{
				return false;
			}
		}

		#endregion // DrawAdjustmentBarWhileSizing

		#region DrawForeground

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			this.DrawGrabHandle( ref drawParams );
		}
		#endregion //DrawForeground

		#region GetDropDownForm
		protected void GetDropDownForm()
		{
			// If we don't have the control, the forms lookup will fail
			if (null == this.Control)
				return;

            // The control's parent is taken as the form being resized. Any other parent type
            // leaves dropDownForm null, which blocks resizing.
            this.dropDownForm = Utilities.GetParent(this.Control) as DropDownManager.DropDownFormBase;
		}
		#endregion //GetDropDownForm

		#region GetMaxVerticalDeltaFromPoint
		protected int GetMaxVerticalDeltaFromPoint(System.Drawing.Point point)
		{
			// The point is converted to screen coordinates so it can be compared with
			// Screen.Bounds.
			Point clientRectPoint  = this.Control.PointToScreen(point);
			int		mouseX = clientRectPoint.X;
			Rectangle monitorRect = Rectangle.Empty;
			
			// Among the monitors whose horizontal span holds the mouse, a bottom-edge drag picks
			// the lowest one and a top-edge drag the highest, so the form can stretch across
			// stacked monitors.
			foreach( Screen screen in Screen.AllScreens )
			{
				//get the working area
				Rectangle testRect = screen.Bounds;
							
				//see if the rect contains the moust point
				if ( testRect.Left <= mouseX && testRect.Right >= mouseX)
				{
					//do we still need to get a monitorRect
					if ( monitorRect == Rectangle.Empty)monitorRect = testRect;

					//look for better fit
					if ( (this.IsAdjustmentFromBottomBorder && testRect.Top > monitorRect.Top) ||
						 (!this.IsAdjustmentFromBottomBorder && testRect.Top < monitorRect.Top) )
						monitorRect = testRect;
				}
			}

			//return the delta
			if ( this.IsAdjustmentFromBottomBorder )
			{
				// Positive room left below the mouse on the chosen monitor.
				return monitorRect.Bottom - clientRectPoint.Y;
			}
			else //top
			{
				//if we are on the second screen the top will be negative
				if ( monitorRect.Top < 0 )
					return monitorRect.Top - clientRectPoint.Y;
				else
					return -(monitorRect.Top + clientRectPoint.Y);
			}
		}
		#endregion // GetMaxVerticalDeltaFromPoint

		#region GetMaxHorizontalDeltaFromPoint
		protected int GetMaxHorizontalDeltaFromPoint(Point point)
		{
			// Mirrors GetMaxVerticalDeltaFromPoint, but for monitors stacked side by side.
			Point clientRectPoint  = this.Control.PointToScreen(point);
			int		mouseY = clientRectPoint.Y;
			Rectangle monitorRect = Rectangle.Empty;
			
			foreach( Screen screen in Screen.AllScreens )
			{
				//get the working area
				Rectangle testRect = screen.Bounds;
							
				//see if the rect contains the moust point
				if ( testRect.Top <= mouseY && testRect.Bottom >= mouseY)
				{
					//do we still need to get a monitorRect
					if ( monitorRect == Rectangle.Empty)monitorRect = testRect;

					//look for better fit
					if ( (this.IsAdjustmentFromRightBorder && testRect.Left > monitorRect.Left) ||
						 (!this.IsAdjustmentFromRightBorder && testRect.Left < monitorRect.Left) )
						monitorRect = testRect;
				}
			}

			//return the delta
			if ( this.IsAdjustmentFromRightBorder )
			{
				// Positive room left to the right of the mouse on the chosen monitor.
				return monitorRect.Right - clientRectPoint.X;
			}
			else //left
			{
				//if we are on the second screen, left will be negative
				if ( monitorRect.Left < 0 )
					return monitorRect.Left - clientRectPoint.X;
				else 
					return -(monitorRect.Left + clientRectPoint.X);
			}
		}
		#endregion // GetMaxHorizontalDeltaFromPoint

		#region InvertFrame
		protected void InvertFrame( System.Drawing.Rectangle rect )
		{
			//convert to screen and draw the frame
			ControlPaint.DrawReversibleFrame(Control.RectangleToScreen(rect), Color.Black, System.Windows.Forms.FrameStyle.Dashed);
			if(this.lastDrawnRect == rect)
			{
				this.isLastDrawnRectVisible 		= !this.isLastDrawnRectVisible;
			}
			else
			{
				this.lastDrawnRect = rect;
				this.isLastDrawnRectVisible = true;
			}
		}
		#endregion // InvertFrame

		#region Overrides

		#region OnElementAdjustmentStart
		protected override void OnElementAdjustmentStart(bool isUpDownAdjustment, 
			bool initialUpDownAdjustmentPointInBottomBorder,
			bool isLeftRightAdjustment,
			bool initialLeftRightAdjustmentPointInRightBorder)
		{            
			// The base runs first so its drag state is set before the local state is initialized.
			base.OnElementAdjustmentStart(isUpDownAdjustment, 
				initialUpDownAdjustmentPointInBottomBorder,
				isLeftRightAdjustment,
				initialLeftRightAdjustmentPointInRightBorder);
			
			// Read at every drag start, so a change to the system "show window contents while
			// dragging" setting takes effect on the next drag.
			this.shouldResizeImmediately = System.Windows.Forms.SystemInformation.DragFullWindows;
			this.lastDeltaX = this.lastDeltaY = 0;
			
			// Initialize the adjust borders rectangle to the parent element's rectangle
			//
			this.adjustBordersRectangle = this.parentElement.Rect;
		}
		#endregion OnElementAdjustmentStart

		#region OnElementAdjusted
		public override void OnElementAdjusted(System.Drawing.Point delta)
		{
			// In live mode the children are dirtied here, because ApplyAdjustment skips that step
			// when the form resizes live.
			if ( this.shouldResizeImmediately )
				this.Parent.DirtyChildElements( );

			// Call the base which will result in ApplyAdjustment to be called.
			//
			base.OnElementAdjusted( delta );
		}
		#endregion OnElementAdjusted

		#region OnMouseUp
		/// <summary>
		/// Erases any outline still on screen at the end of the drag so it does not remain on the
		/// desktop.
		/// </summary>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			//if the frame is still visible make it go away
			if(this.isLastDrawnRectVisible && e.Button == MouseButtons.Left)
				InvertFrame(this.lastDrawnRect);

			//call base implementation
			return base.OnMouseUp(e);
		}
		#endregion OnMouseUp

		#region OnNewDeltaX
		protected override void OnNewDeltaX(int newDeltaX)
		{
			// make last call go away
			if( this.isLastDrawnRectVisible )
				InvertFrame(this.lastDrawnRect);
			
			// If the shouldResizeImmediately flag is set then resize the
			// drop-down form as the user drags the grab handle.
			//
			if ( this.shouldResizeImmediately )
			{
				int delta		= newDeltaX - this.lastDeltaX;

				// The flag must be set before the call, or ApplyAdjustment returns early in live
				// mode. It is cleared afterwards so calls from the base at drag end are skipped.
				this.forceAdjustment = true;
				this.ApplyAdjustment( new Point( delta, 0 ) );
				this.forceAdjustment = false;
			}
			else
			{
				// calculate the rectangle we wish to draw 
				this.AdjustRectForResizeDirection( ref this.adjustBordersRectangle, newDeltaX, 0 );

				// invert the frame
				this.InvertFrame(this.adjustBordersRectangle);
			}

			// save last delta
			this.lastDeltaX			= newDeltaX;	
		}
		#endregion OnNewDeltaX

		#region OnNewDeltaY
		protected override void OnNewDeltaY(int newDeltaY)
		{

			// make last call go away
			if( this.isLastDrawnRectVisible )
				InvertFrame(this.lastDrawnRect);
			
			// If the shouldResizeImmediately flag is set then resize the
			// drop-down form as the user drags the grab handle.
			//
			if ( this.shouldResizeImmediately )
			{
				// Same rule as OnNewDeltaX: the total since the drag began becomes a step since
				// the last call.
				int delta		= newDeltaY - this.lastDeltaY;

				this.forceAdjustment = true;
				this.ApplyAdjustment( new Point( 0, delta ) );
				this.forceAdjustment = false;
			}
			else
			{
				// calculate the rectangle we wish to draw 
				this.AdjustRectForResizeDirection( ref this.adjustBordersRectangle, 0, newDeltaY );

				// invert the frame
				this.InvertFrame(this.adjustBordersRectangle);
			}

			// Saved after every path so the next vertical step is computed correctly.
			lastDeltaY				= newDeltaY;
		}
		#endregion OnNewDeltaY

		#region SupportsLeftRightAdjustmentsFromLeftBorder
		protected override bool SupportsLeftRightAdjustmentsFromLeftBorder
		{
			get
			{
				if ( this.grabHandleLocation == GrabHandleLocation.Left ||
					this.grabHandleLocation == GrabHandleLocation.TopLeft ||
					this.grabHandleLocation == GrabHandleLocation.BottomLeft)
					return true;

				return false;
			}
		}
		#endregion //SupportsLeftRightAdjustmentsFromLeftBorder

		#region SupportsLeftRightAdjustmentsFromRightBorder
		protected override bool SupportsLeftRightAdjustmentsFromRightBorder
		{
			get
			{
				if ( this.grabHandleLocation == GrabHandleLocation.Right ||
					this.grabHandleLocation == GrabHandleLocation.TopRight ||
					this.grabHandleLocation == GrabHandleLocation.BottomRight)
					return true;

				return false;
			}
		}
		#endregion //SupportsLeftRightAdjustmentsFromRightBorder
	
		#region SupportsUpDownAdjustmentsFromBottomBorder
		protected override bool SupportsUpDownAdjustmentsFromBottomBorder
		{
			get
			{
				if ( this.grabHandleLocation == GrabHandleLocation.Bottom ||
					this.grabHandleLocation == GrabHandleLocation.BottomLeft ||
					this.grabHandleLocation == GrabHandleLocation.BottomRight)
					return true;

				return false;
			}
		}
		#endregion //SupportsUpDownAdjustmentsFromBottomBorder
	
		#region SupportsUpDownAdjustmentsFromTopBorder
		protected override bool SupportsUpDownAdjustmentsFromTopBorder
		{
			get
			{
				if ( this.grabHandleLocation == GrabHandleLocation.Top ||
					this.grabHandleLocation == GrabHandleLocation.TopRight ||
					this.grabHandleLocation == GrabHandleLocation.TopLeft)
					return true;

				return false;
			}
		}
		#endregion //SupportsUpDownAdjustmentsFromTopBorder

        #endregion // Overrides

        #endregion // protected/private Methods
    
        #endregion // Methods

	}
}
