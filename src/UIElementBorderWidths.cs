namespace Infragistics.Win
{
	/// <summary>
	/// The widths of an element's border on each side.
	/// </summary>
	public struct UIElementBorderWidths
	{
		private int left;
		private int top;
		private int right;
		private int bottom;

		/// <summary>
		/// Creates border widths.
		/// </summary>
		public UIElementBorderWidths( int left, int top, int right, int bottom )
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		/// <summary>The width of the left border.</summary>
		public int Left { get { return this.left; } }

		/// <summary>The width of the top border.</summary>
		public int Top { get { return this.top; } }

		/// <summary>The width of the right border.</summary>
		public int Right { get { return this.right; } }

		/// <summary>The width of the bottom border.</summary>
		public int Bottom { get { return this.bottom; } }
	}
}
