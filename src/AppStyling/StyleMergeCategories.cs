using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// What a merged style takes in beside the role's own style.
	/// </summary>
	[Flags]
	internal enum StyleMergeCategories
	{
		/// <summary>The resources the states use.</summary>
		Resources = 1,
		/// <summary>The styles of the roles the role derives from.</summary>
		Descendants = 2,
		/// <summary>The styles in the style sets the style set is based on.</summary>
		BasedOnStyleSets = 4,
		/// <summary>All of them.</summary>
		All = Resources | Descendants | BasedOnStyleSets,
	}
}
