namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A run of edit spaces (&amp;edsp; references): spaces kept as typed in the editor, shown
	/// and measured like non-breaking spaces.
	/// </summary>
	internal class NodeEditSpace : NodeNBSP
	{
		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeEditSpace instance with no spaces.
		/// </summary>
		public NodeEditSpace( )
		{
		}
		#endregion Constructor(s)

		#region Base class overrides

			#region EntityName
		/// <summary>
		/// The name of the entity reference that writes one space of the node.
		/// </summary>
		protected override string EntityName
		{
			get
			{
				return Parser.EDSP;
			}
		}
			#endregion //EntityName

		#endregion Base class overrides
	}
}
