using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Drawing helpers shared by the elements.
	/// </summary>
	public sealed class DrawUtility
	{
		private static readonly Bitmap measuringBitmap = new Bitmap( 1, 1 );

		private DrawUtility()
		{
		}

		#region CalculateBorderWidths

		/// <summary>
		/// Returns the widths of a border of the given style on all four sides.
		/// </summary>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle borderStyle )
		{
			return CalculateBorderWidths( borderStyle, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom );
		}

		/// <summary>
		/// Returns the widths of a border of the given style on the given sides; the other sides
		/// are 0.
		/// </summary>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle borderStyle, Border3DSide sides )
		{
			int width = UIElementBorderStyle.None == borderStyle || UIElementBorderStyle.Default == borderStyle ? 0 : 1;

			return new UIElementBorderWidths(
				0 != ( sides & Border3DSide.Left ) ? width : 0,
				0 != ( sides & Border3DSide.Top ) ? width : 0,
				0 != ( sides & Border3DSide.Right ) ? width : 0,
				0 != ( sides & Border3DSide.Bottom ) ? width : 0 );
		}

		#endregion //CalculateBorderWidths

		#region AdjustHAlign / AdjustVAlign

		/// <summary>
		/// Moves the rectangle horizontally to the given alignment within the work rectangle.
		/// Default and Left align it to the left.
		/// </summary>
		public static void AdjustHAlign( HAlign hAlign, ref Rectangle rect, Rectangle workRect )
		{
			if ( HAlign.Center == hAlign )
				rect.X = workRect.Left + ( workRect.Width - rect.Width ) / 2;
			else if ( HAlign.Right == hAlign )
				rect.X = workRect.Right - rect.Width;
			else
				rect.X = workRect.Left;
		}

		/// <summary>
		/// Moves the rectangle vertically to the given alignment within the work rectangle.
		/// Default and Top align it to the top.
		/// </summary>
		public static void AdjustVAlign( VAlign vAlign, ref Rectangle rect, Rectangle workRect )
		{
			if ( VAlign.Middle == vAlign )
				rect.Y = workRect.Top + ( workRect.Height - rect.Height ) / 2;
			else if ( VAlign.Bottom == vAlign )
				rect.Y = workRect.Bottom - rect.Height;
			else
				rect.Y = workRect.Top;
		}

		#endregion //AdjustHAlign / AdjustVAlign

		#region LightLight

		/// <summary>
		/// Returns the size of the text drawn in the font.
		/// </summary>
		public static SizeF MeasureString( Graphics graphics, string text, Font font )
		{
			return graphics.MeasureString( text, font );
		}

		/// <summary>
		/// Returns the size of the text drawn in the font within the layout area and format.
		/// </summary>
		public static SizeF MeasureString( Graphics graphics, string text, Font font, SizeF layoutArea, StringFormat format )
		{
			return graphics.MeasureString( text, font, layoutArea, format );
		}

		/// <summary>
		/// Returns a graphics to measure with: the control's where it has a handle, else one on a
		/// small bitmap. It must be given back to <see cref="ReleaseCachedGraphics"/>.
		/// </summary>
		public static Graphics GetCachedGraphics( System.Windows.Forms.Control control )
		{
			if ( null != control && control.IsHandleCreated )
				return control.CreateGraphics();

			return Graphics.FromImage( DrawUtility.measuringBitmap );
		}

		/// <summary>
		/// Releases a graphics from <see cref="GetCachedGraphics"/>.
		/// </summary>
		public static void ReleaseCachedGraphics( Graphics graphics )
		{
			if ( null != graphics )
				graphics.Dispose();
		}

		/// <summary>
		/// Returns a much lighter shade of the color.
		/// </summary>
		public static Color LightLight( Color color )
		{
			return ControlPaint.LightLight( color );
		}

		#endregion //LightLight

		#region DrawImage

		/// <summary>
		/// Draws the source rectangle of an image into the destination rectangle, when the
		/// destination meets the invalid rectangle. An alpha level below 255 draws it translucent;
		/// drawDisabled draws it greyed.
		/// </summary>
		public static void DrawImage( Graphics g, Image image, short alphaLevel, Rectangle destRect, Rectangle srcRect, Rectangle invalidRect, ImageAttributes imageAttributes, bool drawDisabled, ColorRenderMode colorRenderMode )
		{
			if ( null == image || ! destRect.IntersectsWith( invalidRect ) )
				return;

			if ( drawDisabled )
			{
				using ( Bitmap part = new Bitmap( destRect.Width, destRect.Height ) )
				{
					using ( Graphics partGraphics = Graphics.FromImage( part ) )
						partGraphics.DrawImage( image, new Rectangle( Point.Empty, destRect.Size ), srcRect, GraphicsUnit.Pixel );

					ControlPaint.DrawImageDisabled( g, part, destRect.X, destRect.Y, Color.Transparent );
				}

				return;
			}

			ImageAttributes attributes = imageAttributes;

			if ( null == attributes && 0 <= alphaLevel && alphaLevel < 255 )
			{
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = alphaLevel / 255f;
				attributes = new ImageAttributes();
				attributes.SetColorMatrix( matrix );
			}

			if ( null == attributes )
				g.DrawImage( image, destRect, srcRect, GraphicsUnit.Pixel );
			else
				g.DrawImage( image, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, attributes );

			if ( attributes != imageAttributes )
				attributes.Dispose();
		}

		#endregion //DrawImage
	}
}
