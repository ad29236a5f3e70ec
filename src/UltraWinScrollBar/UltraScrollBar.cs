using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A scroll bar control: a <see cref="ScrollBarUIElement"/> filling the control, over a
	/// <see cref="ScrollBarInfo"/> and a <see cref="ScrollBarLook"/>. Its component role is
	/// "UltraScrollBar".
	/// </summary>
	public class UltraScrollBar : UltraControlBase
	{
		#region Member Variables

		private ScrollBarInfo scrollBarInfo;
		private ScrollBarLook scrollBarLook = new ScrollBarLook();
		private RootUIElement root = null;
		private UltraControlRole role = null;
		private Size nonAutoSize;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates a vertical scroll bar.
		/// </summary>
		public UltraScrollBar()
		{
			StyleManager.VerifyStyleInformationRegistered( typeof( UltraScrollBar ) );

			this.scrollBarInfo = new ScrollBarInfo( this, Orientation.Vertical, this.scrollBarLook );
			this.scrollBarInfo.ValueChanged += new EventHandler( this.OnInfoValueChanged );
			this.scrollBarInfo.Scroll += new ScrollEventHandler( this.OnInfoScroll );
			this.scrollBarInfo.Changed += new EventHandler( this.OnInfoChanged );
			this.scrollBarInfo.SetFocusOnClick = false;
			this.Size = new Size( SystemInformation.VerticalScrollBarWidth, 100 );
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Occurs when the value has changed.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Occurs when the bar is scrolled, before the value changes.
		/// </summary>
		public event ScrollEventHandler Scroll;

		#endregion //Events

		#region Properties

		/// <summary>The state of the bar.</summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ScrollBarInfo ScrollBarInfo
		{
			get { return this.scrollBarInfo; }
		}

		/// <summary>The look of the bar.</summary>
		public ScrollBarLook ScrollBarLook
		{
			get { return this.scrollBarLook; }
		}

		/// <summary>The appearance of the whole bar.</summary>
		public AppearanceBase Appearance
		{
			get { return this.scrollBarLook.Appearance; }
		}

		/// <summary>The value; kept between Minimum and MaximumDragValue.</summary>
		public int Value
		{
			get { return this.scrollBarInfo.Value; }
			set { this.scrollBarInfo.Value = value; }
		}

		/// <summary>The smallest value.</summary>
		public int Minimum
		{
			get { return this.scrollBarInfo.Minimum; }
			set { this.scrollBarInfo.Minimum = value; }
		}

		/// <summary>The largest value of the range.</summary>
		public int Maximum
		{
			get { return this.scrollBarInfo.Maximum; }
			set { this.scrollBarInfo.Maximum = value; }
		}

		/// <summary>The change of a click on an arrow.</summary>
		public int SmallChange
		{
			get { return this.scrollBarInfo.SmallChange; }
			set { this.scrollBarInfo.SmallChange = value; }
		}

		/// <summary>The change of a click on the track.</summary>
		public int LargeChange
		{
			get { return this.scrollBarInfo.LargeChange; }
			set { this.scrollBarInfo.LargeChange = value; }
		}

		/// <summary>The largest value the thumb can reach.</summary>
		public int MaximumDragValue
		{
			get { return this.scrollBarInfo.MaximumDragValue; }
		}

		/// <summary>The size of the control when it is not sized automatically.</summary>
		public Size NonAutoSize
		{
			get { return this.nonAutoSize; }
			set
			{
				this.nonAutoSize = value;
				this.Size = value;
			}
		}

		/// <summary>The component role "UltraScrollBar".</summary>
		protected override ComponentRole ComponentRole
		{
			get
			{
				if ( null == this.role )
					this.role = new UltraControlRole( this, "UltraScrollBar" );

				return this.role;
			}
		}

		/// <summary>The root element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.root )
					this.root = new RootUIElement( this );

				return this.root;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Sets the range and the changes at once.
		/// </summary>
		public void Initialize( int minimum, int maximum, int smallChange, int largeChange )
		{
			this.scrollBarInfo.Minimum = minimum;
			this.scrollBarInfo.Maximum = maximum;
			this.scrollBarInfo.SmallChange = smallChange;
			this.scrollBarInfo.LargeChange = largeChange;
		}

		/// <summary>
		/// Performs a scroll action.
		/// </summary>
		public void PerformAction( ScrollBarAction action )
		{
			this.scrollBarInfo.PerformAction( action );
		}

		/// <summary>Raises ValueChanged.</summary>
		protected virtual void OnValueChanged( EventArgs e )
		{
			if ( null != this.ValueChanged )
				this.ValueChanged( this, e );
		}

		/// <summary>Raises Scroll.</summary>
		protected virtual void OnScroll( ScrollEventArgs e )
		{
			if ( null != this.Scroll )
				this.Scroll( this, e );
		}

		/// <summary>Positions and draws the bar again when the control is enabled or disabled.</summary>
		protected override void OnEnabledChanged( EventArgs e )
		{
			this.scrollBarInfo.Enabled = this.Enabled;
			base.OnEnabledChanged( e );
		}

		private void OnInfoValueChanged( object sender, EventArgs e )
		{
			this.OnValueChanged( e );
		}

		private void OnInfoScroll( object sender, ScrollEventArgs e )
		{
			this.OnScroll( e );
		}

		private void OnInfoChanged( object sender, EventArgs e )
		{
			if ( null != this.root )
				this.root.DirtyChildElements( true );
		}

		/// <summary>
		/// Releases the role and the info.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.role )
					this.role.Dispose();

				this.scrollBarInfo.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion //Methods

		#region RootUIElement

		/// <summary>
		/// The root element: one ScrollBarUIElement filling the control.
		/// </summary>
		private class RootUIElement : ControlUIElementBase
		{
			private ScrollBarUIElement scrollBar;

			internal RootUIElement( UltraScrollBar control ) : base( control, control )
			{
				this.scrollBar = new ScrollBarUIElement( this, control.ScrollBarInfo );
			}

			protected override void PositionChildElements()
			{
				this.ChildElements.Clear();
				this.scrollBar.Rect = this.Rect;
				this.scrollBar.DirtyChildElements( false );
				this.ChildElements.Add( this.scrollBar );
			}
		}

		#endregion //RootUIElement
	}
}
