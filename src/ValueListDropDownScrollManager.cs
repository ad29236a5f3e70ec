using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
	/// <summary>
	/// Helper internal class that is used to help calculate scroll metrics for the 
	/// drop down control.
	/// </summary>
	internal class ValueListDropDownScrollManager
	{
		private ValueListDropDown control = null;
		private ScrollBarInfo vScrollBar = null;
		private int scrollPosition = 0;
		private bool isDirty = true;
		private System.Windows.Forms.Timer dragScrollTimer = null;
		private int dragScrollLines = 0;
		private int dragScrollInterval = 0;

		private ScrollBarViewStyle viewStyle = ScrollBarViewStyle.Standard;

		// In milliseconds.
		internal static readonly int dragScrollTimerInterval = 250;

		#region Constructor
		
		internal ValueListDropDownScrollManager( ValueListDropDown control )
		{
			this.control = control;
		}

		#endregion // Constructor

		#region VScrollBarInfo

		internal ScrollBarInfo VScrollBarInfo
		{
			get
			{
				if ( null == this.vScrollBar )
				{
					// Events are attached only once, when the bar is created; Dispose detaches
					// them.
					this.vScrollBar = new ScrollBarInfo( this.control,
						Orientation.Vertical, null );

					this.vScrollBar.Scroll += new ScrollEventHandler( this.OnScroll );
					this.vScrollBar.ValueChanged += new EventHandler( this.OnScrollValueChanged );

					this.vScrollBar.SetFocusOnClick = false;

					this.vScrollBar.ViewStyle = this.viewStyle;
				}

				// If the ScrollInfo is dirty then recalculate the metrics
				// 
				if ( isDirty )
					RecalculateMetrics( );

				return this.vScrollBar;
			}
		}

		#endregion // VScrollBarInfo

		#region ScrollPosition

		internal int ScrollPosition
		{
			get
			{
				this.VerifyScrollPosition( );

				return this.scrollPosition;
			}
		}

		#endregion // ScrollPosition

		#region SetScrollPosition

		internal void SetScrollPosition( int newValue )
		{
			this.scrollPosition = newValue;

			// Clamping happens before the bar is assigned, so the bar never gets a value beyond
			// the drag limit.
			this.VerifyScrollPosition( );

			this.VScrollBarInfo.Value = this.scrollPosition;
		}

		#endregion // SetScrollPosition

		#region VerifyScrollPosition

		/// <summary>
		/// Ensures that the scroll postion is within the range
		/// </summary>
		internal void VerifyScrollPosition( )
		{
			int scrollPosition = this.scrollPosition;

			this.scrollPosition = Math.Min( scrollPosition, 
				this.VScrollBarInfo.MaximumDragValue );

			// The minimum is applied last, so when the drag maximum is below the minimum the
			// minimum wins.
			this.scrollPosition = Math.Max( this.scrollPosition, 
				this.VScrollBarInfo.Minimum );
		}

		#endregion // VerifyScrollPosition

		#region OnScroll

		/// <summary>
		/// Called when the scrollbar's thumb is moved.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">event argument</param>
		private void OnScroll( object sender, ScrollEventArgs e )
		{
			if ( sender == this.vScrollBar )
			{	
				// The drag value is clamped first so drawing never starts past the last reachable
				// item.
				int newValue = Math.Min( e.NewValue, this.VScrollBarInfo.MaximumDragValue );
				this.scrollPosition = newValue;

				// Redraw the control.
				//
				this.control.UIElement.DirtyChildElements( true );
			}
		}

        #endregion // OnScroll

		#region OnScrollValueChanged

		/// <summary>
		/// Called when a change needs to be processed
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="args">event argument</param>
		private void OnScrollValueChanged( object sender, EventArgs args )
		{			
			this.VerifyScrollValue( );
			
			if ( sender == this.VScrollBarInfo )
				this.scrollPosition = this.VScrollBarInfo.Value;

			// Mark the item area element for redraw so we get an opportunity to recalculate
			// the metrics of the drop down, such as among other things the extent of the 
			// scrollbar.
			// 
			this.control.UIElement.DirtyChildElements( );
		}

        #endregion // OnScrollValueChanged

		#region VerifyScrollValue

		/// <summary>
		/// Ensures that the scroll postion is within the range
		/// </summary>
		private void VerifyScrollValue( )
		{
			ScrollBarInfo vScrollBarInfo = this.VScrollBarInfo;

			// When the ScrollInfo's value gets changed (because an item
			// gets added), the value can be set outside of the range of the 
			// scrollinfo's min or max. This would cause exceptions when drawing
			// because the draw manager calculates the item from the
			// scroll position, so make sure we don't exceed the max.
			// Note: The max will actually be max-larged change + 1, but that should
			// be a fine boundary to check as we need to scroll that far.
			//
			if ( vScrollBarInfo.Value > vScrollBarInfo.MaximumDragValue )
				vScrollBarInfo.Value = vScrollBarInfo.MaximumDragValue;
		}

		#endregion // VerifyScrollValue

		#region IsDirty
		internal bool IsDirty
		{
			get { return this.isDirty; }
			set { this.isDirty = value; }
		}
		#endregion

		#region RecalculateMetrics

		/// <summary>
		/// Recalculates the metrics of the scroll bar
		/// </summary>
		private void RecalculateMetrics( )
		{
			if ( this.isDirty )
			{
				// The flag is cleared before the bar is updated, since VScrollBarInfo below would
				// otherwise call back in here.
				this.isDirty = false;

				int itemCount = this.control.Items.Count;

				if ( null != this.control.MRUItems )
				{
					int mruItemCount = this.control.MRUItems.Count;
				}

				// Maximum is the last item index and never below 0, for example 0 items give 0 and
				// 5 items give 4.
				int max = Math.Max( itemCount - 1, 0 );

				this.VScrollBarInfo.SmallChange = 1;

				ValueList valueList = this.control.ValueList;
				int maxDropDownItems = this.MaxDropDownItemsResolved;

				// The value list items don't necessarily need to be of the same height
				// because scrolling implementation can take that into account.
				// 
				if ( DrawMode.OwnerDrawVariable == valueList.DrawMode )
				{
					bool itemHeightFixed = false;
					int itemHeightFixed2 = 0;
					ValueListItemMetrics itemMetrics = valueList.ItemMetrics;
					itemMetrics.GetItemHeightInfo( out itemHeightFixed, out itemHeightFixed2 );

					// If the item heights are not fixed, then we can't use the large change to 
					// scroll page down.
					//
					if ( ! itemHeightFixed )
						maxDropDownItems = 1;
				}

				this.VScrollBarInfo.LargeChange = maxDropDownItems;

				this.VScrollBarInfo.Minimum = 0;
				this.VScrollBarInfo.Maximum = max;
			}
		}

		/// <summary>
		/// Returns the extent of the scroll area.
		/// </summary>
		public Size ScrollExtent
		{
			get
			{
				ValueList vl = this.control.ValueList;
				ValueListDropDownItemsCollection items = this.control.Items;
				int numItems = items.Count;

				ValueListItemMetrics metrics = vl.ItemMetrics;
				Size extent = Size.Empty;

				// Calculate the horizantal extent
				//
				for ( int loop = 0; loop < numItems; loop++ )
				{
					ValueListItem current = items[loop];
					Size size = metrics.GetItemSize( current, loop );

					// Set the width to the max width of all of the value list items
					//
					extent.Width = Math.Max( extent.Width, size.Width );

					// Add the it to the height
					//
					extent.Height += size.Height;
				}

				// If there is item in the MRU items collection, then add the height of the mru
				// seperator.
				//
				if ( this.control.HasMRUItems )
					extent.Height += ValueListDropDownMRUSeparatorUIElement.defaultHeight;

				return extent;
			}
		}

		/// <summary>
		/// Returns true one is needed
		/// </summary>
		public bool NeedsVerticalScrollbar( int viewableAreaHeight )
		{
			Size size = this.ScrollExtent;
			return viewableAreaHeight < size.Height;
		}

		#endregion // RecalculateMetrics

		#region DragScrollTimer

		/// <summary>
		/// Internal timer for handling scroll bar dragging in the drop down
		/// </summary>
		internal System.Windows.Forms.Timer DragScrollTimer
		{
			get
			{
				if ( null == this.dragScrollTimer )
				{
					this.dragScrollTimer = Utilities.CreateTimer();

					this.dragScrollTimer.Enabled = false;
					this.dragScrollTimer.Interval = dragScrollTimerInterval;
					this.dragScrollTimer.Tick += new EventHandler( this.OnDragScrollTimerTick );
				}

				return this.dragScrollTimer;
			}
		}

		internal void KillDragScrollTimer( bool destroy )
		{
			System.Windows.Forms.Timer timer = this.dragScrollTimer;
			if ( null != timer )
			{
				timer.Stop();

				if ( destroy )
				{
					timer.Tick -= new EventHandler( OnDragScrollTimerTick );
					timer.Dispose();
					this.dragScrollTimer = null;
				}
			}
		}

		private void OnDragScrollTimerTick( object sender, EventArgs e )
		{
			System.Windows.Forms.Timer timer = this.dragScrollTimer;
			if ( null == timer )
				return;

			if ( this.dragScrollLines != 0 )
			{
				MouseEventArgs mea = new MouseEventArgs( MouseButtons.None, 0, 0, 0, 120 * this.dragScrollLines );
				this.DoDragScroll( mea );
			}

			timer.Interval = this.dragScrollInterval;
		}

		public void OnDragScrollPositionChanged( int magnitude, int sign )
		{
			if ( magnitude == 0 )
			{
				this.dragScrollLines = 0;
				this.DragScrollTimer.Stop();
				return;
			}

			// The sign is inverted because a positive wheel delta scrolls up; DoDragScroll maps
			// delta greater than 0 to direction -1.
			this.dragScrollLines = sign * -1;

            
			this.dragScrollInterval = this.GetDragScrollTimerInterval( magnitude );

			                
			this.DragScrollTimer.Start();
		}

		// the purpose of this function is to (1) compute the time interval so that the amount of
		// time between one scroll-line and the next is equal to the distance from the mouse to
		// the bottom of the screen and (2) decrease the next scroll line interval relative to the
		// distance of the mouse from bottom of the screen.
		private int GetDragScrollTimerInterval( int distance )
		{
			int firstInterval = 250;
			int lastInterval = 5;

			// The integer division gives 50, so logInterval is ln 50, about 3.91.
			double logInterval = Math.Log( firstInterval / lastInterval );
           
			double pct = Screen.PrimaryScreen.WorkingArea.Height * .2;

			double factor = distance / pct;
           
			factor = Math.Abs( factor * logInterval );
			
			// The interval falls off exponentially with distance: at 0 it is 250 ms, and at 20% of
			// the working-area height it is 250/50 = 5 ms.
			int interval = (int) ( firstInterval / Math.Pow( Math.E, factor ) );

			// the minimum value of the timer is 1 ms (if not, then a 'start' will have no effect);
			interval = Math.Max( interval, 1 );

			return interval;
		}

		public void DoDragScroll( MouseEventArgs args )
		{
			int direction = args.Delta > 0 ? -1 : args.Delta < 0 ? 1 : 0;

			if ( direction != 0 )
			{
				// The delta is 120 per line, so one tick scrolls by dragScrollLines; a delta
				// smaller than the system step scrolls nothing.
				int lines = Math.Abs( args.Delta ) / SystemInformation.MouseWheelScrollDelta;

				int newValue = this.ScrollPosition;
				newValue += ( lines * direction );

				// The position goes through SetScrollPosition, so it is clamped to the bar's
				// range.
				this.SetScrollPosition( newValue );
			}
		}

		#endregion // DragScrollTimer

		#region Dispose

		/// <summary>
		/// Clean up the pseudo element hierarchy.
		/// </summary>
		public void Dispose( )
		{
			this.KillDragScrollTimer( true );

			if ( null != this.vScrollBar )
			{
				this.vScrollBar.Scroll -= new ScrollEventHandler( this.OnScroll );
				this.vScrollBar.ValueChanged -= new EventHandler( this.OnScrollValueChanged );

				// Need to dispose the scroll bar as well.
				//
				this.vScrollBar.Dispose( );
			}
		}

		#endregion // Dispose

		#region ScrollBarLook

		/// <summary>
		/// Returns or sets the look of the scrollbar. Returns null if the default look is being used.
		/// </summary>
		public ScrollBarLook ScrollBarLook
		{
			get
			{
				return this.VScrollBarInfo.ScrollBarLook;
			}
			set
			{
				this.VScrollBarInfo.ScrollBarLook = value;
			}
		}

		#endregion // ScrollBarLook

		#region ViewStyle

		// Used to render flat scrollbars properly when FlatMode is on.
		// 
		/// <summary>
		/// Returns or sets the view style of the scrollbar to render in.
		/// </summary>
		public ScrollBarViewStyle ViewStyle
		{
			get
			{
				return this.VScrollBarInfo.ViewStyle;
			}
			set
			{
				this.VScrollBarInfo.ViewStyle = value;
			}
		}

		#endregion // ViewStyle

		/// <summary>
		/// Resolved value for MaxDropDownItems from the user set MaxDropDownItems and the height of the control.
		/// </summary>
		public int MaxDropDownItemsResolved
		{
			get
			{
				// Before the drop-down has a height or is shown there is nothing to fit, so the
				// user value is returned unchanged.
				if ( control.Height == 0 || !control.Visible )
					return control.MaxDropDownItems;

				Size clientAreaSize = ValueListItemMetrics.GetItemAreaSize( control );
				int targetHeight = clientAreaSize.Height;

				int maxDropDownItems = control.MaxDropDownItems;

				int itemHeight = control.GetItemHeight( );
				int requiredHeight = itemHeight * maxDropDownItems;
				if ( requiredHeight <= targetHeight )
					return maxDropDownItems;

				int diff = requiredHeight - targetHeight;
				// Enough whole items are dropped to fit; for example, 8 items of 20 px in 150 px
				// need 160, so diff rounds 10/20 up to 1, leaving 7.
				diff = (int)Math.Ceiling( (double)diff / (double)itemHeight );

				// At least one item is always allowed, even if none fits.
				maxDropDownItems = Math.Max( maxDropDownItems - diff, 1 );

				return maxDropDownItems;
			}
		}
	}
}
