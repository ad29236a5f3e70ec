using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class for collections whose list is allocated on first use.
	/// </summary>
	public abstract class DisposableObjectCollectionBase : DisposableObject, ICollection
	{
		#region Private Members

		private ArrayList list = null;

		#endregion //Private Members

		#region Properties

		/// <summary>
		/// Number of items in the collection.
		/// </summary>
		public virtual int Count
		{
			get { return null == this.list ? 0 : this.list.Count; }
		}

		/// <summary>
		/// Capacity the list is created with.
		/// </summary>
		protected abstract int InitialCapacity { get; }

		/// <summary>
		/// Returns true if the collection can not be changed by callers.
		/// </summary>
		public abstract bool IsReadOnly { get; }

		/// <summary>
		/// The list holding the items, created with <see cref="InitialCapacity"/> on first use.
		/// </summary>
		protected ArrayList List
		{
			get
			{
				if ( null == this.list )
					this.list = new ArrayList( Math.Max( 0, this.InitialCapacity ) );

				return this.list;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns true if the item is in the collection.
		/// </summary>
		public bool Contains( object value )
		{
			return null != this.list && this.list.Contains( value );
		}

		/// <summary>
		/// Copies the items to an array, starting at the given index.
		/// </summary>
		public void CopyTo( Array array, int index )
		{
			this.List.CopyTo( array, index );
		}

		/// <summary>
		/// Returns an enumerator over the items.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.List.GetEnumerator();
		}

		/// <summary>
		/// Returns the item at the given index.
		/// </summary>
		protected object GetItem( int index )
		{
			return this.List[ index ];
		}

		/// <summary>
		/// Disposes the collection and empties its list.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.list )
				this.list.Clear();
		}

		#endregion //Methods

		#region ICollection

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this.List.SyncRoot; }
		}

		#endregion //ICollection
	}
}
