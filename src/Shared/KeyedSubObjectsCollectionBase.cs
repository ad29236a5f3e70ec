using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class for collections of <see cref="KeyedSubObjectBase"/> items, with lookup by key.
	/// </summary>
	public abstract class KeyedSubObjectsCollectionBase : DisposableObjectCollectionBase
	{
		#region Properties

		/// <summary>
		/// Returns true if items with a null or empty key may be added.
		/// </summary>
		public virtual bool AllowEmptyKeys
		{
			get { return true; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the item with the given key, or null.
		/// </summary>
		protected object GetItem( string key )
		{
			int index = this.IndexOf( key );

			return 0 <= index ? this.List[ index ] : null;
		}

		/// <summary>
		/// Returns the index of the item with the given key, or -1.
		/// </summary>
		public int IndexOf( string key )
		{
			if ( null == key || 0 == key.Length )
				return -1;

			for ( int i = 0; i < this.Count; i++ )
			{
				KeyedSubObjectBase item = this.List[ i ] as KeyedSubObjectBase;

				if ( null != item && string.Equals( item.Key, key, StringComparison.Ordinal ) )
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Adds an item after checking its key.
		/// </summary>
		protected int InternalAdd( KeyedSubObjectBase item )
		{
			this.ValidateKeyDoesNotExist( item.Key );

			return this.List.Add( item );
		}

		/// <summary>
		/// Removes the item at the given index.
		/// </summary>
		protected void InternalRemoveAt( int index )
		{
			this.List.RemoveAt( index );
		}

		/// <summary>
		/// Throws if the key is empty and empty keys are not allowed, or if an item already has it.
		/// </summary>
		protected void ValidateKeyDoesNotExist( string key )
		{
			if ( null == key || 0 == key.Length )
			{
				if ( ! this.AllowEmptyKeys )
					throw new ArgumentException( SR.GetString( "LE_KeyedCollection_EmptyKey" ), "key" );

				return;
			}

			if ( 0 <= this.IndexOf( key ) )
				throw new ArgumentException( SR.GetString( "LE_KeyedCollection_DuplicateKey", key ), "key" );
		}

		#endregion //Methods
	}
}
