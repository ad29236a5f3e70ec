using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The modifier keys a key action mapping requires or disallows.
	/// </summary>
	[Flags]
	public enum SpecialKeys
	{
		/// <summary>The Shift key.</summary>
		Shift = 1,

		/// <summary>The Ctrl key.</summary>
		Ctrl = 2,

		/// <summary>The Alt key.</summary>
		Alt = 4,

		/// <summary>The Alt and Ctrl keys.</summary>
		AltCtrl = Alt | Ctrl,

		/// <summary>The Alt and Shift keys.</summary>
		AltShift = Alt | Shift,

		/// <summary>The Shift, Ctrl and Alt keys.</summary>
		All = Shift | Ctrl | Alt,
	}
}
