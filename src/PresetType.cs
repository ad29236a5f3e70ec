using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kinds of settings a preset holds.
	/// </summary>
	[Flags]
	public enum PresetType
	{
		/// <summary>Appearances.</summary>
		Appearance = 1,
	}
}
