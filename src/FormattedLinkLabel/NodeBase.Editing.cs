#region Using directives

using System;
using System.Collections;
using System.Text;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The editing half of NodeBase: the child list operations the editor needs, and the changes
	/// of a tree (called on its root) by caret positions. A caret position counts the caret stops
	/// before it: each node has PrefixCaretPositionCount stops before those of its child nodes
	/// (a character of text or a space of a run of spaces, a line break, an image or a rule), in
	/// document order.
	/// </summary>
	internal abstract partial class NodeBase
	{
		#region Constants

		/// <summary>
		/// Stands for a caret stop that is neither text, a space nor a line break (an image or a
		/// rule) in the characters of the caret stops.
		/// </summary>
		internal const char OBJECT_CHAR = '\uFFFC';

		#endregion // Constants

		#region Child Nodes

		#region ChildNodeCount

		/// <summary>
		/// The number of child nodes.
		/// </summary>
		internal int ChildNodeCount
		{
			get
			{
				return null != this.childNodes ? this.childNodes.Count : 0;
			}
		}

		#endregion // ChildNodeCount

		#region GetChildNode

		/// <summary>
		/// Returns the child node at the index.
		/// </summary>
		internal NodeBase GetChildNode( int index )
		{
			return (NodeBase)this.childNodes[ index ];
		}

		#endregion // GetChildNode

		#region IndexOfChildNode

		/// <summary>
		/// Returns the index of the child node; -1 when it is not a child.
		/// </summary>
		internal int IndexOfChildNode( NodeBase node )
		{
			return null != this.childNodes ? this.childNodes.IndexOf( node ) : -1;
		}

		#endregion // IndexOfChildNode

		#region InsertChildNode

		/// <summary>
		/// Inserts the node among the child nodes at the index; a node that belongs to a parent is
		/// removed from it first.
		/// </summary>
		internal void InsertChildNode( int index, NodeBase node )
		{
			this.AdoptChildNode( node );
			this.childNodes.Insert( index, node );
		}

		#endregion // InsertChildNode

		#region InsertSiblingBefore / InsertSiblingAfter

		/// <summary>
		/// Inserts the node into the parent of this node, just before this node.
		/// </summary>
		internal void InsertSiblingBefore( NodeBase node )
		{
			NodeBase parent = this.parent;
			parent.InsertChildNode( parent.IndexOfChildNode( this ), node );
		}

		/// <summary>
		/// Inserts the node into the parent of this node, just after this node.
		/// </summary>
		internal void InsertSiblingAfter( NodeBase node )
		{
			NodeBase parent = this.parent;
			parent.InsertChildNode( parent.IndexOfChildNode( this ) + 1, node );
		}

		#endregion // InsertSiblingBefore / InsertSiblingAfter

		#region ReplaceWithChildNodes

		/// <summary>
		/// Puts the child nodes of this node in its place in its parent, and removes the node.
		/// </summary>
		internal void ReplaceWithChildNodes( )
		{
			NodeBase parent = this.parent;
			int index = parent.IndexOfChildNode( this );

			parent.RemoveChildNode( this );

			while ( this.HasChildNodes )
				parent.InsertChildNode( index++, this.FirstChildNode );
		}

		#endregion // ReplaceWithChildNodes

		#region Unwrap

		/// <summary>
		/// Takes this (formatting) node off its content: the child nodes take its place. When the
		/// node has a style or a title of its own, a span keeps them around the child nodes.
		/// </summary>
		internal void Unwrap( )
		{
			if ( ! this.HasAttributes )
			{
				this.ReplaceWithChildNodes( );
				return;
			}

			NodeSpan span = new NodeSpan( null != this.style ? this.style.Clone( ) : null );
			span.Title = this.title;

			this.InsertSiblingBefore( span );
			this.parent.RemoveChildNode( this );

			while ( this.HasChildNodes )
				span.AddChildNode( this.FirstChildNode );
		}

		#endregion // Unwrap

		#region CloneShallow

		/// <summary>
		/// Returns a copy of this node without its child nodes, detached from any parent. The
		/// copy has its own style.
		/// </summary>
		internal NodeBase CloneShallow( )
		{
			NodeBase clone = (NodeBase)this.MemberwiseClone( );
			clone.parent = null;
			clone.childNodes = null;
			clone.style = null != this.style ? this.style.Clone( ) : null;

			return clone;
		}

		#endregion // CloneShallow

		#endregion // Child Nodes

		#region Attributes And Style

		#region GetAttributesString

		/// <summary>
		/// Returns the attributes of the node as they are written in the markup.
		/// </summary>
		internal string GetAttributesString( )
		{
			StringBuilder sb = new StringBuilder( );
			this.GetAttributes( sb );
			return sb.ToString( );
		}

		#endregion // GetAttributesString

		#region HasAttributes

		/// <summary>
		/// Returns true if the node writes any attribute (a style, a title...) in the markup.
		/// </summary>
		internal bool HasAttributes
		{
			get
			{
				return this.GetAttributesString( ).Length > 0;
			}
		}

		#endregion // HasAttributes

		#region GetInlineStyleResolved

		/// <summary>
		/// Returns the inheritable style the node's text is shown with: the styles of the node and
		/// its ancestors, with what formatting nodes (bold, font...) stand for; the nearest node
		/// that sets an attribute gives it.
		/// </summary>
		internal StyleInfo GetInlineStyleResolved( )
		{
			StyleInfo result = new StyleInfo( );

			for ( NodeBase n = this; null != n; n = n.parent )
			{
				if ( null != n.style )
					StyleInfo.MergeStyles( result, n.style, true );

				// A span's equivalent is its own style, merged already.
				StyleInfo equivalent = n is NodeSpan ? null : n.GetNodeSpanEquivalent( );
				if ( null != equivalent )
					StyleInfo.MergeStyles( result, equivalent, true );
			}

			return result;
		}

		#endregion // GetInlineStyleResolved

		#region GetInlineAncestor

		/// <summary>
		/// Returns this node or its nearest ancestor of the type that is below the nearest block;
		/// null if there is none.
		/// </summary>
		internal NodeBase GetInlineAncestor( Type type )
		{
			for ( NodeBase n = this; null != n && ! ( n is NodeBlock ); n = n.parent )
			{
				if ( type.IsInstanceOfType( n ) )
					return n;
			}

			return null;
		}

		#endregion // GetInlineAncestor

		#endregion // Attributes And Style

		#region Caret Positions

		#region CaretPositionCount

		/// <summary>
		/// The number of caret stops of the node and its descendants.
		/// </summary>
		internal int CaretPositionCount
		{
			get
			{
				int count = this.PrefixCaretPositionCount;

				if ( this.HasChildNodes )
				{
					foreach ( NodeBase node in this.childNodes )
						count += node.CaretPositionCount;
				}

				return count;
			}
		}

		#endregion // CaretPositionCount

		#region AppendCaretStops

		/// <summary>
		/// Records the caret start position of this node and of its descendants, and appends a
		/// character for each of their caret stops: the text of a text node, a space for each
		/// space of a run of spaces, '\n' for a line break and OBJECT_CHAR for anything else.
		/// </summary>
		internal void AppendCaretStops( Hashtable nodeStarts, StringBuilder stopChars )
		{
			nodeStarts[ this ] = stopChars.Length;

			int prefix = this.PrefixCaretPositionCount;
			NodeText text = this as NodeText;

			if ( null != text )
				stopChars.Append( text.Text );
			else if ( this is NodeNBSP )
				stopChars.Append( ' ', prefix );
			else if ( this is NodeBreakLine )
				stopChars.Append( '\n', prefix );
			else if ( prefix > 0 )
				stopChars.Append( OBJECT_CHAR, prefix );

			if ( this.HasChildNodes )
			{
				foreach ( NodeBase node in this.childNodes )
					node.AppendCaretStops( nodeStarts, stopChars );
			}
		}

		#endregion // AppendCaretStops

		#region GetNodeOfCaretStop

		/// <summary>
		/// Returns the node that has the caret stop at the caret position (the stop that follows
		/// the position), and the offset of the stop among the node's stops; null when the
		/// position is at or after the end of the stops.
		/// </summary>
		internal NodeBase GetNodeOfCaretStop( int caretPosition, out int offset )
		{
			offset = 0;

			if ( caretPosition < 0 )
				return null;

			int position = caretPosition;
			return this.GetNodeOfCaretStopHelper( ref position, out offset );
		}

		private NodeBase GetNodeOfCaretStopHelper( ref int position, out int offset )
		{
			int prefix = this.PrefixCaretPositionCount;

			if ( position < prefix )
			{
				offset = position;
				return this;
			}

			position -= prefix;
			offset = 0;

			if ( this.HasChildNodes )
			{
				foreach ( NodeBase node in this.childNodes )
				{
					NodeBase found = node.GetNodeOfCaretStopHelper( ref position, out offset );
					if ( null != found )
						return found;
				}
			}

			return null;
		}

		#endregion // GetNodeOfCaretStop

		#region GetCaretStartPositionOf

		/// <summary>
		/// Returns the caret position, counted from the start of this node, where the descendant
		/// node starts; -1 if it is not in this node.
		/// </summary>
		internal int GetCaretStartPositionOf( NodeBase node )
		{
			int position = 0;
			return this.GetCaretStartPositionOfHelper( node, ref position ) ? position : -1;
		}

		private bool GetCaretStartPositionOfHelper( NodeBase node, ref int position )
		{
			if ( this == node )
				return true;

			position += this.PrefixCaretPositionCount;

			if ( this.HasChildNodes )
			{
				foreach ( NodeBase child in this.childNodes )
				{
					if ( child.GetCaretStartPositionOfHelper( node, ref position ) )
						return true;
				}
			}

			return false;
		}

		#endregion // GetCaretStartPositionOf

		#region GetCaretStopNodes

		/// <summary>
		/// Adds to the list the nodes with caret stops between the caret positions: those whose
		/// stops all lie in the range, or, with includePartial, those that have any stop in it.
		/// The starts list, when given, gets the caret position of each node's first stop.
		/// </summary>
		internal void GetCaretStopNodes( int start, int end, bool includePartial, ArrayList nodes, ArrayList starts )
		{
			int position = 0;
			this.GetCaretStopNodesHelper( start, end, includePartial, nodes, starts, ref position );
		}

		private void GetCaretStopNodesHelper( int start, int end, bool includePartial, ArrayList nodes, ArrayList starts, ref int position )
		{
			int prefix = this.PrefixCaretPositionCount;

			if ( prefix > 0 )
			{
				int nodeEnd = position + prefix;
				bool meets = includePartial
					? position < end && nodeEnd > start
					: position >= start && nodeEnd <= end;

				if ( meets )
				{
					nodes.Add( this );
					if ( null != starts )
						starts.Add( position );
				}

				position = nodeEnd;
			}

			if ( this.HasChildNodes )
			{
				foreach ( NodeBase node in this.childNodes )
				{
					if ( position >= end )
						break;

					node.GetCaretStopNodesHelper( start, end, includePartial, nodes, starts, ref position );
				}
			}
		}

		#endregion // GetCaretStopNodes

		#region GetCaretRangeText

		/// <summary>
		/// Returns the plain text of the caret stops between the caret positions: the characters
		/// of text, a space for each space of a run of spaces, a new line for a line break and a
		/// space for anything else (an image, a rule).
		/// </summary>
		internal string GetCaretRangeText( int start, int end )
		{
			ArrayList nodes = new ArrayList( );
			ArrayList starts = new ArrayList( );
			this.GetCaretStopNodes( start, end, true, nodes, starts );

			StringBuilder sb = new StringBuilder( );

			for ( int i = 0; i < nodes.Count; i++ )
			{
				NodeBase node = (NodeBase)nodes[ i ];
				int nodeStart = (int)starts[ i ];
				int from = Math.Max( start, nodeStart ) - nodeStart;
				int to = Math.Min( end, nodeStart + node.PrefixCaretPositionCount ) - nodeStart;
				NodeText text = node as NodeText;

				if ( null != text )
					sb.Append( text.Text, from, to - from );
				else if ( node is NodeBreakLine )
					sb.Append( Parser.NEW_LINE );
				else
					sb.Append( ' ', to - from );
			}

			return sb.ToString( );
		}

		#endregion // GetCaretRangeText

		#endregion // Caret Positions

		#region Tree Editing

		#region SplitCaretStopsAt

		/// <summary>
		/// Makes a node start at the caret position: a text or a run of spaces that the position
		/// falls inside is cut in two there. Returns the node of the caret stop after the
		/// position; null at the end of the stops.
		/// </summary>
		internal NodeBase SplitCaretStopsAt( int caretPosition )
		{
			int offset;
			NodeBase node = this.GetNodeOfCaretStop( caretPosition, out offset );

			if ( null == node || 0 == offset )
				return node;

			NodeBase right = node.CloneShallow( );
			NodeText text = node as NodeText;

			if ( null != text )
			{
				( (NodeText)right ).Text = text.Text.Substring( offset );
				text.Text = text.Text.Substring( 0, offset );
			}
			else
			{
				NodeNBSP spaces = (NodeNBSP)node;
				( (NodeNBSP)right ).SpaceCount = spaces.SpaceCount - offset;
				spaces.SpaceCount = offset;
			}

			node.InsertSiblingAfter( right );

			return right;
		}

		#endregion // SplitCaretStopsAt

		#region SplitInlineNodesAt

		/// <summary>
		/// Makes the caret position a boundary of the inline nodes: the node of the stop after
		/// the position and its ancestors up to the highest one of the type below the block (any
		/// inline ancestor when the type is null) are cut in two where it starts, so that none of
		/// them holds stops on both sides of the position. Returns the node of the caret stop
		/// after the position; null at the end.
		/// </summary>
		internal NodeBase SplitInlineNodesAt( int caretPosition, Type type )
		{
			NodeBase first = this.SplitCaretStopsAt( caretPosition );
			NodeBase top = null;

			for ( NodeBase n = null != first ? first.parent : null; null != n && ! ( n is NodeBlock ) && null != n.parent; n = n.parent )
			{
				if ( null == type || type.IsInstanceOfType( n ) )
					top = n;
			}

			NodeBase node = first;

			while ( null != top && node != top )
			{
				NodeBase parent = node.parent;
				int index = parent.IndexOfChildNode( node );
				NodeBase next = parent;

				if ( index > 0 )
				{
					next = parent.CloneShallow( );
					parent.InsertSiblingAfter( next );

					while ( parent.ChildNodeCount > index )
						next.AddChildNode( parent.GetChildNode( index ) );
				}

				if ( parent == top )
					break;

				node = next;
			}

			return first;
		}

		#endregion // SplitInlineNodesAt

		#region InsertTextAt

		/// <summary>
		/// Inserts the text (without line breaks) at the caret position, so that it takes the
		/// formatting of what it follows: into the text before the position, or as a new text
		/// node just after the node of the stop before it. At the start, into the text after the
		/// position, or just before the node of the stop there; into this node when there are no
		/// stops.
		/// </summary>
		internal void InsertTextAt( int caretPosition, string text )
		{
			if ( null == text || 0 == text.Length )
				return;

			int offset = 0;
			NodeText textBefore = caretPosition > 0 ? this.GetNodeOfCaretStop( caretPosition - 1, out offset ) as NodeText : null;

			if ( null != textBefore )
			{
				textBefore.Text = textBefore.Text.Insert( offset + 1, text );
				return;
			}

			NodeBase after = this.SplitCaretStopsAt( caretPosition );
			NodeBase before = caretPosition > 0 ? this.GetNodeOfCaretStop( caretPosition - 1, out offset ) : null;
			NodeText textAfter = after as NodeText;

			if ( null != before )
				before.InsertSiblingAfter( new NodeText( text ) );
			else if ( null != textAfter )
				textAfter.Text = text + textAfter.Text;
			else if ( null != after )
				after.InsertSiblingBefore( new NodeText( text ) );
			else
				this.AddChildNode( new NodeText( text ) );
		}

		#endregion // InsertTextAt

		#region InsertNodeAt

		/// <summary>
		/// Inserts the node at the caret position: after the node of the stop before the position,
		/// else before the node of the stop after it, else into this node. The node goes outside
		/// the inline nodes (bold, links...) that end (or start) at the position.
		/// </summary>
		internal void InsertNodeAt( int caretPosition, NodeBase node )
		{
			NodeBase after = this.SplitCaretStopsAt( caretPosition );

			int offset;
			NodeBase before = caretPosition > 0 ? this.GetNodeOfCaretStop( caretPosition - 1, out offset ) : null;

			if ( null != before )
			{
				while ( before.IsLastInlineChild )
					before = before.parent;

				before.InsertSiblingAfter( node );
			}
			else if ( null != after )
			{
				while ( after.IsFirstInlineChild )
					after = after.parent;

				after.InsertSiblingBefore( node );
			}
			else
				this.AddChildNode( node );
		}

		/// <summary>
		/// Returns true if the node is the first child of an inline parent that is not the top
		/// of the tree.
		/// </summary>
		private bool IsFirstInlineChild
		{
			get
			{
				NodeBase parent = this.parent;
				return null != parent && null != parent.parent && ! ( parent is NodeBlock ) && parent.FirstChildNode == this;
			}
		}

		/// <summary>
		/// Returns true if the node is the last child of an inline parent that is not the top of
		/// the tree.
		/// </summary>
		private bool IsLastInlineChild
		{
			get
			{
				NodeBase parent = this.parent;
				return null != parent && null != parent.parent && ! ( parent is NodeBlock ) && parent.LastChildNode == this;
			}
		}

		#endregion // InsertNodeAt

		#region DeleteCaretRange

		/// <summary>
		/// Removes the caret stops between the caret positions: the characters and spaces, and
		/// the line breaks, images and rules. Inline nodes left empty go too, and so do blocks
		/// left empty when removeEmptyBlocks is set.
		/// </summary>
		internal void DeleteCaretRange( int start, int end, bool removeEmptyBlocks )
		{
			if ( end <= start )
				return;

			this.SplitCaretStopsAt( end );
			this.SplitCaretStopsAt( start );

			ArrayList nodes = new ArrayList( );
			this.GetCaretStopNodes( start, end, false, nodes, null );

			foreach ( NodeBase node in nodes )
			{
				NodeBase parent = node.parent;
				if ( null == parent )
					continue;

				parent.RemoveChildNode( node );
				parent.RemoveIfEmpty( removeEmptyBlocks );
			}
		}

		/// <summary>
		/// Removes this node when it has become empty, and so its ancestors that it leaves empty.
		/// </summary>
		private void RemoveIfEmpty( bool removeEmptyBlocks )
		{
			NodeBase node = this;

			while ( null != node.parent && ( node.IsEmptyInline || ( removeEmptyBlocks && node is NodeBlock && ! node.HasChildNodes ) ) )
			{
				NodeBase parent = node.parent;
				parent.RemoveChildNode( node );
				node = parent;
			}
		}

		/// <summary>
		/// Returns true for an inline node with no caret stops and no child nodes: it shows
		/// nothing.
		/// </summary>
		private bool IsEmptyInline
		{
			get
			{
				return ! this.HasChildNodes && 0 == this.PrefixCaretPositionCount && ! ( this is NodeBlock );
			}
		}

		#endregion // DeleteCaretRange

		#region ReplaceCaretRange

		/// <summary>
		/// Replaces the caret stops between the caret positions with the plain text, its line
		/// ends becoming line breaks. The text takes the place, and so the formatting, of the
		/// first character it replaces. Returns the number of caret stops inserted.
		/// </summary>
		internal int ReplaceCaretRange( int start, int end, string text )
		{
			string[] lines = ( null != text ? text : string.Empty ).Replace( "\r\n", "\n" ).Replace( '\r', '\n' ).Split( '\n' );
			int position = start;

			int offset = 0;
			NodeText first = end > start ? this.GetNodeOfCaretStop( start, out offset ) as NodeText : null;

			if ( null != first && lines[ 0 ].Length > 0 )
			{
				first.Text = first.Text.Insert( offset, lines[ 0 ] );
				position += lines[ 0 ].Length;
				this.DeleteCaretRange( position, end + lines[ 0 ].Length, false );
			}
			else
			{
				this.DeleteCaretRange( start, end, false );
				this.InsertTextAt( position, lines[ 0 ] );
				position += lines[ 0 ].Length;
			}

			for ( int i = 1; i < lines.Length; i++ )
			{
				this.InsertNodeAt( position, new NodeBreakLine( ) );
				position++;

				this.InsertTextAt( position, lines[ i ] );
				position += lines[ i ].Length;
			}

			return position - start;
		}

		#endregion // ReplaceCaretRange

		#region AreCaretStopsInside

		/// <summary>
		/// Returns true if the range has text or spaces and every character and space of it is
		/// inside a node of the type, below its block.
		/// </summary>
		internal bool AreCaretStopsInside( int start, int end, Type type )
		{
			ArrayList nodes = new ArrayList( );
			this.GetCaretStopNodes( start, end, true, nodes, null );

			bool any = false;

			foreach ( NodeBase node in nodes )
			{
				if ( ! ( node is NodeText || node is NodeNBSP ) )
					continue;

				any = true;

				if ( null == node.GetInlineAncestor( type ) )
					return false;
			}

			return any;
		}

		#endregion // AreCaretStopsInside

		#region WrapCaretRange

		/// <summary>
		/// Wraps the content between the caret positions in copies of the prototype node: texts
		/// and runs of spaces are cut at the positions, and each run of neighbouring nodes that
		/// lie wholly in the range, taken as high in the tree as they can be, is moved into a
		/// copy put where the run was.
		/// </summary>
		internal void WrapCaretRange( int start, int end, NodeBase prototype )
		{
			if ( end <= start )
				return;

			this.SplitCaretStopsAt( end );
			this.SplitCaretStopsAt( start );

			ArrayList nodes = new ArrayList( );
			int position = this.PrefixCaretPositionCount;
			this.GetWholeInlineNodes( start, end, nodes, ref position );

			NodeBase wrapper = null;

			foreach ( NodeBase node in nodes )
			{
				NodeBase parent = node.parent;

				bool continuesRun = null != wrapper && wrapper.parent == parent
					&& parent.IndexOfChildNode( node ) == parent.IndexOfChildNode( wrapper ) + 1;

				if ( ! continuesRun )
				{
					wrapper = prototype.CloneShallow( );
					node.InsertSiblingBefore( wrapper );
				}

				wrapper.AddChildNode( node );
			}
		}

		/// <summary>
		/// Adds the highest inline nodes whose caret stops all lie in the range (blocks wholly in
		/// the range are looked into instead); position is the caret position of the first stop
		/// of the child nodes.
		/// </summary>
		private void GetWholeInlineNodes( int start, int end, ArrayList nodes, ref int position )
		{
			if ( ! this.HasChildNodes )
				return;

			foreach ( NodeBase node in this.childNodes )
			{
				int nodeStart = position;
				int count = node.CaretPositionCount;
				int nodeEnd = nodeStart + count;

				if ( count > 0 && nodeStart >= start && nodeEnd <= end && ! ( node is NodeBlock ) )
					nodes.Add( node );
				else if ( count > 0 && nodeStart < end && nodeEnd > start )
				{
					position = nodeStart + node.PrefixCaretPositionCount;
					node.GetWholeInlineNodes( start, end, nodes, ref position );
				}

				position = nodeEnd;
			}
		}

		#endregion // WrapCaretRange

		#region UnwrapCaretRange

		/// <summary>
		/// Takes the nodes of the type off the content between the caret positions: they are cut
		/// at the positions, and those around the range's content are unwrapped.
		/// </summary>
		internal void UnwrapCaretRange( int start, int end, Type type )
		{
			foreach ( NodeBase node in this.GetInlineAncestorsInCaretRange( start, end, type ) )
			{
				if ( type.IsInstanceOfType( node ) )
					node.Unwrap( );
			}
		}

		/// <summary>
		/// Cuts the inline nodes at the caret positions (up to the highest of the type, see
		/// SplitInlineNodesAt) and returns those that hold the caret stops between them, each
		/// once; the nodes of the stops themselves included.
		/// </summary>
		private ArrayList GetInlineAncestorsInCaretRange( int start, int end, Type type )
		{
			ArrayList result = new ArrayList( );

			if ( end <= start )
				return result;

			this.SplitInlineNodesAt( end, type );
			this.SplitInlineNodesAt( start, type );

			ArrayList nodes = new ArrayList( );
			this.GetCaretStopNodes( start, end, false, nodes, null );

			foreach ( NodeBase node in nodes )
			{
				for ( NodeBase n = node; null != n && ! ( n is NodeBlock ); n = n.parent )
				{
					if ( ! result.Contains( n ) )
						result.Add( n );
				}
			}

			return result;
		}

		#endregion // UnwrapCaretRange

		#region ClearStyleAttributesInCaretRange

		/// <summary>
		/// Clears the style attributes from the content between the caret positions: the inline
		/// nodes are cut at the positions, those of the range lose the attributes, and a
		/// formatting node that then formats nothing is unwrapped.
		/// </summary>
		internal void ClearStyleAttributesInCaretRange( int start, int end, string[] attributeNames )
		{
			foreach ( NodeBase node in this.GetInlineAncestorsInCaretRange( start, end, null ) )
			{
				if ( node.IsFormattingNode )
				{
					if ( null == node.GetEquivalentNodeAfterClearingAttributes( attributeNames ) )
						node.ReplaceWithChildNodes( );
				}
				else if ( null != node.style )
					node.style.RemoveAttributes( attributeNames );
			}
		}

		#endregion // ClearStyleAttributesInCaretRange

		#region ApplyStyleToCaretRange

		/// <summary>
		/// Gives the content between the caret positions the style: the nodes of the range give
		/// up the attributes the style sets, and the content is wrapped in spans of the style.
		/// </summary>
		internal void ApplyStyleToCaretRange( int start, int end, StyleInfo style )
		{
			this.ClearStyleAttributesInCaretRange( start, end, style.GetSetAttributes( ) );
			this.WrapCaretRange( start, end, new NodeSpan( style.Clone( ) ) );
		}

		#endregion // ApplyStyleToCaretRange

		#region CopyCaretRange

		/// <summary>
		/// Returns a copy of the content between the caret positions as the child nodes of a new
		/// root. Content that lies in one block is copied without the block.
		/// </summary>
		internal NodeRoot CopyCaretRange( int start, int end )
		{
			NodeRoot copy = new NodeRoot( );

			ArrayList nodes = new ArrayList( );
			this.GetCaretStopNodes( start, end, true, nodes, null );

			NodeBase common = NodeBase.GetCommonAncestor( nodes );
			if ( null == common )
				return copy;

			NodeBase block = common.BlockNode;
			if ( null == block )
				block = this;

			int blockStart = this.GetCaretStartPositionOf( block ) + block.PrefixCaretPositionCount;

			if ( block.HasChildNodes )
			{
				foreach ( NodeBase node in block.childNodes )
					copy.AddChildNode( node.CloneSubtree( ) );
			}

			copy.DeleteCaretRange( end - blockStart, copy.CaretPositionCount, true );
			copy.DeleteCaretRange( 0, start - blockStart, true );
			copy.Minimize( );

			return copy;
		}

		#endregion // CopyCaretRange

		#region Minimize

		/// <summary>
		/// Makes the subtree as small as it can be without changing what it shows, its markup's
		/// meaning or its caret positions: empty inline nodes go, a formatting node inside one of
		/// the same name is unwrapped when it has no attributes, and neighbouring texts, runs of
		/// spaces and equal formatting nodes and links are joined. Returns true if anything changed.
		/// </summary>
		internal bool Minimize( )
		{
			bool changed = false;

			for ( int i = 0; i < this.ChildNodeCount; i++ )
			{
				if ( this.GetChildNode( i ).Minimize( ) )
					changed = true;
			}

			int index = 0;

			while ( index < this.ChildNodeCount )
			{
				NodeBase child = this.GetChildNode( index );

				if ( child.IsEmptyInline )
				{
					this.RemoveChildNode( child );
					changed = true;
					continue;
				}

				if ( child.IsFormattingNode && ! child.HasAttributes && this.HasInlineAncestorNamed( child.XmlElementName ) )
				{
					child.ReplaceWithChildNodes( );
					changed = true;
					continue;
				}

				if ( index > 0 )
				{
					NodeBase previous = this.GetChildNode( index - 1 );

					if ( previous.CanJoin( child ) )
					{
						previous.Join( child );
						previous.Minimize( );
						changed = true;
						continue;
					}
				}

				index++;
			}

			return changed;
		}

		/// <summary>
		/// Returns true if this node or one of its ancestors below the block is a formatting node
		/// of the element name.
		/// </summary>
		private bool HasInlineAncestorNamed( string name )
		{
			for ( NodeBase n = this; null != n && ! ( n is NodeBlock ); n = n.parent )
			{
				if ( n.IsFormattingNode && n.XmlElementName == name )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if the next sibling can be joined to this node: two texts, two runs of the
		/// same spaces, or two formatting nodes or links of the same kind and attributes.
		/// </summary>
		private bool CanJoin( NodeBase next )
		{
			if ( this.GetType( ) != next.GetType( ) )
				return false;

			if ( this is NodeText || this is NodeNBSP )
				return true;

			return ( this.IsFormattingNode || this is NodeAnchor ) && this.GetAttributesString( ) == next.GetAttributesString( );
		}

		/// <summary>
		/// Joins the next sibling to this node and removes it.
		/// </summary>
		private void Join( NodeBase next )
		{
			NodeText text = this as NodeText;
			NodeNBSP spaces = this as NodeNBSP;

			if ( null != text )
				text.Text = text.Text + ( (NodeText)next ).Text;
			else if ( null != spaces )
				spaces.SpaceCount += ( (NodeNBSP)next ).SpaceCount;
			else
			{
				while ( next.HasChildNodes )
					this.AddChildNode( next.FirstChildNode );
			}

			next.parent.RemoveChildNode( next );
		}

		#endregion // Minimize

		#endregion // Tree Editing
	}
}
