using System.Collections;

namespace Infragistics.Win
{
	/// <summary>
	/// The items of a value list, in the order they are shown.
	/// </summary>
	public class ValueListItemsCollection : IEnumerable
	{
		private ValueList valueList;
		private ArrayList items = new ArrayList();

		internal ValueListItemsCollection( ValueList valueList )
		{
			this.valueList = valueList;
		}

		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// The item at the index.
		/// </summary>
		public ValueListItem this[ int index ]
		{
			get { return (ValueListItem)this.items[ index ]; }
		}

		/// <summary>
		/// Adds an item with the data value and the text it shows, and returns it.
		/// </summary>
		/// <param name="dataValue">The data value.</param>
		/// <param name="displayText">The text shown; null shows the data value.</param>
		public ValueListItem Add( object dataValue, string displayText )
		{
			ValueListItem item = new ValueListItem( dataValue, displayText );
			this.Add( item );
			return item;
		}

		/// <summary>
		/// Adds the item at the end.
		/// </summary>
		public void Add( ValueListItem item )
		{
			this.items.Add( item );
			item.SetCollection( this );
			item.SubObjectPropChanged += this.valueList.ItemPropChangeHandler;
			this.valueList.OnItemsChanged( ValueListChangeType.ItemAdded, item );
		}

		/// <summary>
		/// Removes the item.
		/// </summary>
		public void Remove( ValueListItem item )
		{
			if ( ! this.items.Contains( item ) )
				return;

			this.items.Remove( item );
			item.SetCollection( null );
			item.SubObjectPropChanged -= this.valueList.ItemPropChangeHandler;
			this.valueList.OnItemsChanged( ValueListChangeType.ItemRemoved, item );
		}

		/// <summary>
		/// Returns the index of the item, or -1.
		/// </summary>
		public int IndexOf( ValueListItem item )
		{
			return this.items.IndexOf( item );
		}

		/// <summary>
		/// Returns the index of the item, looking from the start index first and then before it;
		/// -1 if it is not in the list.
		/// </summary>
		public int IndexOf( ValueListItem item, int startIndex )
		{
			int index = startIndex >= 0 && startIndex < this.items.Count ? this.items.IndexOf( item, startIndex ) : -1;

			return index >= 0 ? index : this.items.IndexOf( item );
		}

		/// <summary>
		/// Returns the item with the data value, trying the index given first; the index is set to
		/// that of the item found, or -1 with null returned.
		/// </summary>
		public ValueListItem GetItemFromDataValue( ref int index, object dataValue )
		{
			if ( index >= 0 && index < this.items.Count && object.Equals( this[ index ].DataValue, dataValue ) )
				return this[ index ];

			for ( index = 0; index < this.items.Count; index++ )
			{
				if ( object.Equals( this[ index ].DataValue, dataValue ) )
					return this[ index ];
			}

			index = -1;
			return null;
		}

		/// <summary>
		/// Returns an enumerator of the items.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}
	}
}
