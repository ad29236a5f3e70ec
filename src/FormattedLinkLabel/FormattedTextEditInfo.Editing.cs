// The editing members of FormattedTextEditInfo (caret, selection, actions, undo): the members the
// first-commit files call, with their signatures. They are not implemented yet: each throws
// NotImplementedException until the editing job (J17) writes it.

#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	public partial class FormattedTextEditInfo
	{
		#region ContentType

		/// <summary>
		/// Kinds of content a selection may hold.
		/// </summary>
		internal enum ContentType
		{
			/// <summary>Text.</summary>
			Text,
			/// <summary>Links.</summary>
			Link,
		}

		#endregion // ContentType

		#region FilterFormattingNodes

		/// <summary>
		/// Meets the nodes that only format text.
		/// </summary>
		internal class FilterFormattingNodes : FormattedTextUtils.IMeetsCriteria
		{
			/// <summary>
			/// Creates the filter.
			/// </summary>
			internal FilterFormattingNodes( )
			{
				throw new NotImplementedException( );
			}

			/// <summary>
			/// Returns true if the item is a formatting node.
			/// </summary>
			public bool MeetsCriteria( object item )
			{
				throw new NotImplementedException( );
			}
		}

		#endregion // FilterFormattingNodes

		#region FilterVerticallyConainedElements

		/// <summary>
		/// Meets the elements that lie vertically within a rectangle.
		/// </summary>
		internal class FilterVerticallyConainedElements : FormattedTextUtils.IMeetsCriteria
		{
			/// <summary>
			/// Creates the filter of the rectangle; fully contained elements only, or any that
			/// meet it.
			/// </summary>
			internal FilterVerticallyConainedElements( Rectangle rect, bool fullyContained )
			{
				throw new NotImplementedException( );
			}

			/// <summary>
			/// Returns true if the item is an element within the rectangle.
			/// </summary>
			public bool MeetsCriteria( object item )
			{
				throw new NotImplementedException( );
			}
		}

		#endregion // FilterVerticallyConainedElements

		#region CaretCache

		/// <summary>
		/// The caret positions of the nodes of the value, verified against its version.
		/// </summary>
		internal class CaretCache
		{
			/// <summary>
			/// Brings the cache up to date and returns the version of the value it holds.
			/// </summary>
			internal int VerifyCache( )
			{
				throw new NotImplementedException( );
			}
		}

		#endregion // CaretCache

		#region Caret And Selection

		internal CaretCache CaretInfoCache
		{
			get { throw new NotImplementedException( ); }
		}

		internal int CaretPosition
		{
			get { throw new NotImplementedException( ); }
			set { throw new NotImplementedException( ); }
		}

		internal int PivotPosition
		{
			get { throw new NotImplementedException( ); }
			set { throw new NotImplementedException( ); }
		}

		internal int MaxCaretPosition
		{
			get { throw new NotImplementedException( ); }
		}

		internal int SelectionStart
		{
			get { throw new NotImplementedException( ); }
			set { throw new NotImplementedException( ); }
		}

		internal int SelectionLength
		{
			get { throw new NotImplementedException( ); }
			set { throw new NotImplementedException( ); }
		}

		internal bool HasSelection
		{
			get { throw new NotImplementedException( ); }
		}

		internal Point ScrollDelta
		{
			get { throw new NotImplementedException( ); }
			set { throw new NotImplementedException( ); }
		}

		internal Rectangle ViewPort
		{
			get { throw new NotImplementedException( ); }
		}

		internal IEnumerable ElemsWithCaretRanges
		{
			get { throw new NotImplementedException( ); }
		}

		internal FormattedLinkEditorState CurrentState
		{
			get { throw new NotImplementedException( ); }
		}

		internal bool ReadOnly
		{
			get { throw new NotImplementedException( ); }
		}

		internal bool AtomicOperationInProgress
		{
			get { throw new NotImplementedException( ); }
		}

		internal SpellCheckerTarget SpellCheckerTarget
		{
			get { throw new NotImplementedException( ); }
		}

		internal void SetNearestCaretPos( Point point, bool forceWordBoundaryIfPossible, bool extendToGrapheme )
		{
			throw new NotImplementedException( );
		}

		internal int GetCaretPositionFromMouseLocation( Point point )
		{
			throw new NotImplementedException( );
		}

		internal int GetNodeCaretStartPosition( NodeBase node )
		{
			throw new NotImplementedException( );
		}

		internal SectionUIElement GetElementContainingCaretPosition( int caretPosition, bool preferNextElement )
		{
			throw new NotImplementedException( );
		}

		internal NodeBase GetNodeFromPoint( Point point, Type nodeType )
		{
			throw new NotImplementedException( );
		}

		internal IEnumerable GetSelectedNodes( bool includePartiallySelected )
		{
			throw new NotImplementedException( );
		}

		internal string GetSelectedValueAsString( bool withoutFormatting )
		{
			throw new NotImplementedException( );
		}

		internal bool DoesSelectionHaveContentOfType( ContentType contentType )
		{
			throw new NotImplementedException( );
		}

		internal StyleInfo GetCurrentStyle( )
		{
			throw new NotImplementedException( );
		}

		internal void StartCaret( )
		{
			throw new NotImplementedException( );
		}

		internal void StopCaret( )
		{
			throw new NotImplementedException( );
		}

		internal void ScrollCaretPositionIntoView( int caretPosition )
		{
			throw new NotImplementedException( );
		}

		internal void ScrollNodeIntoView( NodeBase node, bool selectNode )
		{
			throw new NotImplementedException( );
		}

		internal PositionElementsCache CreatePositionElementsCache( )
		{
			throw new NotImplementedException( );
		}

		#endregion // Caret And Selection

		#region Editing

		internal void SetValue( ParsedFormattedTextValue value, bool isSameInstance )
		{
			throw new NotImplementedException( );
		}

		internal void MinimizeParseTree( )
		{
			throw new NotImplementedException( );
		}

		internal bool PerformAction( FormattedLinkEditorAction action )
		{
			throw new NotImplementedException( );
		}

		internal bool PerformAction( FormattedLinkEditorAction action, bool shift, bool control )
		{
			throw new NotImplementedException( );
		}

		internal bool CanPerformAction( FormattedLinkEditorAction action )
		{
			throw new NotImplementedException( );
		}

		internal bool CanPerformAction( FormattedLinkEditorAction action, bool shift, bool control, bool checkReadOnly )
		{
			throw new NotImplementedException( );
		}

		internal bool ProcessKeyPress( KeyPressEventArgs e )
		{
			throw new NotImplementedException( );
		}

		internal void OnMouseWheel( MouseEventArgs e )
		{
			throw new NotImplementedException( );
		}

		internal void ReplaceSelectionWith( string text )
		{
			throw new NotImplementedException( );
		}

		internal void ReplaceWith( Range range, string text )
		{
			throw new NotImplementedException( );
		}

		internal void InsertValue( string markup )
		{
			throw new NotImplementedException( );
		}

		internal void InsertValue( NodeBase node, bool selectNode )
		{
			throw new NotImplementedException( );
		}

		internal void ApplyStyle( string style, bool toParagraph )
		{
			throw new NotImplementedException( );
		}

		internal void ClearStyleAttributes( string[] attributeNames )
		{
			throw new NotImplementedException( );
		}

		internal bool CanMakeSelectionIntoLink( )
		{
			throw new NotImplementedException( );
		}

		internal bool MakeSelectionIntoLink( string anchorMarkup )
		{
			throw new NotImplementedException( );
		}

		internal void DirtyElem( )
		{
			throw new NotImplementedException( );
		}

		internal void DirtyElem( bool reparse )
		{
			throw new NotImplementedException( );
		}

		internal void DirtyElem( bool reparse, bool scrollCaretIntoView )
		{
			throw new NotImplementedException( );
		}

		internal void BeginAtomicOperation( )
		{
			throw new NotImplementedException( );
		}

		internal void BeginAtomicOperation( bool doUndoRedoVersioning )
		{
			throw new NotImplementedException( );
		}

		internal void EndAtomicOperation( )
		{
			throw new NotImplementedException( );
		}

		internal void EndAtomicOperation( bool doUndoRedoVersioning )
		{
			throw new NotImplementedException( );
		}

		#endregion // Editing
	}
}
