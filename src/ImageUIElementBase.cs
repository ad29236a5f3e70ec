using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win
{
	/// <summary>
	/// Base class of elements that show an image: at its own size, or scaled to the element
	/// keeping its proportions; optionally with a shadow and with colors remapped.
	/// </summary>
	public abstract class ImageUIElementBase : UIElement
	{
		private bool scaled = false;
		private bool shadowed = false;
		private ColorMap[] colorMaps = null;

		/// <summary>
		/// Creates an image element under the given parent.
		/// </summary>
		protected ImageUIElementBase( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// The image shown.
		/// </summary>
		public abstract Image Image { get; set; }

		/// <summary>
		/// True to scale the image to the element, keeping its proportions.
		/// </summary>
		public bool Scaled
		{
			get { return this.scaled; }
			set { this.scaled = value; }
		}

		/// <summary>
		/// True to draw a shadow below and right of the image.
		/// </summary>
		public bool Shadowed
		{
			get { return this.shadowed; }
			set { this.shadowed = value; }
		}

		/// <summary>
		/// Colors replaced when the image is drawn, or null.
		/// </summary>
		public ColorMap[] ColorMaps
		{
			get { return this.colorMaps; }
			set { this.colorMaps = value; }
		}

		/// <summary>
		/// Draws the image inside the borders, centered.
		/// </summary>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			Image image = this.Image;

			if ( null == image )
				return;

			Rectangle workRect = this.RectInsideBorders;
			Size size = image.Size;

			if ( this.scaled && size.Width > 0 && size.Height > 0 )
			{
				float scale = System.Math.Min( (float)workRect.Width / size.Width, (float)workRect.Height / size.Height );
				size = new Size( (int)( size.Width * scale ), (int)( size.Height * scale ) );
			}

			Rectangle imageRect = new Rectangle( workRect.Location, size );
			DrawUtility.AdjustHAlign( HAlign.Center, ref imageRect, workRect );
			DrawUtility.AdjustVAlign( VAlign.Middle, ref imageRect, workRect );

			ImageAttributes attributes = null;

			try
			{
				if ( null != this.colorMaps )
				{
					attributes = new ImageAttributes();
					attributes.SetRemapTable( this.colorMaps );
				}

				if ( this.shadowed )
				{
					ImageAttributes shadow = new ImageAttributes();
					ColorMatrix matrix = new ColorMatrix( new float[][] {
						new float[] { 0, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 0, 0 },
						new float[] { 0, 0, 0, 0.5f, 0 }, new float[] { 0, 0, 0, 0, 1 } } );
					shadow.SetColorMatrix( matrix );
					Rectangle shadowRect = imageRect;
					shadowRect.Offset( 2, 2 );
					drawParams.DrawImage( image, shadowRect, true, shadow, false );
					shadow.Dispose();
				}

				drawParams.DrawImage( image, imageRect, true, attributes, true );
			}
			finally
			{
				if ( null != attributes )
					attributes.Dispose();
			}
		}
	}
}
