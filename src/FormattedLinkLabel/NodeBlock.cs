#region Using directives

using System;
using System.Drawing;
using System.Text;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Base class of the nodes that lay their content out as a block: the block starts and ends
	/// its own lines, and its margins, borders and padding enclose its content.
	/// </summary>
	internal abstract partial class NodeBlock : NodeBase
	{
		#region Constants

		/// <summary>
		/// XML element attribute name for the wrap setting of a block.
		/// </summary>
		internal const string ATTRIBUTE_WRAP = "wrap";

		#endregion // Constants

		#region Private Members

		private DefaultableBoolean wrapText = DefaultableBoolean.Default;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new block node.
		/// </summary>
		protected NodeBlock( )
		{
		}

		#endregion // Constructor

		#region Properties

		#region WrapText

		/// <summary>
		/// Whether the lines of the block wrap at its width; Default takes the setting of the
		/// enclosing block or of the owner.
		/// </summary>
		internal DefaultableBoolean WrapText
		{
			get
			{
				return this.wrapText;
			}
			set
			{
				this.wrapText = value;
			}
		}

		#endregion // WrapText

		#region DefaultPadding

		/// <summary>
		/// Default padding to use when allocating space for children; null for none.
		/// </summary>
		public virtual StyleInfo.MarginsInfo DefaultPadding
		{
			get
			{
				return null;
			}
		}

		#endregion // DefaultPadding

		#endregion // Properties

		#region Base class overrides

		#region ReadAttribute

		/// <summary>
		/// Parses and sets the attribute
		/// </summary>
		/// <param name="nv">nv.Name indicates the attribute name and nv.Value indicates the value.</param>
		/// <returns>Returns true to indicate that it was able to interpret and set the attribute and false if not.</returns>
		public override bool ReadAttribute( ref AttributeNameValue nv )
		{
			if ( ATTRIBUTE_WRAP == nv.NameLower )
			{
				this.wrapText = StyleInfo.ParseTrueFalse( ref nv );
				return true;
			}

			return base.ReadAttribute( ref nv );
		}

		#endregion // ReadAttribute

		#region GetAttributes

		/// <summary>
		/// Adds the attributes (serialized to strings) for this node to the passed in StringBuilder.
		/// </summary>
		/// <param name="appendStringBuilder">StringBuilder instance that attributes (serialized to strings) will be added to</param>
		public override void GetAttributes( StringBuilder appendStringBuilder )
		{
			base.GetAttributes( appendStringBuilder );

			if ( DefaultableBoolean.Default != this.wrapText )
				Parser.AppendAttribute( appendStringBuilder, ATTRIBUTE_WRAP, DefaultableBoolean.True == this.wrapText ? StyleInfo.VALUE_TRUE : StyleInfo.VALUE_FALSE );
		}

		#endregion // GetAttributes

		#region PositionSelf

		/// <summary>
		/// A block starts on a fresh line and the content after it does too.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionSelf( ref PositionElementsInfo info )
		{
			info.FinishCurrentLine( );
			this.PositionChildNodes( ref info );
			info.FinishCurrentLine( );
		}

		#endregion // PositionSelf

		#region PositionChildNodes

		/// <summary>
		/// Gets the child nodes and position them in the available space in the layout area. A
		/// block other than the root lays them out inside its margins, borders and padding, in an
		/// element of its own unless only the size is calculated.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionChildNodes( ref PositionElementsInfo info )
		{
			// The root's box is set up by the layout driver.
			if ( null == this.Parent )
			{
				base.PositionChildNodes( ref info );
				return;
			}

			info.FinishCurrentLine( );
			info.ClearFloatingObjectsHelper( this.StyleIfAllocated );

			StyleInfo.MarginsInfo margins = null != this.StyleIfAllocated ? this.StyleIfAllocated.MarginsNonAlloc : null;
			StyleInfo.MarginsInfo padding = this.PaddingResolved;
			UIElementBorderWidths borders = this.BorderWidths;

			int marginLeft = null != margins ? margins.Left.Value : 0;
			int marginTop = null != margins ? margins.Top.Value : 0;
			int marginRight = null != margins ? margins.Right.Value : 0;
			int marginBottom = null != margins ? margins.Bottom.Value : 0;
			int padLeft = borders.Left + ( null != padding ? padding.Left.Value : 0 );
			int padTop = borders.Top + ( null != padding ? padding.Top.Value : 0 );
			int padRight = borders.Right + ( null != padding ? padding.Right.Value : 0 );
			int padBottom = borders.Bottom + ( null != padding ? padding.Bottom.Value : 0 );

			Rectangle outerLayoutRect = info.layoutRect;
			Rectangle contentRect = outerLayoutRect;
			contentRect.X += marginLeft + padLeft;

			if ( outerLayoutRect.Width >= 0 )
				contentRect.Width = Math.Max( 0, outerLayoutRect.Width - marginLeft - marginRight - padLeft - padRight );

			// A width in the style replaces the width left by the enclosing block.
			StyleInfo s = this.StyleIfAllocated;
			if ( null != s )
			{
				bool widthSpecified, heightSpecified;
				Size specified = s.CalcSizeHelper( new Size( contentRect.Width, 0 ), ref info, out widthSpecified, out heightSpecified );
				if ( widthSpecified )
					contentRect.Width = Math.Max( 0, specified.Width );
			}

			int blockTop = info.currLineInfo.Top + marginTop;

			ContainerElemInfo outerContainerElemInfo = info.ContainerElemInfo;
			BlockUIElement blockElem = null;

			if ( ! info.CalcSizeOnly )
			{
				blockElem = outerContainerElemInfo.CreateBlockElement( this );
				outerContainerElemInfo.ContainerElem.ChildElements.Add( blockElem );
				info.ContainerElemInfo = new ContainerElemInfo( blockElem );
			}

			bool outerWrapText = info.wrapText;
			if ( DefaultableBoolean.Default != this.wrapText )
				info.wrapText = DefaultableBoolean.True == this.wrapText;

			info.layoutRect = contentRect;
			info.SetCurrentLineTop( blockTop + padTop );

			// The size the block needs is that of its content, not of the room it is given.
			Rectangle outerCalcSizeRect = info.calcSizeRect;
			info.calcSizeRect = new Rectangle( contentRect.Left, blockTop + padTop, 0, 0 );

			base.PositionChildNodes( ref info );
			info.FinishCurrentLine( );

			int usedRight = Math.Max( contentRect.Left, info.calcSizeRect.Right );
			int contentRight = contentRect.Width >= 0 ? contentRect.Right : usedRight;
			int blockLeft = contentRect.Left - padLeft;
			int blockBottom = Math.Max( info.currLineInfo.Top, info.calcSizeRect.Bottom ) + padBottom;

			info.layoutRect = outerLayoutRect;
			info.wrapText = outerWrapText;
			info.ContainerElemInfo = outerContainerElemInfo;

			if ( null != blockElem )
				blockElem.Rect = new Rectangle( blockLeft, blockTop, contentRight + padRight - blockLeft, blockBottom - blockTop );

			info.calcSizeRect = Rectangle.Union( outerCalcSizeRect, info.calcSizeRect );
			info.UnionCalcSize( new Rectangle( blockLeft, blockTop, usedRight + padRight + marginRight - blockLeft, blockBottom + marginBottom - blockTop ) );
			info.SetCurrentLineTop( blockBottom + marginBottom );
		}

		#endregion // PositionChildNodes

		#endregion // Base class overrides
	}
}
