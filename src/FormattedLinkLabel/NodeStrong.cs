namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Short hand for NodeBold.
	/// </summary>
	internal class NodeStrong : NodeBold
	{
		#region Base class overrides

			#region XmlElementName
		/// <summary>
		/// Name of the XML element associated with this node.
		/// </summary>
		public override string XmlElementName
		{
			// Only the tag name differs from NodeBold, which supplies the bold formatting.
			get
			{
				return XML_ELEMENT_NAME;
			}
		}
			#endregion XmlElementName
		#endregion Base class overrides

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeStrong instance.
		/// </summary>
		public NodeStrong() : base()
		{
		}
		#endregion Constructor(s)

		#region Properties

			#region Public properties

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "strong";

			#endregion Public properties

		#endregion Properties	
	}
}
