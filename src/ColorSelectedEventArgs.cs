using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour picked and which selected colour it became.
	/// </summary>
	public class ColorSelectedEventArgs : EventArgs
	{
		private Color color;
		private ImageEditColorType colorType;

		/// <summary>
		/// Creates the arguments of a picked colour.
		/// </summary>
		/// <param name="color">The colour picked.</param>
		/// <param name="colorType">Which selected colour it became.</param>
		public ColorSelectedEventArgs( Color color, ImageEditColorType colorType )
		{
			this.color = color;
			this.colorType = colorType;
		}

		/// <summary>The colour picked.</summary>
		public Color Color
		{
			get { return this.color; }
		}

		/// <summary>Which selected colour it became.</summary>
		public ImageEditColorType ColorType
		{
			get { return this.colorType; }
		}
	}
}
