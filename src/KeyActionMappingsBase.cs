#region Using directives
using System;
using System.Windows.Forms;
#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Defines a collection of KeyActionMappings. 
	/// </summary>
	public abstract class KeyActionMappingsBase : Infragistics.Shared.DisposableObjectCollectionBase
	{
		#region Constructors
		/// <summary>
		/// Constructs a mapping collection by setting the initial mapping collection capacity
		/// </summary>
		/// <param name="initialCapacity">Initial mapping collection size</param>
		protected KeyActionMappingsBase ( int initialCapacity ) 
		{ 
			// Stored for the InitialCapacity override that the base collection reads.
			this.initialCapacity = initialCapacity;
		}
		#endregion Constructors

		#region Count
		/// <summary>
		/// Gets the number of mappings that are currently in this collection.
		/// </summary>
		public override int Count
		{
			get
			{
				// Reading Count may itself trigger the lazy load of the default mappings.
				this.VerifyMappingsAreLoaded();
				return base.Count;
			}
		}
		#endregion Count

		#region InitialCapacity
		/// <summary>
		/// Returns the initial capacity of the mapping collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Returns whether or not this collection is read only. 
		/// </summary>
		/// <value>
		/// This collection is never read only. Always returns false.
		/// </value>
		public override bool IsReadOnly 
		{
			get { return false; }
		}
		#endregion IsReadOnly

		#region ActionStateMappings
		/// <summary>
		/// Gets the mapping between actions to the states they may transition to.
		/// </summary>
		protected KeyActionMappingsBase.ActionStateMappingsCollection ActionStateMappings
		{
			get
			{
				if ( null == this.actionStateMappingsCollection ) 
				{
					// Built once on first use and then cached.
					this.actionStateMappingsCollection = this.CreateActionStateMappingsCollection( );
				}

				return this.actionStateMappingsCollection;
			}
		}
		#endregion ActionStateMappings

		#region CreateActionStateMappingsCollection
		/// <summary>
		/// Method that will create a new collection of action state mappings.
		/// </summary>
		/// <returns></returns>
		protected abstract KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection( );
		#endregion CreateActionStateMappingsCollection

		#region IsActionAllowed
		/// <summary>
		/// Returns whether or not this action may be executed giving the specified state.
		/// </summary>
		/// <param name="actionCode">Action to check.</param>
		/// <param name="currentState">Current cell state.</param>
		/// <returns>True if action is allowable.</returns>
		public bool IsActionAllowed( 
			System.Enum actionCode, 
			long currentState )
		{
			// Consults only the action-to-state table, not the key mappings.
			return 
				( null != this.ActionStateMappings ) && 
				( this.ActionStateMappings.IsActionAllowed( actionCode, currentState ) );
		}
		#endregion IsActionAllowed

		#region LoadDefaultMappings
		/// <summary>
		/// Loads the default mappings for this implementation of of the mappings collection.
		/// </summary>
		public abstract void LoadDefaultMappings( );
		#endregion LoadDefaultMappings

		#region Insert(int, KeyActionMapping)

		/// <summary>
		/// Insert a new mapping at a specified postion in the collection.
		/// </summary>
		/// <param name="index">Location to insert mapping in collection.</param>
		/// <param name="mapping">KeyActionMapping object to insert</param>
		public void Insert(int index, KeyActionMappingBase mapping)
		{
			// Loads defaults before inserting, so a first insert into a fresh collection is placed
			// among the defaults rather than replacing them.
			this.VerifyMappingsAreLoaded();

			this.List.Insert(index, mapping);
		}

		#endregion Insert
		
		#region Remove( int )
		/// <summary>
		/// Remove the KeyActionMapping at the given index from the collection.
		/// </summary>
		/// <param name="index">Index location of the mapping to remove.</param>
		public void Remove( int index )
		{
			// Loads defaults first so the index refers to the loaded list.
			this.VerifyMappingsAreLoaded();

			this.List.RemoveAt( index );
		}
		#endregion Remove( int )
		
		#region Add
		/// <summary>
		/// Add a new KeyActionMapping object to the end of this collection.
		/// </summary>
		/// <param name="mapping">KeyActionMapping object to add to collection.</param>
		public int Add( KeyActionMappingBase mapping )
		{
			// Defaults load first, so the mapping is appended after them.
			this.VerifyMappingsAreLoaded();

			return this.List.Add(mapping);
		}
		#endregion Add

		#region Clear
		/// <summary>
		/// Remove all KeyActionMappings from the collection.
		/// </summary>
		public void Clear( ) 
		{
			this.List.Clear();

			// Marked loaded so an emptied collection stays empty instead of reloading defaults.
			this.mappingsAlreadyLoaded = true;
		}
		#endregion Clear

		#region Remove
		/// <summary>
		/// Remove the specified KeyActionMapping object from the collection.
		/// </summary>
		/// <param name="mapping">KeyActionMapping object to remove from collection.</param>
		public void Remove( KeyActionMappingBase mapping )
		{
			// Unlike the other mutators, this does not trigger the default load.
			this.List.Remove( mapping );
		}
		#endregion Remove

		#region RemoveRange
		/// <summary>
		/// Remove a series of KeyActionMappings from the collection.
		/// </summary>
		/// <param name="index">Start index of the range of mappings to remove.</param>
		/// <param name="count">The number of items to remove starting at the index.</param>
		public void RemoveRange( int index, int count )
		{
			this.VerifyMappingsAreLoaded();

			this.List.RemoveRange(index, count);
		}
		#endregion RemoveRange

		#region Reset
		/// <summary>
		/// Remove all KeyActionMappings from the collection, and force the default mappings to be 
		/// reloaded.
		/// </summary>
		public void Reset( )
		{
			// Clear marks the collection loaded, so the flag is reset afterward to let the next
			// access reload defaults.
			this.Clear( );

			// set the flag that indicates that default mappings need to be reloaded.
			this.mappingsAlreadyLoaded = false;
		}
		#endregion Reset

		#region GetActionMappings
		/// <summary>
		/// Returns all key action mappings that are in this collection that satisfy
		/// the parameterized key event information.
		/// </summary>
		/// <param name="keyCode">The key the user pressed.</param>
		/// <param name="state">The current cell state.</param>
		/// <param name="specialKeyState">Key modifiers indicating if any alt, shift, or control keys were pressed.</param>
		/// <returns>An array of KeyActionMappings.</returns>
		public KeyActionMappingBase[] GetActionMappings( 
			Keys keyCode, long state, SpecialKeys specialKeyState )
		{
			this.VerifyMappingsAreLoaded();

			// Returns null rather than an empty array when the collection is empty.
			if (0 >= this.Count)
				return null;

			System.Collections.ArrayList matchList = new System.Collections.ArrayList( 3 );

			// Order matters: mappings are tested in list order, and a matching bypass mapping
			// hides every later match.
			foreach ( KeyActionMappingBase mapping in this )
			{
				if (mapping.DoesMappingApply(keyCode, state, specialKeyState))
				{
					matchList.Add( mapping );
					if ( mapping.ByPassTrailingActions )
						break;
				}
			}

			// Returns an empty array when nothing matches.
			return (KeyActionMappingBase[])matchList.ToArray(typeof(KeyActionMappingBase));
		}
		#endregion GetActionMappings

		#region GetCurrentSpecialKeyState
		/// <summary>
		/// Returns the special key state (either Shift, Alt, Ctrl, or 
		/// combination or none.
		/// </summary>
		public static SpecialKeys GetCurrentSpecialKeyState( )
		{
			// Reads the live modifier state, not the modifiers carried by the key event.
			Keys keyCode = Control.ModifierKeys;
			SpecialKeys specialKeys = (SpecialKeys)0;

			if ( ( keyCode & Keys.Shift ) != 0 )
				specialKeys |= SpecialKeys.Shift;

			if ( ( keyCode & Keys.Control ) != 0 )
				specialKeys |= SpecialKeys.Ctrl;

			if ( ( keyCode & Keys.Alt ) != 0 )
				specialKeys |= SpecialKeys.Alt;

			return specialKeys;
		}
		#endregion GetCurrentSpecialKeyState

		#region IsKeyMapped
		/// <summary>
		/// Returns whether or not the specified key pressed will generate a cell action 
		/// in this collection.
		/// </summary>
		/// <param name="keyData">Combination key of action.</param>
		/// <param name="state">Current state of cell.</param>
		/// <returns>True if key is mapped.</returns>
		public bool IsKeyMapped( 
			Keys	keyData, 
			long	state )
		{
			this.VerifyMappingsAreLoaded();

			// if no mappings, no keys map.
			//
			if(0 < this.Count)
			{
				SpecialKeys specialKeys = (SpecialKeys)0;

				// Modifier bits are stripped from keyData so only the bare key code is compared
				// with each mapping's KeyCode; for example Ctrl+C becomes C plus Ctrl.
				if (0 != (keyData & Keys.Control) )
				{
					keyData &= (~Keys.Control);
					specialKeys |= SpecialKeys.Ctrl;
				}

				if (0 != (keyData & Keys.Shift) )
				{
					keyData &= (~Keys.Shift);
					specialKeys |= SpecialKeys.Shift;
				}

				if (0 != (keyData & Keys.Alt) )
				{
					keyData &= (~Keys.Alt);
					specialKeys |= SpecialKeys.Alt;
				}

				foreach ( KeyActionMappingBase mapping in this )
				{
					if ( mapping.DoesMappingApply( keyData, state, specialKeys ) )
						return true;
				}
			}

			return false;
		}
		#endregion IsKeyMapped

		#region VerifyMappingsAreLoaded
		/// <summary>
		/// If there are no mappings in this collection, the LoadDefaultMappings
		/// will get called.
		/// </summary>
		protected void VerifyMappingsAreLoaded( )
		{
			// we have already processed assume that that our collection is ok.
			//
			if ( this.mappingsAlreadyLoaded ) return;

			// if there are actually mapping in the collection, assume that that our collection is ok.
			//
			if ( base.Count > 0 )
				return;

			// At this point we know that there are no mappings in this collection.  Set
			// this flag so that we don't go through this every time someone calls one of the
			// utility methods of this class.
			//
			this.mappingsAlreadyLoaded = true;

			// now load the default mappings.
			//
			this.LoadDefaultMappings( );
		}
		#endregion VerifyMappingsAreLoaded

		#region Member Variables

		/// <summary>
		/// Number of mappings to initially allocate as a starting point.
		/// </summary>
		private int initialCapacity;

		/// <summary>
		/// Holds the mappings for states to actions.
		/// </summary>
		private KeyActionMappingsBase.ActionStateMappingsCollection actionStateMappingsCollection = null;

		/// <summary>
		/// Flag that will be set to true once the default mappings have been loaded initially.  This 
		/// way we only load the default mappings once in the case that 1 or more mappings have been added
		/// or deleted.
		/// </summary>
		private bool mappingsAlreadyLoaded = false;

		#endregion Member Variables

		#region Private/Protected

		#region ActionStateMappingsCollection Class
		/// <summary>
		/// Class that defines the mapping between cell action and the state the cell may transition
		/// to by performing the action.
		/// </summary>
		protected class ActionStateMappingsCollection : Infragistics.Shared.DisposableObjectCollectionBase
		{
			private int initialCapacity;

			#region Constructor
			/// <summary>
			/// Initialize a new instance of the class.
			/// </summary>
			public ActionStateMappingsCollection( 
				KeyActionMappingsBase.ActionStateMapping [] actionStateMappings )
			{
				// Throws on a null array.
				this.initialCapacity = actionStateMappings.Length;

				// Initialize the collection with all of the mappings 
				// defined in mappings.
				//
				this.List.AddRange( actionStateMappings );
			}
			#endregion Constructor

			#region IsActionAllowed
			/// <summary>
			/// Returns whether or not this action may be executed giving the specified state.
			/// </summary>
			/// <param name="actionCode">Action to check.</param>
			/// <param name="currentState">Current cell state.</param>
			/// <returns>True if action is allowable.</returns>
			public bool IsActionAllowed( 
				System.Enum actionCode, 
				long currentState )
			{
				KeyActionMappingsBase.ActionStateMapping actionStateMapping;
				// The first entry for the action whose state masks match allows it; an action with
				// no entry is never allowed.
				for ( int i = 0; i < this.Count; i++ )
				{
					actionStateMapping = (KeyActionMappingsBase.ActionStateMapping)this.List[i];

					// Compare the current state and the state we're mapping
					// and the passed in action with this action state mapping item.
					//
					if (
						( actionStateMapping.ActionCode.CompareTo( actionCode ) == 0 ) &&
						( ( currentState & actionStateMapping.StateRequired ) == actionStateMapping.StateRequired) &&
						( ( currentState & actionStateMapping.StateDisallowed ) == 0 )
						)
					{
						return true;
					}
				}

				// At this point we didn't find an ActionState mapping that matches
				// the passed in state.
				//
				return false;
			}
			#endregion IsActionAllowed		

			#region Variables / Properties

			#region InitialCapacity
			/// <summary>
			/// Specify the initial capacity of the actionStateMappings collection
			/// </summary>
			protected override int InitialCapacity
			{
				get { return this.initialCapacity;}
			}			
			#endregion InitialCapacity
			#region IsReadOnly
			/// <summary>
			/// Returns true since no one external can change these mappings.
			/// </summary>
			public override bool IsReadOnly 
			{
				// Read only to callers; the table is filled only through the constructor.
				get { return true; }
			}
			#endregion IsReadOnly
			#endregion Variables / Properties
		}
		#endregion ActionStateMappingsCollection Class

		#region ActionStateMapping Class
		/// <summary>
		/// Utility class that is used to map actions to the states of the cell they will
		/// transition to automatically.
		/// </summary>
		protected class ActionStateMapping
		{
			private System.Enum actionCode;
			private long stateDisallowed;
			private long stateRequired;

			/// <summary>
			/// Initialize a new instance.
			/// </summary>
			/// <param name="actionCode">Action to map.</param>
			/// <param name="stateDisallowed">Do not transition to this state.</param>
			/// <param name="stateRequired">Switch to this state.</param>
			public ActionStateMapping( 
				System.Enum actionCode, 
				long stateDisallowed, 
				long stateRequired )
			{
				this.actionCode = actionCode;
				this.stateDisallowed = stateDisallowed;
				this.stateRequired = stateRequired;
			}

			#region Variables / Properties

			#region ActionCode
			/// <summary>
			/// Specified action.
			/// </summary>
			public System.Enum ActionCode
			{
				get { return this.actionCode; }
			}
			#endregion ActionCode
		
			#region StateDisallowed
			/// <summary>
			/// States to avoid transitioning to.
			/// </summary>
			public long StateDisallowed
			{
				get { return this.stateDisallowed; }
			}
			#endregion StateDisallowed
		
			#region StateRequired
			/// <summary>
			/// States that the cell will transition to.
			/// </summary>
			public long StateRequired
			{
				get { return this.stateRequired; }
			}
			#endregion StateRequired

			#endregion Variables / Properties
		}
		#endregion ActionStateMapping Class

		#endregion Private/Protected
	}
}
