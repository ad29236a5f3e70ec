using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The state of a scroll bar: its range, its changes, its value and its look. The value is
	/// kept between Minimum and MaximumDragValue (Maximum - LargeChange + 1).
	/// </summary>
	public class ScrollBarInfo : IDisposable
	{
		#region Member Variables

		private Orientation orientation;
		private ScrollBarLook scrollBarLook;
		private int minimum = 0;
		private int maximum = 100;
		private int smallChange = 1;
		private int largeChange = 10;
		private int value = 0;
		private bool enabled = true;
		private bool setFocusOnClick = true;
		private ScrollBarViewStyle viewStyle = ScrollBarViewStyle.Default;

		private static Image horizontalThumbImage = null;
		private static Image verticalThumbImage = null;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the state of a scroll bar shown in the given control. The control is not kept:
		/// the bar's element knows the control it is in.
		/// </summary>
		public ScrollBarInfo( Control control, Orientation orientation, ScrollBarLook scrollBarLook )
		{
			this.orientation = orientation;
			this.scrollBarLook = scrollBarLook;
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Occurs when the bar is scrolled by the user or by an action, before the value changes.
		/// </summary>
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Occurs when the value has changed.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Occurs when a property that changes the bar's layout or look has changed.
		/// </summary>
		internal event EventHandler Changed;

		#endregion //Events

		#region Properties

		/// <summary>The smallest value.</summary>
		public int Minimum
		{
			get { return this.minimum; }
			set
			{
				this.minimum = value;
				this.OnRangeChanged();
			}
		}

		/// <summary>The largest value of the range; the thumb reaches MaximumDragValue.</summary>
		public int Maximum
		{
			get { return this.maximum; }
			set
			{
				this.maximum = value;
				this.OnRangeChanged();
			}
		}

		/// <summary>The change of a click on an arrow.</summary>
		public int SmallChange
		{
			get { return this.smallChange; }
			set { this.smallChange = value; }
		}

		/// <summary>The change of a click on the track; also the size of a page.</summary>
		public int LargeChange
		{
			get { return this.largeChange; }
			set
			{
				this.largeChange = value;
				this.OnRangeChanged();
			}
		}

		/// <summary>
		/// The largest value the thumb can reach: Maximum - LargeChange + 1, not below Minimum.
		/// </summary>
		public int MaximumDragValue
		{
			get { return Math.Max( this.minimum, this.maximum - Math.Max( 1, this.largeChange ) + 1 ); }
		}

		/// <summary>
		/// The value; kept between Minimum and MaximumDragValue. A change raises ValueChanged.
		/// </summary>
		public int Value
		{
			get { return this.value; }
			set
			{
				int newValue = Math.Max( this.minimum, Math.Min( value, this.MaximumDragValue ) );

				if ( newValue == this.value )
					return;

				this.value = newValue;
				this.OnChanged();

				if ( null != this.ValueChanged )
					this.ValueChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>Gets or sets whether the bar takes the user's input.</summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				this.OnChanged();
			}
		}

		/// <summary>Vertical or horizontal.</summary>
		public Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				this.orientation = value;
				this.OnChanged();
			}
		}

		/// <summary>Gets or sets whether clicking the bar gives its control the focus.</summary>
		public bool SetFocusOnClick
		{
			get { return this.setFocusOnClick; }
			set { this.setFocusOnClick = value; }
		}

		/// <summary>The view style the bar's owner gives it.</summary>
		public ScrollBarViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set
			{
				this.viewStyle = value;
				this.OnChanged();
			}
		}

		/// <summary>The look of the bar, or null.</summary>
		public ScrollBarLook ScrollBarLook
		{
			get { return this.scrollBarLook; }
			set
			{
				this.scrollBarLook = value;
				this.OnChanged();
			}
		}

		/// <summary>The gripper drawn on the thumb of a horizontal bar in the Office 2007 view styles.</summary>
		public Image Office2007HorizontalScrollThumbImage
		{
			get
			{
				if ( null == horizontalThumbImage )
					horizontalThumbImage = CreateGripper( false );

				return horizontalThumbImage;
			}
		}

		/// <summary>The gripper drawn on the thumb of a vertical bar in the Office 2007 view styles.</summary>
		public Image Office2007VerticalScrollThumbImage
		{
			get
			{
				if ( null == verticalThumbImage )
					verticalThumbImage = CreateGripper( true );

				return verticalThumbImage;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Performs a scroll action: raises Scroll with the new value, then sets it.
		/// </summary>
		public void PerformAction( ScrollBarAction action )
		{
			ScrollEventType type;
			int newValue;

			switch ( action )
			{
				case ScrollBarAction.SmallIncrement:
					type = ScrollEventType.SmallIncrement;
					newValue = this.value + this.smallChange;
					break;
				case ScrollBarAction.SmallDecrement:
					type = ScrollEventType.SmallDecrement;
					newValue = this.value - this.smallChange;
					break;
				case ScrollBarAction.LargeIncrement:
					type = ScrollEventType.LargeIncrement;
					newValue = this.value + this.largeChange;
					break;
				case ScrollBarAction.LargeDecrement:
					type = ScrollEventType.LargeDecrement;
					newValue = this.value - this.largeChange;
					break;
				case ScrollBarAction.First:
					type = ScrollEventType.First;
					newValue = this.minimum;
					break;
				default:
					type = ScrollEventType.Last;
					newValue = this.MaximumDragValue;
					break;
			}

			this.ScrollTo( type, newValue );
		}

		/// <summary>
		/// Raises Scroll for a move to the value (clamped), then sets it; a handler may change the
		/// new value.
		/// </summary>
		internal void ScrollTo( ScrollEventType type, int newValue )
		{
			newValue = Math.Max( this.minimum, Math.Min( newValue, this.MaximumDragValue ) );
			ScrollEventArgs e = new ScrollEventArgs( type, this.value, newValue, this.ScrollOrientation );

			if ( null != this.Scroll )
				this.Scroll( this, e );

			this.Value = e.NewValue;
		}

		private ScrollOrientation ScrollOrientation
		{
			get { return Orientation.Vertical == this.orientation ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll; }
		}

		/// <summary>
		/// Returns the button style of the bar's buttons: the component role's, else Flat in the
		/// Office and Outlook 2007 view styles, else Button3D.
		/// </summary>
		internal static object GetButtonStyleResolved( ScrollBarInfo scrollInfo, ComponentRole componentRole, UIRole buttonRole, ScrollBarViewStyle viewStyle )
		{
			UIElementButtonStyle style = null != componentRole ? componentRole.ButtonStyle : UIElementButtonStyle.Default;

			if ( UIElementButtonStyle.Default != style )
				return style;

			return ScrollBarViewStyle.Office2007 == viewStyle || ScrollBarViewStyle.Outlook2007 == viewStyle
				? UIElementButtonStyle.Flat : UIElementButtonStyle.Button3D;
		}

		private void OnRangeChanged()
		{
			this.Value = this.value;
			this.OnChanged();
		}

		private void OnChanged()
		{
			if ( null != this.Changed )
				this.Changed( this, EventArgs.Empty );
		}

		private static Image CreateGripper( bool vertical )
		{
			Bitmap gripper = vertical ? new Bitmap( 7, 8 ) : new Bitmap( 8, 7 );

			using ( Graphics g = Graphics.FromImage( gripper ) )
			{
				for ( int i = 0; i < 4; i++ )
				{
					if ( vertical )
						g.DrawLine( Pens.DimGray, 0, i * 2, 6, i * 2 );
					else
						g.DrawLine( Pens.DimGray, i * 2, 0, i * 2, 6 );
				}
			}

			return gripper;
		}

		/// <summary>
		/// Drops the event handlers.
		/// </summary>
		public void Dispose()
		{
			this.Scroll = null;
			this.ValueChanged = null;
			this.Changed = null;
		}

		#endregion //Methods
	}
}
