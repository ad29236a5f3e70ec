#region Using directives

using System;
using System.Collections;
using System.Drawing;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The state of one layout of a formatted text value: the area being filled, the line being
	/// built, the floating objects placed so far and the container the elements go in. Nodes
	/// add their items to it as they are positioned; each finished line places its items and,
	/// unless only the size is calculated, creates their elements.
	/// </summary>
	internal struct PositionElementsInfo
	{
		#region Member Variables

		/// <summary>
		/// The area the current block fills; a negative width or height is unconstrained.
		/// </summary>
		internal Rectangle layoutRect;

		/// <summary>
		/// The area the content laid out so far covers.
		/// </summary>
		internal Rectangle calcSizeRect;

		/// <summary>
		/// The line being built.
		/// </summary>
		internal LineInfo currLineInfo;

		/// <summary>
		/// The node being positioned.
		/// </summary>
		internal NodeBase currNode;

		/// <summary>
		/// Whether lines wrap at the width of the area.
		/// </summary>
		internal bool wrapText;

		private PositionElementsCache cache;
		private ContainerElemInfo containerElemInfo;
		private bool calcSizeOnly;
		private ArrayList floatingObjects;
		private ArrayList containerElemInfos;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the layout state. Without a container element info only the size is
		/// calculated and no element is created.
		/// </summary>
		/// <param name="cache">The measuring cache of the layout.</param>
		/// <param name="containerElemInfo">The container the elements go in; null to calculate the size only.</param>
		internal PositionElementsInfo( PositionElementsCache cache, ContainerElemInfo containerElemInfo )
		{
			this.cache = cache;
			this.containerElemInfo = containerElemInfo;
			this.calcSizeOnly = null == containerElemInfo;
			this.layoutRect = Rectangle.Empty;
			this.calcSizeRect = Rectangle.Empty;
			this.currNode = null;
			this.wrapText = true;
			this.floatingObjects = new ArrayList( );
			this.containerElemInfos = new ArrayList( );
			this.currLineInfo = new LineInfo( 0, 0, int.MaxValue );

			if ( null != containerElemInfo )
				this.containerElemInfos.Add( containerElemInfo );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The measuring cache of the layout.
		/// </summary>
		internal PositionElementsCache Cache
		{
			get { return this.cache; }
		}

		/// <summary>
		/// Returns true when only the size is calculated: no element is created.
		/// </summary>
		internal bool CalcSizeOnly
		{
			get { return this.calcSizeOnly; }
		}

		/// <summary>
		/// The container the elements of new items go in; null when only the size is calculated.
		/// Setting it remembers the container, so its unused elements are disposed at the end.
		/// </summary>
		internal ContainerElemInfo ContainerElemInfo
		{
			get { return this.containerElemInfo; }
			set
			{
				this.containerElemInfo = value;

				if ( null != value && ! this.containerElemInfos.Contains( value ) )
					this.containerElemInfos.Add( value );
			}
		}

		/// <summary>
		/// Returns true if the current line has items.
		/// </summary>
		internal bool LineHasContent
		{
			get { return this.currLineInfo.HasContent; }
		}

		#endregion // Properties

		#region Start

		/// <summary>
		/// Starts the layout in the area: the first line is at its top, and nothing is covered yet.
		/// </summary>
		internal void Start( Rectangle rect )
		{
			this.layoutRect = rect;
			this.calcSizeRect = new Rectangle( rect.X, rect.Y, 0, 0 );
			this.currLineInfo = this.CreateLine( rect.Y );
		}

		#endregion // Start

		#region AddLineItem

		/// <summary>
		/// Adds the item to the current line, or to a new line when it does not fit and lines
		/// wrap (text items excepted: their node has fitted them). The item of a floating node is
		/// floated instead. Nothing is added to a line whose
		/// text has been trimmed.
		/// </summary>
		internal void AddLineItem( LineItem item )
		{
			if ( item.Node.IsFloating )
			{
				this.AddFloatingItem( item );
				return;
			}

			LineInfo line = this.currLineInfo;

			// Text is broken into lines by its node, which lets the spaces after a word overhang.
			if ( this.wrapText && line.HasContent && line.IsConstrained && item.size.Width > line.AvailableWidth
				&& ! ( item.ItemInfo is NodeText.TextLayoutInfo ) )
			{
				this.FinishCurrentLine( );
				line = this.currLineInfo;
			}

			if ( line.IsTrimmed )
				return;

			line.Add( item );
		}

		#endregion // AddLineItem

		#region FinishCurrentLine

		/// <summary>
		/// Places the items of the current line and starts a new line below it. The line is as
		/// tall as its items need (its baseline items share one baseline) and is aligned as its
		/// first item's node says. Does nothing when the line is empty.
		/// </summary>
		internal void FinishCurrentLine( )
		{
			LineInfo line = this.currLineInfo;

			if ( ! line.HasContent )
				return;

			int ascent = 0;
			int descent = 0;
			int otherHeight = 0;
			int minHeight = 0;

			foreach ( LineItem item in line.Items )
			{
				minHeight = Math.Max( minHeight, item.MinLineHeight );

				if ( LineItem.LineItemOffsetType.FromBaseline == item.OffsetType )
				{
					ascent = Math.Max( ascent, item.Offset );
					descent = Math.Max( descent, item.size.Height - item.Offset );
				}
				else
					otherHeight = Math.Max( otherHeight, item.size.Height );
			}

			int lineHeight = Math.Max( ascent + descent, Math.Max( otherHeight, minHeight ) );
			int usedWidth = line.Right - line.Left;
			int alignOffset = 0;

			if ( line.IsConstrained && usedWidth < line.LayoutAreaWidth )
			{
				int extra = line.LayoutAreaWidth - usedWidth;

				switch ( this.GetLineAlignment( line ) )
				{
					case LineAlignment.Center:
						alignOffset = extra / 2;
						break;
					case LineAlignment.Right:
						alignOffset = extra;
						break;
				}
			}

			foreach ( LineItem item in line.Items )
			{
				int x = line.Left + alignOffset + item.X;
				int y;

				switch ( item.OffsetType )
				{
					case LineItem.LineItemOffsetType.FromTop:
						y = line.Top;
						break;
					case LineItem.LineItemOffsetType.FromMiddle:
						y = line.Top + ( lineHeight - item.size.Height ) / 2;
						break;
					case LineItem.LineItemOffsetType.FromBottom:
						y = line.Top + lineHeight - item.size.Height;
						break;
					default:
						y = line.Top + ascent - item.Offset;
						break;
				}

				this.CreateElement( item, x, y );
			}

			this.UnionCalcSize( new Rectangle( line.Left, line.Top, usedWidth, lineHeight ) );
			this.currLineInfo = this.CreateLine( line.Top + lineHeight );
		}

		/// <summary>
		/// The alignment of the line: that of the node of its first item, else the owner's text
		/// alignment.
		/// </summary>
		private LineAlignment GetLineAlignment( LineInfo line )
		{
			LineAlignment alignment = ( (LineItem)line.Items[ 0 ] ).Node.LineAlignmentResolved;

			if ( LineAlignment.Default == alignment )
				alignment = StyleInfo.HAlignToLineAlignment( this.cache.DefaultAppearanceData.TextHAlign );

			return alignment;
		}

		/// <summary>
		/// Has the node of the item create its element, moves the element to the point and adds
		/// it to the item's container; nothing when only the size is calculated.
		/// </summary>
		private void CreateElement( ItemBase item, int x, int y )
		{
			if ( this.calcSizeOnly || null == item.ContainerElemInfo )
				return;

			item.Node.CreateUIElement( ref this, item );

			if ( null != item.Elem )
			{
				item.Elem.Offset( x, y, true );
				item.ContainerElemInfo.ContainerElem.ChildElements.Add( item.Elem );
			}
		}

		#endregion // FinishCurrentLine

		#region InsertEmptyLine

		/// <summary>
		/// Finishes the current line and leaves an empty line the height of the current node's
		/// font below it.
		/// </summary>
		internal void InsertEmptyLine( )
		{
			this.FinishCurrentLine( );

			LineInfo line = this.currLineInfo;
			int height = this.GetFontHeight( );

			this.UnionCalcSize( new Rectangle( line.Left, line.Top, 0, height ) );
			this.SetCurrentLineTop( line.Top + height );
		}

		#endregion // InsertEmptyLine

		#region SetCurrentLineTop

		/// <summary>
		/// Starts the current (empty) line over at the given top, within the current area.
		/// </summary>
		internal void SetCurrentLineTop( int top )
		{
			this.currLineInfo = this.CreateLine( top );
		}

		#endregion // SetCurrentLineTop

		#region GetFontHeight

		/// <summary>
		/// Returns the height of the font of the node being positioned.
		/// </summary>
		internal int GetFontHeight( )
		{
			if ( null != this.currNode )
				return this.cache.GetFontHeight( this.currNode );

			return this.cache.GetFontHeight( this.cache.BaseFont );
		}

		#endregion // GetFontHeight

		#region UnionCalcSize

		/// <summary>
		/// Adds the rectangle to the area the content covers.
		/// </summary>
		internal void UnionCalcSize( Rectangle rect )
		{
			this.calcSizeRect = Rectangle.Union( this.calcSizeRect, rect );
		}

		#endregion // UnionCalcSize

		#region Floating Objects

		/// <summary>
		/// Floats the item to the left or right of the current line, below it when the line has
		/// content and no room is left for the item. The lines beside it are shortened.
		/// </summary>
		private void AddFloatingItem( LineItem lineItem )
		{
			LineInfo line = this.currLineInfo;

			if ( line.HasContent && line.IsConstrained && lineItem.size.Width > line.AvailableWidth )
			{
				this.FinishCurrentLine( );
				line = this.currLineInfo;
			}

			BlockItem item = new BlockItem( lineItem.Node, lineItem.size, lineItem.ItemInfo, ref this );
			FloatingObjectInfo floatInfo = new FloatingObjectInfo( item );
			bool right = this.IsRightFloat( floatInfo );
			int x = right ? line.AreaRight - item.size.Width : line.Left;

			floatInfo.rect = new Rectangle( x, line.Top, item.size.Width, item.size.Height );
			this.floatingObjects.Add( floatInfo );

			if ( right )
				line.AreaRight = x;
			else
				line.SetLeft( floatInfo.rect.Right );

			this.UnionCalcSize( floatInfo.rect );
			this.CreateElement( item, floatInfo.rect.X, floatInfo.rect.Y );
		}

		/// <summary>
		/// A right float is placed on the right only when the area has a width.
		/// </summary>
		private bool IsRightFloat( FloatingObjectInfo floatInfo )
		{
			return FloatType.Right == floatInfo.FloatTyle && this.layoutRect.Width >= 0;
		}

		/// <summary>
		/// Moves the current (empty) line down to the bottom of the nearest floating object beside
		/// it; returns false when no floating object is beside it.
		/// </summary>
		internal bool MoveBelowFloats( )
		{
			LineInfo line = this.currLineInfo;
			int bottom = int.MaxValue;

			foreach ( FloatingObjectInfo floatInfo in this.floatingObjects )
			{
				if ( floatInfo.rect.Top <= line.Top && line.Top < floatInfo.rect.Bottom )
					bottom = Math.Min( bottom, floatInfo.rect.Bottom );
			}

			if ( int.MaxValue == bottom || line.HasContent )
				return false;

			this.SetCurrentLineTop( bottom );
			return true;
		}

		/// <summary>
		/// Moves the content below the floating objects the style clears (left, right or all); the
		/// current line is finished first.
		/// </summary>
		internal void ClearFloatingObjectsHelper( StyleInfo style )
		{
			if ( null == style || ! style.IsClearFloatingElementsSet )
				return;

			ClearFloatingElements clear = style.ClearFloatingElements;
			int bottom = int.MinValue;

			foreach ( FloatingObjectInfo floatInfo in this.floatingObjects )
			{
				bool right = this.IsRightFloat( floatInfo );

				if ( ClearFloatingElements.All == clear
					|| ( ClearFloatingElements.Left == clear && ! right )
					|| ( ClearFloatingElements.Right == clear && right ) )
				{
					bottom = Math.Max( bottom, floatInfo.rect.Bottom );
				}
			}

			if ( bottom <= this.currLineInfo.Top )
				return;

			this.FinishCurrentLine( );

			if ( bottom > this.currLineInfo.Top )
				this.SetCurrentLineTop( bottom );
		}

		/// <summary>
		/// Returns a line at the top, between the floating objects beside it and the sides of the
		/// area.
		/// </summary>
		private LineInfo CreateLine( int top )
		{
			int left = this.layoutRect.Left;
			int right = this.layoutRect.Width >= 0 ? this.layoutRect.Right : int.MaxValue;

			if ( null != this.floatingObjects )
			{
				foreach ( FloatingObjectInfo floatInfo in this.floatingObjects )
				{
					if ( floatInfo.rect.Top > top || top >= floatInfo.rect.Bottom )
						continue;

					if ( this.IsRightFloat( floatInfo ) )
						right = Math.Min( right, floatInfo.rect.Left );
					else
						left = Math.Max( left, floatInfo.rect.Right );
				}
			}

			return new LineInfo( top, left, Math.Max( left, right ) );
		}

		#endregion // Floating Objects

		#region DisposeUnusedElems

		/// <summary>
		/// Disposes the old elements that the layout did not reuse, in every container it used.
		/// </summary>
		internal void DisposeUnusedElems( )
		{
			foreach ( ContainerElemInfo info in this.containerElemInfos )
				info.DisposeUnusedElems( );

			this.containerElemInfos.Clear( );
		}

		#endregion // DisposeUnusedElems

		#region LineInfo

		/// <summary>
		/// A line being built: its top, the room it has between floating objects and the sides of
		/// the area, and its items, placed one after the other from its left.
		/// </summary>
		internal class LineInfo
		{
			private int top;
			private int left;
			private int right;
			private int areaRight;
			private ArrayList items = new ArrayList( );
			private bool isTrimmed = false;

			/// <summary>
			/// Creates an empty line; an area right of int.MaxValue leaves it unconstrained.
			/// </summary>
			internal LineInfo( int top, int left, int areaRight )
			{
				this.top = top;
				this.left = left;
				this.right = left;
				this.areaRight = areaRight;
			}

			/// <summary>
			/// The top of the line.
			/// </summary>
			internal int Top
			{
				get { return this.top; }
			}

			/// <summary>
			/// Where the line starts.
			/// </summary>
			internal int Left
			{
				get { return this.left; }
			}

			/// <summary>
			/// Where the next item goes: the right of the items so far.
			/// </summary>
			internal int Right
			{
				get { return this.right; }
			}

			/// <summary>
			/// Where the room of the line ends; int.MaxValue when it is unconstrained.
			/// </summary>
			internal int AreaRight
			{
				get { return this.areaRight; }
				set { this.areaRight = value; }
			}

			/// <summary>
			/// Returns true if the line has an end.
			/// </summary>
			internal bool IsConstrained
			{
				get { return int.MaxValue != this.areaRight; }
			}

			/// <summary>
			/// The width of the room of the line; 0 when it is unconstrained.
			/// </summary>
			internal int LayoutAreaWidth
			{
				get { return this.IsConstrained ? this.areaRight - this.left : 0; }
			}

			/// <summary>
			/// The room left after the items; int.MaxValue when the line is unconstrained.
			/// </summary>
			internal int AvailableWidth
			{
				get { return this.IsConstrained ? this.areaRight - this.right : int.MaxValue; }
			}

			/// <summary>
			/// The items of the line.
			/// </summary>
			internal ArrayList Items
			{
				get { return this.items; }
			}

			/// <summary>
			/// Returns true if the line has items.
			/// </summary>
			internal bool HasContent
			{
				get { return this.items.Count > 0; }
			}

			/// <summary>
			/// The last item of the line, or null.
			/// </summary>
			internal LineItem LastItem
			{
				get { return this.items.Count > 0 ? (LineItem)this.items[ this.items.Count - 1 ] : null; }
			}

			/// <summary>
			/// True once text on the line has been trimmed: nothing more goes on it.
			/// </summary>
			internal bool IsTrimmed
			{
				get { return this.isTrimmed; }
				set { this.isTrimmed = value; }
			}

			/// <summary>
			/// Puts the item after the items of the line.
			/// </summary>
			internal void Add( LineItem item )
			{
				item.X = this.right - this.left;
				this.items.Add( item );
				this.right += item.size.Width;
			}

			/// <summary>
			/// Moves the start of the line (and its items with it) to the right of a floating
			/// object.
			/// </summary>
			internal void SetLeft( int left )
			{
				this.right += left - this.left;
				this.left = left;
			}
		}

		#endregion // LineInfo

		#region TextTrimmingInfo

		/// <summary>
		/// How text that does not fit its line is trimmed.
		/// </summary>
		internal class TextTrimmingInfo
		{
			private TextTrimming textTrimming;

			/// <summary>
			/// Creates the trimming info of the text trimming.
			/// </summary>
			internal TextTrimmingInfo( TextTrimming textTrimming )
			{
				this.textTrimming = textTrimming;
			}

			/// <summary>
			/// Returns true if text is cut where it does not fit; false for NoneWithLineLimit,
			/// which only limits the lines.
			/// </summary>
			internal bool TrimsText
			{
				get { return TextTrimming.None != this.textTrimming && TextTrimming.NoneWithLineLimit != this.textTrimming; }
			}

			/// <summary>
			/// Returns true if an ellipsis ends trimmed text.
			/// </summary>
			internal bool ShowEllipsis
			{
				get
				{
					switch ( this.textTrimming )
					{
						case TextTrimming.EllipsisCharacter:
						case TextTrimming.EllipsisWord:
						case TextTrimming.EllipsisCharacterWithLineLimit:
						case TextTrimming.EllipsisWordWithLineLimit:
							return true;
					}

					return false;
				}
			}

			/// <summary>
			/// Returns true if text is cut at the end of a word rather than of a character.
			/// </summary>
			internal bool TrimAtWord
			{
				get
				{
					switch ( this.textTrimming )
					{
						case TextTrimming.Word:
						case TextTrimming.EllipsisWord:
						case TextTrimming.WordWithLineLimit:
						case TextTrimming.EllipsisWordWithLineLimit:
							return true;
					}

					return false;
				}
			}
		}

		#endregion // TextTrimmingInfo
	}
}
