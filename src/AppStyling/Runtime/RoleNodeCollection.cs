using System;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Collection of <see cref="RoleNode"/>s.
	/// </summary>
	/// <remarks>
	/// <strong>Important: For <i>Infragistics Internal Use Only</i></strong>
	/// </remarks>
	public class RoleNodeCollection : DisposableObjectCollectionBase
	{

		#region Constructor
        /// <summary>
        /// Creates a new instance of the role node collection.
        /// </summary>
		internal RoleNodeCollection()
		{
		} 
		#endregion //Constructor
        
		#region Base Class Overrides

		#region InitialCapacity
		/// <summary>
		/// Returns initial capacity of the collection
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				// Most role nodes have few children.
				return 2;
			}
		}

		#endregion // InitialCapacity

		#region IsReadOnly

		/// <summary>
		/// Returns true as this collection is managed internally.
		/// </summary>
		public override bool IsReadOnly		
		{
			get 
			{ 
				// The collection reports itself read-only, yet the internal Add still writes to
				// List.
				return true;
			}
		}
		#endregion //IsReadOnly 
		#endregion //Base Class Overrides
        
		#region Properties

        #region Indexers

		/// <summary>
		/// Indexer property for the collection.
		/// </summary>
		public RoleNode this[int index]
		{
			get
			{
				RoleNode node = this.GetItem(index) as RoleNode;
				return node;
			}
		}
        

		/// <summary>
		/// Indexer property for the collection.
		/// </summary>
        public RoleNode this[string name]
        {
            get
            {
                // This is a linear search that returns the first name match, or null when nothing
                // matches.
                for ( int i = 0; i < this.Count; i++ )
                    if ( StyleUtilities.AreEqual( this[i].Name, name ) )
                        return this[i];

                return null;
            }
        }

        #endregion //Indexers
   	#endregion //Properties
        
		#region Methods
        #region Internal Methods


		/// <summary>
		/// Adds a node to the collection and returns its index within the collection.
		/// </summary>
		/// <param name="node"><see cref="RoleNode"/> to add to the collection.</param>
		internal int Add(RoleNode node)
		{
			return this.List.Add(node);
		}
		
		/// <summary>
		/// Sorts the collection and its child collections.
		/// </summary>
		internal void Sort()
		{
			// Sorting recurses into every child. Reading Nodes creates an empty collection for any
			// child that lacks one.
			this.List.Sort( new ItemComparer() );

			// recurisvely sort child collections
			//
			for ( int i = 0; i < this.Count; i++ )
				this[i].Nodes.Sort();
		}
        #endregion //Internal Methods
		#endregion Methods

		#region ItemComparer

		private class ItemComparer : System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare(object x, object y)
			{
				// Items are assumed to be RoleNodes, because a non-RoleNode would make left or
				// right null here.
				RoleNode left = x as RoleNode;
				RoleNode right = y as RoleNode;

                // String.Compare is culture-sensitive and case-sensitive, and it orders null names
                // first.
                return String.Compare(left.Name, right.Name);
			}
		}

		#endregion // ItemComparer
	}

}
