using System;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The state of the formatted link editor that key action mappings test.
	/// </summary>
	[Flags]
	public enum FormattedLinkEditorState
	{
		/// <summary>Some text is selected.</summary>
		Selected = 1,
		/// <summary>There is a change to undo.</summary>
		CanUndo = 2,
		/// <summary>There is an undone change to redo.</summary>
		CanRedo = 4,
	}
}
