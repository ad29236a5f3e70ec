namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Node representing a paragraph.
	/// </summary>
	internal class NodeParagraph : NodeBlock
	{
		#region Base class overrides

			#region XmlElementName
		/// <summary>
		/// Name of the XML element associated with this node.
		/// </summary>
		public override string XmlElementName
		{
			get
			{
				return NodeParagraph.XML_ELEMENT_NAME;
			}
		}
			#endregion //XmlElementName

			#region FormattingPostfix
		/// <summary>
		/// New line string.
		/// </summary>
		protected override string FormattingPostfix
		{
			get
			{
				return Parser.NEW_LINE;
			}
		}
			#endregion //FormattingPostfix

			#region FormattingPrefix
		/// <summary>
		/// New line string.
		/// </summary>
		protected override string FormattingPrefix
		{
			get
			{
				return Parser.NEW_LINE;
			}
		}
			#endregion //FormattingPrefix

		#region PositionChildNodes



        /// <summary>
        /// Gets the child nodes and position them in the available space in the layout area.
        /// </summary>
        /// <param name="info"></param>
        protected override void PositionChildNodes( ref PositionElementsInfo info )
        {
			// A paragraph starts on a fresh line with a blank line before it, unless it sits at
			// the very top of the layout with nothing on the current line.
			if ( info.currLineInfo.Top > info.layoutRect.Top || info.LineHasContent )
			{
				info.FinishCurrentLine( );
				info.InsertEmptyLine( );
			}

            base.PositionChildNodes( ref info );
        }

		#endregion //PositionChildNodes

		#endregion Base class overrides

		#region Constructor(s)

			#region Node_Body
		/// <summary>
		/// Initializes a new NodeParagraph instance.
		/// </summary>
		public NodeParagraph()
		{
		}


			#endregion Node_Body

		#endregion Constructor(s)

		#region Internal properties  

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "p";

		#endregion Internal properties  
	}
}
