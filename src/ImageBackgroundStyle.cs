namespace Infragistics.Win
{
	/// <summary>
	/// How a background image is drawn.
	/// </summary>
	public enum ImageBackgroundStyle
	{
		/// <summary>Taken from the resolved appearance.</summary>
		Default,
	}
}
