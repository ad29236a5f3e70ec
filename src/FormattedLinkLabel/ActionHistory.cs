using System.Collections;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The undo and redo history of a formatted-text edit: performing an action from one list
	/// puts the action that reverses it on the other.
	/// </summary>
	internal class ActionHistory
	{
		#region ActionBase

		/// <summary>
		/// An action of the history: performing it gives the action that undoes it.
		/// </summary>
		internal abstract class ActionBase
		{
			private ActionHistory actionHistory;

			/// <summary>
			/// Creates an action of the history.
			/// </summary>
			protected ActionBase( ActionHistory actionHistory )
			{
				this.actionHistory = actionHistory;
			}

			/// <summary>
			/// The history the action belongs to.
			/// </summary>
			internal ActionHistory ActionHistory
			{
				get { return this.actionHistory; }
			}

			/// <summary>
			/// The edit the action applies to.
			/// </summary>
			internal FormattedTextEditInfo EditInfo
			{
				get { return this.actionHistory.EditInfo; }
			}

			/// <summary>
			/// Returns true if the action can be performed now.
			/// </summary>
			internal abstract bool CanPerform( object context );

			/// <summary>
			/// Performs the action; the undo action reverses it. Returns true if it was performed.
			/// </summary>
			internal abstract bool Perform( object context, out ActionBase undoAction );
		}

		#endregion //ActionBase

		private FormattedTextEditInfo editInfo;
		private Stack undoStack = new Stack();
		private Stack redoStack = new Stack();

		/// <summary>
		/// Creates the history of the edit.
		/// </summary>
		internal ActionHistory( FormattedTextEditInfo editInfo )
		{
			this.editInfo = editInfo;
		}

		/// <summary>
		/// The edit the history belongs to.
		/// </summary>
		internal FormattedTextEditInfo EditInfo
		{
			get { return this.editInfo; }
		}

		/// <summary>
		/// True if there is an action to undo.
		/// </summary>
		internal bool CanUndo
		{
			get { return this.undoStack.Count > 0; }
		}

		/// <summary>
		/// True if there is an undone action to redo.
		/// </summary>
		internal bool CanRedo
		{
			get { return this.redoStack.Count > 0; }
		}

		/// <summary>
		/// Records the action that undoes an edit just made; the redo list is cleared.
		/// </summary>
		internal void AddUndoAction( ActionBase undoAction )
		{
			this.undoStack.Push( undoAction );
			this.redoStack.Clear();
		}

		/// <summary>
		/// Undoes the last edit; its reverse goes to the redo list. Returns true if undone.
		/// </summary>
		internal bool Undo( object context )
		{
			return ActionHistory.PerformTop( this.undoStack, this.redoStack, context );
		}

		/// <summary>
		/// Redoes the last undone edit; its reverse goes back to the undo list. Returns true if
		/// redone.
		/// </summary>
		internal bool Redo( object context )
		{
			return ActionHistory.PerformTop( this.redoStack, this.undoStack, context );
		}

		private static bool PerformTop( Stack from, Stack to, object context )
		{
			if ( 0 == from.Count || ! ( (ActionBase)from.Peek() ).CanPerform( context ) )
				return false;

			ActionBase undoAction;

			if ( ! ( (ActionBase)from.Pop() ).Perform( context, out undoAction ) )
				return false;

			if ( null != undoAction )
				to.Push( undoAction );

			return true;
		}
	}
}
