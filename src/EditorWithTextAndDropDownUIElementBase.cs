using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// An embeddable element that shows its value as text, with room for parts of its own
	/// placed before and after the text by <see cref="PositionElements"/>.
	/// </summary>
	public abstract class EditorWithTextAndDropDownUIElementBase : EmbeddableUIElementBase
	{
		private EditorWithTextUIElement textElement;

		/// <summary>
		/// Creates the element of the editor for the owner's value.
		/// </summary>
		protected EditorWithTextAndDropDownUIElementBase( UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		/// <summary>
		/// Returns true if <see cref="PositionElements"/> is called to place the element's own
		/// parts; false by default.
		/// </summary>
		protected virtual bool InvokePositionElements
		{
			get { return false; }
		}

		/// <summary>
		/// Places the element's own parts in the given phase and returns the rectangle left for
		/// the text (before it) or for what follows (after it).
		/// </summary>
		/// <param name="workRect">The room left.</param>
		/// <param name="phase">Whether the text element is placed yet.</param>
		/// <param name="oldElements">The child elements before this layout, for reuse.</param>
		protected virtual Rectangle PositionElements( Rectangle workRect, ChildElementPhase phase, UIElementsCollection oldElements )
		{
			return workRect;
		}

		/// <summary>
		/// Places the parts before the text, the text element, then the parts after it.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = new UIElementsCollection( this.HasChildElements ? this.ChildElements.Count : 0 );

			if ( this.HasChildElements )
				oldElements.AddRange( this.ChildElements );

			this.ChildElements.Clear();

			Rectangle workRect = this.RectInsideBorders;

			if ( this.InvokePositionElements )
				workRect = this.PositionElements( workRect, ChildElementPhase.BeforeTextElement, oldElements );

			if ( null == this.textElement )
				this.textElement = new EditorWithTextUIElement( this );

			this.textElement.Rect = workRect;
			this.ChildElements.Add( this.textElement );

			if ( this.InvokePositionElements )
				this.PositionElements( workRect, ChildElementPhase.AfterTextElement, oldElements );
		}
	}
}
