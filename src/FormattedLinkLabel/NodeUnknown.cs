namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Encapsulates a node that can not be determined what it represents (indicated by the XmlElementName returning "?").
	/// </summary>
	internal class NodeUnknown : NodeBase
	{
		/// <summary>
		/// Initializes a new NodeUnknown instance.
		/// </summary>
		public NodeUnknown( )
		{
		}
	}
}
