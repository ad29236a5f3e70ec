/*
 * Checks the formatted link editor's default table of key-to-action mappings. An action is chosen
 * by the key, the editor's state bits and the held modifier keys, and the state decides which
 * actions are allowed. The tests also cover clearing and resetting the table, and a mapping that
 * stops the lookup so later mappings for the same key are not returned.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Xunit;

namespace Win.Tests
{
	// The formatted link editor's key -> action mappings.
	public class KeyActionMappingsTests
	{
		/// <summary>
		/// Casts each mapping's ActionCode back to the action enum, so results compare with an
		/// action array.
		/// </summary>
		private static FormattedLinkEditorAction[] Actions( KeyActionMappingBase[] mappings )
		{
			FormattedLinkEditorAction[] actions = new FormattedLinkEditorAction[ mappings.Length ];
			for ( int i = 0; i < mappings.Length; i++ )
				actions[ i ] = (FormattedLinkEditorAction)mappings[ i ].ActionCode;
			return actions;
		}

		[Fact]
		public void DefaultsMapKeysByModifiersAndState()
		{
			KeyActionMappings mappings = new KeyActionMappings();

			// The defaults hold 27 mappings.
			Assert.Equal( 27, mappings.Count );
			Assert.Equal( new[] { FormattedLinkEditorAction.Left }, Actions( mappings.GetActionMappings( Keys.Left, 0, 0 ) ) );
			// Ctrl changes the action for the same key, and Alt+Left has no mapping.
			Assert.Equal( new[] { FormattedLinkEditorAction.WordLeft }, Actions( mappings.GetActionMappings( Keys.Left, 0, SpecialKeys.Ctrl ) ) );
			Assert.Empty( mappings.GetActionMappings( Keys.Left, 0, SpecialKeys.Alt ) );

			// Copy needs a selection.
			Assert.Empty( mappings.GetActionMappings( Keys.C, 0, SpecialKeys.Ctrl ) );
			Assert.Equal( new[] { FormattedLinkEditorAction.Copy },
				Actions( mappings.GetActionMappings( Keys.C, (long)FormattedLinkEditorState.Selected, SpecialKeys.Ctrl ) ) );

			// IsKeyMapped takes the modifiers inside the Keys value and the state separately;
			// Ctrl+X, like Ctrl+C, maps only with a selection.
			Assert.True( mappings.IsKeyMapped( Keys.Control | Keys.V, 0 ) );
			Assert.False( mappings.IsKeyMapped( Keys.Control | Keys.X, 0 ) );
			Assert.True( mappings.IsKeyMapped( Keys.Control | Keys.X, (long)FormattedLinkEditorState.Selected ) );
		}

		[Fact]
		public void EveryMappedActionIsAllowedInSomeState()
		{
			KeyActionMappings mappings = new KeyActionMappings();
			// All three state bits together, so every mapped action should be allowed.
			long all = (long)( FormattedLinkEditorState.Selected | FormattedLinkEditorState.CanUndo | FormattedLinkEditorState.CanRedo );

			// These two need no state bits.
			Assert.True( mappings.IsActionAllowed( FormattedLinkEditorAction.InsertLineBreak, 0 ) );
			Assert.True( mappings.IsActionAllowed( FormattedLinkEditorAction.SelectAll, 0 ) );
			for ( int i = 0; i < mappings.Count; i++ )
				Assert.True( mappings.IsActionAllowed( mappings[ i ].ActionCode, all ), mappings[ i ].ActionCode.ToString() );

			// Undo is allowed only with CanUndo set.
			Assert.False( mappings.IsActionAllowed( FormattedLinkEditorAction.Undo, 0 ) );
			Assert.True( mappings.IsActionAllowed( FormattedLinkEditorAction.Undo, (long)FormattedLinkEditorState.CanUndo ) );
		}

		[Fact]
		public void ClearKeepsTheCollectionEmptyAndResetReloadsDefaults()
		{
			KeyActionMappings mappings = new KeyActionMappings();

			mappings.Clear();
			Assert.Equal( 0, mappings.Count );
			// After Clear, the lookup gives null rather than an empty array.
			Assert.Null( mappings.GetActionMappings( Keys.Left, 0, 0 ) );

			mappings.Reset();
			// Reset restores the 27 defaults.
			Assert.Equal( 27, mappings.Count );
		}

		[Fact]
		public void ByPassTrailingActionsHidesLaterMatches()
		{
			KeyActionMappings mappings = new KeyActionMappings();
			KeyActionMapping first = new KeyActionMapping( Keys.F2, FormattedLinkEditorAction.Copy, 0, 0, 0, 0 );
			// With this flag the lookup stops at this mapping, so Paste, added later for the same
			// F2, is never returned.
			first.ByPassTrailingActions = true;
			mappings.Add( first );
			mappings.Add( new KeyActionMapping( Keys.F2, FormattedLinkEditorAction.Paste, 0, 0, 0, 0 ) );

			Assert.Equal( new[] { FormattedLinkEditorAction.Copy }, Actions( mappings.GetActionMappings( Keys.F2, 0, 0 ) ) );
			// The setter refuses the SpecialKeys value 8.
			Assert.Throws<System.ArgumentException>( () => first.SpecialKeysRequired = (SpecialKeys)8 );
		}
	}
}
