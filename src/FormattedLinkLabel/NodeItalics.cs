namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Node that renders its contents in italics.
	/// </summary>
	internal class NodeItalics : NodeInline
	{
		#region Base class overrides

			#region ResolveSelfAppearance
		/// <summary>
		/// Fills in the appearance properties specified for the node that are currently not set and are still
		/// relevant to what the inheritance effects.
		/// </summary>
		/// <param name="appData">This gets all the appearance data filled in.</param>
		/// <param name="info">Information on the appearance properties needed, the default appearances and infra-structure for loop elimination</param>
		protected override void ResolveSelfAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
		{
			// Claimed only while still unset, so a nearer node's style wins.
			if ( 0 != ( AppearancePropFlags.FontItalic & info.flags ) )
			{
				appData.FontData.Italic = DefaultableBoolean.True;

				info.flags = info.flags ^ AppearancePropFlags.FontItalic;
			}

			base.ResolveSelfAppearance( ref appData, ref info );
		}
			#endregion //ResolveSelfAppearance

			#region XmlElementName
		/// <summary>
		/// Name of the XML element associated with this node.
		/// </summary>
		public override string XmlElementName
		{
			get
			{
				return NodeItalics.XML_ELEMENT_NAME;
			}
		}
			#endregion //XmlElementName

			#region IsFormattingNode
		/// <summary>
		/// Returns true (this node only formats the text it contains).
		/// </summary>
		public override bool IsFormattingNode
		{
			get
			{
				return true;
			}
		}
			#endregion //IsFormattingNode

			#region GetNodeSpanEquivalent
		/// <summary>
		/// Expresses this element as an italic font-style in an equivalent span style.
		/// </summary>
		protected override StyleInfo GetNodeSpanEquivalent( )
		{
			StyleInfo s = new StyleInfo( );
			s.SetAttribute( StyleInfo.ATTRIBUTE_FONT_STYLE, StyleInfo.VALUE_ITALIC );
			return s;
		}
			#endregion //GetNodeSpanEquivalent

		#endregion Base class overrides

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeItalics instance.
		/// </summary>
		public NodeItalics( )
		{
		}
		#endregion Constructor(s)

		#region Properties

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "i";

		#endregion Properties
	}
}
