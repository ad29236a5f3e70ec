namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Called for each set bit of a bit array, from the lowest.
	/// </summary>
	internal delegate void BitArrayIteratorCallback( long bit, object context );
}
