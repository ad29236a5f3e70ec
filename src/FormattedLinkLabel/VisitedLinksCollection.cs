using System;
using System.Collections;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The links that have been visited, compared as written.
	/// </summary>
	public class VisitedLinksCollection : IVisitedLinksManager, IEnumerable
	{
		#region Private Members

		private ArrayList links = new ArrayList( );

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public VisitedLinksCollection( )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of visited links.
		/// </summary>
		public int Count
		{
			get { return this.links.Count; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns true if the link has been visited; false for null or empty.
		/// </summary>
		/// <param name="link">The link target.</param>
		public bool IsLinkVisited( string link )
		{
			return ! Parser.IsNullOrEmpty( link ) && this.links.Contains( link );
		}

		/// <summary>
		/// Records the link as visited; null, empty and links already recorded are ignored.
		/// </summary>
		/// <param name="link">The link target.</param>
		public void AddVisitedLink( string link )
		{
			if ( ! this.IsLinkVisited( link ) && ! Parser.IsNullOrEmpty( link ) )
				this.links.Add( link );
		}

		/// <summary>
		/// Forgets all the links.
		/// </summary>
		public void Clear( )
		{
			this.links.Clear( );
		}

		/// <summary>
		/// Returns an enumerator over the visited links.
		/// </summary>
		public IEnumerator GetEnumerator( )
		{
			return this.links.GetEnumerator( );
		}

		#endregion // Methods
	}
}
