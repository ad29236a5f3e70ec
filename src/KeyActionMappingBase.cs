#region Using directives
using System;
using System.Windows.Forms;
#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Define the properties of association between a keyboard key press and a cell action.
	/// </summary>
	/// <seealso cref="KeyActionMappingsBase"/>
	public abstract class KeyActionMappingBase : Infragistics.Shared.DisposableObject
	{
		/// <summary>
		/// States and action codes are stored as long and Enum so each control can plug in its own
		/// enums.
		/// </summary>
		private Keys		keyCode;
		private System.Enum	actionCode;
		private long		stateDisallowed;
		private long		stateRequired;
		private SpecialKeys	specialKeysDisallowed;
		private SpecialKeys	specialKeysRequired;
		/// <summary>
		/// When true, GetActionMappings stops at this mapping and later matches are not returned.
		/// </summary>
		private bool ByPassTrailingMappings = false;

		/// <summary>
		/// Creates a new instance of key action mapping
		/// </summary>
		/// <param name="keyCode">The system key assciated with the key action.</param>
		/// <param name="actionCode">The UltraGridActions assoctiated with the key action.</param>
		/// <param name="stateDisallowed">The cell state that, if true, prevents the key action from occuring.</param>
		/// <param name="stateRequired">The cell state that, if true, enables the key action.</param>
		/// <param name="specialKeysDisallowed">WindowsSpecialKey constant that prevents the key action from occuring.</param>
		/// <param name="specialKeysRequired">SpecialKeys constant that enables the key action.</param>
		///  <param name="byPassTrailingActions">if true, stop consulting trailing mappings if any.</param>
		protected KeyActionMappingBase( 
			Keys keyCode, 
			System.Enum actionCode, 
			long stateDisallowed, 
			long stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired,
			bool byPassTrailingActions
			)
		{
			this.Initialize( keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired, byPassTrailingActions);
		}
		protected KeyActionMappingBase( 
			Keys keyCode, 
			System.Enum actionCode, 
			long stateDisallowed, 
			long stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired
			)
		{
			// By default, later matching mappings are still consulted.
			this.Initialize( keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired, false);
		}
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="keyCode">The system key assciated with the key action.</param>
		/// <param name="actionCode">The UltraGridActions assoctiated with the key action.</param>
		/// <param name="stateDisallowed">The cell state that, if true, prevents the key action from occuring.</param>
		/// <param name="stateRequired">The cell state that, if true, enables the key action.</param>
		/// <param name="specialKeysDisallowed">WindowsSpecialKey constant that prevents the key action from occuring.</param>
		/// <param name="specialKeysRequired">SpecialKeys constant that enables the key action.</param>
		///  <param name="byPassTrailingActions">if true, stop consulting trailing mappings if any.</param>
		private void Initialize( 
			Keys keyCode, 
			System.Enum actionCode, 
			long stateDisallowed, 
			long stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired,
			bool byPassTrailingActions
			)
		{
			this.keyCode					= keyCode;
			this.actionCode					= actionCode;
			this.stateDisallowed			= stateDisallowed;
			this.stateRequired				= stateRequired; 
			this.specialKeysDisallowed		= specialKeysDisallowed;
			this.specialKeysRequired		= specialKeysRequired;
			this.ByPassTrailingMappings		= byPassTrailingActions;
		}
		/// <summary>
		/// if true, stop consulting trailing mappings if any.
		/// </summary>
		public bool ByPassTrailingActions
		{
			get { return ByPassTrailingMappings; }
			set { ByPassTrailingMappings = value; }
		}
		protected override void OnDispose( ) {}
		/// <summary>
		/// The system key assciated with the key action.
		/// </summary>
		public virtual Keys KeyCode
		{
			get { return keyCode; }
			set { keyCode = value; }
		}
		/// <summary>
		/// The actions assciated with the key action.
		/// </summary>
		public System.Enum ActionCode
		{
			get { return actionCode; }
			set { actionCode = value; }
		}
		/// <summary>
		/// The cell state that, if true, prevents the key action from occuring.
		/// </summary>
		public long StateDisallowed
		{
			get { return stateDisallowed; }
			set { stateDisallowed = value; }
		}
		/// <summary>
		/// The cell state that, if true, enables the key action.
		/// </summary>
		public long StateRequired
		{
			get { return stateRequired; }
			set { stateRequired = value; }
		}
		/// <summary>
		/// SpecialKeys value that specifies keys that, if pressed, prevent the key action from occuring.
		/// </summary>
		public SpecialKeys SpecialKeysDisallowed
		{
			get { return specialKeysDisallowed; }
			set 
			{ 
				// Rejects negatives and anything above All; values in range are accepted even if
				// they are not combinations of defined flags.
				if (0 > (int)value ||
					(int)SpecialKeys.All	< (int)value)throw new System.ArgumentException();
				specialKeysDisallowed = value; 
			}
		}
		/// <summary>
		/// SpecialKeys value that specifies keys that, if pressed, enable the key action.
		/// </summary>
		public SpecialKeys SpecialKeysRequired
		{
			get { return specialKeysRequired; }
			set 
			{
				if (0 > (int)value ||
					(int)SpecialKeys.All	< (int)value)throw new System.ArgumentException();
				specialKeysRequired = value; 
			}
		}
		/// <summary>
		/// Compares parameterized key, state, and special key values to see if they fall into the range of this mapping.
		/// </summary>
		/// <param name="keyCode">System key value.</param>
		/// <param name="state">User pressed state value.</param>
		/// <param name="specialKeys"> value.</param>
		/// <returns>True if the parameters fall into this mapping's range.</returns>
		public bool DoesMappingApply( Keys keyCode, long state, SpecialKeys specialKeys )
		{
			// KeyCode has to match the keypress
			//
			if ( keyCode != this.keyCode )
				return false;

			// State flags have to be set.
			//
			if ( ( state & this.stateRequired ) != this.stateRequired ) 
				return false;

			// State flags have to be clear.
			//
			if ( ( this.stateDisallowed & state ) != (long)0 )
				return false;

			// Special key flags have to set.
			//
			if ( ( specialKeys & this.specialKeysRequired ) != this.specialKeysRequired )
				return false;

			// Special key flags have to be clear.
			//
			if ( ( specialKeys & this.specialKeysDisallowed ) != 0 )
				return false;

			// A required mask of 0 always passes and a disallowed mask of 0 never blocks, so for
			// example Left with Alt and Ctrl disallowed matches plain Left and Shift+Left.
			return true;
		}
	}
}
