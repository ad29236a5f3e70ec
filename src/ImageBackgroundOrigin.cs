namespace Infragistics.Win
{
	/// <summary>
	/// The origin a background image is placed from.
	/// </summary>
	public enum ImageBackgroundOrigin
	{
		/// <summary>The element's own rectangle.</summary>
		Relative,
	}
}
