using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// Base class of controls that draw and take their input through an element tree under a
	/// <see cref="ControlUIElementBase"/>.
	/// </summary>
	public abstract class UltraControlBase : Control, IUltraControl, IUltraControlElement
	{
		#region Member Variables

		private static readonly object EVENT_MOUSEENTERELEMENT = new object();
		private static readonly object EVENT_MOUSELEAVEELEMENT = new object();

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the control: it draws everything itself, double buffered.
		/// </summary>
		protected UltraControlBase()
		{
			this.SetStyle( ControlStyles.UserPaint, true );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.Opaque, true );
			this.SetStyle( ControlStyles.DoubleBuffer, true );
			this.SetStyle( ControlStyles.ResizeRedraw, true );
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Occurs when the mouse enters an element.
		/// </summary>
		[LocalizedCategory( "LC_Mouse" )]
		public event UIElementEventHandler MouseEnterElement
		{
			add { this.Events.AddHandler( EVENT_MOUSEENTERELEMENT, value ); }
			remove { this.Events.RemoveHandler( EVENT_MOUSEENTERELEMENT, value ); }
		}

		/// <summary>
		/// Occurs when the mouse leaves an element.
		/// </summary>
		[LocalizedCategory( "LC_Mouse" )]
		public event UIElementEventHandler MouseLeaveElement
		{
			add { this.Events.AddHandler( EVENT_MOUSELEAVEELEMENT, value ); }
			remove { this.Events.RemoveHandler( EVENT_MOUSELEAVEELEMENT, value ); }
		}

		/// <summary>
		/// Raises MouseEnterElement.
		/// </summary>
		protected virtual void OnMouseEnterElement( UIElementEventArgs e )
		{
			UIElementEventHandler handler = (UIElementEventHandler)this.Events[ EVENT_MOUSEENTERELEMENT ];

			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Raises MouseLeaveElement.
		/// </summary>
		protected virtual void OnMouseLeaveElement( UIElementEventArgs e )
		{
			UIElementEventHandler handler = (UIElementEventHandler)this.Events[ EVENT_MOUSELEAVEELEMENT ];

			if ( null != handler )
				handler( this, e );
		}

		#endregion //Events

		#region Properties

		/// <summary>
		/// The root element of the control.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement { get; }

		/// <summary>
		/// The component role that styles the control; none by default.
		/// </summary>
		protected virtual ComponentRole ComponentRole
		{
			get { return null; }
		}

		/// <summary>
		/// The cursor of the element under the mouse, else the control's own.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				ControlUIElementBase element = this.ControlUIElement;
				Cursor cursor = null != element ? element.CurrentCursor : null;

				return null != cursor ? cursor : base.Cursor;
			}
			set { base.Cursor = value; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns true if a control should draw through a buffer: unless its back color is
		/// translucent, which needs the parent to show through.
		/// </summary>
		public static bool ShouldUseDoubleBuffer( bool useOsThemes, AlphaBlendMode alphaBlendMode, bool translucentBackColor )
		{
			return ! translucentBackColor;
		}

		/// <summary>
		/// Called when the application style changes: the elements are positioned and drawn again.
		/// </summary>
		internal protected virtual void OnAppStyleChanged()
		{
			ControlUIElementBase element = this.ControlUIElement;

			if ( null != element )
				element.DirtyChildElements( true );

			this.Invalidate();
		}

		/// <summary>
		/// Draws the element tree.
		/// </summary>
		protected override void OnPaint( PaintEventArgs pe )
		{
			ControlUIElementBase element = this.ControlUIElement;

			if ( null != element )
				element.Draw( pe.Graphics, pe.ClipRectangle, ! this.GetStyle( ControlStyles.DoubleBuffer ), AlphaBlendMode.Disabled );

			base.OnPaint( pe );
		}

		#endregion //Methods

		#region Event Routing

		/// <summary>Routes the key into the element tree unless a handler took it.</summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );

			if ( ! e.Handled )
				Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.KeyDown, e );
		}

		/// <summary>Routes the click into the element tree.</summary>
		protected override void OnClick( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Click, e );
			base.OnClick( e );
		}

		/// <summary>Routes the double click into the element tree.</summary>
		protected override void OnDoubleClick( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.DoubleClick, e );
			base.OnDoubleClick( e );
		}

		/// <summary>Routes the font change into the element tree.</summary>
		protected override void OnFontChanged( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.FontChanged, e );
			base.OnFontChanged( e );
		}

		/// <summary>Routes the focus into the element tree.</summary>
		protected override void OnGotFocus( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.GotFocus, e );
			base.OnGotFocus( e );
		}

		/// <summary>Routes the loss of focus into the element tree.</summary>
		protected override void OnLostFocus( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.LostFocus, e );
			base.OnLostFocus( e );
		}

		/// <summary>Routes the mouse button into the element tree.</summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseDown, e );
			base.OnMouseDown( e );
		}

		/// <summary>Routes the mouse into the element tree.</summary>
		protected override void OnMouseEnter( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseEnter, e );
			base.OnMouseEnter( e );
		}

		/// <summary>Routes the mouse into the element tree.</summary>
		protected override void OnMouseHover( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseHover, e );
			base.OnMouseHover( e );
		}

		/// <summary>Routes the mouse into the element tree.</summary>
		protected override void OnMouseLeave( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseLeave, e );
			base.OnMouseLeave( e );
		}

		/// <summary>Routes the mouse into the element tree.</summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseMove, e );
			base.OnMouseMove( e );
		}

		/// <summary>Routes the mouse button into the element tree.</summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseUp, e );
			base.OnMouseUp( e );
		}

		/// <summary>Routes the parent change into the element tree.</summary>
		protected override void OnParentChanged( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.ParentChanged, e );
			base.OnParentChanged( e );
		}

		/// <summary>Routes the size change into the element tree.</summary>
		protected override void OnResize( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Resize, e );
			base.OnResize( e );
		}

		/// <summary>Routes the visibility change into the element tree.</summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.VisibleChanged, e );
			base.OnVisibleChanged( e );
		}

		#endregion //Event Routing

		#region IUltraControl

		IUIElementDrawFilter IUltraControl.DrawFilter
		{
			get { return null; }
		}

		IUIElementCreationFilter IUltraControl.CreationFilter
		{
			get { return null; }
		}

		IUIElementCursorFilter IUltraControl.CursorFilter
		{
			get { return null; }
		}

		ISelectionManager IUltraControl.SelectionManager
		{
			get { return null; }
		}

		bool IUltraControl.IsFlatMode
		{
			get { return false; }
		}

		bool IUltraControl.SupportThemes
		{
			get { return XPThemes.ThemesSupported; }
		}

		Cursor IUltraControl.DefaultCursor
		{
			get { return base.Cursor; }
		}

		ComponentRole IUltraControl.ComponentRole
		{
			get { return this.ComponentRole; }
		}

		void IUltraControl.FireMouseEnterElement( UIElementEventArgs e )
		{
			this.OnMouseEnterElement( e );
		}

		void IUltraControl.FireMouseLeaveElement( UIElementEventArgs e )
		{
			this.OnMouseLeaveElement( e );
		}

		#endregion //IUltraControl

		#region IUltraControlElement

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get { return this.ControlUIElement; }
		}

		#endregion //IUltraControlElement
	}
}
