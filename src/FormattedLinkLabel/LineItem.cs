namespace Infragistics.Win.FormattedLinkLabel 
{
	using System.Drawing;

	/// <summary>
	/// An item placed on a line. Where it goes vertically depends on its offset type: its
	/// baseline on the line's baseline (the offset is the distance from its top to its baseline),
	/// or at the top, middle or bottom of the line.
	/// </summary>
	internal class LineItem : ItemBase
	{
		#region LineItemOffsetType

		/// <summary>
		/// How a line item is placed vertically in its line.
		/// </summary>
		internal enum LineItemOffsetType
		{
			/// <summary>Its baseline, Offset below its top, sits on the baseline of the line.</summary>
			FromBaseline,
			/// <summary>Its top is the top of the line.</summary>
			FromTop,
			/// <summary>It is centered in the line.</summary>
			FromMiddle,
			/// <summary>Its bottom is the bottom of the line.</summary>
			FromBottom,
		}

		#endregion // LineItemOffsetType

		#region Members

		private int offset;
		private LineItemOffsetType offsetType;
		private int minLineHeight = 0;

		/// <summary>
		/// The distance from the start of the line to the item, set when it is added to a line.
		/// </summary>
		internal int X = 0;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// Creates a line item of the node. It is placed as the vertical alignment of the node
		/// says, else as its default offset type; its baseline is its bottom.
		/// </summary>
		internal LineItem( NodeBase node, Size size, object itemInfo, ref PositionElementsInfo info )
			: base( node, size, itemInfo, ref info )
		{
			this.offset = size.Height;

			switch ( node.VerticalAlignmentResolved )
			{
				case VerticalAlignment.Top:
					this.offsetType = LineItemOffsetType.FromTop;
					break;
				case VerticalAlignment.Middle:
					this.offsetType = LineItemOffsetType.FromMiddle;
					break;
				case VerticalAlignment.Bottom:
					this.offsetType = LineItemOffsetType.FromBottom;
					break;
				default:
					this.offsetType = node.DefaultLineItemOffsetType;
					break;
			}
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The distance from the top of the item to its baseline.
		/// </summary>
		internal int Offset
		{
			get { return this.offset; }
			set { this.offset = value; }
		}

		/// <summary>
		/// How the item is placed vertically in its line.
		/// </summary>
		internal LineItemOffsetType OffsetType
		{
			get { return this.offsetType; }
			set { this.offsetType = value; }
		}

		/// <summary>
		/// The height the line of the item has at least.
		/// </summary>
		internal int MinLineHeight
		{
			get { return this.minLineHeight; }
			set { this.minLineHeight = value; }
		}

		#endregion // Properties
	}
}
