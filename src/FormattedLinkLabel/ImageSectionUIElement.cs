using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
    public class ImageSectionUIElement : SectionUIElement
    {
		private ImageUIElement imgElem = null;

        
		public ImageSectionUIElement( UIElement parent ) : base( parent ) { }

		#region PositionChildElements
		protected override void PositionChildElements( )
		{ 
			// The cast throws if the node is not a NodeImage.
			NodeImage nodeImg = (NodeImage)Node;
			Image img = nodeImg.Image;
			StyleInfo style = nodeImg.StyleIfAllocated;


			// The child element is created once and reused on every layout pass.
			if (imgElem == null)
			{
				// create a child element with nodeImg as its owner.
				imgElem = new ImageUIElement(this, img);
			}

			imgElem.Image = img;
			imgElem.Shadowed = DefaultableBoolean.True == nodeImg.Shadow;	
			// Scaled so the image fits the padded rectangle rather than drawing at its natural
			// size.
			imgElem.Scaled = true;

			Rectangle imgLayoutRect = RectInsideBorders;

			// Deflate the layout rect based on the padding properties of the node
			// Padding is relative to the bounding box which is Rect whereas only colors are affected by margins.
			StyleInfo.MarginsInfo paddingInfo = style != null ? style.PaddingNonAlloc : null;
			// A null padding info leaves the rectangle as it is.
			StyleInfo.MarginsInfo.Deflate( ref imgLayoutRect, paddingInfo );

            imgElem.Rect = imgLayoutRect;
            // Cleared so the reused child is never added twice.
            ChildElements.Clear();
			ChildElements.Add( imgElem );

			// we must call the base (SectionUIElement) implementation which takes care absolutely and relatively positioned elements
			base.PositionChildElements();

            return;   
		}

		#endregion // PositionChildElements

		#region OnAfterDraw

		/// <summary>
		/// Method responsible for fill the selection background
		/// </summary>
		protected override void OnAfterDraw( ref UIElementDrawParams drawParams )
		{
			// Selection is drawn over the image once drawing is done.
			DrawSelectedRectHelper(ref drawParams, true);
		}
		
		#endregion OnAfterDraw

		#region ShouldDrawSelectedBackColor

		/// <summary>
		/// Property indicating whether this UIElement should have the 
		/// selection bk color applied.
		/// </summary>
		internal override bool ShouldDrawSelectedBackColor
		{
			// False so the selection fill does not replace the image background; OnAfterDraw draws
			// it instead.
			get { return false; }
		}
		
		#endregion ShouldDrawSelectedBackColor
    }
}
