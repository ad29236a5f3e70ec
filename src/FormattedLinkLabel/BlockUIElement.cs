namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The element of a block node: it draws the back color and borders of the block, and the
	/// elements of the block's content are its children. The layout of the block's node creates
	/// and places those children.
	/// </summary>
	public class BlockUIElement : SectionUIElement
	{
		#region Constructor

		/// <summary>
		/// Creates a block element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public BlockUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor
	}
}
