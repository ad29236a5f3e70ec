using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// What an element draws with: the graphics, the element, the invalid rectangle and the
	/// element's resolved appearance. Passed by reference through the draw methods.
	/// </summary>
	public struct UIElementDrawParams
	{
		#region Member Variables

		/// <summary>
		/// The resolved appearance of the element being drawn.
		/// </summary>
		public AppearanceData AppearanceData;

		private Graphics graphics;
		private UIElement element;
		private Rectangle invalidRect;

		private static readonly Hashtable resourceImages = new Hashtable();

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the draw parameters of an element.
		/// </summary>
		public UIElementDrawParams( Graphics graphics, UIElement element, Rectangle invalidRect, AppearanceData appearanceData )
		{
			this.graphics = graphics;
			this.element = element;
			this.invalidRect = invalidRect;
			this.AppearanceData = appearanceData;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The graphics to draw on.
		/// </summary>
		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		/// <summary>
		/// The element being drawn.
		/// </summary>
		public UIElement Element
		{
			get { return this.element; }
		}

		/// <summary>
		/// The rectangle that needs drawing.
		/// </summary>
		public Rectangle InvalidRect
		{
			get { return this.invalidRect; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Fills the rectangle with the back color of the appearance: a solid color, or a gradient
		/// to BackColor2, with the hatch style over it. Nothing is drawn when no back color is set
		/// or the back color alpha is Transparent.
		/// </summary>
		public void DrawBackColor( Rectangle rect )
		{
			AppearanceData data = this.AppearanceData;
			bool disabled = this.element != null && ! this.element.Enabled;
			Color color = disabled && data.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) ? data.BackColorDisabled : data.BackColor;
			Color color2 = disabled && data.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) ? data.BackColorDisabled2 : data.BackColor2;

			if ( color.IsEmpty || Alpha.Transparent == data.BackColorAlpha || rect.Width <= 0 || rect.Height <= 0 )
				return;

			GradientStyle style = data.BackGradientStyle;

			if ( color2.IsEmpty || GradientStyle.Default == style || GradientStyle.None == style )
			{
				using ( SolidBrush brush = new SolidBrush( color ) )
					this.graphics.FillRectangle( brush, rect );
			}
			else if ( GradientStyle.Vertical == style || GradientStyle.Horizontal == style )
			{
				using ( LinearGradientBrush brush = new LinearGradientBrush( rect, color, color2,
						   GradientStyle.Vertical == style ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal ) )
					this.graphics.FillRectangle( brush, rect );
			}
			else
			{
				this.DrawGlass( rect, color, color2, style );
			}

			if ( BackHatchStyle.Percent50 == data.BackHatchStyle && ! color2.IsEmpty )
			{
				using ( HatchBrush hatch = new HatchBrush( HatchStyle.Percent50, color2, Color.Transparent ) )
					this.graphics.FillRectangle( hatch, rect );
			}
		}

		/// <summary>
		/// Draws a glass gradient: the lit part fades from a light tint of the first color, the
		/// rest from the first color to the second.
		/// </summary>
		private void DrawGlass( Rectangle rect, Color color, Color color2, GradientStyle style )
		{
			bool horizontal = GradientStyle.GlassLeft20 == style || GradientStyle.GlassLeft50 == style || GradientStyle.GlassLeft50Bright == style;
			bool bottom = GradientStyle.GlassBottom20 == style;
			int percent = GradientStyle.GlassTop20 == style || GradientStyle.GlassLeft20 == style || GradientStyle.GlassBottom20 == style ? 20 : 50;
			bool bright = GradientStyle.GlassTop50Bright == style || GradientStyle.GlassLeft50Bright == style;
			int extent = Math.Max( 1, ( horizontal ? rect.Width : rect.Height ) * percent / 100 );

			Rectangle lit = horizontal
				? new Rectangle( rect.X, rect.Y, extent, rect.Height )
				: new Rectangle( rect.X, bottom ? rect.Bottom - extent : rect.Y, rect.Width, extent );
			Rectangle rest = horizontal
				? new Rectangle( rect.X + extent, rect.Y, rect.Width - extent, rect.Height )
				: new Rectangle( rect.X, bottom ? rect.Y : rect.Y + extent, rect.Width, rect.Height - extent );
			LinearGradientMode mode = horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
			Color light = ControlPaint.Light( color, bright ? 1f : 0.5f );

			using ( LinearGradientBrush brush = new LinearGradientBrush( lit, light, color, mode ) )
				this.graphics.FillRectangle( brush, lit );

			if ( rest.Width > 0 && rest.Height > 0 )
			{
				using ( LinearGradientBrush brush = new LinearGradientBrush( rest, color, color2, mode ) )
					this.graphics.FillRectangle( brush, rest );
			}
		}

		/// <summary>
		/// Draws a border of the given style on the given sides of the rectangle, clipped to the
		/// clip rectangle. Solid borders are drawn in the color; inset borders in shades of it.
		/// </summary>
		public void DrawBorders( UIElementBorderStyle borderStyle, Border3DSide sides, Color color, Rectangle rect, Rectangle clipRect )
		{
			if ( UIElementBorderStyle.None == borderStyle || UIElementBorderStyle.Default == borderStyle || rect.Width <= 0 || rect.Height <= 0 )
				return;

			Color topLeft = color;
			Color bottomRight = color;

			if ( UIElementBorderStyle.InsetSoft == borderStyle )
			{
				Color baseColor = color.IsEmpty ? SystemColors.Control : color;
				topLeft = ControlPaint.Dark( baseColor );
				bottomRight = ControlPaint.LightLight( baseColor );
			}
			else if ( color.IsEmpty )
			{
				topLeft = bottomRight = SystemColors.ControlDark;
			}

			Region oldClip = this.graphics.Clip;

			try
			{
				this.graphics.SetClip( clipRect, CombineMode.Intersect );

				int right = rect.Right - 1;
				int bottom = rect.Bottom - 1;

				if ( 0 != ( sides & Border3DSide.Left ) )
					this.graphics.DrawLine( this.GetPen( DrawCache.PenType.Solid, topLeft ), rect.Left, rect.Top, rect.Left, bottom );
				if ( 0 != ( sides & Border3DSide.Top ) )
					this.graphics.DrawLine( this.GetPen( DrawCache.PenType.Solid, topLeft ), rect.Left, rect.Top, right, rect.Top );
				if ( 0 != ( sides & Border3DSide.Right ) )
					this.graphics.DrawLine( this.GetPen( DrawCache.PenType.Solid, bottomRight ), right, rect.Top, right, bottom );
				if ( 0 != ( sides & Border3DSide.Bottom ) )
					this.graphics.DrawLine( this.GetPen( DrawCache.PenType.Solid, bottomRight ), rect.Left, bottom, right, bottom );
			}
			finally
			{
				this.graphics.Clip = oldClip;
			}
		}

		/// <summary>
		/// Draws an image in the rectangle: stretched to it when scaled, else at its own size in
		/// its top left corner. With grayIfDisabled a disabled element's image is drawn greyed.
		/// </summary>
		public void DrawImage( Image image, Rectangle rect, bool scaled, ImageAttributes imageAttributes, bool grayIfDisabled )
		{
			if ( null == image )
				return;

			Rectangle destRect = scaled ? rect : new Rectangle( rect.Location, image.Size );
			Rectangle srcRect = new Rectangle( Point.Empty, image.Size );
			bool disabled = grayIfDisabled && null != this.element && ! this.element.Enabled;

			DrawUtility.DrawImage( this.graphics, image, 255, destRect, srcRect, this.invalidRect, imageAttributes, disabled, ColorRenderMode.Color );
		}

		/// <summary>
		/// Draws the source rectangle of an image embedded in the type's assembly under the given
		/// manifest name into the destination rectangle.
		/// </summary>
		public void DrawImageResource( string resourceName, Type type, Rectangle srcRect, Rectangle destRect, ImageAttributes imageAttributes )
		{
			Image image;

			lock ( resourceImages )
			{
				image = resourceImages[ resourceName ] as Image;

				if ( null == image )
				{
					Stream stream = type.Assembly.GetManifestResourceStream( resourceName );

					if ( null == stream )
						return;

					image = new Bitmap( stream );
					resourceImages[ resourceName ] = image;
				}
			}

			DrawUtility.DrawImage( this.graphics, image, 255, destRect, srcRect, this.invalidRect, imageAttributes, false, ColorRenderMode.Color );
		}

		/// <summary>
		/// Returns a cached pen; it must not be disposed.
		/// </summary>
		public Pen GetPen( DrawCache.PenType penType, Color color )
		{
			return DrawCache.GetPen( penType, color );
		}

		#endregion //Methods
	}
}
