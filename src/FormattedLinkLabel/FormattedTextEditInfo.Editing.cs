// The editing members of FormattedTextEditInfo: caret and selection over the caret positions of
// the value, the actions of the editor, undo and redo by snapshots, the clipboard, scrolling and
// what the spell checker target and the context menu ask.

#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	public partial class FormattedTextEditInfo
	{
		#region Constants

		/// <summary>
		/// The clipboard format of the markup of a copied selection; the plain text goes with it.
		/// </summary>
		private static readonly string CLIPBOARD_FORMAT_MARKUP = typeof( ParsedFormattedTextValue ).FullName;

		/// <summary>
		/// The number of lines a notch of the mouse wheel scrolls when the system does not say.
		/// </summary>
		private const int DEFAULT_WHEEL_SCROLL_LINES = 3;

		#endregion // Constants

		#region Editing Members

		private CaretCache caretCache = null;
		private int caretPosition = 0;
		private int pivotPosition = 0;
		private Point scrollDelta = Point.Empty;
		private ActionHistory actionHistory = null;
		private EditorCaretManager caretManager = null;

		private int atomicOperationDepth = 0;
		private ActionFactory.SnapshotAction pendingUndoAction = null;
		private string pendingUndoMarkup = null;
		private bool pendingDirty = false;
		private bool pendingScrollCaretIntoView = false;
		private bool pendingTextChanged = false;

		/// <summary>
		/// The last copied markup and plain text, kept in the process for when the clipboard
		/// cannot be used (or loses the markup).
		/// </summary>
		private static string copiedMarkup = null;
		private static string copiedText = null;

		#endregion // Editing Members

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
			}

			/// <summary>
			/// Returns true if the item is a formatting node.
			/// </summary>
			public bool MeetsCriteria( object item )
			{
				NodeBase node = item as NodeBase;
				return null != node && node.IsFormattingNode;
			}
		}

		#endregion // FilterFormattingNodes

		#region FilterVerticallyConainedElements

		/// <summary>
		/// Meets the elements that lie vertically within a rectangle.
		/// </summary>
		internal class FilterVerticallyConainedElements : FormattedTextUtils.IMeetsCriteria
		{
			private Rectangle rect;
			private bool fullyContained;

			/// <summary>
			/// Creates the filter of the rectangle; fully contained elements only, or any that
			/// meet it.
			/// </summary>
			internal FilterVerticallyConainedElements( Rectangle rect, bool fullyContained )
			{
				this.rect = rect;
				this.fullyContained = fullyContained;
			}

			/// <summary>
			/// Returns true if the item is an element within the rectangle.
			/// </summary>
			public bool MeetsCriteria( object item )
			{
				UIElement elem = item as UIElement;
				if ( null == elem )
					return false;

				Rectangle elemRect = elem.Rect;

				if ( this.fullyContained )
					return elemRect.Top >= this.rect.Top && elemRect.Bottom <= this.rect.Bottom;

				return elemRect.Top < this.rect.Bottom && elemRect.Bottom > this.rect.Top;
			}
		}

		#endregion // FilterVerticallyConainedElements

		#region CaretCache

		/// <summary>
		/// The caret positions of the nodes of the value, verified against its version.
		/// </summary>
		internal class CaretCache
		{
			private FormattedTextEditInfo editInfo;
			private NodeRoot verifiedRoot = null;
			private bool dirty = true;
			private int version = 0;
			private Hashtable nodeStarts = null;
			private string stopChars = string.Empty;

			/// <summary>
			/// Creates the cache of the edit info.
			/// </summary>
			internal CaretCache( FormattedTextEditInfo editInfo )
			{
				this.editInfo = editInfo;
			}

			/// <summary>
			/// Brings the cache up to date and returns the version of the value it holds.
			/// </summary>
			internal int VerifyCache( )
			{
				NodeRoot root = this.editInfo.RootNode;

				if ( this.dirty || root != this.verifiedRoot )
				{
					Hashtable starts = new Hashtable( );
					StringBuilder chars = new StringBuilder( );
					root.AppendCaretStops( starts, chars );

					this.nodeStarts = starts;
					this.stopChars = chars.ToString( );
					this.verifiedRoot = root;
					this.dirty = false;
					this.version++;
				}

				return this.version;
			}

			/// <summary>
			/// Marks the cache out of date: the nodes of the value have changed.
			/// </summary>
			internal void Invalidate( )
			{
				this.dirty = true;
			}

			/// <summary>
			/// The number of caret stops of the value: the largest caret position.
			/// </summary>
			internal int MaxCaretPosition
			{
				get
				{
					this.VerifyCache( );
					return this.stopChars.Length;
				}
			}

			/// <summary>
			/// One character for each caret stop of the value (see NodeBase.AppendCaretStops).
			/// </summary>
			internal string StopChars
			{
				get
				{
					this.VerifyCache( );
					return this.stopChars;
				}
			}

			/// <summary>
			/// Returns the caret position where the node starts; -1 if it is not in the value.
			/// </summary>
			internal int GetNodeStart( NodeBase node )
			{
				this.VerifyCache( );

				object start = null != node ? this.nodeStarts[ node ] : null;
				return null != start ? (int)start : -1;
			}
		}

		#endregion // CaretCache

		#region Caret And Selection

		#region CaretInfoCache

		/// <summary>
		/// The caret positions of the nodes of the value.
		/// </summary>
		internal CaretCache CaretInfoCache
		{
			get
			{
				if ( null == this.caretCache )
					this.caretCache = new CaretCache( this );

				return this.caretCache;
			}
		}

		#endregion // CaretInfoCache

		#region CaretPosition / PivotPosition / MaxCaretPosition

		/// <summary>
		/// The caret position: the number of caret stops before the caret. The selection runs
		/// from the pivot to the caret.
		/// </summary>
		internal int CaretPosition
		{
			get
			{
				return this.caretPosition;
			}
			set
			{
				this.caretPosition = this.ClampCaretPosition( value );
				this.DirtyElem( false );
			}
		}

		/// <summary>
		/// The caret position where the selection is anchored; equal to the caret position when
		/// nothing is selected.
		/// </summary>
		internal int PivotPosition
		{
			get
			{
				return this.pivotPosition;
			}
			set
			{
				this.pivotPosition = this.ClampCaretPosition( value );
				this.DirtyElem( false );
			}
		}

		/// <summary>
		/// The largest caret position: the number of caret stops of the value.
		/// </summary>
		internal int MaxCaretPosition
		{
			get
			{
				return this.CaretInfoCache.MaxCaretPosition;
			}
		}

		private int ClampCaretPosition( int position )
		{
			return Math.Max( 0, Math.Min( position, this.MaxCaretPosition ) );
		}

		#endregion // CaretPosition / PivotPosition / MaxCaretPosition

		#region SelectionStart / SelectionLength / HasSelection

		/// <summary>
		/// The first caret position of the selection. Setting it moves the selection there,
		/// keeping its length where the value allows.
		/// </summary>
		internal int SelectionStart
		{
			get
			{
				return Math.Min( this.caretPosition, this.pivotPosition );
			}
			set
			{
				int start = this.ClampCaretPosition( value );
				int length = Math.Min( this.SelectionLength, this.MaxCaretPosition - start );

				this.pivotPosition = start;
				this.caretPosition = start + length;
				this.DirtyElem( false, true );
			}
		}

		/// <summary>
		/// The number of caret stops selected. Setting it selects that many from the start of
		/// the selection.
		/// </summary>
		internal int SelectionLength
		{
			get
			{
				return Math.Abs( this.caretPosition - this.pivotPosition );
			}
			set
			{
				int start = this.SelectionStart;

				this.pivotPosition = start;
				this.caretPosition = this.ClampCaretPosition( start + Math.Max( 0, value ) );
				this.DirtyElem( false, true );
			}
		}

		/// <summary>
		/// Returns true if anything is selected.
		/// </summary>
		internal bool HasSelection
		{
			get
			{
				return this.caretPosition != this.pivotPosition;
			}
		}

		#endregion // SelectionStart / SelectionLength / HasSelection

		#region ScrollDelta / ViewPort

		/// <summary>
		/// How far the value is scrolled: the distance from its top left corner to that of the
		/// part in view.
		/// </summary>
		internal Point ScrollDelta
		{
			get
			{
				return this.scrollDelta;
			}
			set
			{
				Point delta = new Point( Math.Max( 0, value.X ), Math.Max( 0, value.Y ) );

				if ( delta == this.scrollDelta )
					return;

				this.scrollDelta = delta;
				this.DirtyElem( false );

				if ( null != this.spellCheckerTarget )
					this.spellCheckerTarget.RaiseScrolled( false, true );
			}
		}

		/// <summary>
		/// The part of the control the value is seen through: the editor's element inside its
		/// borders.
		/// </summary>
		internal Rectangle ViewPort
		{
			get
			{
				return this.embeddableElem.RectInsideBorders;
			}
		}

		#endregion // ScrollDelta / ViewPort

		#region ElemsWithCaretRanges

		/// <summary>
		/// The elements that show caret stops of the value (the elements of text, runs of spaces,
		/// images and rules), laid out first if need be.
		/// </summary>
		internal IEnumerable ElemsWithCaretRanges
		{
			get
			{
				return this.GetElemsWithCaretRanges( );
			}
		}

		private ArrayList GetElemsWithCaretRanges( )
		{
			ArrayList list = new ArrayList( );

			this.EnsureLayout( );

			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;
			if ( null != formattedTextElem )
				FormattedTextEditInfo.AddElemsWithCaretRanges( formattedTextElem, list );

			return list;
		}

		private static void AddElemsWithCaretRanges( UIElement elem, ArrayList list )
		{
			if ( ! elem.HasChildElements )
				return;

			foreach ( UIElement child in elem.ChildElements )
			{
				SectionUIElement section = child as SectionUIElement;
				if ( null != section && null != section.CaretRange && null != section.Node )
					list.Add( section );

				FormattedTextEditInfo.AddElemsWithCaretRanges( child, list );
			}
		}

		#endregion // ElemsWithCaretRanges

		#region CurrentState / ReadOnly / AtomicOperationInProgress

		/// <summary>
		/// The state the key action mappings test: whether anything is selected, and whether
		/// there is an edit to undo or to redo.
		/// </summary>
		internal FormattedLinkEditorState CurrentState
		{
			get
			{
				FormattedLinkEditorState state = 0;

				if ( this.HasSelection )
					state |= FormattedLinkEditorState.Selected;

				if ( this.ActionHistory.CanUndo )
					state |= FormattedLinkEditorState.CanUndo;

				if ( this.ActionHistory.CanRedo )
					state |= FormattedLinkEditorState.CanRedo;

				return state;
			}
		}

		/// <summary>
		/// Returns true while the value may not be changed: the editor's element or the control
		/// it is in is disabled.
		/// </summary>
		internal bool ReadOnly
		{
			get
			{
				if ( ! this.embeddableElem.Enabled )
					return true;

				Control control = this.OwnerControl;
				return null != control && ! control.Enabled;
			}
		}

		/// <summary>
		/// Returns true between BeginAtomicOperation and the EndAtomicOperation that matches it.
		/// </summary>
		internal bool AtomicOperationInProgress
		{
			get
			{
				return this.atomicOperationDepth > 0;
			}
		}

		#endregion // CurrentState / ReadOnly / AtomicOperationInProgress

		#region SpellCheckerTarget

		/// <summary>
		/// The target through which a spell checker reads and corrects the value; made on first
		/// use.
		/// </summary>
		internal SpellCheckerTarget SpellCheckerTarget
		{
			get
			{
				if ( null == this.spellCheckerTarget )
					this.spellCheckerTarget = new SpellCheckerTarget( this );

				return this.spellCheckerTarget;
			}
		}

		#endregion // SpellCheckerTarget

		#region SetNearestCaretPos / GetCaretPositionFromMouseLocation

		/// <summary>
		/// Puts the caret at the caret position nearest the point, with nothing selected. With
		/// forceWordBoundaryIfPossible, a point over a character of a word puts the caret after
		/// that character, inside the word, so that the word's start is the word boundary before
		/// the caret. With extendToGrapheme, a caret position inside a character made of several
		/// chars moves to its end.
		/// </summary>
		internal void SetNearestCaretPos( Point point, bool forceWordBoundaryIfPossible, bool extendToGrapheme )
		{
			int position = this.GetCaretPositionFromPoint( point, forceWordBoundaryIfPossible, extendToGrapheme );

			this.caretPosition = position;
			this.pivotPosition = position;
			this.DirtyElem( false );
		}

		/// <summary>
		/// Returns the caret position nearest the point of the control.
		/// </summary>
		internal int GetCaretPositionFromMouseLocation( Point point )
		{
			return this.GetCaretPositionFromPoint( point, false, false );
		}

		/// <summary>
		/// Returns the caret position nearest the point: on the line of elements nearest it
		/// vertically, in the element nearest it horizontally, at the gap between stops nearest
		/// it.
		/// </summary>
		private int GetCaretPositionFromPoint( Point point, bool forceWordBoundaryIfPossible, bool extendToGrapheme )
		{
			ArrayList elems = this.GetElemsWithCaretRanges( );
			if ( 0 == elems.Count )
				return 0;

			// The element nearest vertically sets the line.
			SectionUIElement nearest = null;
			int nearestDistance = int.MaxValue;

			foreach ( SectionUIElement elem in elems )
			{
				int distance = FormattedTextEditInfo.GetDistance( point.Y, elem.Rect.Top, elem.Rect.Bottom );
				if ( distance < nearestDistance )
				{
					nearest = elem;
					nearestDistance = distance;
				}
			}

			// On that line, the element nearest horizontally.
			FilterVerticallyConainedElements onLine = new FilterVerticallyConainedElements( nearest.Rect, false );
			SectionUIElement target = null;
			int targetDistance = int.MaxValue;

			foreach ( SectionUIElement elem in elems )
			{
				if ( ! onLine.MeetsCriteria( elem ) )
					continue;

				int distance = FormattedTextEditInfo.GetDistance( point.X, elem.Rect.Left, elem.Rect.Right );
				if ( distance < targetDistance )
				{
					target = elem;
					targetDistance = distance;
				}
			}

			if ( null == target )
				target = nearest;

			int start = this.GetElemCaretStart( target );
			return start + this.GetCaretOffsetFromX( target, point.X, forceWordBoundaryIfPossible, extendToGrapheme );
		}

		/// <summary>
		/// Returns how far the value is from the span from low to high; 0 inside it.
		/// </summary>
		private static int GetDistance( int value, int low, int high )
		{
			if ( value < low )
				return low - value;

			if ( value >= high )
				return value - high + 1;

			return 0;
		}

		/// <summary>
		/// Returns the offset among the caret stops of the element nearest the horizontal
		/// position.
		/// </summary>
		private int GetCaretOffsetFromX( SectionUIElement elem, int x, bool forceWordBoundaryIfPossible, bool extendToGrapheme )
		{
			Rectangle rect = elem.Rect;
			int length = elem.CaretRange.Length;
			int localX = x - rect.X;

			TextSectionUIElement textElem = elem as TextSectionUIElement;

			if ( null == textElem )
			{
				int offset = (int)Math.Round( (double)Math.Max( 0, localX ) * length / Math.Max( 1, rect.Width ) );
				return Math.Max( 0, Math.Min( length, offset ) );
			}

			string text = textElem.Text;
			if ( localX <= 0 || 0 == text.Length )
				return 0;

			PositionElementsCache cache = this.CreatePositionElementsCache( );
			bool disposeFont = false;
			Font font = null;

			try
			{
				font = cache.GetFont( elem.Node, out disposeFont );

				int offset = Math.Max( 0, Math.Min( text.Length, cache.GetClosestCaretLocation( text, font, localX ) ) );

				if ( forceWordBoundaryIfPossible )
				{
					int under = cache.MeasureCaretLocation( text, offset, font ) > localX ? offset - 1 : offset;
					if ( under >= 0 && under < text.Length && FormattedTextEditInfo.IsWordChar( text[ under ] ) )
						offset = under + 1;
				}

				if ( extendToGrapheme && offset < text.Length )
				{
					int[] starts = StringInfo.ParseCombiningCharacters( text );
					if ( Array.IndexOf( starts, offset ) < 0 )
					{
						int next = text.Length;
						foreach ( int graphemeStart in starts )
						{
							if ( graphemeStart > offset )
							{
								next = graphemeStart;
								break;
							}
						}

						offset = next;
					}
				}

				return Math.Min( offset, length );
			}
			finally
			{
				if ( disposeFont && null != font )
					font.Dispose( );

				cache.Dispose( );
			}
		}

		#endregion // SetNearestCaretPos / GetCaretPositionFromMouseLocation

		#region GetNodeCaretStartPosition / GetElementContainingCaretPosition

		/// <summary>
		/// Returns the caret position where the node starts; -1 if it is not in the value.
		/// </summary>
		internal int GetNodeCaretStartPosition( NodeBase node )
		{
			return this.CaretInfoCache.GetNodeStart( node );
		}

		/// <summary>
		/// Returns the first caret position that the element shows.
		/// </summary>
		private int GetElemCaretStart( SectionUIElement elem )
		{
			return this.GetNodeCaretStartPosition( elem.Node ) + elem.CaretRange.Start;
		}

		/// <summary>
		/// Returns the element that shows the caret stop at the caret position. When no element
		/// does, the element just after the position (preferNextElement) or just before it, or
		/// else the other one; null when there are no elements.
		/// </summary>
		internal SectionUIElement GetElementContainingCaretPosition( int caretPosition, bool preferNextElement )
		{
			SectionUIElement before = null;
			SectionUIElement after = null;
			int beforeEnd = int.MinValue;
			int afterStart = int.MaxValue;

			foreach ( SectionUIElement elem in this.ElemsWithCaretRanges )
			{
				int start = this.GetElemCaretStart( elem );
				int end = start + elem.CaretRange.Length;

				if ( start <= caretPosition && caretPosition < end )
					return elem;

				if ( end <= caretPosition && end > beforeEnd )
				{
					before = elem;
					beforeEnd = end;
				}

				if ( start > caretPosition && start < afterStart )
				{
					after = elem;
					afterStart = start;
				}
			}

			if ( preferNextElement )
				return null != after ? after : before;

			return null != before ? before : after;
		}

		#endregion // GetNodeCaretStartPosition / GetElementContainingCaretPosition

		#region GetCaretRect

		/// <summary>
		/// Returns the caret's rectangle at the caret position, in the control: after the stop
		/// before the position when an element shows it, else before the stop after it; an empty
		/// rectangle when nothing is laid out.
		/// </summary>
		private Rectangle GetCaretRect( int caretPosition )
		{
			SectionUIElement before = null;
			SectionUIElement after = null;
			SectionUIElement previous = null;
			int previousEnd = int.MinValue;

			foreach ( SectionUIElement elem in this.ElemsWithCaretRanges )
			{
				int start = this.GetElemCaretStart( elem );
				int end = start + elem.CaretRange.Length;

				if ( start < caretPosition && caretPosition <= end )
					before = elem;

				if ( null == after && start <= caretPosition && caretPosition < end )
					after = elem;

				if ( end <= caretPosition && end > previousEnd )
				{
					previous = elem;
					previousEnd = end;
				}
			}

			SectionUIElement caretElem = null != before ? before : ( null != after ? after : previous );

			if ( null == caretElem )
			{
				FormattedTextUIElement formattedTextElem = this.FormattedTextElem;
				if ( null == formattedTextElem )
					return Rectangle.Empty;

				Rectangle rect = formattedTextElem.RectInsideBorders;
				Font font = formattedTextElem.LinkLabelOwner.BaseFont;
				return new Rectangle( rect.X + 2, rect.Y, 1, null != font ? font.Height : Control.DefaultFont.Height );
			}

			int offset = Math.Max( 0, Math.Min( caretElem.CaretRange.Length, caretPosition - this.GetElemCaretStart( caretElem ) ) );
			int x = caretElem.Rect.X + this.GetCaretX( caretElem, offset );

			return new Rectangle( x, caretElem.Rect.Top, 1, caretElem.Rect.Height );
		}

		/// <summary>
		/// Returns the distance from the left of the element to the gap before its caret stop at
		/// the offset.
		/// </summary>
		private int GetCaretX( SectionUIElement elem, int offset )
		{
			TextSectionUIElement textElem = elem as TextSectionUIElement;

			if ( null == textElem )
				return elem.Rect.Width * offset / Math.Max( 1, elem.CaretRange.Length );

			PositionElementsCache cache = this.CreatePositionElementsCache( );
			bool disposeFont = false;
			Font font = null;

			try
			{
				font = cache.GetFont( elem.Node, out disposeFont );
				return cache.MeasureCaretLocation( textElem.Text, Math.Min( offset, textElem.Text.Length ), font );
			}
			finally
			{
				if ( disposeFont && null != font )
					font.Dispose( );

				cache.Dispose( );
			}
		}

		#endregion // GetCaretRect

		#region GetNodeFromPoint / GetSelectedNodes

		/// <summary>
		/// Returns the node of the type that the element at the point of the control shows, or
		/// that is an ancestor of its node; null if there is none.
		/// </summary>
		internal NodeBase GetNodeFromPoint( Point point, Type nodeType )
		{
			this.EnsureLayout( );

			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;
			if ( null == formattedTextElem )
				return null;

			UIElement elem = formattedTextElem.GetElementFromPoint( point, UIElementInputType.MouseClick );
			NodeBase node = FormattedTextUIStateInfo.GetNode( elem );

			return null != node ? node.GetAncestor( nodeType ) : null;
		}

		/// <summary>
		/// Returns the nodes of the caret stops that are selected (all their stops, or any with
		/// includePartiallySelected). With nothing selected and includePartiallySelected, the
		/// node of the stop before the caret (or after it, at the start).
		/// </summary>
		internal IEnumerable GetSelectedNodes( bool includePartiallySelected )
		{
			ArrayList nodes = new ArrayList( );
			int start = this.SelectionStart;
			int end = start + this.SelectionLength;

			if ( start == end )
			{
				if ( ! includePartiallySelected )
					return nodes;

				if ( start > 0 )
					start--;
				else
					end++;
			}

			this.RootNode.GetCaretStopNodes( start, end, includePartiallySelected, nodes, null );

			return nodes;
		}

		#endregion // GetNodeFromPoint / GetSelectedNodes

		#region GetSelectedValueAsString / DoesSelectionHaveContentOfType / GetCurrentStyle

		/// <summary>
		/// Returns the selection as markup, or as plain text when withoutFormatting is true.
		/// </summary>
		internal string GetSelectedValueAsString( bool withoutFormatting )
		{
			int start = this.SelectionStart;
			int end = start + this.SelectionLength;

			if ( start == end )
				return string.Empty;

			if ( withoutFormatting )
				return this.RootNode.GetCaretRangeText( start, end );

			return this.RootNode.CopyCaretRange( start, end ).GetText( false );
		}

		/// <summary>
		/// Returns true if the selection holds text (characters or spaces), or links.
		/// </summary>
		internal bool DoesSelectionHaveContentOfType( ContentType contentType )
		{
			if ( ! this.HasSelection )
				return false;

			foreach ( NodeBase node in this.GetSelectedNodes( true ) )
			{
				if ( ContentType.Text == contentType && ( node is NodeText || node is NodeNBSP ) )
					return true;

				if ( ContentType.Link == contentType && null != node.GetAncestor( typeof( NodeAnchor ) ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the style of the text at the start of the selection (before the caret at the
		/// end of the value).
		/// </summary>
		internal StyleInfo GetCurrentStyle( )
		{
			int offset;
			int start = this.SelectionStart;
			NodeBase node = this.RootNode.GetNodeOfCaretStop( start, out offset );

			if ( null == node && start > 0 )
				node = this.RootNode.GetNodeOfCaretStop( start - 1, out offset );

			return null != node ? node.GetInlineStyleResolved( ) : new StyleInfo( );
		}

		#endregion // GetSelectedValueAsString / DoesSelectionHaveContentOfType / GetCurrentStyle

		#region StartCaret / StopCaret

		/// <summary>
		/// Shows the caret in the control the value is edited in (through the editor's caret
		/// manager, which places the system caret).
		/// </summary>
		internal void StartCaret( )
		{
			if ( null == this.caretManager )
				this.caretManager = new EditorCaretManager( this.editor );

			Control control = this.OwnerControl;
			if ( this.caretManager.CurrentControl != control )
				this.caretManager.Activate( control );

			this.caretManager.ShowCursor = true;
			this.UpdateCaretRect( );
		}

		/// <summary>
		/// Hides the caret.
		/// </summary>
		internal void StopCaret( )
		{
			if ( null != this.caretManager )
				this.caretManager.ShowCursor = false;
		}

		/// <summary>
		/// Moves the caret manager's caret to the caret position, while it shows a caret.
		/// </summary>
		private void UpdateCaretRect( )
		{
			if ( null == this.caretManager || null == this.caretManager.CurrentControl )
				return;

			this.caretManager.CaretRect = this.GetCaretRect( this.caretPosition );
		}

		/// <summary>
		/// Releases the caret manager; called when the edit info is disposed.
		/// </summary>
		private void DisposeEditing( )
		{
			if ( null != this.caretManager )
			{
				this.caretManager.Dispose( );
				this.caretManager = null;
			}
		}

		#endregion // StartCaret / StopCaret

		#region Scrolling

		/// <summary>
		/// Scrolls the value so that the caret at the caret position is in view.
		/// </summary>
		internal void ScrollCaretPositionIntoView( int caretPosition )
		{
			Rectangle caret = this.GetCaretRect( this.ClampCaretPosition( caretPosition ) );
			if ( caret.IsEmpty )
				return;

			Rectangle view = this.ViewPort;
			Point delta = this.scrollDelta;

			if ( caret.Bottom > view.Bottom )
				delta.Y += caret.Bottom - view.Bottom;
			if ( caret.Top < view.Top )
				delta.Y -= view.Top - caret.Top;
			if ( caret.Right > view.Right )
				delta.X += caret.Right - view.Right;
			if ( caret.Left < view.Left )
				delta.X -= view.Left - caret.Left;

			this.ScrollDelta = delta;
			this.EnsureLayout( );
		}

		/// <summary>
		/// Scrolls the node into view, selecting it first when asked to.
		/// </summary>
		internal void ScrollNodeIntoView( NodeBase node, bool selectNode )
		{
			int start = this.GetNodeCaretStartPosition( node );
			if ( start < 0 )
				return;

			int end = start + node.CaretPositionCount;

			if ( selectNode )
			{
				this.pivotPosition = this.ClampCaretPosition( start );
				this.caretPosition = this.ClampCaretPosition( end );
				this.DirtyElem( false );
			}

			this.ScrollCaretPositionIntoView( end );
			this.ScrollCaretPositionIntoView( start );
		}

		/// <summary>
		/// Scrolls the value up or down by lines of the base font for the turn of the wheel,
		/// within the value's height.
		/// </summary>
		internal void OnMouseWheel( MouseEventArgs e )
		{
			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;
			if ( null == formattedTextElem || 0 == e.Delta )
				return;

			int lines = SystemInformation.MouseWheelScrollLines;
			if ( lines <= 0 )
				lines = DEFAULT_WHEEL_SCROLL_LINES;

			Font font = formattedTextElem.LinkLabelOwner.BaseFont;
			int lineHeight = null != font ? font.Height : Control.DefaultFont.Height;

			int y = this.scrollDelta.Y - e.Delta * lines * lineHeight / 120;
			y = Math.Max( 0, Math.Min( y, this.GetContentHeight( ) - this.ViewPort.Height ) );

			this.ScrollDelta = new Point( this.scrollDelta.X, y );
		}

		/// <summary>
		/// Returns the height of the laid out value, from its top to the bottom of its lowest
		/// element.
		/// </summary>
		private int GetContentHeight( )
		{
			this.EnsureLayout( );

			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;
			if ( null == formattedTextElem )
				return 0;

			int bottom = FormattedTextEditInfo.GetLowestBottom( formattedTextElem, formattedTextElem.Rect.Top );
			return bottom - formattedTextElem.Rect.Top;
		}

		private static int GetLowestBottom( UIElement elem, int bottom )
		{
			if ( ! elem.HasChildElements )
				return bottom;

			foreach ( UIElement child in elem.ChildElements )
				bottom = FormattedTextEditInfo.GetLowestBottom( child, Math.Max( bottom, child.Rect.Bottom ) );

			return bottom;
		}

		#endregion // Scrolling

		#region CreatePositionElementsCache

		/// <summary>
		/// Creates a measuring cache of the formatted text element (the caller disposes it).
		/// </summary>
		internal PositionElementsCache CreatePositionElementsCache( )
		{
			this.EnsureLayout( );

			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;
			return new PositionElementsCache( formattedTextElem.LinkLabelOwner, formattedTextElem );
		}

		#endregion // CreatePositionElementsCache

		#region EnsureLayout

		/// <summary>
		/// Positions the elements of the value if they are out of date.
		/// </summary>
		private void EnsureLayout( )
		{
			this.embeddableElem.VerifyChildElements( );
		}

		#endregion // EnsureLayout

		#endregion // Caret And Selection

		#region Editing

		#region ActionHistory

		/// <summary>
		/// The undo and redo history of the edit.
		/// </summary>
		private ActionHistory ActionHistory
		{
			get
			{
				if ( null == this.actionHistory )
					this.actionHistory = new ActionHistory( this );

				return this.actionHistory;
			}
		}

		#endregion // ActionHistory

		#region SetValue

		/// <summary>
		/// Replaces the value being edited, as an edit that can be undone. A value that is the
		/// caller's own instance is copied, so that editing does not change it.
		/// </summary>
		internal void SetValue( ParsedFormattedTextValue value, bool isSameInstance )
		{
			if ( null == value )
				throw new ArgumentNullException( "value" );

			this.BeginAtomicOperation( true );
			try
			{
				this.Value = isSameInstance ? value.Clone( ) : value;
				this.CaretInfoCache.Invalidate( );

				int position = this.ClampCaretPosition( this.caretPosition );
				this.caretPosition = position;
				this.pivotPosition = position;

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}
		}

		#endregion // SetValue

		#region MinimizeParseTree

		/// <summary>
		/// Makes the node tree of the value as small as it can be without changing its markup's
		/// meaning or its caret positions (see NodeBase.Minimize).
		/// </summary>
		internal void MinimizeParseTree( )
		{
			if ( this.RootNode.Minimize( ) )
				this.DirtyElem( true );
		}

		#endregion // MinimizeParseTree

		#region PerformAction

		/// <summary>
		/// Performs the action without shift or control; returns true if it was performed.
		/// </summary>
		internal bool PerformAction( FormattedLinkEditorAction action )
		{
			return this.PerformAction( action, false, false );
		}

		/// <summary>
		/// Performs the action; with shift, a caret movement extends the selection. Returns false
		/// if the action cannot be performed now (see CanPerformAction).
		/// </summary>
		internal bool PerformAction( FormattedLinkEditorAction action, bool shift, bool control )
		{
			if ( ! this.CanPerformAction( action, shift, control, true ) )
				return false;

			int caret = this.caretPosition;
			int start = this.SelectionStart;
			int end = start + this.SelectionLength;

			switch ( action )
			{
				case FormattedLinkEditorAction.Left:
					return this.MoveCaret( this.HasSelection && ! shift ? start : caret - 1, shift );

				case FormattedLinkEditorAction.Right:
					return this.MoveCaret( this.HasSelection && ! shift ? end : caret + 1, shift );

				case FormattedLinkEditorAction.WordLeft:
					return this.MoveCaret( this.GetWordLeft( caret ), shift );

				case FormattedLinkEditorAction.WordRight:
					return this.MoveCaret( this.GetWordRight( caret ), shift );

				case FormattedLinkEditorAction.Up:
				case FormattedLinkEditorAction.Down:
				case FormattedLinkEditorAction.PageUp:
				case FormattedLinkEditorAction.PageDown:
					return this.MoveCaret( this.GetVerticalCaretPosition( action ), shift );

				case FormattedLinkEditorAction.LineBegin:
					return this.MoveCaret( this.GetLineCaretPosition( false ), shift );

				case FormattedLinkEditorAction.LineEnd:
					return this.MoveCaret( this.GetLineCaretPosition( true ), shift );

				case FormattedLinkEditorAction.DocumentBegin:
					return this.MoveCaret( 0, shift );

				case FormattedLinkEditorAction.DocumentEnd:
					return this.MoveCaret( this.MaxCaretPosition, shift );

				case FormattedLinkEditorAction.SelectAll:
					this.pivotPosition = 0;
					return this.MoveCaret( this.MaxCaretPosition, true );

				case FormattedLinkEditorAction.Delete:
					this.ReplaceWith( this.HasSelection ? new Range( start, end - start ) : new Range( caret, 1 ), string.Empty );
					return true;

				case FormattedLinkEditorAction.Backspace:
					this.ReplaceWith( this.HasSelection ? new Range( start, end - start ) : new Range( caret - 1, 1 ), string.Empty );
					return true;

				case FormattedLinkEditorAction.InsertLineBreak:
					this.InsertValue( new NodeBreakLine( ), false );
					return true;

				case FormattedLinkEditorAction.Copy:
					this.CopyToClipboard( );
					return true;

				case FormattedLinkEditorAction.Cut:
					this.CopyToClipboard( );
					this.ReplaceSelectionWith( string.Empty );
					return true;

				case FormattedLinkEditorAction.Paste:
					return this.PasteFromClipboard( );

				case FormattedLinkEditorAction.Undo:
				case FormattedLinkEditorAction.Redo:
					return this.UndoRedo( FormattedLinkEditorAction.Undo == action );

				case FormattedLinkEditorAction.ToggleBold:
					return this.ToggleFormatting( typeof( NodeBold ), new NodeBold( ) );

				case FormattedLinkEditorAction.ToggleItalics:
					return this.ToggleFormatting( typeof( NodeItalics ), new NodeItalics( ) );

				case FormattedLinkEditorAction.ToggleUnderline:
					return this.ToggleFormatting( typeof( NodeUnderline ), new NodeUnderline( ) );
			}

			return false;
		}

		#endregion // PerformAction

		#region CanPerformAction

		/// <summary>
		/// Returns true if the action can be performed now, the value not being read-only.
		/// </summary>
		internal bool CanPerformAction( FormattedLinkEditorAction action )
		{
			return this.CanPerformAction( action, false, false, true );
		}

		/// <summary>
		/// Returns true if the action can be performed now: copying needs a selection, cutting
		/// and formatting need one on a value that may change, deleting needs something to
		/// delete, pasting something on the clipboard, undo and redo an edit in the history.
		/// With checkReadOnly, nothing that changes the value can be performed while the value
		/// is read-only. Moving the caret can always be performed.
		/// </summary>
		internal bool CanPerformAction( FormattedLinkEditorAction action, bool shift, bool control, bool checkReadOnly )
		{
			bool editable = ! checkReadOnly || ! this.ReadOnly;

			switch ( action )
			{
				case FormattedLinkEditorAction.Copy:
					return this.HasSelection;

				case FormattedLinkEditorAction.Cut:
				case FormattedLinkEditorAction.ToggleBold:
				case FormattedLinkEditorAction.ToggleItalics:
				case FormattedLinkEditorAction.ToggleUnderline:
					return editable && this.HasSelection;

				case FormattedLinkEditorAction.Delete:
					return editable && ( this.HasSelection || this.caretPosition < this.MaxCaretPosition );

				case FormattedLinkEditorAction.Backspace:
					return editable && ( this.HasSelection || this.caretPosition > 0 );

				case FormattedLinkEditorAction.InsertLineBreak:
					return editable;

				case FormattedLinkEditorAction.Paste:
					return editable && FormattedTextEditInfo.CanPaste;

				case FormattedLinkEditorAction.Undo:
					return editable && this.ActionHistory.CanUndo;

				case FormattedLinkEditorAction.Redo:
					return editable && this.ActionHistory.CanRedo;

				case FormattedLinkEditorAction.SelectAll:
					return this.MaxCaretPosition > 0;
			}

			return true;
		}

		#endregion // CanPerformAction

		#region ProcessKeyPress

		/// <summary>
		/// Types the character of the key press over the selection. Returns true if it was
		/// typed; control characters (Enter, Backspace, Ctrl+ keys) are left to the key
		/// actions.
		/// </summary>
		internal bool ProcessKeyPress( KeyPressEventArgs e )
		{
			char c = e.KeyChar;

			if ( c < ' ' || '\x7f' == c || this.ReadOnly )
				return false;

			this.ReplaceSelectionWith( c.ToString( ) );
			return true;
		}

		#endregion // ProcessKeyPress

		#region Caret Movement

		/// <summary>
		/// Moves the caret to the caret position, extending the selection or leaving nothing
		/// selected, and scrolls it into view.
		/// </summary>
		private bool MoveCaret( int caretPosition, bool extendSelection )
		{
			this.BeginAtomicOperation( false );
			try
			{
				this.caretPosition = this.ClampCaretPosition( caretPosition );
				if ( ! extendSelection )
					this.pivotPosition = this.caretPosition;

				this.DirtyElem( false, true );
			}
			finally
			{
				this.EndAtomicOperation( false );
			}

			return true;
		}

		/// <summary>
		/// Returns true for a character of a word.
		/// </summary>
		private static bool IsWordChar( char c )
		{
			return char.IsLetterOrDigit( c ) || '_' == c;
		}

		/// <summary>
		/// The kind of a caret stop for moving by words: 0 for white space (and line breaks),
		/// 1 for a character of a word, 2 for anything else.
		/// </summary>
		private static int GetStopKind( char c )
		{
			if ( char.IsWhiteSpace( c ) )
				return 0;

			return FormattedTextEditInfo.IsWordChar( c ) ? 1 : 2;
		}

		/// <summary>
		/// Returns the start of the word before the caret position: white space is skipped back,
		/// then the stops of the kind before it.
		/// </summary>
		private int GetWordLeft( int position )
		{
			string stops = this.CaretInfoCache.StopChars;
			position = Math.Min( position, stops.Length );

			while ( position > 0 && 0 == FormattedTextEditInfo.GetStopKind( stops[ position - 1 ] ) )
				position--;

			if ( position > 0 )
			{
				int kind = FormattedTextEditInfo.GetStopKind( stops[ position - 1 ] );
				while ( position > 0 && kind == FormattedTextEditInfo.GetStopKind( stops[ position - 1 ] ) )
					position--;
			}

			return position;
		}

		/// <summary>
		/// Returns the start of the word after the caret position: the stops of the kind at the
		/// position are skipped, then the white space after them.
		/// </summary>
		private int GetWordRight( int position )
		{
			string stops = this.CaretInfoCache.StopChars;
			position = Math.Max( 0, position );

			if ( position < stops.Length )
			{
				int kind = FormattedTextEditInfo.GetStopKind( stops[ position ] );
				if ( 0 != kind )
				{
					while ( position < stops.Length && kind == FormattedTextEditInfo.GetStopKind( stops[ position ] ) )
						position++;
				}
			}

			while ( position < stops.Length && 0 == FormattedTextEditInfo.GetStopKind( stops[ position ] ) )
				position++;

			return position;
		}

		/// <summary>
		/// Returns the caret position on the line above or below the caret (Up, Down), or a view
		/// higher or lower (PageUp, PageDown), nearest the caret horizontally. Where there is no
		/// line above or below, the caret stays.
		/// </summary>
		private int GetVerticalCaretPosition( FormattedLinkEditorAction action )
		{
			Rectangle caret = this.GetCaretRect( this.caretPosition );
			if ( caret.IsEmpty )
				return this.caretPosition;

			bool up = FormattedLinkEditorAction.Up == action || FormattedLinkEditorAction.PageUp == action;
			int targetY;

			if ( FormattedLinkEditorAction.PageUp == action || FormattedLinkEditorAction.PageDown == action )
			{
				int page = Math.Max( caret.Height, this.ViewPort.Height );
				targetY = caret.Top + caret.Height / 2 + ( up ? -page : page );
			}
			else
			{
				// The nearest line above or below: the element whose middle is nearest beyond the
				// caret.
				SectionUIElement lineElem = null;

				foreach ( SectionUIElement elem in this.ElemsWithCaretRanges )
				{
					int middle = elem.Rect.Top + elem.Rect.Height / 2;
					bool beyond = up ? middle < caret.Top : middle >= caret.Bottom;

					if ( beyond && ( null == lineElem || ( up ? middle > lineElem.Rect.Top + lineElem.Rect.Height / 2 : middle < lineElem.Rect.Top + lineElem.Rect.Height / 2 ) ) )
						lineElem = elem;
				}

				if ( null == lineElem )
					return this.caretPosition;

				targetY = lineElem.Rect.Top + lineElem.Rect.Height / 2;
			}

			return this.GetCaretPositionFromPoint( new Point( caret.X, targetY ), false, false );
		}

		/// <summary>
		/// Returns the first caret position of the caret's line, or the last (lineEnd).
		/// </summary>
		private int GetLineCaretPosition( bool lineEnd )
		{
			Rectangle caret = this.GetCaretRect( this.caretPosition );
			if ( caret.IsEmpty )
				return this.caretPosition;

			int result = -1;
			FilterVerticallyConainedElements onLine = new FilterVerticallyConainedElements( caret, false );

			foreach ( SectionUIElement elem in this.ElemsWithCaretRanges )
			{
				if ( ! onLine.MeetsCriteria( elem ) )
					continue;

				int start = this.GetElemCaretStart( elem );
				int end = start + elem.CaretRange.Length;

				if ( lineEnd )
					result = Math.Max( result, end );
				else if ( result < 0 || start < result )
					result = start;
			}

			return result < 0 ? this.caretPosition : result;
		}

		#endregion // Caret Movement

		#region ReplaceSelectionWith / ReplaceWith

		/// <summary>
		/// Replaces the selection with the plain text (its line ends become line breaks); the
		/// caret goes after it.
		/// </summary>
		internal void ReplaceSelectionWith( string text )
		{
			this.ReplaceWith( new Range( this.SelectionStart, this.SelectionLength ), text );
		}

		/// <summary>
		/// Replaces the caret stops of the range with the plain text, as one edit; the text takes
		/// the formatting of the first character it replaces, or of what it follows. The caret
		/// goes after the text, with nothing selected.
		/// </summary>
		internal void ReplaceWith( Range range, string text )
		{
			int start = this.ClampCaretPosition( range.Start );
			int end = this.ClampCaretPosition( range.End );

			this.BeginAtomicOperation( true );
			try
			{
				int inserted = this.RootNode.ReplaceCaretRange( start, end, text );

				this.caretPosition = start + inserted;
				this.pivotPosition = this.caretPosition;

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}
		}

		#endregion // ReplaceSelectionWith / ReplaceWith

		#region InsertValue

		/// <summary>
		/// Replaces the selection with the content of the markup, as one edit; markup that does
		/// not parse goes in as plain text. The caret goes after it.
		/// </summary>
		internal void InsertValue( string markup )
		{
			NodeRoot fragment = null;

			try
			{
				fragment = Parser.Parse( markup );
			}
			catch ( Exception )
			{
			}

			if ( null == fragment )
			{
				this.ReplaceSelectionWith( markup );
				return;
			}

			this.BeginAtomicOperation( true );
			try
			{
				int start = this.SelectionStart;
				this.RootNode.DeleteCaretRange( start, start + this.SelectionLength, false );

				int position = start;
				NodeBase previous = null;

				while ( fragment.HasChildNodes )
				{
					NodeBase node = fragment.FirstChildNode;

					if ( null == previous )
						this.RootNode.InsertNodeAt( start, node );
					else
						previous.InsertSiblingAfter( node );

					position += node.CaretPositionCount;
					previous = node;
				}

				this.caretPosition = position;
				this.pivotPosition = position;

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}
		}

		/// <summary>
		/// Replaces the selection with the node, as one edit; the node is selected when asked
		/// to, else the caret goes after it.
		/// </summary>
		internal void InsertValue( NodeBase node, bool selectNode )
		{
			if ( null == node )
				throw new ArgumentNullException( "node" );

			this.BeginAtomicOperation( true );
			try
			{
				int start = this.SelectionStart;
				this.RootNode.DeleteCaretRange( start, start + this.SelectionLength, false );
				this.RootNode.InsertNodeAt( start, node );

				int end = start + node.CaretPositionCount;
				this.pivotPosition = selectNode ? start : end;
				this.caretPosition = end;

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}
		}

		#endregion // InsertValue

		#region Formatting

		/// <summary>
		/// Toggles the formatting of the node type on the selection, as one edit: when all its
		/// text has it, it is taken off, else the selection is wrapped in copies of the node.
		/// The selection stays.
		/// </summary>
		private bool ToggleFormatting( Type nodeType, NodeBase prototype )
		{
			if ( ! this.HasSelection )
				return false;

			int start = this.SelectionStart;
			int end = start + this.SelectionLength;

			this.BeginAtomicOperation( true );
			try
			{
				NodeRoot root = this.RootNode;

				if ( root.AreCaretStopsInside( start, end, nodeType ) )
					root.UnwrapCaretRange( start, end, nodeType );
				else
					root.WrapCaretRange( start, end, prototype );

				root.Minimize( );

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}

			return true;
		}

		/// <summary>
		/// Applies the style (a style string) as one edit: to the blocks of the selection (or of
		/// the caret) when toParagraph is true, else to the selected content.
		/// </summary>
		internal void ApplyStyle( string style, bool toParagraph )
		{
			StyleInfo styleInfo = StyleInfo.Parse( style );
			if ( null == styleInfo )
				return;

			this.BeginAtomicOperation( true );
			try
			{
				if ( toParagraph )
				{
					ArrayList blocks = new ArrayList( );

					foreach ( NodeBase node in this.GetSelectedNodes( true ) )
					{
						NodeBlock block = node.BlockNode;
						if ( null != block && ! blocks.Contains( block ) )
							blocks.Add( block );
					}

					if ( 0 == blocks.Count )
						blocks.Add( this.RootNode );

					foreach ( NodeBlock block in blocks )
						StyleInfo.CopyStyle( block.Style, styleInfo );
				}
				else if ( this.HasSelection )
				{
					int start = this.SelectionStart;
					this.RootNode.ApplyStyleToCaretRange( start, start + this.SelectionLength, styleInfo );
					this.RootNode.Minimize( );
				}

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}
		}

		/// <summary>
		/// Clears the style attributes from the selected content, as one edit.
		/// </summary>
		internal void ClearStyleAttributes( string[] attributeNames )
		{
			if ( null == attributeNames || ! this.HasSelection )
				return;

			this.BeginAtomicOperation( true );
			try
			{
				int start = this.SelectionStart;
				this.RootNode.ClearStyleAttributesInCaretRange( start, start + this.SelectionLength, attributeNames );
				this.RootNode.Minimize( );

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}
		}

		/// <summary>
		/// Returns true if the selection can become a link: something is selected, the value may
		/// change, and the selection holds no link already.
		/// </summary>
		internal bool CanMakeSelectionIntoLink( )
		{
			return this.HasSelection && ! this.ReadOnly && ! this.DoesSelectionHaveContentOfType( ContentType.Link );
		}

		/// <summary>
		/// Makes the selection into a link with the attributes of the anchor markup (its content
		/// is not used), as one edit. Returns false if it cannot be done or the markup holds no
		/// anchor.
		/// </summary>
		internal bool MakeSelectionIntoLink( string anchorMarkup )
		{
			if ( ! this.CanMakeSelectionIntoLink( ) )
				return false;

			NodeAnchor anchor = null;

			try
			{
				anchor = FormattedTextUtils.ParseToNode( anchorMarkup ) as NodeAnchor;
			}
			catch ( Exception )
			{
			}

			if ( null == anchor )
				return false;

			this.BeginAtomicOperation( true );
			try
			{
				int start = this.SelectionStart;
				this.RootNode.WrapCaretRange( start, start + this.SelectionLength, anchor.CloneShallow( ) );
				this.RootNode.Minimize( );

				this.DirtyElem( true, true );
			}
			finally
			{
				this.EndAtomicOperation( true );
			}

			return true;
		}

		#endregion // Formatting

		#region Clipboard

		/// <summary>
		/// Puts the selection on the clipboard as markup and as plain text. A copy is kept in the
		/// process too, for when the clipboard cannot be used.
		/// </summary>
		private void CopyToClipboard( )
		{
			string markup = this.GetSelectedValueAsString( false );
			string text = this.GetSelectedValueAsString( true );

			FormattedTextEditInfo.copiedMarkup = markup;
			FormattedTextEditInfo.copiedText = text;

			try
			{
				DataObject data = new DataObject( );
				data.SetData( CLIPBOARD_FORMAT_MARKUP, markup );
				data.SetData( DataFormats.UnicodeText, text );
				Clipboard.SetDataObject( data, false );
			}
			catch ( Exception )
			{
				// The copy kept in the process stands in for the clipboard.
			}
		}

		/// <summary>
		/// Replaces the selection with what is on the clipboard: its markup when it has the
		/// editor's, else its text. When the clipboard cannot be read, holds nothing, or holds
		/// only the text of the last copy, the last copy's markup is taken.
		/// </summary>
		private bool PasteFromClipboard( )
		{
			string markup = null;
			string text = null;

			try
			{
				IDataObject data = Clipboard.GetDataObject( );
				if ( null != data )
				{
					markup = data.GetData( CLIPBOARD_FORMAT_MARKUP ) as string;
					text = data.GetData( DataFormats.UnicodeText ) as string;
					if ( null == text )
						text = data.GetData( DataFormats.Text ) as string;
				}
			}
			catch ( Exception )
			{
			}

			if ( null == markup && ( null == text || text == FormattedTextEditInfo.copiedText ) )
			{
				markup = FormattedTextEditInfo.copiedMarkup;
				if ( null == text )
					text = FormattedTextEditInfo.copiedText;
			}

			if ( null != markup )
				this.InsertValue( markup );
			else if ( null != text )
				this.ReplaceSelectionWith( text );
			else
				return false;

			return true;
		}

		/// <summary>
		/// Returns true if there is something to paste: text on the clipboard or a copy kept in
		/// the process.
		/// </summary>
		private static bool CanPaste
		{
			get
			{
				if ( null != FormattedTextEditInfo.copiedMarkup )
					return true;

				try
				{
					return Clipboard.ContainsText( ) || Clipboard.ContainsData( CLIPBOARD_FORMAT_MARKUP );
				}
				catch ( Exception )
				{
					return false;
				}
			}
		}

		#endregion // Clipboard

		#region UndoRedo

		/// <summary>
		/// Undoes the last edit, or redoes the last undone one, restoring its snapshot of the
		/// value, caret, pivot and scroll position. An atomic operation around it records no
		/// edit of its own.
		/// </summary>
		private bool UndoRedo( bool undo )
		{
			this.BeginAtomicOperation( false );
			try
			{
				this.pendingUndoAction = null;
				this.pendingUndoMarkup = null;

				bool performed = undo ? this.ActionHistory.Undo( this ) : this.ActionHistory.Redo( this );

				this.DirtyElem( true, true );

				return performed;
			}
			finally
			{
				this.EndAtomicOperation( false );
			}
		}

		#endregion // UndoRedo

		#region DirtyElem

		/// <summary>
		/// Draws the value again.
		/// </summary>
		internal void DirtyElem( )
		{
			this.DirtyElem( false, false );
		}

		/// <summary>
		/// Lays the value out and draws it again; reparse tells that its nodes have changed.
		/// </summary>
		internal void DirtyElem( bool reparse )
		{
			this.DirtyElem( reparse, false );
		}

		/// <summary>
		/// Lays the value out and draws it again, scrolling the caret into view when asked to;
		/// reparse tells that its nodes have changed. In an atomic operation this waits for its
		/// end.
		/// </summary>
		internal void DirtyElem( bool reparse, bool scrollCaretIntoView )
		{
			if ( reparse )
			{
				this.CaretInfoCache.Invalidate( );
				this.pendingTextChanged = true;
			}

			this.pendingDirty = true;
			if ( scrollCaretIntoView )
				this.pendingScrollCaretIntoView = true;

			if ( 0 == this.atomicOperationDepth )
				this.FlushPendingChanges( );
		}

		/// <summary>
		/// Does what the changes made since the last flush need: a changed tree is minimized, the
		/// elements are laid out again, the caret is kept within the value, scrolled into view
		/// and placed, and the spell checker is told of changed text.
		/// </summary>
		private void FlushPendingChanges( )
		{
			bool dirty = this.pendingDirty;
			bool scroll = this.pendingScrollCaretIntoView;
			bool textChanged = this.pendingTextChanged;

			this.pendingDirty = false;
			this.pendingScrollCaretIntoView = false;
			this.pendingTextChanged = false;

			if ( ! dirty )
				return;

			// Edits cut texts and may leave empty nodes: the tree is kept small (its caret
			// positions stay).
			if ( textChanged && this.RootNode.Minimize( ) )
				this.CaretInfoCache.Invalidate( );

			this.caretPosition = this.ClampCaretPosition( this.caretPosition );
			this.pivotPosition = this.ClampCaretPosition( this.pivotPosition );

			this.embeddableElem.DirtyChildElements( );
			if ( null != this.FormattedTextElem )
				this.FormattedTextElem.DirtyChildElements( );

			if ( scroll )
				this.ScrollCaretPositionIntoView( this.caretPosition );

			this.UpdateCaretRect( );

			if ( textChanged && null != this.spellCheckerTarget )
				this.spellCheckerTarget.RaiseTextChanged( );
		}

		#endregion // DirtyElem

		#region Atomic Operations

		/// <summary>
		/// Starts an operation whose changes land as one: the elements are laid out once, at its
		/// end.
		/// </summary>
		internal void BeginAtomicOperation( )
		{
			this.BeginAtomicOperation( false );
		}

		/// <summary>
		/// Starts an operation whose changes land as one. With doUndoRedoVersioning, a snapshot
		/// of the value, caret and scroll position is taken (unless an enclosing operation has
		/// one), to be recorded as one undo step at the end.
		/// </summary>
		internal void BeginAtomicOperation( bool doUndoRedoVersioning )
		{
			this.atomicOperationDepth++;

			if ( doUndoRedoVersioning && null == this.pendingUndoAction )
			{
				this.pendingUndoAction = ActionFactory.SnapshotAction.TakeSnapshot( this.ActionHistory, this );
				this.pendingUndoMarkup = this.value.ToString( );
			}
		}

		/// <summary>
		/// Ends an operation started by BeginAtomicOperation.
		/// </summary>
		internal void EndAtomicOperation( )
		{
			this.EndAtomicOperation( false );
		}

		/// <summary>
		/// Ends an operation started by BeginAtomicOperation. At the end of the outermost one,
		/// with doUndoRedoVersioning, the snapshot taken is recorded as an undo step if the
		/// value's markup has changed since; then the changes are laid out.
		/// </summary>
		internal void EndAtomicOperation( bool doUndoRedoVersioning )
		{
			if ( this.atomicOperationDepth <= 0 )
				return;

			if ( --this.atomicOperationDepth > 0 )
				return;

			ActionFactory.SnapshotAction undoAction = this.pendingUndoAction;
			string markup = this.pendingUndoMarkup;

			this.pendingUndoAction = null;
			this.pendingUndoMarkup = null;

			if ( doUndoRedoVersioning && null != undoAction && markup != this.value.ToString( ) )
				this.ActionHistory.AddUndoAction( undoAction );

			this.FlushPendingChanges( );
		}

		#endregion // Atomic Operations

		#endregion // Editing
	}
}
