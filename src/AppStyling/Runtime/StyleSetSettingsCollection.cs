using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Represents a collection of style sets.
	/// </summary>
	[TypeConverter( typeof( ExpandableCollectionConverter ) )]
	public class StyleSetSettingsCollection : KeyedSubObjectsCollectionBase
	{
		/// <summary>
		/// Library whose info is the source of truth for this collection's order and contents.
		/// </summary>
		private ApplicationStyleLibrary appStyle;

		internal StyleSetSettingsCollection( ApplicationStyleLibrary appStyle )
		{
			this.appStyle = appStyle;
		}

		#region Base Class Overrides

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

		#endregion //Base Class Overrides

		#region Indexers

		#region [int index]

		/// <summary>
		/// Indexer (zero-based) returns a <see cref="StyleSetSettings"/> object.
		/// </summary>
		public StyleSetSettings this[int index]
		{
			get
			{
				return this.GetItem( index ) as StyleSetSettings;
			}
		}
		#endregion //[int index]

		#region [ string name ]

		/// <summary>
		/// Indexer returns a <see cref="StyleSetSettings"/> object given the key.
		/// </summary>
		public StyleSetSettings this[string name]
		{
			get
			{
				return this.GetItem( name ) as StyleSetSettings;
			}
		}
		#endregion //[ string name ]

		#endregion //Indexers

		#region Methods

		#region Add
		/// <summary>
		/// Adds a new StyleSet with the specified name.
		/// </summary>
		/// <param name="name">Style set name.</param>
		/// <returns>StyleSet object that was added.</returns>
		public StyleSetSettings Add( string name )
		{
			// Rejects a duplicate key before the info is touched, so a failure leaves both sides
			// unchanged.
			this.ValidateKeyDoesNotExist( name );

			// The info adds the set first; the wrapper is appended to the list so list order
			// follows info order.
			int index = this.Add( this.appStyle.Info.AddStyleSet( name ) );

			return this[index];
		}
		#endregion //Add

		#region Add

		private int Add( StyleSetInfo styleSet )
		{
			StyleSetSettings settings = new StyleSetSettings( this.appStyle, styleSet );
			return this.Add( settings );
		}
		#endregion //Add

		#region Add

		/// <summary>
		/// Adds a style set given a settings object.
		/// </summary>
		/// <param name="settings">The style set object to add.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		private int Add( StyleSetSettings settings )
		{
			return this.List.Add( settings );
		}
		#endregion //Add

		#region Clear
		/// <summary>
		/// Removes all elements.
		/// </summary>
		public void Clear( )
		{
			// Removes from the end so remaining indexes stay valid after each removal.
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
		
		#region GetStyleSet
		/// <summary>
		/// Returns a style set with the specified name.
		/// </summary>
		/// <param name="name">Style Set name.</param>
		/// <param name="createIfNull">If <c>true</c> then a new StyleSet with the specified name will be created if such a StyleSet does not already exist.</param>
		/// <returns>StyleSet instance.</returns>
		public StyleSetSettings GetStyleSet( string name, bool createIfNull )
		{
			int index = this.IndexOf( name );

			if ( 0 <= index )
				return this[index];
			else if ( createIfNull )
				return this.Add( name );
			else
				return null;
		}
		#endregion //GetStyleSet
		
		#region Remove
		/// <summary>
		/// Removes the style set with the specified name.
		/// </summary>
		/// <param name="name">Name of the StyleSet to remove.</param>
		public void Remove( string name )
		{
			// An unknown name gives IndexOf -1, which passes the upper bound check in RemoveAt.
			this.RemoveAt( this.IndexOf( name ) );
		}
		#endregion //Remove
		
		#region Remove
		/// <summary>
		/// Removes the style set with the specified settings object.
		/// </summary>
		/// <param name="settings">Styleset to remove.</param>
		public void Remove( StyleSetSettings settings )
		{
			this.Remove( settings.Key );
		}
		#endregion //Remove
		
		#region RemoveAt
		/// <summary>
		/// Removes the styleset at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index of the component to remove.</param>
		public void RemoveAt( int index )
		{
			if ( index >= this.Count )
				throw new ArgumentOutOfRangeException( );

			StyleSetSettings settings = this[index];

			this.InternalRemoveAt( index );
			// Removal by index assumes the list and the info hold style sets in the same order.
			this.appStyle.Info.RemoveStyleSet( index );

			// Disposed after removal from both sides, so converters that check Disposed skip it.
			settings.Dispose( );
		}
		#endregion //RemoveAt

		#region Initialize
		/// <summary>
		/// Rebuilds the list to match the info, reusing wrappers whose StyleSetInfo is unchanged so
		/// references held elsewhere stay valid; new infos get new wrappers.
		/// </summary>
		internal void Initialize( )
		{
			// create a map between the old items and the new ones
			Hashtable map = new Hashtable( );
			for ( int i = 0; i < this.Count; i++ )
			{
				// Keyed by info object; Hashtable.Add throws if two wrappers share one info.
				map.Add( this[i].Info, this[i] );
			}

			this.List.Clear( );
			for ( int i = 0, count = appStyle.Info.StyleSetCount; i < count; i++ )
			{
				StyleSetInfo info = appStyle.Info.GetStyleSet( i );
				StyleSetSettings settings = map[info] as StyleSetSettings;
				if ( null == settings )
					this.Add( appStyle.Info.GetStyleSet( i ) );
				else
				{
					map.Remove( info );
					this.Add( settings );
				}
			}
		}
		#endregion //Initialize
		#endregion //Methods
	}
}
