namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Emphasized text, shown in italics.
	/// </summary>
	internal class NodeEmphasize : NodeItalics
	{
		#region Base class overrides

			#region XmlElementName
		/// <summary>
		/// Name of the XML element associated with this node.
		/// </summary>
		public override string XmlElementName
		{
			// Only the tag name differs from NodeItalics, which supplies the formatting.
			get
			{
				return NodeEmphasize.XML_ELEMENT_NAME;
			}
		}
			#endregion XmlElementName

		#endregion Base class overrides

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeEmphasize instance.
		/// </summary>
		public NodeEmphasize( ) : base( )
		{
		}
		#endregion Constructor(s)

		#region Properties

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public new const string XML_ELEMENT_NAME = "em";

		#endregion Properties
	}
}
