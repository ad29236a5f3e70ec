namespace Infragistics.Win.FormattedLinkLabel 
{
	using System.Drawing;

	/// <summary>
	/// Something a node puts in the layout: its size, what it shows, the container its element
	/// goes in, and the element once created.
	/// </summary>
	internal abstract class ItemBase
	{
		#region Members

		/// <summary>
		/// The size the item takes in the layout.
		/// </summary>
		internal Size size;

		private NodeBase node;
		private object itemInfo;
		private ContainerElemInfo containerElemInfo;
		private SectionUIElement elem = null;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// Creates an item of the node; its element will go in the current container of the layout.
		/// </summary>
		/// <param name="node">The node the item belongs to.</param>
		/// <param name="size">The size the item takes.</param>
		/// <param name="itemInfo">What the item shows, as the node needs it (the run of a text); may be null.</param>
		/// <param name="info">The layout the item is made in.</param>
		internal ItemBase( NodeBase node, Size size, object itemInfo, ref PositionElementsInfo info )
		{
			this.node = node;
			this.size = size;
			this.itemInfo = itemInfo;
			this.containerElemInfo = info.ContainerElemInfo;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The node the item belongs to.
		/// </summary>
		internal NodeBase Node
		{
			get { return this.node; }
		}

		/// <summary>
		/// What the item shows, as its node needs it; may be null.
		/// </summary>
		internal object ItemInfo
		{
			get { return this.itemInfo; }
		}

		/// <summary>
		/// The container the element of the item goes in; null when only the size is calculated.
		/// </summary>
		internal ContainerElemInfo ContainerElemInfo
		{
			get { return this.containerElemInfo; }
		}

		/// <summary>
		/// The element of the item, once its node has created it.
		/// </summary>
		internal SectionUIElement Elem
		{
			get { return this.elem; }
			set { this.elem = value; }
		}

		#endregion // Properties
	}
}
