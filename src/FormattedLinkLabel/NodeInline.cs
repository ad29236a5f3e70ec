namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Base class of the nodes that flow with the text of their line: formatting, links,
	/// images, rules and line breaks.
	/// </summary>
	internal abstract partial class NodeInline : NodeBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new inline node.
		/// </summary>
		protected NodeInline( )
		{
		}

		#endregion // Constructor
	}
}
