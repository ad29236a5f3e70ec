namespace Infragistics.Win
{
	/// <summary>
	/// A vertical alignment.
	/// </summary>
	public enum VAlign
	{
		/// <summary>Taken from the resolved appearance.</summary>
		Default,
		/// <summary>At the top.</summary>
		Top,
		/// <summary>In the middle.</summary>
		Middle,
		/// <summary>At the bottom.</summary>
		Bottom,
	}
}
