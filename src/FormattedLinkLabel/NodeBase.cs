#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Base class of the nodes of a parsed formatted text value. A node knows its parent and
	/// children, reads its attributes from the markup and writes them back, resolves its
	/// appearance through its ancestors and positions itself and its children when the value is
	/// laid out.
	/// </summary>
	internal abstract partial class NodeBase
	{
		#region Constants

		/// <summary>
		/// The element name of a node that does not know what it represents; such a node writes
		/// only its children back to the markup.
		/// </summary>
		internal const string UNKNOWN_ELEMENT_NAME = "?";

		internal const string ATTRIBUTE_STYLE = "style";
		internal const string ATTRIBUTE_TITLE = "title";

		#endregion // Constants

		#region Private Members

		private NodeBase parent = null;
		private ArrayList childNodes = null;
		private StyleInfo style = null;
		private string title = null;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new node without a parent or children.
		/// </summary>
		protected NodeBase( )
		{
		}

		#endregion // Constructor

		#region Tree

		#region Parent

		/// <summary>
		/// The node that contains this node; null for the root or a detached node.
		/// </summary>
		internal NodeBase Parent
		{
			get
			{
				return this.parent;
			}
		}

		#endregion // Parent

		#region ChildNodes

		/// <summary>
		/// Returns true if the node has child nodes.
		/// </summary>
		internal bool HasChildNodes
		{
			get
			{
				return null != this.childNodes && this.childNodes.Count > 0;
			}
		}

		/// <summary>
		/// The first child node, or null.
		/// </summary>
		internal NodeBase FirstChildNode
		{
			get
			{
				return this.HasChildNodes ? (NodeBase)this.childNodes[ 0 ] : null;
			}
		}

		/// <summary>
		/// The last child node, or null.
		/// </summary>
		internal NodeBase LastChildNode
		{
			get
			{
				return this.HasChildNodes ? (NodeBase)this.childNodes[ this.childNodes.Count - 1 ] : null;
			}
		}

		#endregion // ChildNodes

		#region AddChildNode

		/// <summary>
		/// Appends the node to the child nodes; a node that belongs to another parent is removed
		/// from it first.
		/// </summary>
		internal void AddChildNode( NodeBase node )
		{
			this.AdoptChildNode( node );
			this.childNodes.Add( node );
		}

		/// <summary>
		/// Removes the node from the parent it belongs to and makes this node its parent; the
		/// caller puts it among the child nodes.
		/// </summary>
		private void AdoptChildNode( NodeBase node )
		{
			if ( null == node )
				throw new ArgumentNullException( "node" );

			if ( null != node.parent )
				node.parent.RemoveChildNode( node );

			if ( null == this.childNodes )
				this.childNodes = new ArrayList( 4 );

			node.parent = this;
		}

		#endregion // AddChildNode

		#region RemoveChildNode

		/// <summary>
		/// Removes the node from the child nodes; does nothing if it is not a child.
		/// </summary>
		internal void RemoveChildNode( NodeBase node )
		{
			if ( null == node || node.parent != this || null == this.childNodes )
				return;

			this.childNodes.Remove( node );
			node.parent = null;
		}

		#endregion // RemoveChildNode

		#region ClearChildNodes

		/// <summary>
		/// Removes all the child nodes.
		/// </summary>
		internal void ClearChildNodes( )
		{
			if ( null == this.childNodes )
				return;

			foreach ( NodeBase node in this.childNodes )
				node.parent = null;

			this.childNodes.Clear( );
		}

		#endregion // ClearChildNodes

		#region IsAncestorOf / IsDescendantOf

		/// <summary>
		/// Returns true if this node is the given node or one of its ancestors.
		/// </summary>
		internal bool IsAncestorOf( NodeBase node )
		{
			for ( NodeBase n = node; null != n; n = n.parent )
			{
				if ( n == this )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if this node is the given node or one of its descendants.
		/// </summary>
		internal bool IsDescendantOf( NodeBase node )
		{
			return null != node && node.IsAncestorOf( this );
		}

		#endregion // IsAncestorOf / IsDescendantOf

		#region GetAncestor

		/// <summary>
		/// Returns this node or its nearest ancestor that is of the given type, or null.
		/// </summary>
		internal NodeBase GetAncestor( Type type )
		{
			for ( NodeBase n = this; null != n; n = n.parent )
			{
				if ( type.IsInstanceOfType( n ) )
					return n;
			}

			return null;
		}

		/// <summary>
		/// The block that contains this node: this node if it is a block, else its nearest block
		/// ancestor.
		/// </summary>
		internal NodeBlock BlockNode
		{
			get
			{
				return (NodeBlock)this.GetAncestor( typeof( NodeBlock ) );
			}
		}

		#endregion // GetAncestor

		#region GetCommonAncestor

		/// <summary>
		/// Returns the nearest node that is an ancestor of (or equal to) both nodes; null if
		/// either is null or they are in different trees.
		/// </summary>
		internal static NodeBase GetCommonAncestor( NodeBase node1, NodeBase node2 )
		{
			if ( null == node1 || null == node2 )
				return null;

			for ( NodeBase n = node1; null != n; n = n.parent )
			{
				if ( n.IsAncestorOf( node2 ) )
					return n;
			}

			return null;
		}

		/// <summary>
		/// Returns the nearest common ancestor of all the nodes; null if there are none.
		/// </summary>
		internal static NodeBase GetCommonAncestor( IEnumerable nodes )
		{
			NodeBase result = null;
			bool first = true;

			foreach ( NodeBase node in nodes )
			{
				result = first ? node : GetCommonAncestor( result, node );
				first = false;

				if ( null == result )
					break;
			}

			return result;
		}

		#endregion // GetCommonAncestor

		#region TrivialDescendantNodes

		/// <summary>
		/// All the descendants of this node (not the node itself) in document order.
		/// </summary>
		internal IEnumerable TrivialDescendantNodes
		{
			get
			{
				ArrayList list = new ArrayList( );
				this.AddDescendants( list );
				return list;
			}
		}

		private void AddDescendants( ArrayList list )
		{
			if ( ! this.HasChildNodes )
				return;

			foreach ( NodeBase node in this.childNodes )
			{
				list.Add( node );
				node.AddDescendants( list );
			}
		}

		#endregion // TrivialDescendantNodes

		#region CloneSubtree

		/// <summary>
		/// Returns a deep copy of this node and its descendants, detached from any parent. The
		/// copy has its own style.
		/// </summary>
		internal NodeBase CloneSubtree( )
		{
			NodeBase clone = this.CloneShallow( );

			if ( this.HasChildNodes )
			{
				foreach ( NodeBase node in this.childNodes )
					clone.AddChildNode( node.CloneSubtree( ) );
			}

			return clone;
		}

		#endregion // CloneSubtree

		#endregion // Tree

		#region Attributes

		#region ReadAttributes

		/// <summary>
		/// Reads every attribute of the element the reader is on.
		/// </summary>
		internal void ReadAttributes( XmlTextReader reader )
		{
			for ( bool hasAttribute = reader.MoveToFirstAttribute( ); hasAttribute; hasAttribute = reader.MoveToNextAttribute( ) )
			{
				AttributeNameValue nv = new AttributeNameValue( reader.Name, reader.Value );
				this.ReadAttribute( ref nv );
			}
		}

		#endregion // ReadAttributes

		#region ReadAttribute

		/// <summary>
		/// Parses and sets the attribute
		/// </summary>
		/// <param name="nv">nv.Name indicates the attribute name and nv.Value indicates the value.</param>
		/// <returns>Returns true to indicate that it was able to interpret and set the attribute and false if not.</returns>
		public virtual bool ReadAttribute( ref AttributeNameValue nv )
		{
			switch ( nv.NameLower )
			{
				case ATTRIBUTE_STYLE:
					// The style already set by other attributes (width, align...) is kept and
					// the style string adds to it.
					StyleInfo s = StyleInfo.Parse( nv.Value, this.style );
					if ( null != s )
						this.style = s;
					return true;

				case ATTRIBUTE_TITLE:
					this.title = nv.Value;
					return true;
			}

			return false;
		}

		#endregion // ReadAttribute

		#region GetAttributes

		/// <summary>
		/// Adds the attributes (serialized to strings) for this node to the passed in StringBuilder.
		/// </summary>
		/// <param name="appendStringBuilder">StringBuilder instance that attributes (serialized to strings) will be added to</param>
		public virtual void GetAttributes( StringBuilder appendStringBuilder )
		{
			if ( null != this.style )
				this.style.GetAttributes( appendStringBuilder );

			Parser.AppendAttribute( appendStringBuilder, ATTRIBUTE_TITLE, this.title );
		}

		#endregion // GetAttributes

		#region Style

		/// <summary>
		/// The style of the node; allocated on first use.
		/// </summary>
		internal StyleInfo Style
		{
			get
			{
				if ( null == this.style )
					this.style = new StyleInfo( );

				return this.style;
			}
			set
			{
				this.style = value;
			}
		}

		/// <summary>
		/// The style of the node, or null if none has been allocated.
		/// </summary>
		internal StyleInfo StyleIfAllocated
		{
			get
			{
				return this.style;
			}
		}

		/// <summary>
		/// Returns true if the node has a style.
		/// </summary>
		internal bool HasStyle
		{
			get
			{
				return null != this.style;
			}
		}

		#endregion // Style

		#region Title

		/// <summary>
		/// The title of the node, shown as its tool tip.
		/// </summary>
		internal string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}

		/// <summary>
		/// The title of this node or, when it has none, that of its nearest ancestor that has one;
		/// null if there is none.
		/// </summary>
		internal string TitleResolved
		{
			get
			{
				for ( NodeBase n = this; null != n; n = n.parent )
				{
					if ( ! Parser.IsNullOrEmpty( n.title ) )
						return n.title;
				}

				return null;
			}
		}

		#endregion // Title

		#endregion // Attributes

		#region Markup And Text

		#region XmlElementName

		/// <summary>
		/// Name of the XML element associated with this node; "?" when the node does not know
		/// what it represents, null when the node is not written as an element.
		/// </summary>
		public virtual string XmlElementName
		{
			get
			{
				return UNKNOWN_ELEMENT_NAME;
			}
		}

		#endregion // XmlElementName

		#region FormattingPrefix / FormattingPostfix

		/// <summary>
		/// Text that stands for the node before its content in the plain text; null for none.
		/// </summary>
		protected virtual string FormattingPrefix
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Text that stands for the node after its content in the plain text; null for none.
		/// </summary>
		protected virtual string FormattingPostfix
		{
			get
			{
				return null;
			}
		}

		#endregion // FormattingPrefix / FormattingPostfix

		#region GetText

		/// <summary>
		/// Returns the markup of this node and its descendants, or their plain text when
		/// withoutFormatting is true.
		/// </summary>
		internal string GetText( bool withoutFormatting )
		{
			StringBuilder sb = new StringBuilder( );
			this.AppendText( sb, withoutFormatting );
			return sb.ToString( );
		}

		/// <summary>
		/// Appends the markup or the plain text of this node and its descendants. In plain text a
		/// prefix is written only where the text does not already end with it.
		/// </summary>
		internal virtual void AppendText( StringBuilder sb, bool withoutFormatting )
		{
			if ( withoutFormatting )
			{
				string prefix = this.FormattingPrefix;
				if ( ! Parser.IsNullOrEmpty( prefix ) && sb.Length > 0 && ! EndsWith( sb, prefix ) )
					sb.Append( prefix );

				this.AppendChildNodesText( sb, true );

				string postfix = this.FormattingPostfix;
				if ( ! Parser.IsNullOrEmpty( postfix ) )
					sb.Append( postfix );

				return;
			}

			string name = this.XmlElementName;
			bool writeElement = ! Parser.IsNullOrEmpty( name ) && UNKNOWN_ELEMENT_NAME != name;

			if ( writeElement )
			{
				sb.Append( '<' ).Append( name );
				this.GetAttributes( sb );

				if ( ! this.HasChildNodes )
				{
					sb.Append( "/>" );
					return;
				}

				sb.Append( '>' );
			}

			this.AppendChildNodesText( sb, false );

			if ( writeElement )
				sb.Append( "</" ).Append( name ).Append( '>' );
		}

		private void AppendChildNodesText( StringBuilder sb, bool withoutFormatting )
		{
			if ( ! this.HasChildNodes )
				return;

			foreach ( NodeBase node in this.childNodes )
				node.AppendText( sb, withoutFormatting );
		}

		private static bool EndsWith( StringBuilder sb, string str )
		{
			if ( sb.Length < str.Length )
				return false;

			for ( int i = 0; i < str.Length; i++ )
			{
				if ( sb[ sb.Length - str.Length + i ] != str[ i ] )
					return false;
			}

			return true;
		}

		#endregion // GetText

		#region IsFormattingNode

		/// <summary>
		/// Returns true if the node only formats the text it contains (bold, font, span...).
		/// </summary>
		public virtual bool IsFormattingNode
		{
			get
			{
				return false;
			}
		}

		#endregion // IsFormattingNode

		#region GetNodeSpanEquivalent

		/// <summary>
		/// Returns the style of a span that formats text the way this node does; null when the
		/// node does not format text.
		/// </summary>
		protected virtual StyleInfo GetNodeSpanEquivalent( )
		{
			return null;
		}

		#endregion // GetNodeSpanEquivalent

		#region GetEquivalentNodeAfterClearingAttributes

		/// <summary>
		/// Will return this node if it has other attributes (other than those specified for clearing). Otherwise, returns null so that the child nodes are used without it.
		/// </summary>
		/// <param name="attributesToClear">Attribute names to clear.</param>
		/// <returns>This node if it still has attributes or formatting of its own, otherwise null.</returns>
		public virtual NodeBase GetEquivalentNodeAfterClearingAttributes( string[] attributesToClear )
		{
			if ( null != this.style )
				this.style.RemoveAttributes( attributesToClear );

			StringBuilder sb = new StringBuilder( );
			this.GetAttributes( sb );
			if ( sb.Length > 0 )
				return this;

			// What the node itself means (bold, italics...) stays unless it is cleared too.
			StyleInfo equivalent = this.GetNodeSpanEquivalent( );
			if ( null != equivalent )
			{
				equivalent.RemoveAttributes( attributesToClear );
				if ( ! equivalent.IsEmpty )
					return this;
			}

			return null;
		}

		#endregion // GetEquivalentNodeAfterClearingAttributes

		#region PrefixCaretPositionCount

		/// <summary>
		/// The number of caret positions the node takes before its child nodes.
		/// </summary>
		internal virtual int PrefixCaretPositionCount
		{
			get
			{
				return 0;
			}
		}

		#endregion // PrefixCaretPositionCount

		#endregion // Markup And Text

		#region Appearance

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance of the node: its own settings, then those of its ancestors.
		/// Each value is taken from the nearest node that sets it; what none sets is left to the
		/// caller to take from the owner.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
		{
			for ( NodeBase n = this; null != n && 0 != info.flags; n = n.parent )
				n.ResolveSelfAppearance( ref appData, ref info );
		}

		/// <summary>
		/// Resolves the appearance of the node from itself and its inline ancestors only: the
		/// walk stops at the nearest block, which is included only when it is this node and
		/// includeSelfBlock is set. The owner is not asked.
		/// </summary>
		internal void ResolveInlineAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info, bool includeSelfBlock )
		{
			for ( NodeBase n = this; null != n && 0 != info.flags; n = n.parent )
			{
				if ( n is NodeBlock && ( n != this || ! includeSelfBlock ) )
					break;

				n.ResolveSelfAppearance( ref appData, ref info );
			}
		}

		#endregion // ResolveAppearance

		#region ResolveSelfAppearance

		/// <summary>
		/// Fills in the appearance properties specified for the node that are currently not set and are still
		/// relevant to what the inheritance effects.
		/// </summary>
		/// <param name="appData">This gets all the appearance data filled in.</param>
		/// <param name="info">Information on the appearance properties needed, the default appearances and infra-structure for loop elimination</param>
		protected virtual void ResolveSelfAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
		{
			if ( null != this.style )
				this.style.ResolveAppearance( ref appData, ref info );
		}

		#endregion // ResolveSelfAppearance

		#region LineAlignmentResolved

		/// <summary>
		/// The alignment of the lines of this node: that of its style, else that of its parent;
		/// Default when no node sets one.
		/// </summary>
		public virtual LineAlignment LineAlignmentResolved
		{
			get
			{
				StyleInfo s = this.style;
				if ( null != s && LineAlignment.Default != s.LineAlignment )
					return s.LineAlignment;

				return null != this.parent ? this.parent.LineAlignmentResolved : LineAlignment.Default;
			}
		}

		#endregion // LineAlignmentResolved

		#region VerticalAlignmentResolved

		/// <summary>
		/// The vertical alignment of the node in its line: that of its style, else that of its
		/// inline ancestors; Default when none sets one.
		/// </summary>
		internal VerticalAlignment VerticalAlignmentResolved
		{
			get
			{
				for ( NodeBase n = this; null != n && ! ( n is NodeBlock ); n = n.parent )
				{
					StyleInfo s = n.style;
					if ( null != s && s.IsVerticalAlignmentSet )
						return s.VerticalAlignment;
				}

				return VerticalAlignment.Default;
			}
		}

		#endregion // VerticalAlignmentResolved

		#region Borders

		/// <summary>
		/// The border style used when the style sets none.
		/// </summary>
		protected virtual Infragistics.Win.UIElementBorderStyle DefaultBorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// The border sides used when the style sets none.
		/// </summary>
		protected virtual BorderSides DefaultBorderSides
		{
			get
			{
				return BorderSides.All;
			}
		}

		/// <summary>
		/// The border style of the node: that of its style, else the default.
		/// </summary>
		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				return null != this.style && this.style.IsBorderStyleSet ? this.style.BorderStyle : this.DefaultBorderStyle;
			}
		}

		/// <summary>
		/// The border sides of the node: those of its style, else the default.
		/// </summary>
		internal BorderSides BorderSidesResolved
		{
			get
			{
				return null != this.style && this.style.IsBorderSidesSet ? this.style.BorderSides : this.DefaultBorderSides;
			}
		}

		/// <summary>
		/// The widths of the border of the node on each side.
		/// </summary>
		internal UIElementBorderWidths BorderWidths
		{
			get
			{
				return DrawUtility.CalculateBorderWidths( this.BorderStyleResolved, StyleInfo.ToBorder3DSide( this.BorderSidesResolved ) );
			}
		}

		/// <summary>
		/// Grows (inflate) or shrinks the size by the border of the node.
		/// </summary>
		internal void AdjustForBorders( ref Size size, bool inflate )
		{
			size.Width = this.AdjustWidthForBorders( size.Width, inflate );
			size.Height = this.AdjustHeightForBorders( size.Height, inflate );
		}

		/// <summary>
		/// Returns the width grown (inflate) or shrunk by the left and right borders.
		/// </summary>
		internal int AdjustWidthForBorders( int width, bool inflate )
		{
			UIElementBorderWidths widths = this.BorderWidths;
			int delta = widths.Left + widths.Right;
			return inflate ? width + delta : width - delta;
		}

		/// <summary>
		/// Returns the height grown (inflate) or shrunk by the top and bottom borders.
		/// </summary>
		internal int AdjustHeightForBorders( int height, bool inflate )
		{
			UIElementBorderWidths widths = this.BorderWidths;
			int delta = widths.Top + widths.Bottom;
			return inflate ? height + delta : height - delta;
		}

		#endregion // Borders

		#endregion // Appearance

		#region Layout

		#region PositionElements

		/// <summary>
		/// Lays this (root) node out in the layout rectangle and creates the elements of its
		/// content in the container element. Returns true when everything fits in the rectangle;
		/// the size needed is returned in size.
		/// </summary>
		internal bool PositionElements( IFormattedLinkLabelOwner owner, FormattedTextUIElement containerElem, Rectangle layoutRect, out Size size )
		{
			using ( PositionElementsCache cache = new PositionElementsCache( owner, containerElem ) )
			{
				PositionElementsInfo info = new PositionElementsInfo( cache, new ContainerElemInfo( containerElem ) );

				size = this.PositionHelper( ref info, layoutRect );

				info.DisposeUnusedElems( );
			}

			return size.Width <= layoutRect.Width && size.Height <= layoutRect.Height;
		}

		#endregion // PositionElements

		#region CalcSize

		/// <summary>
		/// Returns the size this (root) node needs, its lines wrapped at the width constraint; a
		/// constraint of 0 or less leaves the width free.
		/// </summary>
		internal Size CalcSize( IFormattedLinkLabelOwner owner, Graphics graphics, int widthConstraint )
		{
			using ( PositionElementsCache cache = new PositionElementsCache( owner, graphics ) )
			{
				PositionElementsInfo info = new PositionElementsInfo( cache, null );

				return this.PositionHelper( ref info, new Rectangle( 0, 0, widthConstraint > 0 ? widthConstraint : -1, -1 ) );
			}
		}

		#endregion // CalcSize

		#region PositionHelper

		/// <summary>
		/// Lays the node out inside its margins, borders and padding within the rectangle and
		/// returns the size used, those included. A negative width or height is unconstrained.
		/// </summary>
		private Size PositionHelper( ref PositionElementsInfo info, Rectangle layoutRect )
		{
			Rectangle contentRect = layoutRect;
			StyleInfo.MarginsInfo outer = this.GetOuterBox( );
			StyleInfo.MarginsInfo padding = this.PaddingResolved;
			int left = outer.Left.Value + ( null != padding ? padding.Left.Value : 0 );
			int top = outer.Top.Value + ( null != padding ? padding.Top.Value : 0 );
			int horizontal = left + outer.Right.Value + ( null != padding ? padding.Right.Value : 0 );
			int vertical = top + outer.Bottom.Value + ( null != padding ? padding.Bottom.Value : 0 );

			contentRect.X += left;
			contentRect.Y += top;
			if ( contentRect.Width >= 0 )
				contentRect.Width = Math.Max( 0, contentRect.Width - horizontal );
			if ( contentRect.Height >= 0 )
				contentRect.Height = Math.Max( 0, contentRect.Height - vertical );

			info.wrapText = this.GetWrapTextResolved( info.Cache.Owner );
			info.Start( contentRect );

			this.Position( ref info );
			info.FinishCurrentLine( );

			Rectangle used = info.calcSizeRect;
			return new Size( Math.Max( 0, used.Right - contentRect.Left ) + horizontal, Math.Max( 0, used.Bottom - contentRect.Top ) + vertical );
		}

		/// <summary>
		/// Returns the space the margins and borders take on each side, the padding excluded.
		/// </summary>
		internal StyleInfo.MarginsInfo GetOuterBox( )
		{
			StyleInfo.MarginsInfo margins = null != this.style ? this.style.MarginsNonAlloc : null;
			UIElementBorderWidths borders = this.BorderWidths;

			return new StyleInfo.MarginsInfo(
				borders.Left + ( null != margins ? margins.Left.Value : 0 ),
				borders.Top + ( null != margins ? margins.Top.Value : 0 ),
				borders.Right + ( null != margins ? margins.Right.Value : 0 ),
				borders.Bottom + ( null != margins ? margins.Bottom.Value : 0 ) );
		}

		/// <summary>
		/// The padding of the node: that of its style, else the default padding of blocks; null
		/// for none.
		/// </summary>
		internal StyleInfo.MarginsInfo PaddingResolved
		{
			get
			{
				StyleInfo.MarginsInfo padding = null != this.style ? this.style.PaddingNonAlloc : null;

				if ( null == padding )
				{
					NodeBlock block = this as NodeBlock;
					if ( null != block )
						padding = block.DefaultPadding;
				}

				return padding;
			}
		}

		/// <summary>
		/// Whether the lines of the node wrap: the setting of the nearest block that has one, else
		/// that of the owner; lines wrap when none is set.
		/// </summary>
		internal bool GetWrapTextResolved( IFormattedLinkLabelOwner owner )
		{
			for ( NodeBase n = this; null != n; n = n.parent )
			{
				NodeBlock block = n as NodeBlock;
				if ( null != block && DefaultableBoolean.Default != block.WrapText )
					return DefaultableBoolean.True == block.WrapText;
			}

			if ( null != owner && DefaultableBoolean.Default != owner.WrapText )
				return DefaultableBoolean.True == owner.WrapText;

			return true;
		}

		#endregion // PositionHelper

		#region Position

		/// <summary>
		/// Positions the node: PrePosition, then PositionSelf. While it runs the node is the
		/// current node of the layout.
		/// </summary>
		internal void Position( ref PositionElementsInfo info )
		{
			NodeBase previousNode = info.currNode;
			info.currNode = this;

			try
			{
				this.PrePosition( ref info );
				this.PositionSelf( ref info );
			}
			finally
			{
				info.currNode = previousNode;
			}
		}

		/// <summary>
		/// Called before the node is positioned and gives the node a chance to affect the positioning of the element such text wrapping or floating objects.
		/// </summary>
		/// <param name="info"></param>
		protected virtual void PrePosition( ref PositionElementsInfo info )
		{
		}

		/// <summary>
		/// Called to position the node itself by allocating and arranging its children.
		/// </summary>
		/// <param name="info"></param>
		protected virtual void PositionSelf( ref PositionElementsInfo info )
		{
			this.PositionChildNodes( ref info );
		}

		/// <summary>
		/// Gets the child nodes and position them in the available space in the layout area.
		/// </summary>
		/// <param name="info"></param>
		protected virtual void PositionChildNodes( ref PositionElementsInfo info )
		{
			if ( ! this.HasChildNodes )
				return;

			foreach ( NodeBase node in this.childNodes )
				node.Position( ref info );
		}

		#endregion // Position

		#region CreateUIElement

		/// <summary>
		/// Called by layout engine when the element is logically positioned in the node hierarchy but locations of child elements have not been calculated.
		/// By default the item gets a section element the size of the item.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="item"></param>
		public virtual void CreateUIElement( ref PositionElementsInfo info, ItemBase item )
		{
			SectionUIElement elem = item.ContainerElemInfo.CreateSectionElement( this );
			elem.Rect = new Rectangle( Point.Empty, item.size );
			item.Elem = elem;
		}

		#endregion // CreateUIElement

		#region DefaultLineItemOffsetType

		/// <summary>
		/// The default offset type of the line items of this node.
		/// </summary>
		public virtual LineItem.LineItemOffsetType DefaultLineItemOffsetType
		{
			get
			{
				return LineItem.LineItemOffsetType.FromBaseline;
			}
		}

		#endregion // DefaultLineItemOffsetType

		#region IsFloating

		/// <summary>
		/// Returns true if the style floats the node to the left or right. A span never floats:
		/// its filler items are line items by contract.
		/// </summary>
		internal bool IsFloating
		{
			get
			{
				return null != this.style && ! ( this is NodeSpan )
					&& ( FloatType.Left == this.style.FloatType || FloatType.Right == this.style.FloatType );
			}
		}

		#endregion // IsFloating

		#endregion // Layout

		#region Mouse

		/// <summary>
		/// Returns true if a press at the point does something (follows a link...). Asks the
		/// parent by default.
		/// </summary>
		internal virtual bool HasMouseActionAt( FormattedTextUIStateInfo stateInfo, UIElement elem, MouseEventArgs e )
		{
			return null != this.parent && this.parent.HasMouseActionAt( stateInfo, elem, e );
		}

		/// <summary>
		/// Called when a mouse button goes down on the node. Passed to the parent by default.
		/// </summary>
		internal virtual void OnMouseDown( FormattedTextUIStateInfo stateInfo, UIElement elem, MouseEventArgs e )
		{
			if ( null != this.parent )
				this.parent.OnMouseDown( stateInfo, elem, e );
		}

		/// <summary>
		/// Called when the node is clicked. Passed to the parent by default.
		/// </summary>
		internal virtual void OnClick( FormattedTextUIStateInfo stateInfo, UIElement elem, Point mousePos, MouseButtons button )
		{
			if ( null != this.parent )
				this.parent.OnClick( stateInfo, elem, mousePos, button );
		}

		/// <summary>
		/// Returns true if the look of the node changes with the given input (hover, press), so
		/// its elements must be drawn again. False by default.
		/// </summary>
		internal virtual bool ShouldInvalidate( FormattedTextUIStateInfo stateInfo, UIElementInputType inputType )
		{
			return false;
		}

		#endregion // Mouse
	}
}
