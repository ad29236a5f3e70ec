namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Node that renders its contents in bold.
	/// </summary>
	internal class NodeBold : NodeInline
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
			// Claimed only while still unset, so a nearer node's weight wins.
			if ( 0 != ( AppearancePropFlags.FontBold & info.flags ) )
			{
				appData.FontData.Bold = DefaultableBoolean.True;

				info.flags = info.flags ^ AppearancePropFlags.FontBold;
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
				return NodeBold.XML_ELEMENT_NAME;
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
		/// Expresses this element as a bold font-weight in an equivalent span style.
		/// </summary>
		protected override StyleInfo GetNodeSpanEquivalent( )
		{
			StyleInfo s = new StyleInfo( );
			s.SetAttribute( StyleInfo.ATTRIBUTE_FONT_WEIGHT, StyleInfo.VALUE_BOLD );
			return s;
		}
			#endregion //GetNodeSpanEquivalent

		#endregion Base class overrides

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeBold instance.
		/// </summary>
		public NodeBold( )
		{
		}
		#endregion Constructor(s)

		#region Properties

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "b";

		#endregion Properties
	}
}
