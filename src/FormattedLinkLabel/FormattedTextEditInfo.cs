#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The state of a FormattedLinkEditor while one of its elements is in edit mode: the value
	/// being edited, the element that shows it and the mouse state the display side needs. The
	/// editing members (caret, selection, actions) are in FormattedTextEditInfo.Editing.cs.
	/// </summary>
	public partial class FormattedTextEditInfo : IDisposable
	{
		#region Private Members

		private FormattedLinkEmbeddableUIElement embeddableElem;
		private FormattedLinkEditor editor;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;
		private ParsedFormattedTextValue value;
		private UIElement caretElement = null;
		private SpellCheckerTarget spellCheckerTarget = null;
		private EditContextMenu contextMenu = null;
		private bool isDragging = false;
		private bool disposed = false;

		/// <summary>
		/// Set when the selection is changed from outside the element (by the handlers of a
		/// mouse press, say), so that the press does not start a drag that would change it.
		/// </summary>
		internal bool selectionChangedExternallyFlag = false;

		/// <summary>
		/// Set when the press that put the editor in edit mode was on a link: the click that
		/// follows opens the link.
		/// </summary>
		internal bool processNextLinkClick = false;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the edit info of the element being edited. The value edited is a copy of the
		/// value the element shows, so the owner's value is untouched until it is taken back.
		/// </summary>
		internal FormattedTextEditInfo( FormattedLinkEmbeddableUIElement embeddableElem )
		{
			if ( null == embeddableElem )
				throw new ArgumentNullException( "embeddableElem" );

			this.embeddableElem = embeddableElem;
			this.editor = (FormattedLinkEditor)embeddableElem.Editor;
			this.owner = embeddableElem.Owner;
			this.ownerContext = embeddableElem.OwnerContext;

			ParsedFormattedTextValue shownValue = embeddableElem.ParsedValue;
			this.value = null != shownValue ? shownValue.Clone( ) : new ParsedFormattedTextValue( string.Empty );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The owner of the value being edited.
		/// </summary>
		internal EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Tells the owner which value is being edited.
		/// </summary>
		internal object OwnerContext
		{
			get { return this.ownerContext; }
		}

		/// <summary>
		/// The editor.
		/// </summary>
		internal FormattedLinkEditor Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// The editor's element being edited.
		/// </summary>
		internal FormattedLinkEmbeddableUIElement EmbeddableElem
		{
			get { return this.embeddableElem; }
		}

		/// <summary>
		/// The formatted text element that shows the value being edited.
		/// </summary>
		internal FormattedTextUIElement FormattedTextElem
		{
			get { return this.embeddableElem.FormattedTextElem; }
		}

		/// <summary>
		/// The value being edited. Setting it shows the new value.
		/// </summary>
		internal ParsedFormattedTextValue Value
		{
			get
			{
				return this.value;
			}
			set
			{
				if ( null == value )
					throw new ArgumentNullException( "value" );

				this.value = value;
				this.embeddableElem.DirtyChildElements( );
			}
		}

		/// <summary>
		/// The root node of the value being edited.
		/// </summary>
		internal NodeRoot RootNode
		{
			get { return this.value.RootNode; }
		}

		/// <summary>
		/// The element that draws the caret; null while there is none.
		/// </summary>
		internal UIElement CaretElement
		{
			get { return this.caretElement; }
		}

		/// <summary>
		/// Returns true once a spell checker target has been made for the value.
		/// </summary>
		internal bool HasSpellCheckerTarget
		{
			get { return null != this.spellCheckerTarget; }
		}

		/// <summary>
		/// Returns true while the mouse is dragged with the left button down, from a press that
		/// started a drag.
		/// </summary>
		internal bool IsDragging
		{
			get { return this.isDragging; }
		}

		/// <summary>
		/// Returns true while the control the value is edited in has the focus.
		/// </summary>
		internal bool IsFocused
		{
			get
			{
				Control control = this.OwnerControl;
				return null != control && control.Focused;
			}
		}

		/// <summary>
		/// The control the value is edited in, as the owner gives it; null without an owner.
		/// </summary>
		private Control OwnerControl
		{
			get { return null != this.owner ? this.owner.GetControl( this.ownerContext ) : null; }
		}

		#endregion // Properties

		#region ResolveCursor

		/// <summary>
		/// The cursor over the value being edited: the text cursor.
		/// </summary>
		internal Cursor ResolveCursor( )
		{
			return Cursors.IBeam;
		}

		#endregion // ResolveCursor

		#region Mouse

		/// <summary>
		/// A press starts a drag: the caret goes to the press and the selection is anchored there.
		/// </summary>
		internal void OnDragStart( Point mousePos )
		{
			this.SetNearestCaretPos( mousePos, false, false );
			this.isDragging = true;
		}

		/// <summary>
		/// While dragging, the selection runs from where the drag started to the mouse.
		/// </summary>
		internal void OnDragMove( Point mousePos )
		{
			if ( ! this.isDragging )
				return;

			this.CaretPosition = this.GetCaretPositionFromPoint( mousePos, false, false );
		}

		/// <summary>
		/// The release ends the drag with the selection up to the release.
		/// </summary>
		internal void OnDragEnd( Point mousePos )
		{
			this.OnDragMove( mousePos );
			this.isDragging = false;
		}

		/// <summary>
		/// Ends the drag where the selection is.
		/// </summary>
		internal void OnDragCancel( )
		{
			this.isDragging = false;
		}

		/// <summary>
		/// A double click with the left button selects the word at the mouse.
		/// </summary>
		internal void OnDoubleClick( UIElement elem, Point mousePos, MouseButtons button )
		{
			if ( MouseButtons.Left != button )
				return;

			this.SetNearestCaretPos( mousePos, true, false );
			this.PerformAction( FormattedLinkEditorAction.WordLeft, false, false );
			this.PerformAction( FormattedLinkEditorAction.WordRight, true, false );
		}

		/// <summary>
		/// Shows the editor's context menu at the point of the control the value is edited in.
		/// </summary>
		internal void ShowContextMenu( Point location )
		{
			Control control = this.OwnerControl;

			if ( null == control || FormattedTextMenuItems.None == this.editor.ContextMenuItems )
				return;

			if ( null == this.contextMenu )
				this.contextMenu = new EditContextMenu( this.editor );

			this.contextMenu.Show( control, location );
		}

		#endregion // Mouse

		#region Dispose

		/// <summary>
		/// Releases the caret manager and the context menu of the edit info.
		/// </summary>
		public void Dispose( )
		{
			if ( this.disposed )
				return;

			this.disposed = true;

			this.DisposeEditing( );

			if ( null != this.contextMenu )
			{
				this.contextMenu.Dispose( );
				this.contextMenu = null;
			}
		}

		#endregion // Dispose

		#region Range

		/// <summary>
		/// A range of caret positions: a start and a length.
		/// </summary>
		internal class Range
		{
			private int start;
			private int length;

			/// <summary>
			/// Creates the range of the length from the start.
			/// </summary>
			internal Range( int start, int length )
			{
				this.start = start;
				this.length = length;
			}

			/// <summary>
			/// The first caret position of the range.
			/// </summary>
			internal int Start
			{
				get { return this.start; }
			}

			/// <summary>
			/// The number of caret positions of the range.
			/// </summary>
			internal int Length
			{
				get { return this.length; }
			}

			/// <summary>
			/// The caret position after the range.
			/// </summary>
			internal int End
			{
				get { return this.start + this.length; }
			}
		}

		#endregion // Range
	}
}
