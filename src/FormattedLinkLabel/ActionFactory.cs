/*
 * Records an undoable snapshot of an editor's state: caret position, pivot position, scroll offset
 * and a clone of the formatted value. Performing a snapshot writes that state back into the editor
 * inside one atomic operation. Before writing, it captures the current state as a new snapshot and
 * returns it as the undo action, so undo and redo keep swapping snapshots back and forth.
 */
namespace Infragistics.Win.FormattedLinkLabel
{
	internal class ActionFactory
	{
		private ActionFactory()
		{
		}
	
		internal class SnapshotAction : ActionHistory.ActionBase
		{
			private int caretPos;
			private int pivotPos;
			private System.Drawing.Point scrollDelta;
			private ParsedFormattedTextValue value;

			private SnapshotAction(
				ActionHistory actionHistory,
				FormattedTextEditInfo editInfo
				) : base(actionHistory)
			{
				this.caretPos = editInfo.CaretPosition;
				this.pivotPos = editInfo.PivotPosition;
				this.scrollDelta = editInfo.ScrollDelta;
				// A clone is stored so the snapshot keeps the value as it was when taken, not as
				// later edits leave it.
				this.value = editInfo.Value.Clone();
			}

			internal static SnapshotAction TakeSnapshot(
				ActionHistory actionHistory,
				FormattedTextEditInfo editInfo
				)
			{
				return new SnapshotAction(actionHistory, editInfo);
			}

			internal override bool CanPerform(object context)
			{
				return true;
			}

			internal override bool Perform(object context, out ActionHistory.ActionBase undoAction)
			{
				undoAction = null;
				bool returnValue = false;
				if (this.CanPerform(context))
				{
					FormattedTextEditInfo editInfo = this.EditInfo;
					// The current state is captured before any field is overwritten, so the
					// returned action restores exactly what this call replaces.
					undoAction = SnapshotAction.TakeSnapshot(this.ActionHistory, editInfo);
					// Begin and End bracket all four assignments, and the finally block ends the
					// operation even if an assignment throws.
					editInfo.BeginAtomicOperation();
					try
					{
						editInfo.Value = this.value;
						editInfo.CaretPosition = this.caretPos;
						editInfo.PivotPosition = this.pivotPos;
						editInfo.ScrollDelta = this.scrollDelta;
						returnValue = true;
					}
					finally
					{
						editInfo.EndAtomicOperation();
					}
				}
				return returnValue;
			}
		}
	}
}
