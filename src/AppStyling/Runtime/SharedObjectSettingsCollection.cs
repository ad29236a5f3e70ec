using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Represents a collection of <see cref="SharedObjectSettings"/> objects.
	/// </summary>
	[TypeConverter( typeof( ExpandableCollectionConverter ) )]
	public class SharedObjectSettingsCollection : KeyedSubObjectsCollectionBase
	{
		#region Member Variables

		/// <summary>
		/// Style set whose info holds the shared objects this collection wraps.
		/// </summary>
		private StyleSetSettings owner;

		#endregion //Member Variables

		#region Constructor

		internal SharedObjectSettingsCollection( StyleSetSettings owner )
		{
			this.owner = owner;

			// Wraps every shared object already in the info; order follows the info's enumerator.
			if ( 0 < owner.Info.GetSharedObjectCount( ) )
			{
				IDictionaryEnumerator enumerator = this.owner.Info.GetSharedObjectEnumerator( );

				while ( enumerator.MoveNext( ) )
				{
					this.Add( (string)enumerator.Key, (SharedObjectStyleInfo)enumerator.Value );
				}
			}
		}
		#endregion //Constructor

		#region Base Overrides Related

		#region AllowEmptyKeys
		/// <summary>
		/// Indicates whether keys can be empty.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get
			{
				return false;
			}
		}
		#endregion //AllowEmptyKeys

		#region InitialCapacity
		/// <summary>
		/// Indicates the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return 3;
			}
		}
		#endregion //InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Indicates whether the object is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion //IsReadOnly

		#region ToString

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return SR.GetString("CollectionCount", this.Count );
		}

		#endregion //ToString

		#endregion //Base Overrides Related

		#region Indexers

		#region [int index]
		/// <summary>
		/// Indexer (zero-based) returns shared object given its index.
		/// </summary>
		public SharedObjectSettings this[int index]
		{
			get
			{
				return this.GetItem( index ) as SharedObjectSettings;
			}
		}
		#endregion //[int index]
		
		#region [string key]
		/// <summary>
		/// Indexer. Returns a shared object given specific key.
		/// </summary>
		public SharedObjectSettings this [ string key ]
		{
			get
			{
				return this.GetItem( key ) as SharedObjectSettings;
			}
		}
		#endregion //[string key]
		
		#endregion //Indexers

		#region Properties

		#region Owner
		internal StyleSetSettings Owner
		{
			get { return this.owner; }
		}
		#endregion //Owner

		#endregion //Properties

		#region Methods

		#region Add

		/// <summary>
		/// Adds a new shared object with the specified name to this collection.
		/// </summary>
		/// <param name="sharedObjectName">Name of the shared object.</param>
		/// <returns>SharedObjectSettings instance.</returns>
		public SharedObjectSettings Add( string sharedObjectName )
		{
			// Checked against the info, not this list, so a name held in the info but not yet
			// wrapped is also rejected.
			if ( null != this.Owner.Info.GetSharedObject( sharedObjectName ) )
				throw new InvalidOperationException( "A 'SharedObjectSettings' for the specified name already exists." );

			// Create a SharedObjectStyleInfo and a shared object node in the file just so
			// properties can be added.
			//
			SharedObjectStyleInfo info = this.Owner.Info.GetSharedObject( sharedObjectName, true, true );

			return this.Add( sharedObjectName, info );
		}

		#endregion //Add
		
		#region Add
		private SharedObjectSettings Add( string sharedObjectName, SharedObjectStyleInfo info )
		{
			SharedObjectSettings item = new SharedObjectSettings( owner, sharedObjectName, info );
			this.InternalAdd( item );
			return item;
		}
		#endregion //Add

		#region Clear

		/// <summary>
		/// Removes all the elements.
		/// </summary>
		public void Clear( )
		{
			// Removes from the end so remaining indexes stay valid.
			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				this.RemoveAt( i );
			}
		}
		#endregion //Clear
		
		#region Flush
		internal void Flush( )
		{
			for ( int i = 0, count = this.Count; i < count; i++ )
			{
				this[i].Flush( );
			}
		}
		#endregion //Flush
		
		#region GetSharedObject

		/// <summary>
		/// Returns the shared object instance given its name.
		/// </summary>
		/// <param name="name">Shared object name.</param>
		/// <param name="createIfNull">If <c>true</c> then a new instance is created otherwise null is returned.</param>
		/// <returns>SharedObjectSettings object.</returns>
		public SharedObjectSettings GetSharedObject( string name, bool createIfNull )
		{
			int index = this.IndexOf( name );
			if ( 0 <= index )
				return this[index];
			else if ( createIfNull )
				return this.Add( name );
			else
				return null;
		}
		#endregion //GetSharedObject
		
		#region Remove

		/// <summary>
		/// Removes a SharedObject given its key.
		/// </summary>
		/// <param name="key"></param>
		public void Remove( string key )
		{
			// An unknown key gives IndexOf -1, which passes the upper bound check in RemoveAt.
			this.RemoveAt( this.IndexOf( key ) );
		}

		/// <summary>
		/// Removes a SharedObject given its settings object.
		/// </summary>
		/// <param name="settings"></param>
		public void Remove( SharedObjectSettings settings )
		{
			this.Remove( settings.Key );
		}
		#endregion //Remove
		
		#region RemoveAt
		/// <summary>
		/// Removes the SharedObject at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index of the component to remove.</param>
		public void RemoveAt( int index )
		{
			if ( index >= this.Count )
				throw new ArgumentOutOfRangeException( );

			SharedObjectSettings settings = this[index];

			// The info entry is removed by key before the wrapper leaves the list, while settings
			// still holds the key.
			this.Owner.Info.RemoveSharedObject( settings.Key );

			this.InternalRemoveAt( index );
		}
		#endregion //RemoveAt

		#region ShouldSerialize
		/// <summary>
		/// Determines whether this object's properties have been modified.
		/// </summary>
		/// <returns>True if any properties has been modified.</returns>
		public bool ShouldSerialize( )
		{
			// Returns on the first modified object; each call flushes that object as a side
			// effect.
			foreach ( SharedObjectSettings settings in this )
				if ( settings.ShouldSerialize( ) )
					return true;
			return false;
		}
		#endregion //ShouldSerialize

		#endregion //Methods
	}
}
