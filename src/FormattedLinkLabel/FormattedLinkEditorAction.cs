namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The actions the formatted link editor performs in edit mode.
	/// </summary>
	public enum FormattedLinkEditorAction
	{
		/// <summary>Moves the caret one character left.</summary>
		Left,
		/// <summary>Moves the caret one character right.</summary>
		Right,
		/// <summary>Moves the caret one word left.</summary>
		WordLeft,
		/// <summary>Moves the caret one word right.</summary>
		WordRight,
		/// <summary>Moves the caret one line up.</summary>
		Up,
		/// <summary>Moves the caret one line down.</summary>
		Down,
		/// <summary>Moves the caret to the start of the line.</summary>
		LineBegin,
		/// <summary>Moves the caret to the end of the line.</summary>
		LineEnd,
		/// <summary>Moves the caret to the start of the text.</summary>
		DocumentBegin,
		/// <summary>Moves the caret to the end of the text.</summary>
		DocumentEnd,
		/// <summary>Moves the caret one page up.</summary>
		PageUp,
		/// <summary>Moves the caret one page down.</summary>
		PageDown,
		/// <summary>Deletes the selection or the character after the caret.</summary>
		Delete,
		/// <summary>Deletes the selection or the character before the caret.</summary>
		Backspace,
		/// <summary>Inserts a line break at the caret.</summary>
		InsertLineBreak,
		/// <summary>Selects all the text.</summary>
		SelectAll,
		/// <summary>Copies the selection to the clipboard.</summary>
		Copy,
		/// <summary>Moves the selection to the clipboard.</summary>
		Cut,
		/// <summary>Inserts the clipboard's contents at the caret.</summary>
		Paste,
		/// <summary>Undoes the last change.</summary>
		Undo,
		/// <summary>Redoes the last undone change.</summary>
		Redo,
		/// <summary>Toggles bold on the selection.</summary>
		ToggleBold,
		/// <summary>Toggles italics on the selection.</summary>
		ToggleItalics,
		/// <summary>Toggles underline on the selection.</summary>
		ToggleUnderline,
	}
}
