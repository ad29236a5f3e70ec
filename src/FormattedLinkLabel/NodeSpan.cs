using System;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Container node for text with a native node.
	/// </summary>
	internal class NodeSpan : NodeInline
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
				return NodeSpan.XML_ELEMENT_NAME;
			}
		}
			#endregion //XmlElementName

			#region FormattingNode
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
			#endregion //FormattingNode

			#region CreateUIElement
		/// <summary>
		/// Called by layout engine when the element is logically positioned in the node hierarchy but locations of child elements have not been calculated.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="itemArg"></param>
		public override void CreateUIElement( ref PositionElementsInfo info, ItemBase itemArg )
		{
			LineItem item = (LineItem)itemArg;

			// The span gets a section element at the origin, sized to the line item.
			SectionUIElement sectionUI = item.ContainerElemInfo.CreateSectionElement( this );
			sectionUI.Rect = new System.Drawing.Rectangle( System.Drawing.Point.Empty, item.size );

			item.Elem = sectionUI;
		}
			#endregion //CreateUIElement

				#region PositionChildNodes
		/// <summary>
		/// Gets the child nodes and position them in the available space in the layout area.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionChildNodes( ref PositionElementsInfo info )
		{
			StyleInfo s = this.StyleIfAllocated;

			// Normal line clearing does not apply to inline elements.
			//
			info.ClearFloatingObjectsHelper( s );

			if ( null == s || null == s.MinWidthNonAlloc )
			{
				base.PositionChildNodes( ref info );
				return;
			}

			StyleInfo.DimensionInfo minWidth = this.Style.MinWidthNonAlloc;

			int origLineTop = info.currLineInfo.Top;
			int origLineRight = info.currLineInfo.Right;

			base.PositionChildNodes( ref info );

			// Only do this if we did not start a new line in the above base.PositionChildNodes
			// call.
			// 
			if ( origLineTop == info.currLineInfo.Top 
				&& origLineRight < info.currLineInfo.Right 
				&& info.currLineInfo.Right - origLineRight < minWidth.Value )
			{
				LineItem lastItem = info.currLineInfo.LastItem;
				Size itemSize = new Size( minWidth.Value - ( info.currLineInfo.Right - origLineRight ), 0 );
				LineItem orderItem = new LineItem( this, itemSize, null, ref info );

				// Adjust the size and the offset of the filler item to the last item
				// to make sure the text is aligned.
				// 
				if ( null != lastItem )
				{
					// The filler copies the last item's offset, offset type and height so it lines
					// up with the text.
					orderItem.Offset = lastItem.Offset;
					orderItem.OffsetType = lastItem.OffsetType;
					orderItem.size.Height = lastItem.size.Height;
				}

				info.AddLineItem( orderItem );
			}
		}
				#endregion //PositionChildNodes

			#region GetNodeSpanEquivalent
		/// <summary>
		/// Returns the node span equivalent.
		/// </summary>
		/// <returns>StyleInfo representing the node span equivalent.</returns>
		protected override StyleInfo GetNodeSpanEquivalent( )
		{
			return this.Style.Clone( );
		}
			#endregion //GetNodeSpanEquivalent

			#region GetEquivalentNodeAfterClearingAttributes
		/// <summary>
		/// Will return this node if it has other attributes (other than those specified for clearing). Otherwise, returns child nodes without it.
		/// </summary>
		/// <param name="attributesToClear">Attribute names to clear.</param>
		/// <returns>This node if it has other attributes (other than those specified for clearing), otherwise child nodes without it.</returns>
		public override NodeBase GetEquivalentNodeAfterClearingAttributes( string[]  attributesToClear )
		{
			// Clear attributes
			//
            StyleInfo s = this.StyleIfAllocated;
			if ( null != s )
				s.RemoveAttributes(  attributesToClear );

			// If this node contains no other attributes, then get rid of it and return children.
			//
			if ( null == s || s.IsEmpty )
				return null;
			
			return this;
		}
			#endregion //GetEquivalentNodeAfterClearingAttributes

		#endregion Base class overrides

		#region Internal properties  

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "span";

		#endregion Internal properties  

			#region Constructors

				#region NodeSpan
		internal NodeSpan( )
            : this( null )
		{
		}

        internal NodeSpan( StyleInfo style )
        {
            // A null style leaves the span with no style attributes of its own.
            this.Style = style;
        }
				#endregion //NodeSpan

			#endregion //Constructors
	}
}
