using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Control that creates the UI for showing the dropdown list
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    internal class ValueListDropDown : UltraControlBase
    {

        #region DelayedDoDropDownHandler

        private delegate bool DelayedDoDropDownHandler(System.Drawing.Rectangle editRect, int index);

        #endregion

        #region Member Variables

        private ValueList valueList = null;
        private ValueListDropDownUIElement mainElement = null;
        private ValueListDropDownScrollManager scrollManager = null;
        private int selectedIndex = -1;
        private EventHandler dropDownManagerCloseUpEventHandler = null;
        private ValueListDropDownAppearanceManager appearanceManager = null;
        private int highlightItemIndex = -1;
        private ValueListItemUIElement lastMouseDownItemElement = null;
        private bool mouseHasEnteredControl = false;
        private System.Collections.ArrayList mruItems = null;
        private ValueListDropDownItemsCollection allItems = null;
        
        private bool isInOnCloseUp = false;
        private bool isDroppingDown = false;
        private Color imageTransparentColor = Color.Transparent;

        private System.Windows.Forms.Timer autoCloseUpTimer = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueListDropDown"/> class.
        /// </summary>
        /// <param name="valueList">Parent valuelist</param>
        public ValueListDropDown(ValueList valueList)
        {
            if (valueList == null)
                throw new ArgumentNullException("valueList");

            this.valueList = valueList;
        }

        #endregion Constructor

        #region Properties

        #region AppearanceManager

        internal ValueListDropDownAppearanceManager AppearanceManager
        {
            get
            {
                if (this.appearanceManager == null)
                    this.appearanceManager = new ValueListDropDownAppearanceManager(this);

                return this.appearanceManager;
            }
        }
        #endregion

        #region ControlUIElement

        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.mainElement == null)
                {
                    IValueListOwner owner = this.ValueListOwner;
                    IUltraControl ultraControl = owner != null ? owner.UltraControl : null;

                    this.mainElement = new ValueListDropDownUIElement(this, new ValueListDropDownUltraControl(this, ultraControl));
                }

                return this.mainElement;
            }
        }

        #endregion

        #region CurrentState
        /// <summary>
        /// Returns the current state of the combo.
        /// </summary>
        public ValueListDropDownStates CurrentState
        {
            get
            {
                ValueListDropDownStates state = ValueListDropDownStates.None;
                int index = this.SelectedIndex;
                int itemCount = this.ValueListItems.Count;
                
                if (index != -1)
                    state |= ValueListDropDownStates.HasSelectedItem;

                if (index == 0)
                    state |= ValueListDropDownStates.FirstItemIsSelected;

                // With no items, index -1 equals itemCount - 1, so this flag is set with no
                // selection.
                if (index == itemCount - 1)
                    state |= ValueListDropDownStates.LastItemIsSelected;
                
                if (this.IsDroppedDown)
                    state |= ValueListDropDownStates.IsDroppedDown;

                return state;
            }
        }
        #endregion

        #region DropDownManagerCloseUpEventHandler

        private EventHandler DropDownManagerCloseUpEventHandler
        {
            get
            {
                if (this.dropDownManagerCloseUpEventHandler == null)
                    this.dropDownManagerCloseUpEventHandler = new EventHandler(this.OnDropDownManagerCloseUp);

                return this.dropDownManagerCloseUpEventHandler;
            }
        }
        #endregion

        #region HasMRUItems

        /// <summary>
        /// Gets a value indicating whether a valuelist items have been added to the Most-Recently-Used list.
        /// </summary>
        /// <remarks>
        ///	<p class="body">Valuelist items that have been added as Most-Recently-Used items are added at the top of dropdown list just above a gray horizontal line that separates these items from the rest of them.</p>
        /// </remarks>
        public bool HasMRUItems
        {
            get { return this.MRUItems.Count > 0; }
        }
        #endregion

        #region HighlightItemIndex

        /// <summary>
        /// The index of the highlighted item in the entire drop down list. When <see cref="Infragistics.Win.ValueList.MRUCount"/> is non-zero 
        /// this index is relative to the entire list of MRU and regular items.
        /// </summary>
        internal int HighlightItemIndex
        {
            get	{ return this.highlightItemIndex; }
            set	{ this.highlightItemIndex = value; }
        }
        #endregion

        #region InitialHighlightItemIndex

        /// <summary>
        /// Converts the selected value-list index into an index in the combined list (MRU items
        /// first, then regular items). If the selected item is also an MRU item that is visible
        /// without scrolling, its MRU slot is used. Otherwise the index is shifted past the MRU
        /// block. Example: 3 MRU items and selected index 5 give 8.
        /// </summary>
        internal int InitialHighlightItemIndex
        {
            get 
            {
                // If there is no selected index then return.
                // 
                int selectedValueListIndex = this.SelectedIndex;
                if (selectedValueListIndex < 0 || !this.HasMRUItems)
                    return selectedValueListIndex;

                // Now check if the item selected in the edit is also an MRU item
                // 
                ValueListItem  selectedItem = this.ValueListItems[selectedValueListIndex];

				int itemIndex;
                // Only MRU entries that fit in the view from the top count, so a hidden MRU slot
                // does not win over the regular entry.
                if (this.IsMRUItemVisible(selectedItem, 0, out itemIndex))
					return itemIndex;

				return selectedValueListIndex + this.MRUItems.Count;
            }
        }
        #endregion

        #region IsDroppedDown

        /// <summary>
        /// Returns/sets a value determining if the valuelist portion of the control is visible.
        /// </summary>
        public bool IsDroppedDown
        {
            get
            {
                IValueListOwner owner = this.ValueListOwner;
                Control control = owner != null ? owner.Control : null;

                // While closing up, the dropdown is considered closed even if the
                // dropdown manager has not yet reset its state.
                if (this.isInOnCloseUp)
                    return false;

                return control != null && DropDownManager.IsDroppedDown(control);
            }
        }
        #endregion

        #region Items
        
        /// <summary>
        /// Returns the collection of items represented in the dropdown, starting at the MRU items if applicable.
        /// </summary>
        /// <remarks>
        ///	<p class="body">This collection contains the list of items that are optionally shown in the Most-Recently-Used Items list as well as the main list of items maintained by the <see cref="Infragistics.Win.ValueListItemsCollection"/>.</p>
        /// </remarks>
        internal ValueListDropDownItemsCollection Items
        {
            get
            {
                if (this.allItems == null)
                    this.allItems = new ValueListDropDownItemsCollection(this);

                return this.allItems; 
            }
        }
        #endregion

        #region LastMouseDownItemElement

        internal ValueListItemUIElement LastMouseDownItemElement
        {
            get{ return this.lastMouseDownItemElement; }
            set{ this.lastMouseDownItemElement = value; }
        }
        #endregion

        #region MaxDropDownItems

        /// <summary>
        /// Returns the maximum number of elements on the valuelist that are visible at a time. See <see cref="Infragistics.Win.ValueList.MaxDropDownItems"/>.
        /// </summary>
        public int MaxDropDownItems
        {
            get{ return this.valueList.MaxDropDownItems; }
        }
        #endregion

        #region MouseHasEnteredControl

        internal bool MouseHasEnteredControl
        {
            get{ return this.mouseHasEnteredControl; }
        }
        #endregion

        #region MRUItems

        /// <summary>
        /// Returns the collection items added to the MRU list being maintained by the <b><see cref="Infragistics.Win.ValueList.MRUListProvider"/></b>.
        /// </summary>
        internal System.Collections.ArrayList MRUItems
        {
            get
            {
                if (this.mruItems == null)
                    this.mruItems = new System.Collections.ArrayList(0);

				// Make sure we are in synch with the list in the provider.
				// 
				IMRUListProvider provider = this.valueList.MRUListProvider;

				// The MRU list is rebuilt from the provider only while the cache is empty.
				// Initialize clears it on each drop-down, so the MRU items stay fixed while the
				// list is open.
				if (this.mruItems.Count == 0)
				{
					// No provider, no MRU support, or a zero maximum all leave the list empty. In
					// that case HasMRUItems is false and the combined indexes equal the value-list
					// indexes.
					if (provider == null || !provider.SupportsMRUList || provider.MaxItems == 0 )
						return this.mruItems;

					System.Collections.ArrayList mruList = provider.MRUList;

					for (int i = 0; i < mruList.Count; i++)
					{
						object dataValue = mruList[i];

						int listIndex = -1;

						// Provider values with no matching value-list item are skipped. MRU items
						// are therefore always real ValueListItems, in provider order.
						ValueListItem item = this.ValueListItems.GetItemFromDataValue(ref listIndex, dataValue);

						// add the mru items as they are encountered in sort order.
						if (item != null)
							this.mruItems.Add(item);
					}
				}

                return this.mruItems;
            }

        }
        #endregion

        #region ScrollManager

        internal ValueListDropDownScrollManager ScrollManager
        {
            get
            {
                if (this.scrollManager == null)
                    this.scrollManager = new ValueListDropDownScrollManager(this);

                return this.scrollManager;
            }
        }
        #endregion

        #region SelectedIndex

        /// <summary>
        /// Returns/sets the index of the currently selected item. If no item is selected then this value will be -1.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // The cached index is reset to -1 if items were removed beneath it, so readers
                // never index past the end.
                this.VerifySelectedIndex(ref this.selectedIndex);

                return this.selectedIndex; 
            }
            set
            {
                this.SetSelectedIndexHelper(value, true);
            }
        }

		// Moved the processing here so we could pass in whether to bring the item into view.
		//
		private void SetSelectedIndexHelper(int value, bool bringIntoView)
		{
			// Setting the same index is a no-op and raises no change notification. -1 clears the
			// selection. Values of itemCount or more throw.
			if (value != this.selectedIndex)
			{
				int itemCount = this.ValueListItems.Count;

				if (value != -1)
				{
					if (value >= itemCount)
						throw new IndexOutOfRangeException();
 				}
							
				this.selectedIndex = value;

				// We don't want to bring an item into view when the
				// user has scrolled up to see the rest of the list and
				// an item is clicked.
				//
				if (bringIntoView)
					this.ScrollManager.SetScrollPosition(this.selectedIndex);

				this.OnSelectedIndexChanged();
			}
		}

        /// <summary>
        /// This sets the field directly, with no range check, scroll or change notification.
        /// </summary>
        internal void InitializeSelectedIndex(int value)
        {
            this.selectedIndex = value;
        }
		#endregion

		#region SelectedItem

		/// <summary>
        /// Returns/sets the currently selected item.
        /// </summary>
        public ValueListItem SelectedItem
        {
            get
            {
                int selectedIndex = this.SelectedIndex;

                if (selectedIndex == -1)
                    return null;

                return this.ValueListItems[selectedIndex];
            }
            set
            {
                int index = this.ValueListItems.IndexOf(value);

                if (index >= 0)
                    this.SelectedIndex = index;
            }
        }
		#endregion

		#region Text

        /// <summary>
        /// Gets/sets the text associated with the <see cref="SelectedItem"/>.
        /// </summary>
        public override string Text
        {
            get
            {
                int index = this.SelectedIndex;

                if (index < 0)
                    return string.Empty;
                
                return this.ValueListItems[index].DisplayString;
            }
            set
            {
				IValueList valueList = this.ValueList;

				int newIndex = this.SelectedIndex;

				// The current index is passed by ref, and the lookup may update it to the match. A
				// null result means no match, and the selection is cleared.
				object newValue = valueList.GetValue(value, ref newIndex);

				if (newValue == null)
					newIndex = -1;

				this.SelectedIndex = newIndex;
            }
        }
        #endregion

        #region UIElement

        public ValueListDropDownUIElement UIElement
        {
            get{ return this.ControlUIElement as ValueListDropDownUIElement; }
        }
        #endregion

        #region Value

        /// <summary>
        /// Gets/sets the data value associated with the <see cref="SelectedItem"/>.
        /// </summary>
        public object Value
        {
            get
            {
                int index = this.SelectedIndex;

                if (index < 0)
                    return null;
                
                return this.ValueListItems[index].DataValue;
            }
            set
            {
				IValueList valueList = this.ValueList;

				int newIndex = this.SelectedIndex;
				// Same pattern as Text. A null text from the lookup clears the selection.
				string newText = valueList.GetText(value, ref newIndex);

				if (newText == null)
					newIndex = -1;

				this.SelectedIndex = newIndex;
            }
        }
        #endregion

        #region ValueList

        /// <summary>
        /// Returns a reference to the associated valuelist.
        /// </summary>
        public ValueList ValueList
        {
            get{ return this.valueList; }
        }

        #endregion

		#region ValueListItems
		
		/// <summary>
        /// Returns a reference to the collection of items that define the valuelist.
        /// </summary>
        public ValueListItemsCollection ValueListItems
        {
            get{ return this.ValueList.ValueListItems; }
        }
        #endregion

        #region ValueListOwner

        internal IValueListOwner ValueListOwner
        {
            get	{ return this.ValueList.Owner; }
        }
        #endregion

        #region ImageTransparentColor

        internal Color ImageTransparentColor
        {
            get
            {
                return this.imageTransparentColor;
            }
        }
        #endregion

        #endregion Properties

        #region Methods

		#region BringItemIntoView

		/// <summary>
        /// Ensures that the item at the specified index is visible in the current display area.
        /// </summary>
        public void BringItemIntoView( int index, ValueListDropDownAction keyAction)
        {
            // try to see if the item is already in view
            //
            if ( this.IsItemInView( index ) )
                return;
			
			// Scrolling for other actions uses the target index as the new top row. Next and
			// PageDown instead walk upward from the target, summing item heights until the view is
			// filled, so the target ends up at the bottom of the view.
			int i = index;
            int height;

            switch (keyAction)
            {

				case ValueListDropDownAction.SelectNextItem:
				case ValueListDropDownAction.PageDown:
                {

                    ValueListDropDownItemsCollection items = this.Items;
					ValueListItemMetrics itemMetrics = this.valueList.ItemMetrics;
                    
                    // make sure we are passed the point where the last item is fully visible
                    //
                    int rectDesiredHeight = this.UIElement.RectInsideBorders.Height; 
                    height = 0;

                    for ( ; i >= 0; i-- )
                    {
                        ValueListItem item = items[ i ];
						System.Drawing.Size itemSize = itemMetrics.GetItemSize(item, i);
						
						height += itemSize.Height;

                        if ( height >= rectDesiredHeight )
                        {
                            // If the row that filled the view overflowed it, that row would be cut
                            // off at the top, so the scroll starts one row lower.
                            if ( height > rectDesiredHeight )
                            {
                                i += 1;
                            }
                            break;
                        }
                    }

                    break;
                }

            }
       
            this.ScrollManager.SetScrollPosition( i );

            this.UIElement.DirtyChildElements();
        }
		#endregion

		#region DoCloseUp

		/// <summary>
        /// Closes up the dropdown portion of the combo.
        /// </summary>
        public void DoCloseUp()
		{
			this.DoCloseUp(false);
		}

		/// <summary>
		/// Closes up the dropdown portion of the combo's valuelist.
		/// </summary>
		/// <param name="closeDropDownManager">If true, the dropdown manager will also close the dropdown</param>
		public void DoCloseUp(bool closeDropDownManager)
        {
            this.OnCloseUp(closeDropDownManager);
        }
		#endregion

		#region DoDropDown

		/// <summary>
		/// Drops down the list portion below the specified edit area and selects the
		/// item at the specified index. Returns true if the list is dropped down.
		/// </summary>
		public bool DoDropDown(System.Drawing.Rectangle editRect, int index)
        {
            
            // if it is already droppeddown, exit out
            //
            if ( this.IsDroppedDown )
                return true;
			
			// A drop-down request that arrives while closing up is re-posted through BeginInvoke.
			// It then runs after the close-up has unwound and isInOnCloseUp has been cleared.
			if (this.isInOnCloseUp)
			{
				this.DelayedDoDropDown(editRect, index);
				return true;
			}

			IValueListOwner owner = this.ValueListOwner;

			if (owner == null)
				return false;

            // The field is assigned directly so no change notification fires while dropping down.
            // It is then clamped to the current item count.
            this.selectedIndex = index;
            this.VerifySelectedIndex( ref this.selectedIndex );

            // Initialize must run before sizing, because it sets the font and rebuilds the MRU
            // list that the height and item count depend on.
            this.Initialize();

            Control parentControl           = owner.Control;

            // determine the position of the dropdown and the size
            //
            Size  dropDownSize              = this.GetDropDownSize( editRect, false, true );
            Point dropDownLocation          = this.GetDropDownLocation( editRect, dropDownSize );

			EventHandler dropDownManagerCloseUp = this.DropDownManagerCloseUpEventHandler;

			Corners corners = Corners.None;

			// Rounded corners are applied only for the Office2007 display style.
			if (owner.DisplayStyle == EmbeddableElementDisplayStyle.Office2007)
				corners = Corners.All;

			try
			{
				// Mouse-enter notifications raised during DropDownManager.DropDown are ignored
				// while this flag is set. A list that opens under the cursor therefore does not
				// count as entered, and the first mouse-up still leaves it open.
				this.isDroppingDown = true;
				DropDownManager.DropDown(new DropDownManagerParameters(parentControl, this, null, dropDownManagerCloseUp, editRect, dropDownSize, dropDownLocation, false)
				{
					RoundedCorners = corners
				});
			}
			finally
			{
				this.isDroppingDown = false;
			}

			// The drop operation may fail, so query the dropdown manager for the
			// actual dropped down state.
			//
			bool isDroppedDown = DropDownManager.IsDroppedDown(parentControl);

			// If the wm_capturechanged came in while we weren't finished dropping down, it can
			// leave the control without capture. Take care of that.
			// 
			if (isDroppedDown && !this.Capture)
				Utilities.SetControlCapture(this, true);

            // When the control is shorter than requested, the scroll manager is marked dirty to
            // recompute its scrollbar.
            if (this.Height < dropDownSize.Height)
                this.ScrollManager.IsDirty = true;

			// The auto close-up timer is started even if the drop failed. OnCloseUp later disposes
			// it in its finally block.
			this.CreateAutoCloseUpTimer(true);

			return isDroppedDown;
        }
		#endregion

		#region DelayedDoDropDown
		private void DelayedDoDropDown(System.Drawing.Rectangle editRect, int index)
		{
			try
			{
				// set valid before queuing this call
				this.mouseHasEnteredControl = true;

				DelayedDoDropDownHandler del = new DelayedDoDropDownHandler(this.DoDropDown);
				// BeginInvoke throws if the window handle does not exist. The request is then
				// dropped silently by the empty catch.
				this.BeginInvoke(del, new object[] {editRect, index});
			}
			catch {}
		}
		#endregion  // DelayedDoDropDown

		#region GetDropDownLocation

		/// <summary>
		/// Left alignment is the default. Center shifts by half the width difference in whichever
		/// direction is needed. Example: edit 100 wide, list 140 wide, offset 20, left = edit left
		/// - 20. Right alignment lines up the right edges. The list always starts at the edit's
		/// bottom.
		/// </summary>
		internal Point GetDropDownLocation( Rectangle editRect, Size dropdownSize )
        {
            DropDownListAlignment alignment = this.valueList.DropDownListAlignment;

            // set the defaults to be left
            int dropDownLeft = editRect.Left;
            int editWidth    = editRect.Width;
            int dropDownSizeWidth   = dropdownSize.Width;
            
            int offset;
            int right;

            // find out if the dropdown is to be center or right aligned
            switch ( alignment )
            {
                case DropDownListAlignment.Center:
                {
                    offset = 0;
                    right = 0;

                    if( dropDownSizeWidth > editWidth )
                    {
                        offset = ( int )( ( dropDownSizeWidth - editWidth ) / 2.0 );
                        right = -1;
                    }
                    else if( dropDownSizeWidth < editWidth )
                    {
                        offset = ( int )( ( editWidth - dropDownSizeWidth ) / 2.0 );
                        right = 1;
                    }

                    dropDownLeft = editRect.Left + offset * right;
                    break;
                }
                case DropDownListAlignment.Right:
                {
                    dropDownLeft = ( editRect.Right - dropdownSize.Width );
                    break;
                }
            }

            return new Point( dropDownLeft, editRect.Bottom );
        }
		#endregion

		#region GetDropDownSize

		/// <summary>
		/// Determines the preferred size of the drop-down control
		/// </summary>
		/// <param name="editRect">The bounding rectangle of the actual editor</param>
        /// <param name="includeBorderWidth">If true, the value list border widths are included in the returned size</param>
        /// <param name="includeBorderHeight">If true, the value list border heights are included in the returned size</param>
        /// <returns>The preferred size of the drop-down control</returns>
        internal Size GetDropDownSize( Rectangle editRect, bool includeBorderWidth, bool includeBorderHeight )
        {
            int width = 0;
            int height = 0;

            Size borderSize     = ValueListItemMetrics.GetBorderSize( this );            
            int borderWidths    = borderSize.Width;
            int borderHeights   = borderSize.Height;

            int itemHeight          = this.GetItemHeight();
            int maxDropdownItems    = valueList.MaxDropDownItems;
            int itemCount           = this.Items.Count;

            // Height is capped at MaxDropDownItems rows, using a uniform item height. Example: 30
            // items, max 8, 16 px each gives 128 plus borders and the MRU divider.
            itemCount = Math.Min( itemCount, maxDropdownItems );

            // calculate the height based on 
            //
            height = itemCount * itemHeight;

            // consider the borders
            //
            if( includeBorderHeight )
                height += borderHeights;

            // consider the divider width below the MRU items
            //
			int dividerHeight = ValueListItemMetrics.GetMruDividerHeight(this);

            height += dividerHeight;


            int ddWidth         = valueList.DropDownListWidth;
            int ddMinWidth      = valueList.DropDownListMinWidth;

            // A positive DropDownListWidth is used as is. Zero matches the edit width. A negative
            // value uses the scroll extent plus a vertical scrollbar if needed, never narrower
            // than the edit.
            if ( ddWidth > 0 )
            {
                width = ddWidth;
            }
            else if ( ddWidth == 0 )
            {
                width = editRect.Width;
            }
            else if ( ddWidth < 0 )
            {
                // try to calculate the width
                // 
                width = this.ScrollManager.ScrollExtent.Width;

                if( this.ScrollManager.NeedsVerticalScrollbar( height ) )
                    width += SystemInformation.VerticalScrollBarWidth;

                width = Math.Max( editRect.Width, width );
            }

            if( ddMinWidth > 0 )
                width = Math.Max( width, ddMinWidth );

            if ( includeBorderWidth )
                width += borderWidths;

            return new Size( width, height );
        }
		#endregion

		#region GetItemHeight

		internal int GetItemHeight( )
        {
            bool    foundHeight     = false;
            int     valueListItemHeight    = 0;

			// Owner-draw-variable mode uses the cached height from the item metrics when one was
			// found. Otherwise the code falls back to measuring.
			if (this.valueList.DrawMode == DrawMode.OwnerDrawVariable)
			{
				foundHeight = false;
				valueListItemHeight = 0;

				// The GetItemHeightInfo verifies valuelist appearance changes and updates
				// the cached height if they did change.
				// 
				this.valueList.ItemMetrics.GetItemHeightInfo(out foundHeight, out valueListItemHeight);
			
				if (foundHeight)
					return valueListItemHeight;
			}

			// We should use the editor font since this is a child of
			// combo it will inherit it through the font property.
			// 
            int itemHeight = this.Font.Height;

            // measure a specific string
            try
            {
                // Measuring can fail, for example without a handle. The font height remains the
                // fallback.
                using ( Graphics graphics = this.CreateGraphics() ) 
                {
                    itemHeight = Size.Ceiling( DrawUtility.MeasureString( graphics, ValueListItemMetrics.genericHeightMeasurementString, this.Font ) ).Height;
                }
            }
            catch {}

            int setHeight = this.valueList.ItemHeight;

            // An explicit positive ItemHeight overrides any measured value, but measuring still
            // runs first.
            if ( setHeight > 0 )
                return setHeight;

            return itemHeight;
        }
		#endregion

		#region Initialize

		private void Initialize()
        {
            // clear the cached MRUItems
            // 
            if ( this.mruItems != null )
                this.mruItems.Clear();

            this.lastMouseDownItemElement = null;

            // set the initial highlight index and then bring that item into 
            // scrollmanager's visible range
            this.highlightItemIndex = this.InitialHighlightItemIndex;
            // The scroll position is set to the highlighted row so the selection shows on open.
            // IsDirty then forces a full refresh.
            this.ScrollManager.SetScrollPosition( this.highlightItemIndex );

            this.mouseHasEnteredControl = false;

            // force a revert
            this.ScrollManager.IsDirty = true;

			//  Do a final check for Font and ensure
			//  the appearance has been applied
			IValueListOwner owner = this.ValueListOwner;
            
			if (owner != null)
			{
				// set the parent to be the edit
				this.Parent = owner.Control;

				AppearanceData appData			= new AppearanceData();
				AppearancePropFlags flags		= AppearancePropFlags.FontData;
				owner.ResolveValueListAppearance(ref appData, flags);
			
				this.SetFont( ref appData );

				this.ScrollManager.ScrollBarLook = owner.ScrollBarLook;
				this.ScrollManager.ViewStyle = owner.ScrollBarViewStyle;

				// Set a transparency color. We need this to be able to display the capture bitmap.
				//
				EmbeddableEditorBase editorBase = owner as EmbeddableEditorBase;
				if (null != editorBase)
				{
					EmbeddableUIElementBase editElement = editorBase.ElementBeingEdited;
					EmbeddableEditorOwnerBase oe = editElement != null ? editElement.Owner : null;
					object ctx = editElement != null ? editElement.OwnerContext : null;
					// The transparent color is taken from the owner of the element being edited.
					// It keeps its previous value when there is no such owner.
					this.imageTransparentColor = null != oe ? oe.GetImageTransparentColor( ctx ) : this.imageTransparentColor;
				}
			}
		}
		#endregion

		#region InternalOnMouseWheel

		internal void InternalOnMouseWheel(MouseEventArgs args)
		{
			this.OnMouseWheel(args);
		}
		#endregion  // InternalOnMouseWheel

		#region IsItemInView

		/// <summary>
        /// Determines whether an item at the specified index is inside the viewable area of the dropdown list.
        /// </summary>
        /// <param name="index">index of the item to check</param>
        /// <returns>true if the item is in view, otherwise false</returns>
        public bool IsItemInView( int index )
        {
            // try to see if the item is already in view
            // 
            int scrollIndex = this.ScrollManager.ScrollPosition;
            
            // Rows above the scroll position are out of view. Rows below count as in view only if
            // they end strictly before the inside height, so a partly cut-off row is not in view.
            if ( index < scrollIndex )
                return false;

            int height = 0;
            ValueListDropDownItemsCollection items = this.Items;
            int itemCount = items.Count;
			ValueListItemMetrics itemMetrics = this.valueList.ItemMetrics;

            int rectHeight = this.UIElement.RectInsideBorders.Height;
												
            // make sure we are passed the point where the last item is fully visible
            int i;
            for ( i = scrollIndex; i < itemCount; i++ )
            {
                ValueListItem item = items[ i ];
				System.Drawing.Size itemSize = itemMetrics.GetItemSize(item, i);
				
				height += itemSize.Height;

                if ( height >= rectHeight )
                    return false;

                if ( index == i )
                    return true;
            }

            return false;
        }

		#endregion

		#region IsMRUItemVisible
		
		/// <summary>
		/// listIndex is a combined-list index, set only when the item is found among the MRU rows
		/// from startIndex. The search stops once the summed heights of the items before it pass
		/// the inside height, so an MRU item below the visible area returns false.
		/// </summary>
		internal bool IsMRUItemVisible(ValueListItem valueListItem, int startIndex, out int listIndex)
        {
			listIndex = -1;

			if (valueListItem == null)
                return false;

            if ( !this.HasMRUItems )
                return false;

            System.Collections.ArrayList mruItems = this.MRUItems;
            int mruItemsCount = mruItems.Count;

			if (startIndex >= mruItemsCount)
				return false;

            // see if the index is actually a MRU item
            // 
            int valueListIndex = mruItems.IndexOf( valueListItem );

			if (valueListIndex < 0)
				return false;

			ValueListDropDownItemsCollection items = this.Items;
			int itemCount = items.Count;
            ValueListItemMetrics itemMetrics = this.valueList.ItemMetrics;

			System.Drawing.Size viewSize = this.UIElement.RectInsideBorders.Size;

            int totalHeight = 0;
           
            for ( int i = startIndex; i < mruItemsCount; i++ )
            {
                ValueListItem item = items[ i ];

                if ( item == valueListItem )
				{
					listIndex = i;
                    return true;
				}

				System.Drawing.Size itemSize = itemMetrics.GetItemSize(item);
				
				totalHeight += itemSize.Height;
				
				if ( totalHeight > viewSize.Height )
                    return false;   
            }
			
            return false;
        }
		#endregion

		#region OnCloseUp

		/// <summary>
		/// This is the function that should be called to close up the drop-down
		/// window.
		/// </summary>
		protected virtual void OnCloseUp(bool closeDropDownManager )
        {
			// Guard against re-entrancy into this method.
			// 
			if (this.isInOnCloseUp)
				return;

			try
			{
				this.isInOnCloseUp = true;
				IValueListOwner owner = this.ValueListOwner;

				if (owner != null)
				{
					if (closeDropDownManager)
						DropDownManager.CloseDropDown(owner.Control);

					owner.OnCloseUp();

					// If the above call did not close up the dropdown, retain the
					// capture on the control.
					//
					if (this.IsDroppedDown)
						return;
				}

				// Return mouse to normal state
				//
				if (this.Capture)
					this.UIElement.TerminateCapture();

				// Also release the mouse capture on this control.
				// 
				Utilities.SetControlCapture(this, false);

				// Make sure that the drag-scroll timer is killed if we never receive
				// the mouse-up event.
				// 
				this.ScrollManager.KillDragScrollTimer(false);
			}
			finally
			{
				// This runs even on early return, so the timer never outlives a close-up attempt,
				// and the flag is always reset.
				this.CreateAutoCloseUpTimer(false);
				this.isInOnCloseUp = false;
			}
        }

        private void OnDropDownManagerCloseUp( object sender, EventArgs e )
        {
            this.OnCloseUp( false );
        }
		#endregion

		#region EditorTextChangedHelper

		internal void EditorTextChangedHelper(int index)
        {
        }
		#endregion

		#region OnMouseEnterElement

		protected override void OnMouseEnterElement( UIElementEventArgs e )
        {
            if ( !this.isDroppingDown )
				this.mouseHasEnteredControl = true;

			base.OnMouseEnterElement( e );
        }

		#endregion

		#region OnMouseDown

		protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);
        }
		#endregion

		#region OnMouseMove

		/// <summary>
		/// Drag-scrolling is driven from mouse move, not mouse up, because switching windows
		/// mid-drag means the mouse-up never arrives.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove (e);

			// Handle drag-scrolling here instead of OnMouseUp. If the user switches
			// to another window while drag-scrolling is in process we never get the
			// mouse-up event.
			// 
            if ( this.MouseHasEnteredControl && e.Button == MouseButtons.Left )
            {
                Point p = new Point( e.X, e.Y );
                Rectangle r = this.UIElement.Rect;

                // Dragging above or below the list scrolls at a rate driven by how far outside the
                // pointer is. Example: Y = -15 gives distance 15 and direction -1. Inside the
                // list, (0, 0) stops the drag-scroll.
                if ( p.Y < 0 || p.Y > r.Bottom )
                {
                    int direction                   = p.Y < 0 ? -1 : 1;
                    int distanceFromViewableArea    = p.Y < 0 ? Math.Abs( p.Y ) : p.Y - r.Bottom;

                    this.ScrollManager.OnDragScrollPositionChanged( distanceFromViewableArea, direction );
                }
                else
                {
                    this.ScrollManager.OnDragScrollPositionChanged( 0, 0 );
                }
            } 
			else
            {
                this.ScrollManager.KillDragScrollTimer( false ); 
            }
        }
		#endregion

		#region OnMouseUp

		protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp (e);

			// If the left button has been released ( a mouse up has come ) and if 
			// the mouse has entered the control then close this window.
			//
            if ( e.Button == MouseButtons.Left )
            {
				Point p = new Point( e.X, e.Y );
                ValueListItem selItem = this.SelectedItem;
                ValueListItem newItem = null;

                ValueListItemUIElement downElem	= this.LastMouseDownItemElement;
                // The item under the release point wins. Releasing outside any item falls back to
                // the item pressed, so a press-drag-release still selects.
                ValueListItem upItem	= this.ValueListItemFromPoint( p ); 

                if ( upItem != null )
                {
                    newItem = upItem;
                }
                else
                {
                    newItem = downElem != null ? downElem.ValueListItem : null;
                }

                // Check if the new item and the item to be selected are different
                // to see if the selection has to change
                //
                if ( newItem != null && newItem != selItem )
                    this.SelectItemByMouse( newItem );

				// Only close up if the mouse had entered the control in the first place, otherwise
                // stay open
                //
                if ( this.mouseHasEnteredControl && this.Capture )
                {
					this.OnCloseUp( true );
				}
            }
        }
		#endregion

		#region OnMouseWheel

		protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

			this.ScrollManager.DoDragScroll(e);
        }
		#endregion

        #region OnSelectedIndexChanged

        /// <summary>
        /// Called when the value of the SelectedItem has changed in the <see cref="ValueListDropDown"/>.
        /// </summary>
        protected virtual void OnSelectedIndexChanged()
        {
			this.valueList.ProcessSelectedIndexChanged(this.selectedIndex, false);
        }
		#endregion

        #region OnSelectionChangeCommitted

        /// <summary>
        /// Called when the selection has been committed.
        /// </summary>
        protected virtual void OnSelectionChangeCommitted()
        {
			this.valueList.ProcessSelectionChangeCommitted();
        }

        #endregion //OnSelectionChangeCommitted

		#region PerformAction

		/// <summary>
        /// Performs an action in the <see cref="ValueListDropDown"/>.
        /// </summary>
        /// <param name="actionCode">Specifies the action to perform</param>
        /// <returns>true if the action was performed</returns>
		/// <seealso cref="ValueListDropDownAction"/> 
        public bool PerformAction(ValueListDropDownAction actionCode)
        {
            return this.PerformAction(actionCode,false,false);
        }

		/// <summary>
        /// Performs an action in the <see cref="ValueListDropDown"/>.
        /// </summary>
        /// <param name="actionCode">Specifies the action to perform</param>
        /// <param name="shift">If true, indicates that the shift key was pressed during the ActionCode</param>
        /// <param name="control">If true, indicates that the control key was pressed during the ActionCode</param>
        /// <returns>true if the action was performed</returns>
		/// <seealso cref="ValueListDropDownAction"/> 
        public bool PerformAction(ValueListDropDownAction actionCode, bool shift, bool control)
        {
            // All highlight indexes here are combined-list indexes, MRU rows included.
            int highlightIndex      = this.HighlightItemIndex;
            int maxButtons          = this.MaxDropDownItems;
            int scrollPosition      = this.ScrollManager.ScrollPosition;
            int newHighlightItemIndex    = highlightIndex;
            bool result = false;

            switch ( actionCode )
            {
                case ValueListDropDownAction.SelectFirstItem:
                {
                    newHighlightItemIndex = scrollPosition;
                    break;
                }
                case ValueListDropDownAction.SelectPreviousItem:
                {
                    newHighlightItemIndex--;
                    break;
                }
                case ValueListDropDownAction.SelectNextItem:
                {
                    newHighlightItemIndex++;
                    break;
                }
                case ValueListDropDownAction.PageUp:
                {
                    // A page moves by MaxDropDownItems rows. The result is clamped below to the
                    // item range.
                    newHighlightItemIndex -= maxButtons;
                    break;
                }
                case ValueListDropDownAction.PageDown:
                {
                    newHighlightItemIndex += maxButtons;
                    break;
                }
            }

            switch ( actionCode )
            {
                case ValueListDropDownAction.SelectFirstItem:
                case ValueListDropDownAction.SelectNextItem:
                case ValueListDropDownAction.SelectPreviousItem:
                case ValueListDropDownAction.PageUp:
                case ValueListDropDownAction.PageDown:
                {
                    // When the index is unchanged, nothing is selected and the method returns
                    // false.
                    if ( newHighlightItemIndex != highlightIndex )
                    {
                        // Keep the new index within the range of items.
                        // 
						newHighlightItemIndex = Math.Min( newHighlightItemIndex, this.Items.Count - 1 );

                        // Max is applied after Min, so an empty list clamps to 0, not -1.
                        newHighlightItemIndex = Math.Max( newHighlightItemIndex, 0 );

                        this.HighlightItemIndex = newHighlightItemIndex;

						// If an item is selected by keyboard like tapping up or down, then select the 
						// editor text to this item's text and scroll the list to that position.
						//
                        this.SelectItemByKeyboard( highlightItemIndex, actionCode );

                        result = true;
                    }
					break;
				}
				case ValueListDropDownAction.CommitSelection:
				{
					this.OnSelectionChangeCommitted();

					result = true;
					break;
				}
				case ValueListDropDownAction.CloseDropDown:
				{
					this.OnCloseUp(true);
					
					result = true;
					break;
				}
					
			}
        
			// Child elements are redirtied only when something happened, to repaint the highlight.
			if (result)
				this.UIElement.DirtyChildElements();

            return result;
        }
		#endregion

		#region SelectItemByKeyboard
		
		/// <summary>
		/// index is a combined-list index. It is mapped back through the value-list so an MRU row
		/// selects its regular item. The scroll happens through BringItemIntoView, so
		/// SetSelectedIndexHelper is told not to scroll.
		/// </summary>
		internal void SelectItemByKeyboard( int index, ValueListDropDownAction keyAction )
        {
            ValueListDropDownItemsCollection items = this.Items;

            if ( index < 0 || index >= items.Count )
                return;

            ValueListItem item = items[ index ];
            int valueListIndex = this.ValueListItems.IndexOf( item );

			if (valueListIndex >= 0)
			{
				this.SetSelectedIndexHelper(valueListIndex, false);

				// Bring the item into view
				//
				this.BringItemIntoView( index, keyAction );
			}
		}
		#endregion

		#region SelectItemByMouse

		/// <summary>
		/// Unlike keyboard selection, a mouse pick commits the selection immediately.
		/// </summary>
		internal void SelectItemByMouse( ValueListItem valueListItem )
        {
            int i = this.ValueListItems.IndexOf( valueListItem );

            if ( i >= 0 )
            {
				// We don't want to bring an item into view when the
				// user has scrolled up to see the rest of the list and
				// an item is clicked.
				//
				this.SetSelectedIndexHelper(i, false);
				
				this.OnSelectionChangeCommitted();
			}

		}
		#endregion //SelectItemByMouse

		#region ValueListItemFromPoint

		/// <summary>
		/// Returns the item above the specified coordinates.
		/// </summary>
		/// <param name="X">Horizontal position within the drop-down control, in pixels,</param> 
		/// <param name="Y">Vertical position within the drop-down control, in pixels,</param>
		public ValueListItem ValueListItemFromPoint( int X, int Y )
        {
            return this.ValueListItemFromPoint( new Point( X, Y ) );
        }

		/// <summary>
		/// Returns the item above the specified coordinate.
		/// </summary>
		/// <param name="point">The coordinate of the item relative to the drop-down control.</param>
		public ValueListItem ValueListItemFromPoint( Point point )
        {
			// Hit testing only happens while dropped down. It walks up from the hit element to the
			// nearest item element.
			if (!this.IsDroppedDown)
			    return null;

			ValueListDropDownUIElement mainElement = this.UIElement;

			for (UIElement element = mainElement.ElementFromPoint(point);
			    element != null; element = element.Parent)
			{
			    ValueListItemUIElement itemElem = element as ValueListItemUIElement;

			    if (itemElem != null)
			        return itemElem.ValueListItem;
			}

			return null;
        }

		#endregion //ValueListItemFromPoint

		#region VerifySelectedIndex

		private void VerifySelectedIndex( ref int selectedIndex )
        {
            if ( selectedIndex >= 0 )
            {
                ValueListItemsCollection items = this.ValueListItems;

                if ( selectedIndex >= items.Count )
                    selectedIndex = -1;
            }
        }
		#endregion

		#region SetFont

		internal void SetFont(ref AppearanceData appData)
        {
			IValueListOwner owner = this.ValueListOwner;

			if (owner == null || owner.Control == null)
				return;
			
			// use the control's font for its children
			this.Font = owner.Control.Font;

			// If the owner's font has changed, then we need to
			// set the font
			//
			if (appData.HasFontData)
			{
				Font font = appData.CreateFont(this.Font);

				if (font != null)
					this.Font = font;
			}
		}

		#endregion

        #region Dispose

        protected override void Dispose( bool disposing)
        {
            if ( disposing )
            {
                if ( this.scrollManager != null )
                    this.scrollManager.Dispose();

				// If we create an auto close up timer, kill it.
				//
				this.CreateAutoCloseUpTimer(false);
            }
            base.Dispose( disposing );
        }
        #endregion

		#region CreateAutoCloseUpTimer
		/// <summary>
		/// Passing true creates the timer only if none exists, so repeated drop-downs never stack
		/// timers. Passing false unhooks and disposes it. A request that matches the current state
		/// does nothing.
		/// </summary>
		private void CreateAutoCloseUpTimer(bool create)
		{
			if (!create && this.autoCloseUpTimer != null)
			{
				this.autoCloseUpTimer.Tick -= new EventHandler(this.OnAutoCloseUpTimerTick);
				this.autoCloseUpTimer.Dispose();
				this.autoCloseUpTimer = null;
			}
			else if (create && null == this.autoCloseUpTimer)
			{
				this.autoCloseUpTimer = Utilities.CreateTimer();
				this.autoCloseUpTimer.Interval = 100;
				this.autoCloseUpTimer.Tick += new EventHandler(this.OnAutoCloseUpTimerTick);
				this.autoCloseUpTimer.Enabled = true;
			}
		}
		#endregion //CreateAutoCloseUpTimer

		#region OnAutoCloseUpTimerTick
		/// <summary>
		/// Polls every 100 ms while dropped down. It closes the list once the owner control's form
		/// is no longer active, unless the owner itself sits inside another dropdown form, which
		/// would otherwise close a nested list at once.
		/// </summary>
		private void OnAutoCloseUpTimerTick(object sender, EventArgs e)
		{
			IValueListOwner owner = this.ValueListOwner;
			Control ownerControl = owner != null ? owner.Control : null;

			if (null != ownerControl &&
				!Utilities.IsControlOnActiveForm(ownerControl) &&
				!IsControlOnDropDownForm(ownerControl))
			{
				this.DoCloseUp(true);
			}					
		}

		private static bool IsControlOnDropDownForm(Control control)
		{
			bool result = false;

			try
			{
				// The assert lets the parent chain be walked when the caller lacks window
				// permissions. Any exception is swallowed and treated as "not on a dropdown form".
				new UIPermission(UIPermissionWindow.AllWindows).Assert();

				if (null != control)
				{
					for (Control parent = control.Parent; null != parent; parent = parent.Parent)
					{
						if (parent is DropDownManager.DropDownFormBase)
						{
							result = true;
							break;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return result;
		}
		#endregion //IsControlOnDropDownForm

        #endregion Methods
	}

	#region ValueListDropDownItemsCollection
	
	/// <summary>
	/// Combined view over the MRU items followed by the value-list items. Indexes below the MRU
	/// count refer to the MRU list. Higher indexes map to a value-list index by subtracting that
	/// count.
	/// </summary>
	internal class ValueListDropDownItemsCollection : System.Collections.CollectionBase
    {
        private ValueListDropDown control = null;

        public ValueListDropDownItemsCollection( ValueListDropDown control )
        {
            this.control = control;
        }

        public new void Clear()
        {

        }

        /// <summary>
        /// An item present in both lists resolves to its MRU position first.
        /// </summary>
        public int IndexOf( ValueListItem valueListItem )
        {
            int i = this.MRUItems.IndexOf( valueListItem );

            if ( i >= 0 )
                return i;

            i = this.ValueListItems.IndexOf( valueListItem );

            if ( i >= 0 )
                i += this.MRUItems.Count;

            return i;
        }

        public new int Count
        {
            get{ return this.MRUItems.Count + this.ValueListItems.Count; }
        }

        private ValueListItemsCollection ValueListItems{ get{ return this.control.ValueListItems; } }

        private System.Collections.ArrayList MRUItems{ get{ return this.control.MRUItems; } }

        /// <summary>
        /// There is no range check here. An out-of-range index reaches the underlying collections.
        /// Example: 2 MRU items, index 4 reads ValueListItems[2].
        /// </summary>
        public ValueListItem this[ int index ]
        {
            get
            {
                System.Collections.ArrayList mruItems = this.MRUItems;
                int mruItemsCount = mruItems.Count;

                if ( index < mruItemsCount )
                    return this.MRUItems[ index ] as ValueListItem;
                else
                    return this.ValueListItems[ index - mruItemsCount ];
            }
        }
	}

	#endregion  // ValueListDropDownItemsCollection

	/// <summary>
    /// Control that creates the UI for showing the dropdown list
    /// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class ValueListDropDownUnsafe : ValueListDropDown
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ValueListDropDownUnsafe"/> class.
		/// </summary>
		/// <param name="valueList">Parent valuelist</param>
		public ValueListDropDownUnsafe(ValueList valueList) : base(valueList)
		{
		}

		#endregion Constructor

		#region WndProc

		/// <summary>
        /// Processes window messages
        /// </summary>
        /// <param name="message">Message to process</param>
		protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            switch ( message.Msg )
			{
				// Answering MA_NOACTIVATE means a click in the list does not take activation from
				// the owner's form, so the edit keeps focus while the user picks an item.
				case NativeWindowMethods.WM_MOUSEACTIVATE: 

                    // Return MA_NOACTIVATE when we get the mouse-activate so that
                    // clicking the dropdown does not activate it.
                    //
                    message.Result = (IntPtr)NativeWindowMethods.MA_NOACTIVATE;

                    return;
            }

            base.WndProc (ref message);
        }
		#endregion
	}
}
