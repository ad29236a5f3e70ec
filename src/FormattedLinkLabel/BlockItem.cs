namespace Infragistics.Win.FormattedLinkLabel 
{
	using System.Drawing;

	/// <summary>
	/// Used to place FormattedTextDocument items
	/// </summary>
	internal class BlockItem : ItemBase
	{
		/// <summary>
		/// Creates a new BlockItem
		/// </summary>
		internal BlockItem(NodeBase node, Size size, object itemInfo, ref PositionElementsInfo info)
            : base(node, size, itemInfo, ref info)
		{
		}
	}
}
