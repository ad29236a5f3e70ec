using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The items of the context menu of a formatted-text editor.
	/// </summary>
	[Flags]
	public enum FormattedTextMenuItems
	{
		/// <summary>No item.</summary>
		None = 0,
		/// <summary>Cut.</summary>
		Cut = 0x1,
		/// <summary>Copy.</summary>
		Copy = 0x2,
		/// <summary>Paste.</summary>
		Paste = 0x4,
		/// <summary>Delete.</summary>
		Delete = 0x8,
		/// <summary>Select all.</summary>
		SelectAll = 0x10,
		/// <summary>Undo.</summary>
		Undo = 0x20,
		/// <summary>Redo.</summary>
		Redo = 0x40,
		/// <summary>Bold.</summary>
		Bold = 0x80,
		/// <summary>Italics.</summary>
		Italics = 0x100,
		/// <summary>Underline.</summary>
		Underline = 0x200,
		/// <summary>The font dialog.</summary>
		Font = 0x400,
		/// <summary>The image dialog.</summary>
		Image = 0x800,
		/// <summary>The link dialog.</summary>
		Link = 0x1000,
		/// <summary>The line alignments.</summary>
		LineAlignment = 0x2000,
		/// <summary>The paragraph dialog.</summary>
		Paragraph = 0x4000,
		/// <summary>The spell checker's suggestions.</summary>
		UltraSpellCheckerMenuItems = 0x8000,
		/// <summary>Not set: cut, copy, paste, undo, redo and select all, and the spell checker's items.</summary>
		Default = -1,
	}
}
