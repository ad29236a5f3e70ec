using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Associates a key press with a FormattedLinkEditorAction.
	/// </summary>
	public class KeyActionMapping : Infragistics.Win.KeyActionMappingBase
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="keyCode"></param>
		/// <param name="actionCode"></param>
		/// <param name="stateDisallowed"></param>
		/// <param name="stateRequired"></param>
		/// <param name="specialKeysDisallowed"></param>
		/// <param name="specialKeysRequired"></param>
		public KeyActionMapping( Keys 				keyCode,
								FormattedLinkEditorAction	actionCode,
								FormattedLinkEditorState	stateDisallowed,
								FormattedLinkEditorState		stateRequired,
								SpecialKeys 			specialKeysDisallowed,
								SpecialKeys				specialKeysRequired )
			: base ( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, 
			specialKeysDisallowed, specialKeysRequired )
		{ }
		#endregion // Constructors
		/// <summary>
		/// The cell actions assciated with the key action.
		/// </summary>
		public new FormattedLinkEditorAction ActionCode
		{
			// The cast throws if the base ActionCode was set to an enum of another type.
			get { return (FormattedLinkEditorAction)base.ActionCode; }
			set { base.ActionCode = value; }
		}
		/// <summary>
		/// The cell state that, if true, prevents the key action from occuring.
		/// </summary>
		public new FormattedLinkEditorState StateDisallowed
		{
			get { return (FormattedLinkEditorState)base.StateDisallowed; }
			// Stored as long so the base can compare it bitwise with any state enum.
			set { base.StateDisallowed = (long)value; }
		}
		/// <summary>
		/// The cell state that, if true, enables the key action.
		/// </summary>
		public new FormattedLinkEditorState StateRequired
		{
			get { return (FormattedLinkEditorState)base.StateRequired; }
			set { base.StateRequired = (long)value; }
		}
	}
}
