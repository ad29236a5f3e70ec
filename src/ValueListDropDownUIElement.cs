using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
	/// <summary>
	/// The root element of a value list's drop-down: the items from the scroll position down,
	/// the separator after the recently used values, and the scroll bar where the items need it.
	/// </summary>
	public class ValueListDropDownUIElement : ControlUIElementBase
	{
		private ValueListDropDown dropDown;
		private ScrollBarUIElement scrollBarElement;
		private ValueListDropDownMRUSeparatorUIElement separatorElement;

		internal ValueListDropDownUIElement( ValueListDropDown dropDown, ValueListDropDownUltraControl ultraControl )
			: base( dropDown, ultraControl )
		{
			this.dropDown = dropDown;
		}

		/// <summary>
		/// A solid frame around the list.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
			set { }
		}

		/// <summary>
		/// Takes the list's look, then the control's colours.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.dropDown.AppearanceManager.ResolveAppearance( null, false, ref appearance, ref requestedProps );
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Places the scroll bar, then the items in view with the separator after the recently
		/// used values.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = new UIElementsCollection( this.HasChildElements ? this.ChildElements.Count : 0 );

			if ( this.HasChildElements )
				oldElements.AddRange( this.ChildElements );

			this.ChildElements.Clear();

			Rectangle workRect = this.RectInsideBorders;
			ValueListDropDownScrollManager scrollManager = this.dropDown.ScrollManager;
			int mruCount = this.dropDown.MRUItems.Count;

			if ( scrollManager.NeedsVerticalScrollbar( workRect.Height - ValueListItemMetrics.GetMruDividerHeight( this.dropDown ) ) )
			{
				if ( null == this.scrollBarElement )
					this.scrollBarElement = new ScrollBarUIElement( this, scrollManager.VScrollBarInfo );

				int width = SystemInformation.VerticalScrollBarWidth;
				this.scrollBarElement.Rect = new Rectangle( workRect.Right - width, workRect.Top, width, workRect.Height );
				this.ChildElements.Add( this.scrollBarElement );
				workRect.Width -= width;
			}

			ValueListDropDownItemsCollection items = this.dropDown.Items;
			ValueListItemMetrics metrics = this.dropDown.ValueList.ItemMetrics;
			int top = workRect.Top;

			for ( int i = scrollManager.ScrollPosition; i < items.Count && top < workRect.Bottom; i++ )
			{
				if ( i == mruCount && i > 0 && i > scrollManager.ScrollPosition )
				{
					if ( null == this.separatorElement )
						this.separatorElement = new ValueListDropDownMRUSeparatorUIElement( this );

					this.separatorElement.Rect = new Rectangle( workRect.Left, top, workRect.Width, ValueListDropDownMRUSeparatorUIElement.defaultHeight );
					this.ChildElements.Add( this.separatorElement );
					top += ValueListDropDownMRUSeparatorUIElement.defaultHeight;
				}

				ValueListItemUIElement itemElement = null;

				foreach ( UIElement oldElement in oldElements )
				{
					ValueListItemUIElement oldItemElement = oldElement as ValueListItemUIElement;

					if ( null != oldItemElement && oldItemElement.ValueListItem == items[ i ] && oldItemElement.Index == i )
						itemElement = oldItemElement;
				}

				if ( null == itemElement )
					itemElement = new ValueListItemUIElement( this, items[ i ], i );

				int height = metrics.GetItemSize( items[ i ] ).Height;
				itemElement.Rect = new Rectangle( workRect.Left, top, workRect.Width, height );
				itemElement.DirtyChildElements();
				this.ChildElements.Add( itemElement );
				top += height;
			}
		}
	}
}
