namespace Infragistics.Win
{
	/// <summary>
	/// The actions a value list's drop-down performs, from keys or code.
	/// </summary>
	public enum ValueListDropDownAction
	{
		/// <summary>Highlights the first item in view.</summary>
		SelectFirstItem,
		/// <summary>Highlights the item above.</summary>
		SelectPreviousItem,
		/// <summary>Highlights the item below.</summary>
		SelectNextItem,
		/// <summary>Moves the highlight up a page.</summary>
		PageUp,
		/// <summary>Moves the highlight down a page.</summary>
		PageDown,
		/// <summary>Commits the selected item.</summary>
		CommitSelection,
		/// <summary>Closes the drop-down.</summary>
		CloseDropDown,
	}
}
