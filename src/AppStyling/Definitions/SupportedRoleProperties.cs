using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// The role properties, other than appearance, that a role supports.
	/// </summary>
	[Flags]
	public enum SupportedRoleProperties
	{
		/// <summary>None.</summary>
		None = 0,
		/// <summary>The border style.</summary>
		BorderStyle = 1,
		/// <summary>The button style.</summary>
		ButtonStyle = 2,
	}
}
