namespace Infragistics.Win
{
	/// <summary>
	/// Whether an editor shows an ink button.
	/// </summary>
	public enum ShowInkButton
	{
		/// <summary>Taken from the ink provider.</summary>
		Default,
		/// <summary>Always.</summary>
		Always,
		/// <summary>Never.</summary>
		Hide,
	}
}
