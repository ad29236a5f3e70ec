using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The element an embeddable editor creates to show an owner's value. It takes its look from
	/// the owner and tells the editor of mouse presses.
	/// </summary>
	public abstract class EmbeddableUIElementBase : UIElement
	{
		#region Private Members

		private EmbeddableEditorOwnerBase owner;
		private EmbeddableEditorBase editor;
		private object ownerContext;
		private bool drawOuterBorders;
		private bool isToolTip;

		#endregion //Private Members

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
		protected EmbeddableUIElementBase( UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
			: base( parentElement )
		{
			this.Initialize( owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		#endregion //Constructor

		#region Initialize

		/// <summary>
		/// Sets the owner, editor and settings of the element, for a new element or one reused.
		/// </summary>
		public virtual void Initialize( EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
			this.drawOuterBorders = drawOuterBorders;
			this.isToolTip = isToolTip;
			this.DirtyChildElements();
		}

		#endregion //Initialize

		#region Properties

		/// <summary>
		/// The owner of the value.
		/// </summary>
		public EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// The editor that created the element.
		/// </summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// Tells the owner which value is meant.
		/// </summary>
		public object OwnerContext
		{
			get { return this.ownerContext; }
		}

		/// <summary>
		/// True when the element is shown in a tool tip.
		/// </summary>
		public bool IsToolTip
		{
			get { return this.isToolTip; }
		}

		/// <summary>
		/// True while the element is the one its editor edits.
		/// </summary>
		public bool IsInEditMode
		{
			get { return null != this.editor && this.editor.ElementBeingEdited == this; }
		}

		/// <summary>
		/// A solid border where the owner's borders are drawn; none otherwise.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.drawOuterBorders ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
			set { }
		}

		#endregion //Properties

		#region Appearance

		/// <summary>
		/// Takes the values the owner resolves, then those inherited from the parent.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null != this.owner )
				this.owner.ResolveAppearance( this.ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, false, null );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion //Appearance

		#region Mouse

		/// <summary>
		/// Tells the editor of the press; returns true if a handler ate the message.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			EmbeddableMouseDownEventArgs args = new EmbeddableMouseDownEventArgs( this, EmbeddableClickEventArgs.EmbeddableElementType.Text, e );
			this.RaiseMouseDownEvent( args );
			return args.EatMessage;
		}

		/// <summary>
		/// Raises the editor's MouseDown event for a press on this element or one of its parts.
		/// </summary>
		public void RaiseMouseDownEvent( EmbeddableMouseDownEventArgs e )
		{
			if ( null != this.editor )
				this.editor.OnMouseDown( e );
		}

		#endregion //Mouse
	}
}
