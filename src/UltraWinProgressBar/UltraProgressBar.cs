namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// A progress-bar type of the larger library that the style definitions name (its component
	/// role and shared object); it is not part of this build.
	/// </summary>
	public class UltraProgressBar
	{
	}
}
