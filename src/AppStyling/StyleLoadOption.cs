namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// How a style library is read.
	/// </summary>
	internal enum StyleLoadOption
	{
		/// <summary>Style sets are kept unparsed and parsed when first used; errors are ignored.</summary>
		None,
		/// <summary>Everything is parsed once to report errors, then style sets are kept unparsed.</summary>
		ValidateAndDiscard,
		/// <summary>Everything is parsed and kept, and errors are reported.</summary>
		ValidateAndStore,
	}
}
