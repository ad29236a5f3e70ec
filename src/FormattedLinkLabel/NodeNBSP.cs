#region Using directives

using System;
using System.Drawing;
using System.Text;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A run of non-breaking spaces (&amp;nbsp; references); the parser counts consecutive
	/// references into one node.
	/// </summary>
	internal class NodeNBSP : NodeBase
	{
		#region Private Members

		private int spaceCount = 0;

		#endregion // Private Members

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeNBSP instance with no spaces.
		/// </summary>
		public NodeNBSP( )
		{
		}
		#endregion Constructor(s)

		#region Properties

			#region SpaceCount
		/// <summary>
		/// The number of spaces the node stands for.
		/// </summary>
		internal int SpaceCount
		{
			get
			{
				return this.spaceCount;
			}
			set
			{
				this.spaceCount = value;
			}
		}
			#endregion //SpaceCount

			#region EntityName
		/// <summary>
		/// The name of the entity reference that writes one space of the node.
		/// </summary>
		protected virtual string EntityName
		{
			get
			{
				return Parser.NBSP;
			}
		}
			#endregion //EntityName

		#endregion Properties

		#region Base class overrides

			#region XmlElementName
		/// <summary>
		/// Null: the node is written as entity references, not as an element.
		/// </summary>
		public override string XmlElementName
		{
			get
			{
				return null;
			}
		}
			#endregion //XmlElementName

			#region AppendText
		/// <summary>
		/// Writes one entity reference per space in the markup and the spaces in the plain text.
		/// </summary>
		internal override void AppendText( StringBuilder sb, bool withoutFormatting )
		{
			for ( int i = 0; i < this.spaceCount; i++ )
			{
				if ( withoutFormatting )
					sb.Append( Parser.SPACE );
				else
					sb.Append( '&' ).Append( this.EntityName ).Append( ';' );
			}
		}
			#endregion //AppendText

			#region PositionSelf
		/// <summary>
		/// Adds the spaces to the current line as one item the width of the spaces in the font of
		/// the node.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionSelf( ref PositionElementsInfo info )
		{
			if ( this.spaceCount <= 0 )
				return;

			PositionElementsCache cache = info.Cache;
			bool disposeFont;
			Font font = cache.GetFont( this, out disposeFont );

			try
			{
				int descent, height, maxHeight;
				NodeText.TextLayoutInfo.GetDescentAndHeight( ref info, font, out descent, out height, out maxHeight );

				string spaces = new string( ' ', this.spaceCount );
				SizeF size = cache.MeasureText( spaces, 0, spaces.Length, font );

				LineItem item = new LineItem( this, new Size( (int)Math.Ceiling( size.Width ), height ), null, ref info );
				if ( LineItem.LineItemOffsetType.FromBaseline == item.OffsetType )
					item.Offset = height - descent;

				info.AddLineItem( item );
			}
			finally
			{
				if ( disposeFont )
					font.Dispose( );
			}
		}
			#endregion //PositionSelf

			#region CreateUIElement
		/// <summary>
		/// Creates the element of the spaces; in edit mode it shows all the caret stops of the
		/// node, as the elements of images and rules do.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="item"></param>
		public override void CreateUIElement( ref PositionElementsInfo info, ItemBase item )
		{
			base.CreateUIElement( ref info, item );

			if ( null != item.Elem && null != info.Cache.EditInfo )
				item.Elem.CaretRange = new FormattedTextEditInfo.Range( 0, this.PrefixCaretPositionCount );
		}
			#endregion //CreateUIElement

			#region PrefixCaretPositionCount
		internal override int PrefixCaretPositionCount
		{
			get
			{
				return this.spaceCount;
			}
		}
			#endregion //PrefixCaretPositionCount

		#endregion Base class overrides
	}
}
