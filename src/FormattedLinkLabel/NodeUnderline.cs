namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Node that underlines its contents.
	/// </summary>
	internal class NodeUnderline : NodeInline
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
			// The underline flag is claimed only while it is still unset, so an underline from a
			// nearer node is never overridden.
			if ( 0 != ( AppearancePropFlags.FontUnderline & info.flags ) )
			{
				appData.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;

				info.flags = info.flags ^ AppearancePropFlags.FontUnderline;
			}
			
			// Allow the base class to take over.
			//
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
				return NodeUnderline.XML_ELEMENT_NAME;
			}
		}
			#endregion //XmlElementName

			#region IsFormattingNode
		/// <summary>
		/// Returns true (this node is an element of the text that will be added to the text in the form of a "font" tag)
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
		/// Expresses this element as a text-decoration of underline in an equivalent span style.
		/// </summary>
		protected override StyleInfo GetNodeSpanEquivalent()
		{
			StyleInfo s = new StyleInfo();
			s.SetAttribute( "text-decoration", "underline" );
			return s;
		}
			#endregion //GetNodeSpanEquivalent

		#endregion Base class overrides

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeUnderline instance.
		/// </summary>
		public NodeUnderline() : base()
		{
		}
		#endregion Constructor(s)

		#region Properties

			#region Public properties

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "u";

			#endregion Public properties

		#endregion Properties
	}
}
