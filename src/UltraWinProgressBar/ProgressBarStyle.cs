namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// How a progress bar fills, as a style sets it.
	/// </summary>
	public enum ProgressBarStyle
	{
		/// <summary>Not set.</summary>
		Default,
	}
}
