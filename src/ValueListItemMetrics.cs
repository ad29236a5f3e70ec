using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win
{
	#region ValueListItemMetrics class

	/// <summary>
	/// Helper class that helps to calculate item and embeddable UIElement sizes.
	/// </summary>
	internal class ValueListItemMetrics
	{
		#region Private Vars

		internal static readonly Size imagePadding = new Size( 2, 1 );
		internal static readonly string genericHeightMeasurementString = "Wg";
		internal static readonly int textMeasurementErrorCorrection = 2;

		/// <summary>
		/// The cache maps each item to its measured size; Size.Empty marks an entry still to be
		/// measured.
		/// </summary>
		private ValueList valueList = null;
		
		// Key = ValueListItem, Value = Size
		//
		private Hashtable valueListItemSizeCache = null;

		// The owner control whose font changed event is hooked.
		//
		private System.Windows.Forms.Control cachedValueListOwnerControl = null;

		// The owner's display style the cache was built for.
		//
		private EmbeddableElementDisplayStyle lastCachedDisplayStyle = EmbeddableElementDisplayStyle.Default;

		#endregion // Private Vars

		#region Contructor

		/// <summary>
		/// Constructor. Initializes an instance of ValueListItemMetrics class.
		/// </summary>
		/// <param name="valueList"></param>
		public ValueListItemMetrics( ValueList valueList )
		{
			if ( null == valueList )
				throw new ArgumentNullException( "valueList" );

			this.valueList = valueList;

			// Hook into the font changed event of the control that is the owner of the value list.
			//
			IValueListOwner owner = this.valueList.Owner;
			if ( null != owner && null != owner.Control )
				this.HookFontChanged( owner.Control, true );
		}

		#endregion // Constructor

		private void HookFontChanged( System.Windows.Forms.Control control, bool hook )
		{
			if ( null == control )
				return;

			if ( hook )
				control.FontChanged += new EventHandler( this.OnValueListOwnerControlFontChanged );
			else
				control.FontChanged -= new EventHandler( this.OnValueListOwnerControlFontChanged );
		}

		#region OnValueListItemsCollectionContentsChanged

		/// <summary>
		/// Called when the contents of value list item collection have changed.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event args object</param>
		internal void OnValueListItemsCollectionContentsChanged( object sender, ValueListChangedEventArgs e )
		{
			switch ( e.ChangeType )
			{
				case ValueListChangeType.ItemAdded:
				// Adds and removes touch only one entry; every other change type rebuilds the
				// whole cache and closes an open drop-down.
				case ValueListChangeType.ItemRemoved:		
					this.DirtyCachedValueListItemSize( e.ValueListItem );
					break;
				default:
					this.InitializeValueListItemsSizeCache( true );

					// If the drop-down list portion of the combo has already been created (not necessarily visible)
					// then close it up.
					//
					if ( this.valueList.HasDropDownControlBeenCreated )
						this.valueList.DropDown.DoCloseUp( );
					break;
			}

			// An open list must rebuild its child elements so that added or removed rows appear
			// right away.
			if ( this.valueList.HasDropDownControlBeenCreated && this.valueList.DropDown.IsDroppedDown )
				this.valueList.DropDown.UIElement.DirtyChildElements( );
		}

		#endregion // OnValueListItemsCollectionContentsChanged

		// Invalidate the cache and recalculate the sizes when the owner's control font changes.
		//
		private void OnValueListOwnerControlFontChanged( object sender, System.EventArgs e )
		{
			// Invalidate and rebuild the cache to take into account the new owner control font change.
			//
			this.InitializeValueListItemsSizeCache( false );
		}

		#region OnValueListPropertyChanged

		/// <summary>
		/// Called when the value list or a value list item has changed.
		/// </summary>
		/// <param name="propChangeInfo">Object used to encapsulate the event args for the property changes.</param>
		internal void OnValueListPropertyChanged( PropChangeInfo propChangeInfo )
		{
			// Obtain if the property change is a result of a value list items property change
			//
			ValueListItem		vlItem				= propChangeInfo.FindSource( typeof( ValueListItem ) ) as ValueListItem;

			// Obtain if the property change is a result of a value list property change
			//
			ValueList			vl					= propChangeInfo.FindSource( typeof( ValueList ) ) as ValueList;

			// Obtain if the property change is a result of a value list drop down property change
			//
			ValueListDropDown	vldd				= propChangeInfo.FindSource( typeof( ValueListDropDown ) ) as ValueListDropDown;


			// If it is a value list item change, then only that affected value list item must be
			// updated if the property is FontData, DataValue, or DisplayText
			//
			if ( null != vlItem )
			{
				bool dataValueChanged = null != propChangeInfo.FindPropId( ValueListPropIds.DataValue );
				bool displayTextChanged = null != propChangeInfo.FindPropId( ValueListPropIds.DisplayText );
				bool fontDataChanged = null != propChangeInfo.FindPropId( AppearancePropIds.FontData );

				// Only these properties change an item's measured size; others leave the cached
				// entry as it is.
				if ( fontDataChanged || displayTextChanged || dataValueChanged )
					this.DirtyCachedValueListItemSize( vlItem );
			}

				// Otherwise if it is a value list change then the entire cache needs to
				// be updated if the propery is a FontData or DisplayStyle property
				//
			else if ( null != vl )
			{
				bool fontDataChanged = null != propChangeInfo.FindPropId( AppearancePropIds.FontData );
				bool displayStyleChanged = null != propChangeInfo.FindPropId( ValueListPropIds.DisplayStyle );

				if ( fontDataChanged || displayStyleChanged )
					this.InitializeValueListItemsSizeCache( false );
			}
		}

		#endregion // OnValueListPropertyChanged

		#region InitializeValueListItemsSizeCache

		/// <summary>
		/// Initializes the value list item size cache by iterating over all of the value list items.
		/// </summary>
		/// <param name="rebuild">To rebuild or just dirty the value list item sizes</param>
		private void InitializeValueListItemsSizeCache( bool rebuild )
		{
			// Get the value list item collection and the value list item collection dictionary
			//
			ValueListItemsCollection vlItems = this.valueList.ValueListItems;
			// The field is read directly when it exists, since the ValueListItemsSizeCache getter
			// can call back into this method.
			Hashtable vlItemSizeCache = null != this.valueListItemSizeCache ? this.valueListItemSizeCache : this.ValueListItemsSizeCache;

			// Clear the value list item sizes collection dictionary
			//
			if ( rebuild )
				vlItemSizeCache.Clear( );

			for ( int i = 0; i < vlItems.Count; i++ )
			{
				ValueListItem vlItem = vlItems[i];

				// If the value list item is already in the cache then just set it to an empty size,
				// otherwise add it
				//
				if ( ! rebuild && vlItemSizeCache.Contains( vlItem ) )
					vlItemSizeCache[vlItem] = Size.Empty;
				else
					vlItemSizeCache.Add( vlItem, Size.Empty );
			}
			
			// Mark the drop down control - irregardless of whether the control is dropped down 
			// or not, to recalculate the metrics including the scrollbar's extent so
			// that when the programmatically drop down the valuelist it has up-to-date values.
			//
			if ( this.valueList.HasDropDownControlBeenCreated )
				this.valueList.DropDown.ScrollManager.IsDirty = true;
		}

		#endregion // InitializeValueListItemsSizeCache

		#region DirtyCachedValueListItemSize

		/// <summary>
		/// Method used to dirty a cached value list items size from the dictionary
		/// </summary>
		/// <param name="item">The value list item to remove or update</param>
		private void DirtyCachedValueListItemSize( ValueListItem item )
		{
			// Obtain the value list items collection and value list item collection dictionary
			//
			ValueListItemsCollection vlItems = this.valueList.ValueListItems;
			Hashtable vlItemSizeCache = this.ValueListItemsSizeCache;
			ValueListItemsCollection owningItemCollection = item.ValueListItemsCollection;

			// Set flags to determine how the item is affecting the item size cache
			//
			bool itemIsInCollection = null != owningItemCollection && owningItemCollection == vlItems;
			bool itemIsInDictionary = vlItemSizeCache.Contains( item );

			// If the item is not in the collection and is in the cache, then remove it
			// from the cache
			//
			if ( ! itemIsInCollection )
			{
				if ( itemIsInDictionary )
					vlItemSizeCache.Remove( item );
			}
				// If it is in the collection, but not in the cache, then add it
			else if ( ! itemIsInDictionary )
				vlItemSizeCache.Add( item, Size.Empty );
				// Otherwise it is in the collection and already in the cache, so just dirty the size
			else if ( itemIsInCollection )
			{
				if ( itemIsInDictionary )
					vlItemSizeCache[item] = Size.Empty;
			}

			if ( this.valueList.HasDropDownControlBeenCreated )
				this.valueList.DropDown.ScrollManager.IsDirty = true;
		}

		#endregion // DirtyCachedValueListItemSize

		#region GetItemSize

		/// <summary>
		/// Returns the bounding size (in pixels) of the given <see cref="ValueListItem"/>.
		/// </summary>
		/// <param name="valueListItem">ValueListItem whose rect is calculated.</param>
		/// <returns>The bounding size of the ValueListItem.</returns>
		public Size GetItemSize( ValueListItem valueListItem )
		{
			return GetItemSize( valueListItem, 0 );
		}

		/// <summary>
		/// Returns the bounding size (in pixels) of the given <see cref="ValueListItem"/>.
		/// </summary>
		/// <param name="valueListItem">ValueListItem whose rect is calculated.</param>
		/// <param name="startIndex">Starting point for the search for the value list item. The corresponding value list items are used for measuring events.</param>
		/// <returns>The bounding size of the ValueListItem.</returns>
		internal Size GetItemSize( ValueListItem valueListItem, int startIndex )
		{
			IValueListOwner owner = this.valueList.Owner;
			Control ownerCtl = null != owner ? owner.Control : null;
			// Measuring needs a control to create a Graphics from, so without an owner control the
			// size is empty and nothing is cached.
			if ( null == ownerCtl )
				return Size.Empty;

			Hashtable dic = this.ValueListItemsSizeCache;

			// If the value list is not in the dictionary, then return an empty size
			//
			if ( !dic.Contains( valueListItem ) )
				return Size.Empty;

			// Obtain the size for the passed in value list item
			//
			Size itemSize = (Size)dic[valueListItem];

			// If the size is empty, then calculate it
			//
			if ( itemSize.IsEmpty )
			{
				// The Graphics and any font created here are disposed further down, before the
				// cache entry is stored.
				Graphics graphics = ownerCtl.CreateGraphics( );
				Size size = Size.Empty;
				AppearancePropFlags requestedProps = (AppearancePropFlags.FontName | AppearancePropFlags.Image | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize);

				AppearanceData resolvedAppearance = ValueList.GetResolvedAppearance( valueListItem, this.valueList, requestedProps );

				Font existingFont	= null;
				// In Picture style no text is measured, so the width and height start at zero.
				if ( this.valueList.DisplayStyle != ValueListDisplayStyle.Picture )
				{
					// Get the font from the item object. If the item does not contain a font property set then
					// get the font from the owner.
					//
					Font font			= null;
					if ( null != owner )
					{
						// The ownerCtl maybe null, check against null.
						// 
						font				= null != ownerCtl ? ownerCtl.Font : Control.DefaultFont;
					}

					if ( resolvedAppearance.HasFontData )
					{
						// Use the AppearanceData.CreateFont method which makes use of the font cache so we are not
						// creating too many fonts.
						//
						existingFont	= resolvedAppearance.CreateFont( font );
					}
					
					if ( null != existingFont )
						font			= existingFont;

					string displayText	= valueListItem.DisplayString;
					// An empty display string is measured with a stock string so the row still
					// gets a text height.
					if ( displayText.Length == 0 )
						displayText		= ValueListItemMetrics.genericHeightMeasurementString;

					try
					{
						// Calculate the bounding size of the display text required to draw it and the image
						//
						// Use Ceiling to take the next larger integer so that the text will not get cut off
						// because of floating point roundoffs, and add a bit of buffer.
						//
						size				= Size.Ceiling( DrawUtility.MeasureString( graphics, displayText, font ) );
						// The correction is added only when the measurement succeeds; on failure
						// the size stays empty.
						size.Width			+= ValueListItemMetrics.textMeasurementErrorCorrection;
					}
					catch
					{
						// Blindly catch any exceptions that may occur because the size was too big/small
						//
					}
				}

				// Calculate the bounding size to draw the image
				//
				if ( this.valueList.DisplayPicture )
				{
					// Calculate the image size first
					//
					Image image			= resolvedAppearance.GetImage( owner.ImageList );
					Size imageSize		= Size.Empty;
					if ( null != image )
						imageSize		= this.GetImageSize( size.Height, image.Size );

					// Pad the height by the image padding height above and below the image
					//
					imageSize.Height	+= ValueListItemMetrics.imagePadding.Height * 2;

					// Add the image padding to the width of the value list and set the width
					//
					size.Width			+= imageSize.Width + ValueListItemMetrics.imagePadding.Width * 2;

					// Set the height to the max height if the image is bigger
					//
					size.Height			= Math.Max( size.Height, imageSize.Height );
				}

				UIElementBorderStyle borderStyle = valueListItem.BorderStyle;
				System.Windows.Forms.Border3DSide borderSides = valueListItem.BorderSides;

				// Get the borderwidths
				//
				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( borderStyle, borderSides );

				// Adjust the size for the border widths
				//
				size.Width += borderWidths.Left + borderWidths.Right;
				size.Height += borderWidths.Top + borderWidths.Bottom;

				// If the height is set proportionally for the value list then set it to the height here
				// 
				int itemHeight = this.valueList.ItemHeight;
				// A positive ItemHeight overrides every computed height, including text, image and
				// border heights.
				if ( itemHeight > 0 )
					size.Height = itemHeight;

				// Call the event if one exists
				//
				// Determine the index of the value list item.
				// 
				int index = this.valueList.ValueListItems.IndexOf( valueListItem, startIndex );
				MeasureItemEventArgs eventArgs = new MeasureItemEventArgs( graphics, index, size.Height );
				eventArgs.ItemWidth = size.Width;

				MeasureValueListItemEventArgs nde = new MeasureValueListItemEventArgs( eventArgs, valueListItem, resolvedAppearance );
				this.valueList.FireMeasureValueListItem( nde );
				// A handler that turns off default measuring replaces both the width and the
				// height.
				if ( !nde.DoDefaultMeasuring )
					size = new Size( nde.MeasureItemEventArgs.ItemWidth, nde.MeasureItemEventArgs.ItemHeight );

				if ( null != existingFont ) 
					existingFont.Dispose( );

				if ( null != graphics )
					graphics.Dispose( );

				// Set the size of the value list item
				//
				itemSize				= size;
				dic[valueListItem]		= itemSize;
			}
			
			return itemSize;
		}

		#endregion // GetItemSize

		#region GetImageSize

		/// <summary>
		/// Internal method to return the size of the image bounded by the item height and scale image value
		/// </summary>
		/// <param name="itemHeight">Item height used to size the image</param>
		/// <param name="imageSize">The original image size</param>
		/// <returns>The calculated size of the image bounded by the item height and scale image parameters</returns>
		public Size GetImageSize( int itemHeight, Size imageSize )
		{
			// Create a copy of the image size
			//
			Size newSize = imageSize;

			// If the scale images value is set to none then return
			//
			if ( ScaleImage.None == this.valueList.ScaleItemImage )
				return newSize;

			// Only scrink the image if the itemHeight is > 2
			//
			if ( itemHeight > 2 )
			{
				// Shrink the image if the original size exceeds the image area height
				// or if the ScaleImage property is set to Always.
				//
				if ( newSize.Height > ( itemHeight - 2 ) || ScaleImage.Always == this.valueList.ScaleItemImage )
				{
					// Width keeps the aspect ratio; for example, a 32x16 image with itemHeight 10
					// becomes 16x8.
					newSize.Width	= (int)( newSize.Width * ( ( itemHeight - 2 ) / (double)newSize.Height ) );
					newSize.Height	= itemHeight - 2;
				}
			}

			return newSize;
		}

		#endregion // GetImageSize

		/// <summary>
		/// Returns the uniform height of the value list item if all the value list items
		/// have the same height. Returns 0 otherwise.
		/// </summary>
		/// <param name="fixedHeight">Will be set to true if all the items have the same height.</param>
		/// <param name="itemHeight">If all the items have the same height, then this will be set to the item height.</param>
		internal void GetItemHeightInfo( out bool fixedHeight, out int itemHeight )
		{
			fixedHeight = false;
			itemHeight = 0;

			Infragistics.Win.ValueListItemsCollection items = this.valueList.ValueListItems;
			int numItems = items.Count;

			if ( 0 == numItems )
			{
				// By definition an 'empty' ValueList has equally high items
				fixedHeight = true;
				return;
			}

			// Use item 0 as the basis for comparison
			int firstItemHeight = this.GetItemSize( items[0] ).Height;				
			
			// Check all items against the first
			// The calls for the item heights will possibly create the image
			// so just have to perform this serially
			for ( int i = 1; i < numItems; i++ )
			{
				Infragistics.Win.ValueListItem curItem = items[i];

				// Passing startIndex is a performance optimization.
				// this way each item is just looked at once.
				int curItemHeight = this.GetItemSize( curItem, i ).Height;

				if ( curItemHeight != firstItemHeight )
				{
					// loop balk if any items differ
					return;
				}
			}

			fixedHeight = true;
			itemHeight = firstItemHeight;
		}

		#region GetBorderSize

		/// <summary>
		/// Returns the border size of the drop down control.
		/// </summary>
		/// <param name="control">Drop down control for which the border size is being requested.</param>
		/// <returns>The border size of the drop down if non-null.</returns>
		public static Size GetBorderSize( ValueListDropDown control )
		{
			Size borderSize = Size.Empty;

			ValueListDropDownUIElement ve = null != control ? control.UIElement as ValueListDropDownUIElement : null;

			if ( null != ve )
			{
				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( ve.BorderStyle );
				borderSize.Width = borderWidths.Left + borderWidths.Right;
				borderSize.Height = borderWidths.Top + borderWidths.Bottom;
			}

			return borderSize;
		}

		#endregion // GetBorderSize

		#region GetMruDividerHeight

		/// <summary>
		/// Returns the height of the MRU separator that we draw.
		/// </summary>
		/// <param name="control">Control whos height is being requested.</param>
		/// <returns>Height in pixels of the drop down control.</returns>
		public static int GetMruDividerHeight( ValueListDropDown control )
		{
			if ( null == control || ! control.HasMRUItems )
				return 0;
			
			// The divider takes space only when MRU items exist.
			return ValueListDropDownMRUSeparatorUIElement.defaultHeight;
		}

		#endregion // GetMruDividerHeight

		#region GetItemAreaSize

		/// <summary>
		/// Returns the size of item area. Takes into account the scrollbar width even if the scrollbar is not visible.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static Size GetItemAreaSize( ValueListDropDown control )
		{
			Size size = Size.Empty;
			if ( null != control )
			{
				size = control.Size;

				Size borderSize = ValueListItemMetrics.GetBorderSize( control );
				int mruDividerHeight = ValueListItemMetrics.GetMruDividerHeight( control );

				// Figure out if scrollbar is needed.
				// If the scrollbar is needed, then reserve the width for the scrollbar even if the scrollbar is not visible.
				//
				bool isVerticalScrollBarVisible = control.ScrollManager.NeedsVerticalScrollbar( size.Height );
				// The scrollbar width is reserved whenever the content is taller than the control,
				// whether or not the bar is shown yet.
				int scrollBarWidth = isVerticalScrollBarVisible ? SystemInformation.VerticalScrollBarWidth : 0;

				// Figure out item area size.
				//
				size.Width -= scrollBarWidth + borderSize.Width;
				size.Height -= borderSize.Height + mruDividerHeight;
			}

			return size;
		}

		#endregion // GetItemAreaSize

		#region ValueListItemsSizeCache

		/// <summary>
		/// Returns a dictionary of value list item sizes keyed by the value list items.
		/// </summary>
		public Hashtable ValueListItemsSizeCache
		{
			get
			{
				// Initialize the cache that we maintain to prevent recalculation of item sizes.
				//
				if ( null == this.valueListItemSizeCache )
				{
					this.valueListItemSizeCache = new Hashtable( valueList.ValueListItems.Count );
					this.InitializeValueListItemsSizeCache( true );
				}

				// Verify that the owner control whose font changed event we are hooked into
				// hasn't changed.
				//
				bool invalidateCache = false;
				IValueListOwner owner = valueList.Owner;
				System.Windows.Forms.Control ownerCtl = null != owner ? owner.Control : null;
				// This is computed before the field is first set, so a first-time owner also
				// counts as a change and rehooks below.
				bool ownerControlChanged = ! object.ReferenceEquals( ownerCtl, cachedValueListOwnerControl );
				if ( null == this.cachedValueListOwnerControl && null != ownerCtl )
					this.cachedValueListOwnerControl = ownerCtl;

				if ( null != cachedValueListOwnerControl && null != ownerCtl )
				{
					// If the owner control is changing then invalidate the cache.
					//
					if ( ownerControlChanged )
					{
						this.HookFontChanged( this.cachedValueListOwnerControl, false );
						this.cachedValueListOwnerControl = ownerCtl;
						// The font hook moves to the new owner so that font changes on the old
						// owner stop clearing this cache.
						this.HookFontChanged( this.cachedValueListOwnerControl, true );

						invalidateCache = true;
					}
				}

				// Invalidate the cache if the display style changed.
				//
				EmbeddableElementDisplayStyle ownerDisplayStyle = null != owner ? (EmbeddableElementDisplayStyle)owner.DisplayStyle : EmbeddableElementDisplayStyle.Default;
				// A changed owner display style marks every size dirty, since the same items may
				// measure differently.
				if ( this.lastCachedDisplayStyle != ownerDisplayStyle )
				{
					invalidateCache = true;
					this.lastCachedDisplayStyle = ownerDisplayStyle;
				}

				if ( invalidateCache )
					this.InitializeValueListItemsSizeCache( false );

				return this.valueListItemSizeCache;
			}
		}

		#endregion // ValueListItemsSizeCache
	}
	#endregion ValueListItemMetrics class

}
