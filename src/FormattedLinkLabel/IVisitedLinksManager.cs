namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Keeps the links that have been visited, so that they are shown as visited.
	/// </summary>
	public interface IVisitedLinksManager
	{
		/// <summary>
		/// Returns true if the link has been visited.
		/// </summary>
		/// <param name="link">The link target.</param>
		bool IsLinkVisited( string link );

		/// <summary>
		/// Records the link as visited.
		/// </summary>
		/// <param name="link">The link target.</param>
		void AddVisitedLink( string link );
	}
}
