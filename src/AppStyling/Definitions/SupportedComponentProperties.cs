using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// The component properties that a component role supports.
	/// </summary>
	[Flags]
	public enum SupportedComponentProperties
	{
		/// <summary>None.</summary>
		None = 0,
		/// <summary>The button style.</summary>
		ButtonStyle = 1,
		/// <summary>The header style.</summary>
		HeaderStyle = 2,
		/// <summary>The view style.</summary>
		ViewStyle = 4,
		/// <summary>Flat mode.</summary>
		UseFlatMode = 8,
		/// <summary>The operating system's themes.</summary>
		UseOsThemes = 16,
		/// <summary>The resolution order.</summary>
		ResolutionOrder = 32,
	}
}
