namespace Infragistics.Win
{
	#region ValueListItemImageUIElement

	/// <summary>
	/// Element to draw an image within a valuelist item.
	/// </summary>
	/// <remarks>
	/// <seealso cref="ValueListItemUIElement"/>
	/// </remarks> 
	public class ValueListItemImageUIElement : ImageUIElement 
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="image">The image to display</param>
		public ValueListItemImageUIElement( ValueListItemUIElement parent, System.Drawing.Image image ) 
			: base( parent, image )
		{
			// The base constructor already stored the image; Initialize also applies scaling and
			// the transparent colour.
			this.Initialize( image );
		}

		#endregion // Constructor

		public void Initialize( System.Drawing.Image image )
		{
			this.Image					= image;

			// Scale the image if it doesn't fit in the element.
			// 
			// ------------------------------------------------------------------------
			System.Drawing.Size imgSize = image.Size;
			// The element's current Rect is used, so scaling depends on the rectangle at the time
			// of the call.
			System.Drawing.Size imageAreaSize = this.Rect.Size;
			this.Scaled					= imgSize.Width > imageAreaSize.Width || imgSize.Height > imageAreaSize.Height;
			// ------------------------------------------------------------------------

			// Use the value list's ImageTransparentColor to make certain
			// pixels transparent.
			//
			ValueListDropDown dropDown = this.Control as ValueListDropDown;
			if ( null != dropDown )
			{
				System.Drawing.Color transparentColor = dropDown.ImageTransparentColor;

				// Transparent means no colour key, so any earlier map is cleared; any other colour
				// is remapped to transparent when drawn.
				if ( System.Drawing.Color.Transparent == transparentColor )
					this.ColorMaps = null;
				else
				{
					System.Drawing.Imaging.ColorMap newColorMap = new System.Drawing.Imaging.ColorMap( );
					newColorMap.OldColor		= transparentColor;
					newColorMap.NewColor		= System.Drawing.Color.Transparent;
					this.ColorMaps				= new System.Drawing.Imaging.ColorMap[] { newColorMap };
				}
			}
		}
	}
	#endregion // ValueListItemImageUIElement

}
