using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// A drawn part of a control. Elements form a tree under the control's
	/// <see cref="ControlUIElementBase"/>: each positions its children, draws itself and them,
	/// and takes the mouse input that reaches it.
	/// </summary>
	public abstract class UIElement : IDisposable
	{
		#region Member Variables

		/// <summary>
		/// The parent element; null for the root.
		/// </summary>
		protected UIElement parentElement;

		/// <summary>
		/// The element's rectangle in the control's client coordinates.
		/// </summary>
		protected Rectangle rectValue;

		/// <summary>
		/// True when the child elements have to be positioned again before they are used.
		/// </summary>
		protected bool childElementsCollectionDirty = true;

		private IToolTipItem toolTipItem;

		private UIElementsCollection childElements = null;
		private object primaryContext = null;
		private AccessibleObject accessibilityInstance = null;
		private bool isDrawing = false;
		private bool disposed = false;
		private bool enabled = true;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates an element under the given parent.
		/// </summary>
		protected UIElement( UIElement parent )
		{
			this.parentElement = parent;
		}

		#endregion //Constructor

		#region Tree

		/// <summary>
		/// The parent element; null for the root.
		/// </summary>
		public UIElement Parent
		{
			get { return this.parentElement; }
		}

		/// <summary>
		/// The child elements; the collection is created on first use.
		/// </summary>
		public UIElementsCollection ChildElements
		{
			get
			{
				if ( null == this.childElements )
					this.childElements = new UIElementsCollection( 2 );

				return this.childElements;
			}
		}

		/// <summary>
		/// Returns true if the child collection has been created.
		/// </summary>
		public bool HasChildElementsCollection
		{
			get { return null != this.childElements; }
		}

		/// <summary>
		/// Returns true if the element has child elements.
		/// </summary>
		public bool HasChildElements
		{
			get { return null != this.childElements && this.childElements.Count > 0; }
		}

		/// <summary>
		/// The control the element belongs to; null if it is not in a control's tree.
		/// </summary>
		public virtual Control Control
		{
			get { return null != this.parentElement ? this.parentElement.Control : null; }
		}

		/// <summary>
		/// The object the element represents.
		/// </summary>
		public object PrimaryContext
		{
			get { return this.primaryContext; }
			set { this.primaryContext = value; }
		}

		/// <summary>
		/// Returns the element's primary context.
		/// </summary>
		public object GetContext()
		{
			return this.primaryContext;
		}

		/// <summary>
		/// Returns the primary context of this element if it is of the given type, else, when
		/// asked to, that of the nearest ancestor whose context is; null if there is none.
		/// </summary>
		public object GetContext( Type type, bool checkParentElementContexts )
		{
			for ( UIElement element = this; null != element; element = element.parentElement )
			{
				if ( type.IsInstanceOfType( element.primaryContext ) )
					return element.primaryContext;

				if ( ! checkParentElementContexts )
					break;
			}

			return null;
		}

		/// <summary>
		/// Returns the nearest ancestor of the given type, or null.
		/// </summary>
		public UIElement GetAncestor( Type type )
		{
			for ( UIElement element = this.parentElement; null != element; element = element.parentElement )
			{
				if ( type.IsInstanceOfType( element ) )
					return element;
			}

			return null;
		}

		/// <summary>
		/// Returns the first descendant of the given type, searching depth first, or null.
		/// </summary>
		public UIElement GetDescendant( Type type )
		{
			this.PositionChildElementsIfDirty();

			if ( ! this.HasChildElements )
				return null;

			foreach ( UIElement child in this.childElements )
			{
				if ( type.IsInstanceOfType( child ) )
					return child;

				UIElement descendant = child.GetDescendant( type );

				if ( null != descendant )
					return descendant;
			}

			return null;
		}

		#endregion //Tree

		#region Rectangles

		/// <summary>
		/// The element's rectangle in the control's client coordinates. Changing it positions the
		/// children again.
		/// </summary>
		public Rectangle Rect
		{
			get { return this.rectValue; }
			set
			{
				if ( this.rectValue == value )
					return;

				this.rectValue = value;
				this.childElementsCollectionDirty = true;
			}
		}

		/// <summary>
		/// The rectangle inside the element's borders.
		/// </summary>
		public Rectangle RectInsideBorders
		{
			get
			{
				UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( this.BorderStyle, this.BorderSides );
				Rectangle rect = this.rectValue;

				return new Rectangle( rect.X + borders.Left, rect.Y + borders.Top,
					Math.Max( 0, rect.Width - borders.Left - borders.Right ),
					Math.Max( 0, rect.Height - borders.Top - borders.Bottom ) );
			}
		}

		/// <summary>
		/// The visible part of the element: its rectangle clipped by its ancestors.
		/// </summary>
		public Rectangle ClipRect
		{
			get
			{
				Rectangle rect = this.rectValue;

				for ( UIElement element = this.parentElement; null != element; element = element.parentElement )
					rect.Intersect( element.rectValue );

				return rect;
			}
		}

		/// <summary>
		/// The style of the element's border.
		/// </summary>
		public virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
			set { }
		}

		/// <summary>
		/// The sides on which the border is drawn.
		/// </summary>
		public virtual Border3DSide BorderSides
		{
			get { return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom; }
			set { }
		}

		/// <summary>
		/// Gets or sets whether the element is enabled; it is only while all its ancestors are.
		/// </summary>
		public virtual bool Enabled
		{
			get { return this.enabled && ( null == this.parentElement || this.parentElement.Enabled ); }
			set { this.enabled = value; }
		}

		/// <summary>
		/// The root element of the element's control, or null if the element is not in a tree
		/// under one.
		/// </summary>
		public ControlUIElementBase ControlElement
		{
			get
			{
				UIElement element = this;

				while ( null != element.parentElement )
					element = element.parentElement;

				return element as ControlUIElementBase;
			}
		}

		/// <summary>
		/// The application-style role the element is drawn with, or null; elements that take
		/// their look from a role return it.
		/// </summary>
		public virtual UIRole UIRole
		{
			get { return null; }
		}

		/// <summary>
		/// Gives the element's tool tip, or null for none.
		/// </summary>
		public IToolTipItem ToolTipItem
		{
			get { return this.toolTipItem; }
			set { this.toolTipItem = value; }
		}

		/// <summary>
		/// The selectable item the element belongs to; that of its parent by default.
		/// </summary>
		public virtual ISelectableItem SelectableItem
		{
			get { return null != this.parentElement ? this.parentElement.SelectableItem : null; }
		}

		#endregion //Rectangles

		#region Child Positioning

		/// <summary>
		/// Marks the child elements for positioning before they are next used.
		/// </summary>
		public void DirtyChildElements()
		{
			this.DirtyChildElements( true );
		}

		/// <summary>
		/// Marks the child elements for positioning before they are next used, and invalidates
		/// the element when asked to.
		/// </summary>
		public void DirtyChildElements( bool invalidate )
		{
			this.childElementsCollectionDirty = true;

			if ( invalidate )
				this.Invalidate();
		}

		/// <summary>
		/// Positions the child elements if they are marked dirty, and verifies theirs.
		/// </summary>
		public void VerifyChildElements()
		{
			this.PositionChildElementsIfDirty();

			if ( this.HasChildElements )
			{
				foreach ( UIElement child in this.childElements )
					child.VerifyChildElements();
			}
		}

		// Positions the child elements if they are marked dirty. The walks that visit each child
		// in turn (drawing, hit testing, searching) call it on each, so none walks a subtree twice.
		private void PositionChildElementsIfDirty()
		{
			if ( this.childElementsCollectionDirty )
			{
				this.childElementsCollectionDirty = false;
				this.PositionChildElements();
			}
		}

		/// <summary>
		/// Creates and positions the child elements. Does nothing by default.
		/// </summary>
		protected virtual void PositionChildElements()
		{
		}

		#endregion //Child Positioning

		#region Drawing

		/// <summary>
		/// Returns true while the element is drawing.
		/// </summary>
		public bool IsDrawing
		{
			get { return this.isDrawing; }
		}

		/// <summary>
		/// Invalidates the element's rectangle in its control.
		/// </summary>
		public void Invalidate()
		{
			Control control = this.Control;

			if ( null != control && ! control.IsDisposed && control.IsHandleCreated )
				control.Invalidate( this.rectValue );
		}

		/// <summary>
		/// Resolves the element's appearance: the values it sets itself, then those it inherits.
		/// By default the element sets none and asks its parent for the values that are
		/// inherited (fore colors, font, text alignment and trimming, cursor).
		/// </summary>
		protected virtual void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null == this.parentElement )
				return;

			AppearancePropFlags inherited = requestedProps & ( AppearancePropFlags.ForeColor | AppearancePropFlags.ForeColorDisabled |
				AppearancePropFlags.FontData | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign |
				AppearancePropFlags.TextTrimming | AppearancePropFlags.Cursor );

			if ( 0 == inherited )
				return;

			AppearancePropFlags remaining = inherited;
			this.parentElement.ResolveParentAppearance( ref appearance, ref remaining );
			requestedProps &= ~( inherited & ~remaining );
		}

		/// <summary>
		/// Resolves the requested values of this element's appearance into the data, clearing the
		/// flag of each value supplied. Child elements call it on their parent to inherit values.
		/// </summary>
		public void ResolveParentAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Draws the element and its children within the invalid rectangle.
		/// </summary>
		internal void DrawElement( Graphics g, Rectangle invalidRect )
		{
			this.PositionChildElementsIfDirty();

			// The parent passes its own clip, so the element's rectangle within it is its ClipRect.
			Rectangle clip = this.rectValue;
			clip.Intersect( invalidRect );

			if ( clip.Width <= 0 || clip.Height <= 0 )
				return;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
			this.InitAppearance( ref appearance, ref requestedProps );

			UIElementDrawParams drawParams = new UIElementDrawParams( g, this, clip, appearance );
			GraphicsState state = g.Save();
			this.isDrawing = true;

			try
			{
				g.SetClip( clip, CombineMode.Intersect );

				bool themed = this.DrawTheme( ref drawParams );

				if ( ! themed )
					this.DrawBackColor( ref drawParams );

				this.DrawImage( ref drawParams );

				if ( ! themed )
					this.DrawBorders( ref drawParams );

				this.DrawForeground( ref drawParams );

				if ( this.HasChildElements )
				{
					foreach ( UIElement child in this.childElements )
						child.DrawElement( g, clip );
				}

				this.OnAfterDraw( ref drawParams );
			}
			finally
			{
				this.isDrawing = false;
				g.Restore( state );
			}
		}

		/// <summary>
		/// Draws the element with the operating system's theme; returns false if it did not,
		/// which it does not by default.
		/// </summary>
		protected virtual bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return false;
		}

		/// <summary>
		/// Fills the element's rectangle with its back color.
		/// </summary>
		protected virtual void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawBackColor( this.rectValue );
		}

		/// <summary>
		/// Draws the appearance's image inside the borders, placed by the image alignment.
		/// </summary>
		protected virtual void DrawImage( ref UIElementDrawParams drawParams )
		{
			Image image = drawParams.AppearanceData.GetImage( null );

			if ( null == image )
				return;

			Rectangle workRect = this.RectInsideBorders;
			Rectangle imageRect = new Rectangle( workRect.Location, image.Size );
			DrawUtility.AdjustHAlign( drawParams.AppearanceData.ImageHAlign, ref imageRect, workRect );
			DrawUtility.AdjustVAlign( drawParams.AppearanceData.ImageVAlign, ref imageRect, workRect );
			drawParams.DrawImage( image, imageRect, false, null, true );
		}

		/// <summary>
		/// Draws the element's border in the appearance's border color.
		/// </summary>
		protected virtual void DrawBorders( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawBorders( this.BorderStyle, this.BorderSides, drawParams.AppearanceData.BorderColor, this.rectValue, this.ClipRect );
		}

		/// <summary>
		/// Draws the element's foreground. Does nothing by default.
		/// </summary>
		protected virtual void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Called after the element and its children are drawn. Does nothing by default.
		/// </summary>
		protected virtual void OnAfterDraw( ref UIElementDrawParams drawParams )
		{
		}

		#endregion //Drawing

		#region Hit Testing

		/// <summary>
		/// Returns true if the point is in the element: in its visible part, or in its whole
		/// rectangle when clipping is ignored. An element has no adjustable area, so a check of
		/// the adjustable area alone is false.
		/// </summary>
		public bool PointInElement( Point point, bool checkAdjustableAreaOnly, bool ignoreClipping )
		{
			if ( checkAdjustableAreaOnly )
				return false;

			return ( ignoreClipping ? this.rectValue : this.ClipRect ).Contains( point );
		}

		/// <summary>
		/// Returns the deepest element at the point, or null if the point is outside this element.
		/// </summary>
		public UIElement ElementFromPoint( Point point )
		{
			this.PositionChildElementsIfDirty();

			if ( ! this.PointInElement( point, false, false ) )
				return null;

			if ( this.HasChildElements )
			{
				for ( int i = this.childElements.Count - 1; i >= 0; i-- )
				{
					UIElement element = this.childElements[ i ].ElementFromPoint( point );

					if ( null != element )
						return element;
				}
			}

			return this;
		}

		/// <summary>
		/// Returns the deepest element at the point that wants the given input: the element at the
		/// point or its nearest ancestor that does; null if none does.
		/// </summary>
		public UIElement ElementFromPoint( Point point, UIElementInputType inputType )
		{
			for ( UIElement element = this.ElementFromPoint( point ); null != element; element = element.parentElement )
			{
				if ( element.WantsInputNotification( inputType, point ) )
					return element;

				if ( element == this )
					break;
			}

			return null;
		}

		/// <summary>
		/// Returns true if the element wants to be told of the given input at the point; true by
		/// default.
		/// </summary>
		protected virtual bool WantsInputNotification( UIElementInputType inputType, Point point )
		{
			return true;
		}

		#endregion //Hit Testing

		#region Mouse

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected internal virtual void OnMouseEnter()
		{
		}

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected internal virtual void OnMouseLeave()
		{
		}

		/// <summary>
		/// Called when the mouse moves over the element, or anywhere while it has the capture.
		/// </summary>
		protected internal virtual void OnMouseMove( MouseEventArgs e )
		{
		}

		/// <summary>
		/// Called when a mouse button goes down on the element. Setting captureMouseForElement
		/// to an element sends it the mouse until the button goes up. Returns true if handled.
		/// </summary>
		protected internal virtual bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return false;
		}

		/// <summary>
		/// Called when a mouse button goes up on the element or while it has the capture.
		/// Returns true if handled.
		/// </summary>
		protected internal virtual bool OnMouseUp( MouseEventArgs e )
		{
			return false;
		}

		/// <summary>
		/// Called when the element is clicked: the button went down and up on it.
		/// </summary>
		protected internal virtual void OnClick()
		{
		}

		/// <summary>
		/// Called when the element is double clicked.
		/// </summary>
		protected internal virtual void OnDoubleClick( bool adjustableArea )
		{
		}

		#endregion //Mouse

		#region Accessibility

		/// <summary>
		/// The element's accessible object, created on first use.
		/// </summary>
		public virtual AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( null == this.accessibilityInstance )
					this.accessibilityInstance = new UIElementAccessibleObject( this );

				return this.accessibilityInstance;
			}
		}

		/// <summary>
		/// The accessible object that stands for the element: its own if it is accessible, else
		/// that of its nearest accessible ancestor, else that of its control.
		/// </summary>
		public AccessibleObject AccessibilityInstanceResolved
		{
			get
			{
				for ( UIElement element = this; null != element; element = element.parentElement )
				{
					if ( element.IsAccessibleElement )
						return element.AccessibilityInstance;
				}

				Control control = this.Control;

				return null != control ? control.AccessibilityObject : null;
			}
		}

		/// <summary>
		/// Returns true if the element is exposed to accessibility clients; false by default.
		/// </summary>
		public virtual bool IsAccessibleElement
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the accessible object at the point given in screen coordinates; null if it is
		/// outside the element.
		/// </summary>
		public AccessibleObject HitTest( int x, int y )
		{
			Control control = this.Control;

			if ( null == control )
				return null;

			UIElement element = this.ElementFromPoint( control.PointToClient( new Point( x, y ) ) );

			return null != element ? element.AccessibilityInstanceResolved : null;
		}

		/// <summary>
		/// Returns the accessible object in the given direction: a first or last accessible child,
		/// or the previous or next accessible sibling; null if there is none.
		/// </summary>
		public AccessibleObject Navigate( AccessibleNavigation navdir )
		{
			switch ( navdir )
			{
				case AccessibleNavigation.FirstChild:
				case AccessibleNavigation.LastChild:
					return FindAccessible( this, -1, AccessibleNavigation.FirstChild == navdir );

				case AccessibleNavigation.Next:
				case AccessibleNavigation.Right:
				case AccessibleNavigation.Down:
				case AccessibleNavigation.Previous:
				case AccessibleNavigation.Left:
				case AccessibleNavigation.Up:
					if ( null == this.parentElement )
						return null;

					bool forward = AccessibleNavigation.Next == navdir || AccessibleNavigation.Right == navdir || AccessibleNavigation.Down == navdir;
					return FindAccessible( this.parentElement, this.parentElement.ChildElements.IndexOf( this ), forward );
			}

			return null;
		}

		private static AccessibleObject FindAccessible( UIElement parent, int fromIndex, bool forward )
		{
			if ( ! parent.HasChildElements )
				return null;

			UIElementsCollection children = parent.childElements;
			int start = fromIndex < 0 ? ( forward ? 0 : children.Count - 1 ) : fromIndex + ( forward ? 1 : -1 );

			for ( int i = start; i >= 0 && i < children.Count; i += forward ? 1 : -1 )
			{
				if ( children[ i ].IsAccessibleElement )
					return children[ i ].AccessibilityInstance;
			}

			return null;
		}

		#endregion //Accessibility

		#region Dispose

		/// <summary>
		/// Disposes the element and its children.
		/// </summary>
		public void Dispose()
		{
			if ( this.disposed )
				return;

			this.disposed = true;

			if ( null != this.childElements )
				this.childElements.DisposeElements();

			this.OnDispose();
		}

		/// <summary>
		/// Called once when the element is disposed. Does nothing by default.
		/// </summary>
		protected virtual void OnDispose()
		{
		}

		#endregion //Dispose
	}
}
