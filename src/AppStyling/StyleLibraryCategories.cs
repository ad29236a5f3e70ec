using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The parts of a style library.
	/// </summary>
	[Flags]
	public enum StyleLibraryCategories
	{
		/// <summary>The style sets.</summary>
		StyleSets = 1,
		/// <summary>The resources.</summary>
		Resources = 2,
		/// <summary>Both.</summary>
		All = StyleSets | Resources,
	}
}
