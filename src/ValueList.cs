using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A list of items that drops down under a rectangle of its owner's control. Keys, the mouse
	/// and the wheel move the selection while it is down; Enter or a click commits it.
	/// </summary>
	public class ValueList : SubObjectBase, IValueList
	{
		#region Private Members

		private IValueListOwner owner;
		private ValueListItemsCollection valueListItems;
		private ValueListItemMetrics itemMetrics;
		private ValueListDropDown dropDown;
		private Control hookedControl;
		private Appearance appearance;
		private IMRUListProvider mruListProvider;
		private int maxDropDownItems = 8;
		private DropDownListAlignment dropDownListAlignment = DropDownListAlignment.Left;
		private int dropDownListWidth = -1;
		private int dropDownListMinWidth = 0;
		private DrawMode drawMode = DrawMode.Normal;
		private int itemHeight = 0;
		private ValueListDisplayStyle displayStyle = ValueListDisplayStyle.DisplayTextAndPicture;
		private ScaleImage scaleItemImage = ScaleImage.OnlyWhenNeeded;
		private int selectedIndex = -1;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates a value list for its owner.
		/// </summary>
		/// <param name="owner">The control the list drops down from.</param>
		public ValueList( IValueListOwner owner )
		{
			this.owner = owner;
			this.valueListItems = new ValueListItemsCollection( this );
			this.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnPropChanged );
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Occurs when the selected item changes.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Occurs when the selection is committed, by Enter or a click.
		/// </summary>
		public event EventHandler SelectionChangeCommitted;

		/// <summary>
		/// Occurs when an item is measured, so that a handler can size it.
		/// </summary>
		public event EventHandler<MeasureValueListItemEventArgs> MeasureValueListItem;

		#endregion //Events

		#region Properties

		/// <summary>
		/// The control the list drops down from.
		/// </summary>
		public IValueListOwner Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// The items of the list.
		/// </summary>
		public ValueListItemsCollection ValueListItems
		{
			get { return this.valueListItems; }
		}

		internal ValueListItemMetrics ItemMetrics
		{
			get
			{
				if ( null == this.itemMetrics )
					this.itemMetrics = new ValueListItemMetrics( this );

				return this.itemMetrics;
			}
		}

		internal ValueListDropDown DropDown
		{
			get
			{
				if ( null == this.dropDown )
				{
					// Hidden until dropped down, as it sits in the owner's control meanwhile.
					this.dropDown = new ValueListDropDownUnsafe( this );
					this.dropDown.Visible = false;
				}

				return this.dropDown;
			}
		}

		internal bool HasDropDownControlBeenCreated
		{
			get { return null != this.dropDown; }
		}

		internal SubObjectPropChangeEventHandler ItemPropChangeHandler
		{
			get { return this.SubObjectPropChangeHandler; }
		}

		/// <summary>
		/// The appearance of the items, created when first asked for.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if ( null == this.appearance )
				{
					this.appearance = new Appearance();
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearance;
			}
		}

		/// <summary>
		/// The most items shown at once.
		/// </summary>
		public int MaxDropDownItems
		{
			get { return this.maxDropDownItems; }
			set { this.maxDropDownItems = Math.Max( 1, value ); }
		}

		/// <summary>
		/// Supplies the recently used values shown above the items; null for none.
		/// </summary>
		public IMRUListProvider MRUListProvider
		{
			get { return this.mruListProvider; }
			set { this.mruListProvider = value; }
		}

		/// <summary>
		/// How the list lines up with the rectangle it drops down under.
		/// </summary>
		public DropDownListAlignment DropDownListAlignment
		{
			get { return this.dropDownListAlignment; }
			set { this.dropDownListAlignment = value; }
		}

		/// <summary>
		/// The width of the list: a positive width, 0 for the rectangle's width, or a negative
		/// value to fit the items (never narrower than the rectangle).
		/// </summary>
		public int DropDownListWidth
		{
			get { return this.dropDownListWidth; }
			set { this.dropDownListWidth = value; }
		}

		/// <summary>
		/// The least width of the list; 0 for none.
		/// </summary>
		public int DropDownListMinWidth
		{
			get { return this.dropDownListMinWidth; }
			set { this.dropDownListMinWidth = value; }
		}

		/// <summary>
		/// OwnerDrawVariable lets items differ in height; the page size then follows them.
		/// </summary>
		public DrawMode DrawMode
		{
			get { return this.drawMode; }
			set { this.drawMode = value; }
		}

		/// <summary>
		/// The height of every item; 0 measures them.
		/// </summary>
		public int ItemHeight
		{
			get { return this.itemHeight; }
			set { this.itemHeight = value; }
		}

		/// <summary>
		/// What the items show.
		/// </summary>
		public ValueListDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set
			{
				if ( value == this.displayStyle )
					return;

				this.displayStyle = value;
				this.NotifyPropChange( ValueListPropIds.DisplayStyle );
			}
		}

		/// <summary>
		/// True if the items show their pictures.
		/// </summary>
		public bool DisplayPicture
		{
			get { return ValueListDisplayStyle.DisplayText != this.displayStyle; }
		}

		/// <summary>
		/// When an item's image is scaled to the item's height.
		/// </summary>
		public ScaleImage ScaleItemImage
		{
			get { return this.scaleItemImage; }
			set { this.scaleItemImage = value; }
		}

		/// <summary>
		/// The index of the selected item, or -1.
		/// </summary>
		public int SelectedIndex
		{
			get { return this.selectedIndex < this.valueListItems.Count ? this.selectedIndex : -1; }
		}

		/// <summary>
		/// The selected item, or null.
		/// </summary>
		public ValueListItem SelectedItem
		{
			get { return this.SelectedIndex >= 0 ? this.valueListItems[ this.SelectedIndex ] : null; }
		}

		/// <summary>
		/// True while the list is dropped down.
		/// </summary>
		public bool IsDroppedDown
		{
			get { return null != this.dropDown && this.dropDown.IsDroppedDown; }
		}

		#endregion //Properties

		#region Drop Down

		/// <summary>
		/// Drops the list down under the rectangle of the owner's control, with the item at the
		/// index selected. While it is down, the keys and the wheel of the owner's control move
		/// the selection. Returns true if the list is down.
		/// </summary>
		/// <param name="editRect">The rectangle, in the owner control's coordinates.</param>
		/// <param name="selectedIndex">The index of the item selected, or -1.</param>
		public bool ShowDropDown( Rectangle editRect, int selectedIndex )
		{
			Control control = null != this.owner ? this.owner.Control : null;

			if ( control != this.hookedControl )
			{
				this.UnhookControl();
				this.hookedControl = control;

				if ( null != control )
				{
					control.KeyDown += new KeyEventHandler( this.OnControlKeyDown );
					control.MouseWheel += new MouseEventHandler( this.OnControlMouseWheel );
				}
			}

			this.selectedIndex = selectedIndex;
			return this.DropDown.DoDropDown( editRect, selectedIndex );
		}

		/// <summary>
		/// Closes the list up.
		/// </summary>
		public void CloseUp()
		{
			if ( this.IsDroppedDown )
				this.dropDown.DoCloseUp( true );
		}

		private void UnhookControl()
		{
			if ( null == this.hookedControl )
				return;

			this.hookedControl.KeyDown -= new KeyEventHandler( this.OnControlKeyDown );
			this.hookedControl.MouseWheel -= new MouseEventHandler( this.OnControlMouseWheel );
			this.hookedControl = null;
		}

		/// <summary>
		/// Up and Down move by an item, PageUp and PageDown by a page, each only where the
		/// selection is not at that end; Home goes to the first item in view; Enter commits and
		/// closes; Escape closes.
		/// </summary>
		private void OnControlKeyDown( object sender, KeyEventArgs e )
		{
			if ( ! this.IsDroppedDown )
				return;

			ValueListDropDownStates state = this.dropDown.CurrentState;
			bool atFirst = 0 != ( state & ValueListDropDownStates.FirstItemIsSelected );
			bool atLast = 0 != ( state & ValueListDropDownStates.LastItemIsSelected );
			bool handled = false;

			switch ( e.KeyCode )
			{
				case Keys.Up:
					handled = ! atFirst && this.dropDown.PerformAction( ValueListDropDownAction.SelectPreviousItem );
					break;
				case Keys.Down:
					handled = ! atLast && this.dropDown.PerformAction( ValueListDropDownAction.SelectNextItem );
					break;
				case Keys.PageUp:
					handled = ! atFirst && this.dropDown.PerformAction( ValueListDropDownAction.PageUp );
					break;
				case Keys.PageDown:
					handled = ! atLast && this.dropDown.PerformAction( ValueListDropDownAction.PageDown );
					break;
				case Keys.Home:
					handled = this.dropDown.PerformAction( ValueListDropDownAction.SelectFirstItem );
					break;
				case Keys.Enter:
					if ( 0 != ( state & ValueListDropDownStates.HasSelectedItem ) )
						this.dropDown.PerformAction( ValueListDropDownAction.CommitSelection );

					handled = this.dropDown.PerformAction( ValueListDropDownAction.CloseDropDown );
					break;
				case Keys.Escape:
					handled = this.dropDown.PerformAction( ValueListDropDownAction.CloseDropDown );
					break;
			}

			if ( handled )
				e.Handled = true;
		}

		private void OnControlMouseWheel( object sender, MouseEventArgs e )
		{
			if ( this.IsDroppedDown )
				this.dropDown.InternalOnMouseWheel( e );
		}

		#endregion //Drop Down

		#region Notifications

		internal void ProcessSelectedIndexChanged( int index, bool suppressEvents )
		{
			if ( index == this.selectedIndex )
				return;

			this.selectedIndex = index;

			if ( ! suppressEvents && null != this.SelectedIndexChanged )
				this.SelectedIndexChanged( this, EventArgs.Empty );
		}

		internal void ProcessSelectionChangeCommitted()
		{
			if ( null != this.SelectionChangeCommitted )
				this.SelectionChangeCommitted( this, EventArgs.Empty );
		}

		internal void FireMeasureValueListItem( MeasureValueListItemEventArgs e )
		{
			if ( null != this.MeasureValueListItem )
				this.MeasureValueListItem( this, e );
		}

		internal void OnItemsChanged( ValueListChangeType changeType, ValueListItem item )
		{
			if ( null != this.itemMetrics )
				this.itemMetrics.OnValueListItemsCollectionContentsChanged( this, new ValueListChangedEventArgs( changeType, item ) );
		}

		/// <summary>
		/// Passes on a change of an item or of the appearance.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( propChange.Source is ValueListItem ? ValueListPropIds.ValueListItems : ValueListPropIds.Appearance, propChange );
		}

		private void OnPropChanged( PropChangeInfo propChange )
		{
			if ( null != this.itemMetrics )
				this.itemMetrics.OnValueListPropertyChanged( propChange );
		}

		#endregion //Notifications

		#region Appearance

		/// <summary>
		/// Resolves the requested values of an item's appearance: the item's, the list's, then the
		/// owner's.
		/// </summary>
		internal static AppearanceData GetResolvedAppearance( ValueListItem item, ValueList valueList, AppearancePropFlags requestedProps )
		{
			AppearanceData appearance = new AppearanceData();

			if ( null != item && item.HasAppearance )
				item.Appearance.MergeData( ref appearance, ref requestedProps );

			if ( null != valueList.appearance )
				valueList.appearance.MergeData( ref appearance, ref requestedProps );

			if ( null != valueList.owner && 0 != requestedProps )
				valueList.owner.ResolveValueListAppearance( ref appearance, requestedProps );

			return appearance;
		}

		#endregion //Appearance

		#region IValueList

		/// <summary>
		/// Returns the data value of the item showing the text (ignoring case), trying the index
		/// given first; the index is set to that item's, or -1 with null returned.
		/// </summary>
		public object GetValue( string text, ref int index )
		{
			if ( index >= 0 && index < this.valueListItems.Count && string.Equals( this.valueListItems[ index ].DisplayString, text, StringComparison.CurrentCultureIgnoreCase ) )
				return this.valueListItems[ index ].DataValue;

			for ( index = 0; index < this.valueListItems.Count; index++ )
			{
				if ( string.Equals( this.valueListItems[ index ].DisplayString, text, StringComparison.CurrentCultureIgnoreCase ) )
					return this.valueListItems[ index ].DataValue;
			}

			index = -1;
			return null;
		}

		/// <summary>
		/// Returns the text of the item with the data value, trying the index given first; the
		/// index is set to that item's, or -1 with null returned.
		/// </summary>
		public string GetText( object dataValue, ref int index )
		{
			ValueListItem item = this.valueListItems.GetItemFromDataValue( ref index, dataValue );
			return null != item ? item.DisplayString : null;
		}

		#endregion //IValueList

		#region OnDispose

		/// <summary>
		/// Closes and releases the drop-down and lets go of the owner's control.
		/// </summary>
		protected override void OnDispose()
		{
			this.UnhookControl();

			if ( null != this.dropDown )
			{
				this.CloseUp();
				this.dropDown.Dispose();
				this.dropDown = null;
			}

			base.OnDispose();
		}

		#endregion //OnDispose
	}
}
