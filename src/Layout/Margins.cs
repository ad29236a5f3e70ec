namespace Infragistics.Win.Layout
{
	/// <summary>
	/// The widths of the four sides around a rectangle, such as a border thickness or a padding.
	/// </summary>
	public class Margins
	{
		#region Private Members

		private int left;
		private int top;
		private int right;
		private int bottom;
		private bool isSpecified;

		#endregion //Private Members

		#region Constructors

		/// <summary>
		/// Creates margins of the given widths.
		/// </summary>
		/// <param name="left">The left width.</param>
		/// <param name="top">The top width.</param>
		/// <param name="right">The right width.</param>
		/// <param name="bottom">The bottom width.</param>
		/// <param name="isSpecified">True when the widths were read from a source, such as a
		/// theme's style sheet (even when it held no value and they are zero); false when they
		/// are a built-in default.</param>
		public Margins( int left, int top, int right, int bottom, bool isSpecified )
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.isSpecified = isSpecified;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>The left width.</summary>
		public int Left { get { return this.left; } }

		/// <summary>The top width.</summary>
		public int Top { get { return this.top; } }

		/// <summary>The right width.</summary>
		public int Right { get { return this.right; } }

		/// <summary>The bottom width.</summary>
		public int Bottom { get { return this.bottom; } }

		/// <summary>
		/// True when the widths were read from a source; false when they are a built-in default.
		/// </summary>
		public bool IsSpecified { get { return this.isSpecified; } }

		#endregion //Properties
	}
}
