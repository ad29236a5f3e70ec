using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The margins of a background image that keep their size when the image is stretched.
	/// </summary>
	[Serializable]
	public struct ImageBackgroundStretchMargins
	{
		/// <summary>
		/// No margins.
		/// </summary>
		public static readonly ImageBackgroundStretchMargins Empty = new ImageBackgroundStretchMargins( 0, 0, 0, 0 );

		private int left;
		private int top;
		private int right;
		private int bottom;

		/// <summary>
		/// Creates margins of the given widths.
		/// </summary>
		public ImageBackgroundStretchMargins( int left, int top, int right, int bottom )
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		/// <summary>The left margin.</summary>
		public int Left { get { return this.left; } }

		/// <summary>The top margin.</summary>
		public int Top { get { return this.top; } }

		/// <summary>The right margin.</summary>
		public int Right { get { return this.right; } }

		/// <summary>The bottom margin.</summary>
		public int Bottom { get { return this.bottom; } }
	}
}
