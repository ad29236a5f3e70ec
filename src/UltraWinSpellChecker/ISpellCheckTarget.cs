using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Text that a spell checker reads, marks and corrects: its characters and where they are
	/// drawn, the selection, and the edits.
	/// </summary>
	public interface ISpellCheckTarget
	{
		/// <summary>The text checked.</summary>
		string Text { get; }

		/// <summary>Returns the offset of the baseline at the character.</summary>
		int GetBaselineOffsetAtCharIndex( int characterPosition );

		/// <summary>Returns the width of the character.</summary>
		int GetCharWidth( int characterPosition );

		/// <summary>Returns where the character is drawn.</summary>
		Point GetPointFromCharIndex( int characterPosition );

		/// <summary>Returns the character drawn at the point.</summary>
		int GetCharIndexFromPoint( Point location );

		/// <summary>Returns the first character in view.</summary>
		int GetFirstVisibleCharIndex();

		/// <summary>Occurs when the control paints.</summary>
		event EventHandler ControlPaint;

		/// <summary>Occurs when the text scrolls.</summary>
		event ScrolledEventHandler Scrolled;

		/// <summary>Occurs when the text changes.</summary>
		event EventHandler TextChanged;

		/// <summary>Starts a group of edits.</summary>
		void BeginUpdate();

		/// <summary>Ends a group of edits.</summary>
		void EndUpdate();

		/// <summary>Scrolls the character into view.</summary>
		void EnsureCharacterInView( int characterPosition );

		/// <summary>Replaces the characters with the new text.</summary>
		void Replace( int startIndex, int length, string newText );

		/// <summary>Undoes the last edit.</summary>
		void Undo();

		/// <summary>True if there is an edit to undo.</summary>
		bool CanUndo { get; }

		/// <summary>The control the text is in.</summary>
		Control Control { get; }

		/// <summary>True during a group of edits.</summary>
		bool IsUpdating { get; }

		/// <summary>Where the text's area starts in the control.</summary>
		Point Offset { get; }

		/// <summary>The selected text.</summary>
		string SelectedText { get; set; }

		/// <summary>The length of the selection.</summary>
		int SelectionLength { get; set; }

		/// <summary>The start of the selection.</summary>
		int SelectionStart { get; set; }

		/// <summary>The size of the text's area.</summary>
		Size Size { get; }

		/// <summary>True if the target draws the spelling errors itself.</summary>
		bool DrawsErrors { get; }
	}
}
