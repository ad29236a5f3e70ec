using System;
using System.Text;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Horizontal line node.
	/// </summary>
	internal class NodeHR : NodeInline  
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
				return NodeHR.XML_ELEMENT_NAME;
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
			
		#region ReadAttribute
		/// <summary>
		/// Parses and sets the attribute
		/// </summary>
		/// <param name="nv">nv.Name indicates the attribute name and nv.Value indicates the value.</param>
		/// <returns>Returns true to indicate that it was able to interpret and set the attribute and false if not.</returns>
		public override bool ReadAttribute( ref AttributeNameValue nv )
		{
			switch ( nv.NameLower )
			{
				case ATTRIBUTE_ALIGN :
					// An unrecognized align value falls back to HAlign.Default, and the attribute
					// still counts as read.
					this.hAlign = (Infragistics.Win.HAlign)Parser.ParseEnumHelper( typeof( Infragistics.Win.HAlign ), nv.Value, Infragistics.Win.HAlign.Default );
					return true;
				case NodeHR.ATTRIBUTE_NOSHADE :
					this.NoShade = StyleInfo.ParseTrueFalse( ref nv );
					return true;
				// The tag's "size" attribute is stored as the style's height. Width keeps its own
				// name.
				case NodeHR.ATTRIBUTE_HEIGHT:
					this.Style.SetAttribute( "height", nv.Value );
					return true;
				case NodeHR.ATTRIBUTE_WIDTH:
					this.Style.SetAttribute( NodeHR.ATTRIBUTE_WIDTH, nv.Value );
					return true;
			}

			return base.ReadAttribute( ref nv );
		}
		#endregion //ReadAttribute

		#region GetAttributes
		/// <summary>
		/// Adds the attributes (serialized to strings) for this node to the passed in StringBuilder.
		/// </summary>
		/// <param name="appendStringBuilder">StringBuilder instance that attributes (serialized to strings) will be added to</param>
		public override void GetAttributes( StringBuilder appendStringBuilder )
		{
			// The base call writes the style, which carries the width and height set in
			// ReadAttribute.
			base.GetAttributes( appendStringBuilder );

			// NoShade is written only when set explicitly, so a default stays absent when the
			// markup is written back out.
			if ( NoShade != DefaultableBoolean.Default )
				Parser.AppendAttribute( appendStringBuilder, NodeHR.ATTRIBUTE_NOSHADE, DefaultableBoolean.True == this.NoShade ? "true" : "false" );
			
			if ( this.hAlign != HAlign.Default )
				Parser.AppendAttribute( appendStringBuilder, NodeHR.ATTRIBUTE_ALIGN, Parser.ToString( this.hAlign ) );

			// Width and height are added through the style by the base call.
			//
		}
		#endregion //GetAttributes

		#region CreateUIElement
		/// <summary>
		/// Called by layout engine when the element is logically positioned in the node hierarchy but locations of child elements have not been calculated.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="item"></param>
		public override void CreateUIElement( ref PositionElementsInfo info, ItemBase item )
		{
			// The element fills the item's rectangle minus margins. An old HRUIElement for this
			// node is reused when one exists.
			Rectangle r = new Rectangle( 0, 0, item.size.Width, item.size.Height );
			StyleInfo.AdjustForMargins( ref r, this, false );

			HRUIElement e = item.ContainerElemInfo.ExtractOldElem( typeof( HRUIElement ), this ) as HRUIElement;
			if ( null == e )
				e = new Infragistics.Win.FormattedLinkLabel.HRUIElement( item.ContainerElemInfo.ContainerElem );

			e.Initialize( this );
			e.Rect = r;
			item.Elem = e;

			FormattedTextEditInfo editInfo = info.Cache.EditInfo;
			if ( null != editInfo )
				e.CaretRange = new FormattedTextEditInfo.Range( 0, this.PrefixCaretPositionCount );
		}
		#endregion //CreateUIElement

		#region PrePosition
		/// <summary>
		/// Called before the node is positioned and gives the node a chance to affect the positioning of the element such text wrapping or floating objects.
		/// </summary>
		/// <param name="info"></param>
		protected override void PrePosition( ref PositionElementsInfo info )
		{
			// A rule never shares a line with the content before it.
			info.FinishCurrentLine( );
		}
		#endregion //PrePosition

		#region PositionSelf
		/// <summary>
		/// Called to position the node itself by allocating and arranging its children.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionSelf( ref PositionElementsInfo info )
		{
			StyleInfo s = this.StyleIfAllocated;

			int availableWidth;

			// The width is picked in order: the current line's layout width, then the layout
			// rectangle, then the size-calculation rectangle. Only the last is held at 4 or more,
			// so measuring a rule in an unconstrained pass still gives it some width.
			if ( info.currLineInfo.LayoutAreaWidth > 0 && !info.CalcSizeOnly )
				availableWidth = StyleInfo.AdjustWidthForMarginsAndPadding( info.currLineInfo.LayoutAreaWidth, this, false );
			else if ( info.layoutRect.Width > 0 && !info.CalcSizeOnly )
				availableWidth = StyleInfo.AdjustWidthForMarginsAndPadding( info.layoutRect.Width, this, false );
			else
				availableWidth = Math.Max( 4, StyleInfo.AdjustWidthForMarginsAndPadding( info.calcSizeRect.Width, this, false ) );

			// Holds the width at 1 or more even when the margins and padding use up all the room.
			availableWidth = Math.Max( 1, availableWidth );

			// Without a style, the rule defaults to 2 pixels tall. A style may change this through
			// CalcSizeHelper, for example through the height set by the size attribute.
			Size availableSize = new Size( availableWidth, 2 );
			if (  null != s )
				availableSize = s.CalcSizeHelper( availableSize, ref info );

			Size sz = availableSize;
			StyleInfo.AdjustForMarginsAndPadding( ref sz, this, true );

			// A rule that collapses to zero size adds no line item.
			if ( sz.Width <= 0 || sz.Height <= 0 )
				return;

			LineItem li = new LineItem( this, sz, null, ref info );
			// The line is at least one font height tall, so the rule takes up a text line's worth
			// of vertical space.
			li.MinLineHeight = info.GetFontHeight(   );

			info.AddLineItem( li );
			// Ends the line so that following content starts below the rule.
			info.FinishCurrentLine( );
		}
		#endregion //PositionSelf

			#region DefaultBorderStyle
		/// <summary>
		/// The default border style.
		/// </summary>
		protected override Infragistics.Win.UIElementBorderStyle DefaultBorderStyle
		{
			get
			{
				// Default and False both give the inset border. Only an explicit noshade of true
				// removes it.
				if ( DefaultableBoolean.True != this.noShade )
					return Infragistics.Win.UIElementBorderStyle.InsetSoft;
				else
					return Infragistics.Win.UIElementBorderStyle.None;
			}
		}
			#endregion //DefaultBorderStyle

			#region DefaultBorderSides
		/// <summary>
		/// The default border sides.
		/// </summary>
		protected override BorderSides DefaultBorderSides
		{
			get
			{
				return BorderSides.All;
			}
		}
			#endregion //DefaultBorderSides

			#region DefaultLineItemOffsetType
		/// <summary>
		/// The default offset type of the line items of this node.
		/// </summary>
		public override LineItem.LineItemOffsetType DefaultLineItemOffsetType
		{
			get
			{
				return LineItem.LineItemOffsetType.FromMiddle;
			}
		}
			#endregion //DefaultLineItemOffsetType

		#endregion Base class overrides
		
		#region Private data members

		private DefaultableBoolean noShade = DefaultableBoolean.Default;

		private Infragistics.Win.HAlign hAlign = Infragistics.Win.HAlign.Default;

		#endregion Private data members

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeHR instance.
		/// </summary>
		public NodeHR( )
		{
		}
		#endregion Constructor(s)

		#region Properties

			#region Public properties

		#region NoShade
		/// <summary>
		/// Whether to display the line with shade or not.
		/// </summary>
		public DefaultableBoolean NoShade
		{
			get
			{
				return this.noShade;
			}
			set
			{
				this.noShade = value;
			}
		}
		#endregion // NoShade

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "hr";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_NOSHADE = "noshade";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_HEIGHT = "size";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_WIDTH = "width";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_ALIGN = "align";
		
		#region LineAlignmentResolved
		/// <summary>
		/// Retrieves/sets the resolved line alignment for this instance.
		/// </summary>
		public override LineAlignment LineAlignmentResolved
		{
			get
			{
				StyleInfo s = this.StyleIfAllocated;
				// An alignment set in the style wins over the align attribute, which in turn wins
				// over the inherited alignment.
				if ( null != s && LineAlignment.Default != s.LineAlignment )
					return s.LineAlignment;

				if ( HAlign.Default != this.hAlign )
					return StyleInfo.HAlignToLineAlignment( this.hAlign );

				return base.LineAlignmentResolved;
			}
		}
		#endregion //LineAlignmentResolved

			#endregion Public properties
		
			#region Private/Internal properties

				#region PrefixCaretPositionCount
		internal override int PrefixCaretPositionCount
		{
			get
			{
				// The rule takes up exactly one caret position in edit mode.
				return 1;
			}
		}
				#endregion //PrefixCaretPositionCount

			#endregion Private/Internal properties

		#endregion Properties	
	}
}
