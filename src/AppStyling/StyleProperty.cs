using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The role properties, other than appearance, that a style can set.
	/// </summary>
	[Flags]
	internal enum StyleProperty
	{
		/// <summary>No property.</summary>
		None = 0,
		/// <summary>The border style.</summary>
		BorderStyle = 1,
		/// <summary>The button style.</summary>
		ButtonStyle = 2,
	}
}
