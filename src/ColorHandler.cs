using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Converts colours between RGB and HSV, every part on a 0 to 255 scale (a hue of 255 is
	/// a full turn).
	/// </summary>
	public sealed class ColorHandler
	{
		private ColorHandler()
		{
		}

		/// <summary>
		/// A colour by its red, green and blue parts.
		/// </summary>
		public struct RGB
		{
			/// <summary>The red part.</summary>
			public int red;
			/// <summary>The green part.</summary>
			public int green;
			/// <summary>The blue part.</summary>
			public int blue;

			/// <summary>
			/// Creates the colour from its parts.
			/// </summary>
			public RGB( int red, int green, int blue )
			{
				this.red = red;
				this.green = green;
				this.blue = blue;
			}
		}

		/// <summary>
		/// A colour by its hue, saturation and value.
		/// </summary>
		public struct HSV
		{
			/// <summary>The hue.</summary>
			public int hue;
			/// <summary>The saturation.</summary>
			public int saturation;
			/// <summary>The value (brightness).</summary>
			public int value;

			/// <summary>
			/// Creates the colour from its parts.
			/// </summary>
			public HSV( int hue, int saturation, int value )
			{
				this.hue = hue;
				this.saturation = saturation;
				this.value = value;
			}
		}

		/// <summary>
		/// Returns the colour of the hue, saturation and value.
		/// </summary>
		public static Color HSVtoColor( HSV hsv )
		{
			return ColorHandler.HSVtoColor( hsv.hue, hsv.saturation, hsv.value );
		}

		/// <summary>
		/// Returns the colour of the hue, saturation and value.
		/// </summary>
		public static Color HSVtoColor( int hue, int saturation, int value )
		{
			double h = ( hue % 256 ) * 6.0 / 256.0;
			double s = saturation / 255.0;
			double v = value / 255.0;
			int sector = (int)Math.Floor( h );
			double fraction = h - sector;
			double p = v * ( 1 - s );
			double q = v * ( 1 - s * fraction );
			double t = v * ( 1 - s * ( 1 - fraction ) );
			double r, g, b;

			switch ( sector )
			{
				case 0: r = v; g = t; b = p; break;
				case 1: r = q; g = v; b = p; break;
				case 2: r = p; g = v; b = t; break;
				case 3: r = p; g = q; b = v; break;
				case 4: r = t; g = p; b = v; break;
				default: r = v; g = p; b = q; break;
			}

			return Color.FromArgb( (int)Math.Round( r * 255 ), (int)Math.Round( g * 255 ), (int)Math.Round( b * 255 ) );
		}

		/// <summary>
		/// Returns the hue, saturation and value of the colour.
		/// </summary>
		public static HSV RGBtoHSV( RGB rgb )
		{
			int max = Math.Max( rgb.red, Math.Max( rgb.green, rgb.blue ) );
			int min = Math.Min( rgb.red, Math.Min( rgb.green, rgb.blue ) );
			int delta = max - min;
			double h = 0;

			if ( delta > 0 )
			{
				if ( max == rgb.red )
					h = (double)( rgb.green - rgb.blue ) / delta;
				else if ( max == rgb.green )
					h = 2 + (double)( rgb.blue - rgb.red ) / delta;
				else
					h = 4 + (double)( rgb.red - rgb.green ) / delta;

				if ( h < 0 )
					h += 6;
			}

			return new HSV( (int)Math.Round( h * 256 / 6 ) % 256, 0 == max ? 0 : (int)Math.Round( 255.0 * delta / max ), max );
		}
	}
}
