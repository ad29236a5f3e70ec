/*
 * Supplies the formatted link editor's default key bindings and the state rules that gate each
 * editor action. LoadDefaultMappings builds a fixed table of key, modifier and state conditions
 * and adds each entry in order. The base collection calls it lazily the first time an empty, not
 * yet loaded collection is used. CreateActionStateMappingsCollection builds a separate table that
 * IsActionAllowed consults, so an action can need a state both to be matched from a key and to be
 * allowed to run.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Collection of KeyActionMapping objects used by the formatted link editor.
	/// </summary>
	public class KeyActionMappings : Infragistics.Win.KeyActionMappingsBase
	{
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public KeyActionMappings() : base( 10 )
		{
		}
		#endregion Constructor

		#region LoadDefaultMappings
		/// <summary>
		/// Loads the default mappings for this implementation of of the mappings collection.
		/// </summary>
		public override void LoadDefaultMappings( )
		{
			#region Create new instance of default mappings

			// Every entry uses the six-argument constructor, so ByPassTrailingActions is false and
			// GetActionMappings returns all matches in this order. Modifiers are split into
			// disallowed and required sets. Left disallows AltCtrl and requires nothing, so plain
			// Left and Shift+Left move left, while Ctrl+Left fails it and matches only WordLeft,
			// which requires Ctrl and disallows Alt. Shift+Delete fails Delete, which disallows
			// All, and becomes Cut, which also requires Selected; with no selection it matches
			// nothing. Ctrl+Insert copies and Shift+Insert pastes the same way.
			KeyActionMapping [] defaultMappings = 
				new KeyActionMapping [] 
				{
			// Process Arrow keys
			new KeyActionMapping( Keys.Left,  FormattedLinkEditorAction.Left, 
			0, 0, SpecialKeys.AltCtrl, 0 ),

			new KeyActionMapping( Keys.Right, FormattedLinkEditorAction.Right,
			0, 0, SpecialKeys.AltCtrl, 0 ),

            new KeyActionMapping( Keys.Left, FormattedLinkEditorAction.WordLeft,
            0, 0, SpecialKeys.Alt, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.Right, FormattedLinkEditorAction.WordRight,
			0, 0, SpecialKeys.Alt, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.Up,	  FormattedLinkEditorAction.Up,
			0, 0, SpecialKeys.AltCtrl, 0 ),

			new KeyActionMapping( Keys.Down,  FormattedLinkEditorAction.Down,
			0, 0, SpecialKeys.AltCtrl, 0 ),

			// Process Line Navigation keys
			new KeyActionMapping( Keys.Home,  FormattedLinkEditorAction.LineBegin,
			0, 0, SpecialKeys.AltCtrl, 0 ),
			
			new KeyActionMapping( Keys.End,   FormattedLinkEditorAction.LineEnd,
			0, 0, SpecialKeys.AltCtrl, 0 ),

			// Document Navigation keys
			new KeyActionMapping( Keys.Home,  FormattedLinkEditorAction.DocumentBegin,
			0, 0, SpecialKeys.Alt, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.End, FormattedLinkEditorAction.DocumentEnd,
			0, 0, SpecialKeys.Alt, SpecialKeys.Ctrl ),

			// Process Editing Keys
			new KeyActionMapping( Keys.Delete,    FormattedLinkEditorAction.Delete, 
			0, 0, SpecialKeys.All, 0 ),
			
				
			new KeyActionMapping( Keys.Back,      FormattedLinkEditorAction.Backspace, 
			0, 0, SpecialKeys.AltCtrl, 0 ),

			new KeyActionMapping( Keys.Enter, FormattedLinkEditorAction.InsertLineBreak,
			0, 0, SpecialKeys.All, 0 ),

			// Clipboard Action mappings.
			new KeyActionMapping( Keys.A,   FormattedLinkEditorAction.SelectAll,  
			0, 0, SpecialKeys.AltShift, SpecialKeys.Ctrl ),
			
			new KeyActionMapping( Keys.C,   FormattedLinkEditorAction.Copy,    
			0, FormattedLinkEditorState.Selected, 0, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.X,   FormattedLinkEditorAction.Cut,     
			0, FormattedLinkEditorState.Selected, 0, SpecialKeys.Ctrl ),
			
			new KeyActionMapping( Keys.V,   FormattedLinkEditorAction.Paste,   
			0, 0, 0, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.Z, FormattedLinkEditorAction.Undo,     
			0, FormattedLinkEditorState.CanUndo, SpecialKeys.AltShift, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.Y, FormattedLinkEditorAction.Redo,     
			0, FormattedLinkEditorState.CanRedo, SpecialKeys.AltShift, SpecialKeys.Ctrl ),

			// Special mappings for clipboard actions
			new KeyActionMapping( Keys.Insert, FormattedLinkEditorAction.Copy, 
			0, FormattedLinkEditorState.Selected, SpecialKeys.Shift, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.Insert, FormattedLinkEditorAction.Paste, 
			0, 0, SpecialKeys.Ctrl, SpecialKeys.Shift ),

			new KeyActionMapping( Keys.Delete, FormattedLinkEditorAction.Cut, 
			0, FormattedLinkEditorState.Selected, SpecialKeys.Ctrl, SpecialKeys.Shift ),

			new KeyActionMapping( Keys.B, FormattedLinkEditorAction.ToggleBold,
			0, 0, SpecialKeys.AltShift, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.I, FormattedLinkEditorAction.ToggleItalics,
			0, 0, SpecialKeys.AltShift, SpecialKeys.Ctrl ),

			new KeyActionMapping( Keys.U, FormattedLinkEditorAction.ToggleUnderline,
			0, 0, SpecialKeys.AltShift, SpecialKeys.Ctrl ),

				new KeyActionMapping(Keys.Prior, FormattedLinkEditorAction.PageUp,
				0, 0, SpecialKeys.AltCtrl, 0 ), 
				
				new KeyActionMapping(Keys.Next, FormattedLinkEditorAction.PageDown,
				0, 0, SpecialKeys.AltCtrl, 0 ), 
				
				};
			#endregion Create new instance of default mappings

			// Now add all of the mappings to this collection.
			//
			foreach ( KeyActionMapping mapping in defaultMappings )
				this.Add( mapping );
		}
		#endregion LoadDefaultMappings

		#region Properties
		/// <summary>
		/// Gets or sets the mapping at the specified index.
		/// </summary>
		public new KeyActionMapping this[ int index ] 
		{
			// The cast throws InvalidCastException if an item is some other KeyActionMappingBase
			// subclass, which the base Add and Insert accept.
			get { return ((KeyActionMapping)(this.GetItem(index)));}
			// Writes straight to List, so unlike Add, Insert and Remove(int) it does not first run
			// VerifyMappingsAreLoaded to load the defaults.
			set { this.List[index] = value;}
		}

		/// <summary>
		/// Copies the elements of this collection to an array of KeyActionMapping
		/// </summary>
		public void CopyTo(KeyActionMapping[] array, int arrayIndex) 
		{ base.CopyTo(array, arrayIndex); }

		#endregion Properties

		#region CreateActionStateMappingsCollection
		/// <summary>
		/// Method that will create a new collection of action state mappings.
		/// </summary>
		/// <returns></returns>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			#region tempMapping
			// Each action appears once, so entry order does not change the result. IsActionAllowed
			// returns true for the first entry whose action equals the argument, whose
			// StateRequired bits are all set in the current state and whose StateDisallowed bits
			// are all clear; every StateDisallowed here is zero. Copy and Cut need Selected, Undo
			// needs CanUndo and Redo needs CanRedo, while the rest need nothing. Example: Undo
			// with a state lacking CanUndo returns false, and any action not listed also returns
			// false.
			KeyActionMappingsBase.ActionStateMapping [] tempMapping = 
				new KeyActionMappingsBase.ActionStateMapping [] 
				{
					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Backspace,
					(long) ( 0 ),
					(long) ( 0 ) ),
					
					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Copy,
					(long) ( 0 ),
					(long) ( FormattedLinkEditorState.Selected ) ),
					
					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Cut,
					(long) ( 0 ),
					(long) ( FormattedLinkEditorState.Selected ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Delete,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.DocumentBegin,
					(long) ( 0 ),
					(long) ( 0 ) ),
					
					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.DocumentEnd,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Down,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.InsertLineBreak,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Left,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.LineBegin,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.LineEnd,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.PageDown,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.PageUp,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Paste,
					(long) ( 0 ),
					(long) ( 0 ) ),
					
					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Redo,
					(long) ( 0 ),
					(long) ( FormattedLinkEditorState.CanRedo ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Right,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.SelectAll,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.ToggleBold,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.ToggleItalics,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.ToggleUnderline,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Undo,
					(long) ( 0 ),
					(long) ( FormattedLinkEditorState.CanUndo ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.Up,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.WordLeft,
					(long) ( 0 ),
					(long) ( 0 ) ),

					new KeyActionMappingsBase.ActionStateMapping(
					FormattedLinkEditorAction.WordRight,
					(long) ( 0 ),
					(long) ( 0 ) )

				};
			#endregion

			// The base ActionStateMappings property calls this once and caches the result. The
			// returned collection is read-only and sized to the array's length.
			return new ActionStateMappingsCollection( tempMapping );
		}
		#endregion CreateActionStateMappingsCollection
	}
}
