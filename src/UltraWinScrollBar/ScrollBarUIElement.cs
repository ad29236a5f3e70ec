/*
 * Lays out and runs a scroll bar in two levels: the bar puts the arrow buttons (and the min and
 * max buttons when the style info resolves them as shown) at its ends and a track element between
 * them, and the track, when it is positioned, calls back into the bar to place the thumb and the
 * track sections. Each layout pass saves the old children, clears the list, and reuses the child
 * whose type and PrimaryContext match a part, creating one only when none does. Part clicks go
 * through OnPartClick to ScrollBarInfo actions, thumb drags become ScrollTo calls, and both then
 * dirty the children so the next layout reflects the new value. Every part takes its role, button
 * style and appearance from the one lazily created ScrollBarStyleInfo.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A scroll bar drawn in an element tree: the arrow buttons (and the min and max buttons when
	/// shown) at its ends, and between them the track with the thumb and the track sections on
	/// either side of it. Clicks, held buttons and thumb drags change the ScrollBarInfo's value;
	/// each part takes its appearance from the bar's ScrollBarStyleInfo.
	/// </summary>
	public class ScrollBarUIElement : UIElement
	{
		#region Member Variables

		/// <summary>
		/// Shared state: layout reads its range, value and LargeChange, and clicks and drags change
		/// its value.
		/// </summary>
		private ScrollBarInfo scrollInfo;
		/// <summary>
		/// Created on first read of StyleInfo; every child element resolves its look through this
		/// one instance.
		/// </summary>
		private ScrollBarStyleInfo styleInfo = null;
		/// <summary>
		/// Set by OnMouseEnter and cleared by OnMouseLeave; read through IsMouseOverElement.
		/// </summary>
		private bool mouseOver = false;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the element of the given scroll bar.
		/// </summary>
		public ScrollBarUIElement( UIElement parent, ScrollBarInfo scrollInfo ) : base( parent )
		{
			this.scrollInfo = scrollInfo;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>The state of the bar.</summary>
		public ScrollBarInfo ScrollInfo
		{
			get { return this.scrollInfo; }
		}

		/// <summary>The look of the bar, or null.</summary>
		public ScrollBarLook ScrollLook
		{
			get { return this.scrollInfo.ScrollBarLook; }
		}

		/// <summary>Vertical or horizontal.</summary>
		public Orientation Orientation
		{
			get { return this.scrollInfo.Orientation; }
		}

		/// <summary>Returns true while the mouse is over the bar.</summary>
		public bool IsMouseOverElement
		{
			get { return this.mouseOver; }
		}

		/// <summary>The bar is enabled when its info and its parent are.</summary>
		public override bool Enabled
		{
			// Disabled if either the info or the base element is disabled; PositionTrackElements
			// then places no thumb.
			get { return this.scrollInfo.Enabled && base.Enabled; }
			set { base.Enabled = value; }
		}

		internal ScrollBarStyleInfo StyleInfo
		{
			get
			{
				// The bar itself is handed to the style info, so one instance serves the bar and
				// all its parts.
				if ( null == this.styleInfo )
					this.styleInfo = new ScrollBarStyleInfo( this );

				return this.styleInfo;
			}
		}

		private bool IsVertical
		{
			get { return Orientation.Vertical == this.Orientation; }
		}

		/// <summary>The role the bar takes its look from, or null.</summary>
		public override UIRole UIRole
		{
			get { return this.StyleInfo.GetRole( ScrollBarItem.ScrollBar ); }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the component role of the bar's control, or null.
		/// </summary>
		public ComponentRole GetComponentRole()
		{
			IUltraControl control = this.Control as IUltraControl;

			return null != control ? control.ComponentRole : null;
		}

		/// <summary>
		/// Takes the bar's appearance from the style info.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.StyleInfo.ResolveAppearance( ScrollBarItem.ScrollBar, UIElementButtonState.None, ref appearance, ref requestedProps );
		}

		/// <summary>Tracks the mouse entering the bar.</summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;
		}

		/// <summary>Tracks the mouse leaving the bar.</summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;
		}

		/// <summary>
		/// Positions the buttons at the ends, then the thumb and the two track sections.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are copied before Clear so that Find can reuse them; the copy is
			// null when there were none.
			ArrayList oldElements = this.HasChildElements ? new ArrayList( this.ChildElements ) : null;
			this.ChildElements.Clear();

			Rectangle rect = this.RectInsideBorders;
			bool vertical = this.IsVertical;
			int length = vertical ? rect.Height : rect.Width;
			int thickness = vertical ? rect.Width : rect.Height;

			// A bar with no length or no thickness keeps no children at all.
			if ( length <= 0 || thickness <= 0 )
				return;

			int buttonCount = this.StyleInfo.ShowMinMaxButtonsResolved ? 4 : 2;
			// Buttons are square unless they would not fit: with a thickness of 17 and four
			// buttons, a length of 100 gives min(17, 25) = 17, but a length of 40 gives min(17,
			// 10) = 10.
			int buttonLength = Math.Min( thickness, length / buttonCount );
			int start = vertical ? rect.Top : rect.Left;
			int end = start + length;

			// The min and max buttons take the outermost ends, so the arrow buttons are placed
			// just inside them.
			if ( 4 == buttonCount )
			{
				this.AddButton( this, oldElements, vertical ? ScrollBarItem.MinMaxUp : ScrollBarItem.MinMaxLeft, rect, start, buttonLength );
				start += buttonLength;
				end -= buttonLength;
				this.AddButton( this, oldElements, vertical ? ScrollBarItem.MinMaxDown : ScrollBarItem.MinMaxRight, rect, end, buttonLength );
			}

			this.AddButton( this, oldElements, vertical ? ScrollBarItem.ArrowUp : ScrollBarItem.ArrowLeft, rect, start, buttonLength );
			start += buttonLength;
			end -= buttonLength;
			this.AddButton( this, oldElements, vertical ? ScrollBarItem.ArrowDown : ScrollBarItem.ArrowRight, rect, end, buttonLength );

			// Whatever the buttons leave is the track: a length of 100 with four buttons of 17
			// leaves 100 - 68 = 32.
			int trackLength = end - start;

			// When the buttons use the whole length, no track is added, so there is no thumb
			// either.
			if ( trackLength <= 0 )
				return;

			TrackUIElement track = Find( oldElements, typeof( TrackUIElement ), ScrollBarItem.Track ) as TrackUIElement;

			if ( null == track )
				track = new TrackUIElement( this );

			track.Rect = Span( rect, vertical, start, trackLength );
			// Marking the track's children dirty makes it position them again, which reaches
			// PositionTrackElements with the new track rectangle.
			track.DirtyChildElements( false );
			this.ChildElements.Add( track );
		}

		/// <summary>
		/// Positions the thumb and the track sections on either side of it in the track.
		/// </summary>
		private void PositionTrackElements( TrackUIElement track )
		{
			ArrayList oldElements = track.HasChildElements ? new ArrayList( track.ChildElements ) : null;
			track.ChildElements.Clear();

			Rectangle rect = track.Rect;
			bool vertical = this.IsVertical;
			int start = vertical ? rect.Top : rect.Left;
			int trackLength = vertical ? rect.Height : rect.Width;
			int end = start + trackLength;
			// The thumb's travel spans Minimum to MaximumDragValue, not to Maximum.
			int range = this.scrollInfo.MaximumDragValue - this.scrollInfo.Minimum;

			// With no travel, or when disabled, the track keeps no thumb and no sections and is
			// drawn empty.
			if ( range <= 0 || ! this.Enabled )
				return;

			int totalRange = Math.Max( 1, this.scrollInfo.Maximum - this.scrollInfo.Minimum + 1 );
			// The thumb takes LargeChange's share of the track, never less than the resolved
			// minimum extent and never more than the track; with Minimum 0, Maximum 99,
			// LargeChange 10 and a track of 200, it is 200 * 10 / 100 = 20.
			int thumbLength = Math.Max( this.StyleInfo.MinThumbExtentResolved, trackLength * Math.Max( 1, this.scrollInfo.LargeChange ) / totalRange );
			thumbLength = Math.Min( thumbLength, trackLength );
			// The long cast keeps the product from overflowing int. With a track of 200, a thumb
			// of 20, MaximumDragValue 90 and Value 45, the thumb starts 180 * 45 / 90 = 90 past
			// the track start.
			int thumbStart = start + (int)( (long)( trackLength - thumbLength ) * ( this.scrollInfo.Value - this.scrollInfo.Minimum ) / range );

			// The section before the thumb is added only when it has a length; at the minimum
			// value it is left out.
			if ( thumbStart > start )
				this.AddButton( track, oldElements, vertical ? ScrollBarItem.SubTrackUp : ScrollBarItem.SubTrackLeft, rect, start, thumbStart - start );

			ThumbUIElement thumb = Find( oldElements, typeof( ThumbUIElement ), ScrollBarItem.Thumb ) as ThumbUIElement;

			if ( null == thumb )
				thumb = new ThumbUIElement( this, track );

			thumb.Rect = Span( rect, vertical, thumbStart, thumbLength );
			track.ChildElements.Add( thumb );

			// Likewise, the section after the thumb is left out when the thumb reaches the end of
			// the track.
			if ( thumbStart + thumbLength < end )
				this.AddButton( track, oldElements, vertical ? ScrollBarItem.SubTrackDown : ScrollBarItem.SubTrackRight, rect, thumbStart + thumbLength, end - thumbStart - thumbLength );
		}

		// Adds the button of the part to the parent (the scroll bar, or the track for a track
		// section), reusing the old element of the part.
		private void AddButton( UIElement parent, ArrayList oldElements, ScrollBarItem item, Rectangle rect, int start, int length )
		{
			// The part is reused only if the old children hold an element of this type whose
			// PrimaryContext is this item.
			PartButtonUIElement button = Find( oldElements, typeof( PartButtonUIElement ), item ) as PartButtonUIElement;

			if ( null == button )
				button = new PartButtonUIElement( this, parent, item );

			button.Rect = Span( rect, this.IsVertical, start, length );
			parent.ChildElements.Add( button );
		}

		private static UIElement Find( ArrayList elements, Type type, ScrollBarItem item )
		{
			if ( null != elements )
			{
				foreach ( UIElement element in elements )
				{
					// The first element that matches both the type and the item wins; a null list
					// finds nothing.
					if ( type.IsInstanceOfType( element ) && object.Equals( element.PrimaryContext, item ) )
						return element;
				}
			}

			return null;
		}

		private static Rectangle Span( Rectangle rect, bool vertical, int start, int length )
		{
			// The rectangle runs along the bar from start for length and keeps the full thickness
			// of rect across it.
			return vertical ? new Rectangle( rect.Left, start, rect.Width, length ) : new Rectangle( start, rect.Top, length, rect.Height );
		}

		/// <summary>
		/// Moves the value for a click on a part, and positions the children again.
		/// </summary>
		private void OnPartClick( ScrollBarItem item )
		{
			// Items with no case here, such as the thumb or the track, change no value, but the
			// focus and re-layout steps below still run.
			switch ( item )
			{
				case ScrollBarItem.ArrowUp:
				case ScrollBarItem.ArrowLeft:
					this.scrollInfo.PerformAction( ScrollBarAction.SmallDecrement );
					break;
				case ScrollBarItem.ArrowDown:
				case ScrollBarItem.ArrowRight:
					this.scrollInfo.PerformAction( ScrollBarAction.SmallIncrement );
					break;
				case ScrollBarItem.SubTrackUp:
				case ScrollBarItem.SubTrackLeft:
					this.scrollInfo.PerformAction( ScrollBarAction.LargeDecrement );
					break;
				case ScrollBarItem.SubTrackDown:
				case ScrollBarItem.SubTrackRight:
					this.scrollInfo.PerformAction( ScrollBarAction.LargeIncrement );
					break;
				case ScrollBarItem.MinMaxUp:
				case ScrollBarItem.MinMaxLeft:
					this.scrollInfo.PerformAction( ScrollBarAction.First );
					break;
				case ScrollBarItem.MinMaxDown:
				case ScrollBarItem.MinMaxRight:
					this.scrollInfo.PerformAction( ScrollBarAction.Last );
					break;
			}

			// The control gets focus only when the info asks for it and the control can take
			// focus.
			if ( this.scrollInfo.SetFocusOnClick && null != this.Control && this.Control.CanFocus )
				this.Control.Focus();

			// Re-layout moves the thumb to the new value.
			this.DirtyChildElements();
		}

		#endregion //Methods

		#region PartButtonUIElement

		/// <summary>
		/// An arrow, min or max button, or a track section of the bar: clicking it (and holding
		/// it, except the min and max buttons) moves the value.
		/// </summary>
		private class PartButtonUIElement : ScrollButtonUIElement
		{
			private ScrollBarUIElement scrollBar;
			private ScrollBarItem item;

			internal PartButtonUIElement( ScrollBarUIElement scrollBar, UIElement parent, ScrollBarItem item )
				: base( parent, DirectionOf( item ), 50, 400 )
			{
				this.scrollBar = scrollBar;
				this.item = item;
				// The item is stored as PrimaryContext so Find can match this button on the next
				// layout.
				this.PrimaryContext = item;
				// Min and max buttons act once per click; the other parts keep repeating while
				// held.
				this.AutoScrollEnabled = ! this.IsMinMax;
				this.ElementClick += new UIElementEventHandler( this.OnPartClick );
			}

			private bool IsMinMax
			{
				// Both range checks depend on the declared order of ScrollBarItem, where the four
				// min and max items and the four track sections each sit together.
				get { return ScrollBarItem.MinMaxUp <= this.item && this.item <= ScrollBarItem.MinMaxRight; }
			}

			private bool IsTrack
			{
				get { return ScrollBarItem.SubTrackUp <= this.item && this.item <= ScrollBarItem.SubTrackRight; }
			}

			public override UIElementButtonStyle ButtonStyle
			{
				get { return this.scrollBar.StyleInfo.ButtonStyleResolved; }
			}

			public override UIRole UIRole
			{
				get { return this.scrollBar.StyleInfo.GetRole( this.item ); }
			}

			private static ScrollButton DirectionOf( ScrollBarItem item )
			{
				switch ( item )
				{
					case ScrollBarItem.ArrowUp:
					case ScrollBarItem.MinMaxUp:
					case ScrollBarItem.SubTrackUp:
						return ScrollButton.Up;
					case ScrollBarItem.ArrowDown:
					case ScrollBarItem.MinMaxDown:
					case ScrollBarItem.SubTrackDown:
						return ScrollButton.Down;
					case ScrollBarItem.ArrowLeft:
					case ScrollBarItem.MinMaxLeft:
					case ScrollBarItem.SubTrackLeft:
						return ScrollButton.Left;
					// Besides the right-hand parts, any other item also gets Right.
					default:
						return ScrollButton.Right;
				}
			}

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				this.scrollBar.StyleInfo.ResolveAppearance( this.item, this.ButtonState, ref appearance, ref requestedProps );
			}

			protected override void DrawBorders( ref UIElementDrawParams drawParams )
			{
				// Track sections are drawn without borders, so they blend into the track.
				if ( ! this.IsTrack )
					base.DrawBorders( ref drawParams );
			}

			protected override void DrawForeground( ref UIElementDrawParams drawParams )
			{
				// Track sections draw no foreground; the arrow and min and max buttons draw the
				// base foreground.
				if ( this.IsTrack )
					return;

				base.DrawForeground( ref drawParams );

				if ( this.IsMinMax )
				{
					Rectangle rect = this.RectInsideBorders;
					bool vertical = ScrollButton.Up == this.ScrollButtonType || ScrollButton.Down == this.ScrollButtonType;
					bool atStart = ScrollButton.Up == this.ScrollButtonType || ScrollButton.Left == this.ScrollButtonType;
					// A min or max button also gets a bar at its outer side: for a vertical button
					// 17 high, the offset is max(2, 17 / 5) = 3, so an up button's line is 3 below
					// its top.
					int offset = Math.Max( 2, ( vertical ? rect.Height : rect.Width ) / 5 );
					// A disabled button draws the bar in the system gray text color instead of the
					// resolved fore color.
					Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, this.Enabled ? drawParams.AppearanceData.ForeColor : SystemColors.GrayText );

					if ( vertical )
					{
						int y = atStart ? rect.Top + offset : rect.Bottom - offset - 1;
						drawParams.Graphics.DrawLine( pen, rect.Left + rect.Width / 4, y, rect.Right - rect.Width / 4 - 1, y );
					}
					else
					{
						int x = atStart ? rect.Left + offset : rect.Right - offset - 1;
						drawParams.Graphics.DrawLine( pen, x, rect.Top + rect.Height / 4, x, rect.Bottom - rect.Height / 4 - 1 );
					}
				}
			}

			private void OnPartClick( object sender, UIElementEventArgs e )
			{
				this.scrollBar.OnPartClick( this.item );
			}
		}

		#endregion //PartButtonUIElement

		#region TrackUIElement

		/// <summary>
		/// The track between the buttons; it holds the thumb and the track sections.
		/// </summary>
		private class TrackUIElement : UIElement
		{
			private ScrollBarUIElement scrollBar;

			internal TrackUIElement( ScrollBarUIElement scrollBar ) : base( scrollBar )
			{
				this.scrollBar = scrollBar;
				this.PrimaryContext = ScrollBarItem.Track;
			}

			public override UIRole UIRole
			{
				get { return this.scrollBar.StyleInfo.GetRole( ScrollBarItem.Track ); }
			}

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				this.scrollBar.StyleInfo.ResolveAppearance( ScrollBarItem.Track, UIElementButtonState.None, ref appearance, ref requestedProps );
			}

			protected override void PositionChildElements()
			{
				// The track has no layout of its own; the bar does it, since it holds the info and
				// the style info.
				this.scrollBar.PositionTrackElements( this );
			}
		}

		#endregion //TrackUIElement

		#region ThumbUIElement

		/// <summary>
		/// The thumb: dragging it moves the value in proportion to the track.
		/// </summary>
		private class ThumbUIElement : ButtonUIElementBase
		{
			private ScrollBarUIElement scrollBar;
			private Point dragStart;
			private int dragStartValue;
			private bool dragging = false;

			internal ThumbUIElement( ScrollBarUIElement scrollBar, UIElement track ) : base( track )
			{
				this.scrollBar = scrollBar;
				this.PrimaryContext = ScrollBarItem.Thumb;
			}

			public override UIElementButtonStyle ButtonStyle
			{
				get { return this.scrollBar.StyleInfo.ButtonStyleResolved; }
			}

			public override UIRole UIRole
			{
				get { return this.scrollBar.StyleInfo.GetRole( ScrollBarItem.Thumb ); }
			}

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				this.scrollBar.StyleInfo.ResolveAppearance( ScrollBarItem.Thumb, this.ButtonState, ref appearance, ref requestedProps );
			}

			protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
			{
				// The drag starts only if the base button accepts the mouse down; the start point
				// and value are saved as the basis for every move.
				if ( ! base.OnMouseDown( e, adjustableArea, ref captureMouseForElement ) )
					return false;

				this.dragging = true;
				this.dragStart = new Point( e.X, e.Y );
				this.dragStartValue = this.scrollBar.scrollInfo.Value;
				return true;
			}

			protected internal override void OnMouseMove( MouseEventArgs e )
			{
				base.OnMouseMove( e );

				if ( ! this.dragging )
					return;

				ScrollBarInfo info = this.scrollBar.scrollInfo;
				bool vertical = this.scrollBar.IsVertical;
				int trackLength = vertical ? this.Parent.Rect.Height : this.Parent.Rect.Width;

				// The drag maps the thumb's free travel onto the value range: with a track of 200,
				// a thumb of 20 and a range of 90, a move of 36 pixels gives round(36 * 90 / 180)
				// = 18 added to the start value.
				int free = trackLength - ( vertical ? this.Rect.Height : this.Rect.Width );
				int delta = vertical ? e.Y - this.dragStart.Y : e.X - this.dragStart.X;
				int range = info.MaximumDragValue - info.Minimum;
				// When the thumb fills the track there is no free travel, and the value stays at
				// its start.
				int newValue = free > 0 ? this.dragStartValue + (int)Math.Round( (double)delta * range / free ) : this.dragStartValue;

				// ThumbTrack is sent only when the value actually changes, and the track's
				// children are redone so the thumb follows.
				if ( newValue != info.Value )
				{
					info.ScrollTo( ScrollEventType.ThumbTrack, newValue );
					this.Parent.DirtyChildElements();
				}
			}

			protected internal override bool OnMouseUp( MouseEventArgs e )
			{
				if ( this.dragging )
				{
					this.dragging = false;
					ScrollBarInfo info = this.scrollBar.scrollInfo;
					// Releasing a drag reports ThumbPosition and then EndScroll, both with the
					// current value.
					info.ScrollTo( ScrollEventType.ThumbPosition, info.Value );
					info.ScrollTo( ScrollEventType.EndScroll, info.Value );
				}

				return base.OnMouseUp( e );
			}
		}

		#endregion //ThumbUIElement
	}
}
