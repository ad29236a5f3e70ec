using System;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The element a FormattedLinkEditor creates to show an owner's value: it parses the value
	/// the way the editor treats values and shows it in a formatted text element inside its
	/// borders. In edit mode it shows the value being edited.
	/// </summary>
	public class FormattedLinkEmbeddableUIElement : EmbeddableUIElementBase
	{
		#region Private Members

		private FormattedTextUIElement formattedTextElem = null;
		private LinkEditorInfo linkEditorInfo = null;
		private ParsedFormattedTextValue parsedValue = null;
		private object parsedOwnerValue = null;
		private bool isParsedValueValid = false;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the element of the editor for the owner's value.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="owner">The owner of the value.</param>
		/// <param name="editor">The editor that creates the element.</param>
		/// <param name="ownerContext">Tells the owner which value is meant.</param>
		/// <param name="includeEditElements">True to show the elements used in edit mode.</param>
		/// <param name="reserveSpaceForEditElements">True to keep room for those elements.</param>
		/// <param name="drawOuterBorders">True to draw the owner's borders around the element.</param>
		/// <param name="isToolTip">True when the element is shown in a tool tip.</param>
		public FormattedLinkEmbeddableUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, FormattedLinkEditor editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Sets the owner, editor and settings of the element; the value is parsed again the next
		/// time the element is positioned.
		/// </summary>
		public override void Initialize( EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
		{
			base.Initialize( owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );

			// The formatted text element keeps the same owner object, so it is updated in place.
			FormattedLinkEditor linkEditor = editor as FormattedLinkEditor;
			if ( null != this.linkEditorInfo && null != linkEditor )
				this.linkEditorInfo.Initialize( linkEditor, owner, ownerContext );

			this.isParsedValueValid = false;
		}

		#endregion // Initialize

		#region Properties

		/// <summary>
		/// The owner of the formatted text the element shows.
		/// </summary>
		internal LinkEditorInfo LinkEditorInfo
		{
			get
			{
				if ( null == this.linkEditorInfo )
					this.linkEditorInfo = new LinkEditorInfo( (FormattedLinkEditor)this.Editor, this.Owner, this.OwnerContext, this );

				return this.linkEditorInfo;
			}
		}

		/// <summary>
		/// The edit info of the editor while this element is the one being edited; else null.
		/// </summary>
		internal FormattedTextEditInfo EditInfo
		{
			get
			{
				FormattedLinkEditor editor = this.Editor as FormattedLinkEditor;
				return null != editor && this.IsInEditMode ? editor.EditInfo : null;
			}
		}

		/// <summary>
		/// The formatted text element that shows the value, once the element has been positioned.
		/// </summary>
		internal FormattedTextUIElement FormattedTextElem
		{
			get
			{
				return this.formattedTextElem;
			}
		}

		/// <summary>
		/// The owner's value parsed by the editor; parsed again only when the owner's value is
		/// another object.
		/// </summary>
		internal ParsedFormattedTextValue ParsedValue
		{
			get
			{
				object ownerValue = null != this.Owner ? this.Owner.GetValue( this.OwnerContext ) : null;

				if ( ! this.isParsedValueValid || ! Object.Equals( ownerValue, this.parsedOwnerValue ) )
				{
					System.Exception error;
					FormattedLinkEditor editor = (FormattedLinkEditor)this.Editor;

					this.parsedValue = editor.ParseValue( ownerValue, this.Owner, this.OwnerContext, true, out error );
					this.parsedOwnerValue = ownerValue;
					this.isParsedValueValid = true;
				}

				return this.parsedValue;
			}
		}

		#endregion // Properties

		#region SyncOwnerInfo

		/// <summary>
		/// Takes the owner's value again, parsing it afresh when asked to, and positions the
		/// element again.
		/// </summary>
		internal void SyncOwnerInfo( bool reparseValue )
		{
			if ( reparseValue )
				this.isParsedValueValid = false;

			this.PositionChildElements( );
			this.DirtyChildElements( );
		}

		#endregion // SyncOwnerInfo

		#region PositionChildElements

		/// <summary>
		/// Shows the value (the edited one in edit mode) in a formatted text element that fills the
		/// element inside its borders (from the scroll position of the value being edited).
		/// </summary>
		protected override void PositionChildElements( )
		{
			if ( null == this.formattedTextElem )
				this.formattedTextElem = new FormattedTextUIElement( this );

			FormattedTextEditInfo editInfo = this.EditInfo;
			this.formattedTextElem.Value = null != editInfo ? editInfo.Value : this.ParsedValue;

			// A value being edited may be scrolled: the formatted text element starts that far up
			// and left, and is that much taller and wider, so the part in view fills this element.
			Rectangle rect = this.RectInsideBorders;
			if ( null != editInfo )
			{
				Point scroll = editInfo.ScrollDelta;
				rect = new Rectangle( rect.X - scroll.X, rect.Y - scroll.Y, rect.Width + scroll.X, rect.Height + scroll.Y );
			}

			this.formattedTextElem.Rect = rect;

			this.ChildElements.Clear( );
			this.ChildElements.Add( this.formattedTextElem );
		}

		#endregion // PositionChildElements
	}
}
