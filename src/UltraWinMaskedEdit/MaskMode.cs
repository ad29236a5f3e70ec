namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Which characters of a masked text are kept.
	/// </summary>
	public enum MaskMode
	{
		/// <summary>Only the characters typed, without literals or prompt characters.</summary>
		Raw,
	}
}
