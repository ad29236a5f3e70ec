using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The buttons a spin button element shows.
	/// </summary>
	[Flags]
	public enum SpinButtonTypes
	{
		/// <summary>Buttons to the next and previous item.</summary>
		NextOrPreviousItem = 1,
		/// <summary>Buttons to the next and previous page.</summary>
		NextOrPreviousPage = 2,
		/// <summary>Buttons to the first and last item.</summary>
		FirstOrLast = 4,
	}
}
