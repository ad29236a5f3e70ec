using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An item in a value list's drop-down: its picture and its text, highlighted while the
	/// mouse or the keys are on it.
	/// </summary>
	public class ValueListItemUIElement : UIElement
	{
		private ValueListItem valueListItem;
		private int index;
		private ValueListItemImageUIElement imageElement;

		/// <summary>
		/// Creates the element of the item at the index of the drop-down's items, recently used
		/// values first.
		/// </summary>
		public ValueListItemUIElement( UIElement parent, ValueListItem valueListItem, int index )
			: base( parent )
		{
			this.valueListItem = valueListItem;
			this.index = index;
		}

		/// <summary>
		/// The item shown.
		/// </summary>
		public ValueListItem ValueListItem
		{
			get { return this.valueListItem; }
		}

		/// <summary>
		/// The index of the item among the drop-down's items, recently used values first.
		/// </summary>
		public int Index
		{
			get { return this.index; }
		}

		private ValueListDropDown DropDown
		{
			get { return (ValueListDropDown)this.Control; }
		}

		private bool IsHighlighted
		{
			get { return this.DropDown.HighlightItemIndex == this.index; }
		}

		/// <summary>
		/// Takes the item's look, highlighted or not.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.DropDown.AppearanceManager.ResolveAppearance( this.valueListItem, this.IsHighlighted, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Places the item's picture at the left, scaled to the item's height.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			ValueList valueList = this.DropDown.ValueList;

			if ( ! valueList.DisplayPicture )
				return;

			IValueListOwner owner = valueList.Owner;
			AppearanceData appearance = ValueList.GetResolvedAppearance( this.valueListItem, valueList, AppearancePropFlags.Image );
			Image image = appearance.GetImage( null != owner ? owner.ImageList : null );

			if ( null == image )
				return;

			Size imageSize = valueList.ItemMetrics.GetImageSize( this.Rect.Height, image.Size );
			Rectangle imageRect = new Rectangle( this.Rect.Left + ValueListItemMetrics.imagePadding.Width, this.Rect.Top + ( this.Rect.Height - imageSize.Height ) / 2, imageSize.Width, imageSize.Height );

			if ( null == this.imageElement )
				this.imageElement = new ValueListItemImageUIElement( this, image );

			this.imageElement.Rect = imageRect;
			this.imageElement.Initialize( image );
			this.ChildElements.Add( this.imageElement );
		}

		/// <summary>
		/// Draws the item's text after its picture.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( ValueListDisplayStyle.Picture == this.DropDown.ValueList.DisplayStyle )
				return;

			Rectangle textRect = this.RectInsideBorders;

			if ( this.HasChildElements && this.ChildElements.Contains( this.imageElement ) )
			{
				int left = this.imageElement.Rect.Right + ValueListItemMetrics.imagePadding.Width;
				textRect.Width -= left - textRect.Left;
				textRect.X = left;
			}

			Font createdFont = drawParams.AppearanceData.CreateFont( this.Control.Font );

			using ( SolidBrush brush = new SolidBrush( drawParams.AppearanceData.ForeColor ) )
			using ( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
			{
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				drawParams.Graphics.DrawString( this.valueListItem.DisplayString, null != createdFont ? createdFont : this.Control.Font, brush, textRect, format );
			}

			if ( null != createdFont )
				createdFont.Dispose();
		}

		/// <summary>
		/// The highlight follows the mouse once it has entered the list.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			if ( ! this.DropDown.MouseHasEnteredControl || this.IsHighlighted )
				return;

			this.DropDown.HighlightItemIndex = this.index;
			this.Parent.Invalidate();
		}

		/// <summary>
		/// Remembers the item pressed, which a release outside the items selects.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			this.DropDown.LastMouseDownItemElement = this;
			this.DropDown.HighlightItemIndex = this.index;
			this.Parent.Invalidate();
			return true;
		}
	}
}
