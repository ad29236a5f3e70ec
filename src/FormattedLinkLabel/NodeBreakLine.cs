namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Line break: the content after it starts on a new line.
	/// </summary>
	internal class NodeBreakLine : NodeInline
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
				return NodeBreakLine.XML_ELEMENT_NAME;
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

			#region PositionSelf
		/// <summary>
		/// Ends the current line; on a line with nothing on it the break adds an empty line of the
		/// height of its font.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionSelf( ref PositionElementsInfo info )
		{
			if ( info.LineHasContent )
				info.FinishCurrentLine( );
			else
				info.InsertEmptyLine( );
		}
			#endregion //PositionSelf

			#region PrefixCaretPositionCount
		internal override int PrefixCaretPositionCount
		{
			get
			{
				// The break takes one caret position, like the new line it stands for.
				return 1;
			}
		}
			#endregion //PrefixCaretPositionCount

		#endregion Base class overrides

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeBreakLine instance.
		/// </summary>
		public NodeBreakLine( )
		{
		}
		#endregion Constructor(s)

		#region Properties

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "br";

		#endregion Properties
	}
}
