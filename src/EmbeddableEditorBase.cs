using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// An editor that shows and edits a value inside elements of other controls. The owner tells
	/// the editor about the value, its host control and its look; the editor creates the element
	/// that shows the value and, while one of its elements is in edit mode, takes the keys of the
	/// owner's control.
	/// </summary>
	public abstract class EmbeddableEditorBase : SubObjectBase
	{
		#region Private Members

		private EmbeddableEditorOwnerBase defaultOwner;
		private string editorSharedObjectName;
		private EmbeddableUIElementBase elementBeingEdited;
		private Control hookedControl;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates an editor with the owner it uses when no other is given.
		/// </summary>
		/// <param name="defaultOwner">The default owner; may be null.</param>
		protected EmbeddableEditorBase( EmbeddableEditorOwnerBase defaultOwner )
		{
			this.defaultOwner = defaultOwner;
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Occurs after an element of the editor has entered edit mode.
		/// </summary>
		public event EventHandler AfterEnterEditMode;

		/// <summary>
		/// Occurs after the editor has left edit mode.
		/// </summary>
		public event EventHandler AfterExitEditMode;

		/// <summary>
		/// Occurs when a mouse button goes down on an element of the editor.
		/// </summary>
		public event EmbeddableMouseDownEventHandler MouseDown;

		#endregion //Events

		#region Properties

		/// <summary>
		/// The owner the editor uses when no other is given.
		/// </summary>
		public EmbeddableEditorOwnerBase DefaultOwner
		{
			get { return this.defaultOwner; }
		}

		/// <summary>
		/// The name under which the editor's look is found among the shared objects of a style.
		/// </summary>
		public string EditorSharedObjectName
		{
			get { return this.editorSharedObjectName; }
			set { this.editorSharedObjectName = value; }
		}

		/// <summary>
		/// Returns true while one of the editor's elements is in edit mode.
		/// </summary>
		public bool IsInEditMode
		{
			get { return null != this.elementBeingEdited; }
		}

		/// <summary>
		/// The element in edit mode, or null.
		/// </summary>
		public EmbeddableUIElementBase ElementBeingEdited
		{
			get { return this.elementBeingEdited; }
		}

		/// <summary>
		/// The value being edited. Only readable in edit mode; editors that take a value override
		/// the setter.
		/// </summary>
		public virtual object Value
		{
			get
			{
				if ( ! this.IsInEditMode )
					throw new InvalidOperationException( "Editor must be in edit mode." );

				return this.GetEditorValue();
			}
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The text being edited; in edit mode only.
		/// </summary>
		public virtual string CurrentEditText
		{
			get
			{
				if ( ! this.IsInEditMode )
					throw new InvalidOperationException( "Editor must be in edit mode." );

				return this.GetDisplayValue();
			}
		}

		/// <summary>
		/// Returns true if the value being edited is valid.
		/// </summary>
		public virtual bool IsValid
		{
			get { return true; }
		}

		/// <summary>
		/// Returns true if the editor can take the focus.
		/// </summary>
		public virtual bool CanFocus
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true if the editor has the focus.
		/// </summary>
		public virtual bool Focused
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true if the editor's text can be selected.
		/// </summary>
		public virtual bool SupportsSelectableText
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true if a spell checker can check the editor's text.
		/// </summary>
		public virtual bool SupportsSpellChecking
		{
			get { return false; }
		}

		/// <summary>
		/// The start of the selected text in edit mode.
		/// </summary>
		protected virtual int SelectionStartInternal
		{
			get { return 0; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The length of the selected text in edit mode.
		/// </summary>
		protected virtual int SelectionLengthInternal
		{
			get { return 0; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The selected text in edit mode.
		/// </summary>
		protected virtual string SelectedTextInternal
		{
			get { return string.Empty; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The length of the text in edit mode.
		/// </summary>
		protected virtual int TextLengthInternal
		{
			get { return 0; }
		}

		#endregion //Properties

		#region Edit Mode

		/// <summary>
		/// Puts the element in edit mode: the editor takes the keys of the owner's control until
		/// <see cref="ExitEditMode"/>. Returns false if the editor is already in edit mode or
		/// cannot edit the owner's type.
		/// </summary>
		/// <param name="element">An element of this editor.</param>
		public virtual bool EnterEditMode( EmbeddableUIElementBase element )
		{
			if ( this.IsInEditMode || null == element || element.Editor != this ||
				! this.CanEditType( element.Owner.GetDataType( element.OwnerContext ) ) )
				return false;

			this.elementBeingEdited = element;

			this.hookedControl = element.Owner.GetControl( element.OwnerContext );
			if ( null != this.hookedControl )
			{
				this.hookedControl.KeyDown += new KeyEventHandler( this.OnControlKeyDown );
				this.hookedControl.KeyPress += new KeyPressEventHandler( this.OnControlKeyPress );
				this.hookedControl.KeyUp += new KeyEventHandler( this.OnControlKeyUp );
			}

			element.DirtyChildElements();
			this.OnAfterEnterEditMode();
			return true;
		}

		/// <summary>
		/// Takes the editor out of edit mode. Returns false if it was not in edit mode.
		/// </summary>
		public virtual bool ExitEditMode()
		{
			if ( ! this.IsInEditMode )
				return false;

			if ( null != this.hookedControl )
			{
				this.hookedControl.KeyDown -= new KeyEventHandler( this.OnControlKeyDown );
				this.hookedControl.KeyPress -= new KeyPressEventHandler( this.OnControlKeyPress );
				this.hookedControl.KeyUp -= new KeyEventHandler( this.OnControlKeyUp );
				this.hookedControl = null;
			}

			EmbeddableUIElementBase element = this.elementBeingEdited;
			this.elementBeingEdited = null;
			element.DirtyChildElements();
			this.OnAfterExitEditMode();
			return true;
		}

		/// <summary>
		/// Raises <see cref="AfterEnterEditMode"/>.
		/// </summary>
		protected virtual void OnAfterEnterEditMode()
		{
			if ( null != this.AfterEnterEditMode )
				this.AfterEnterEditMode( this, EventArgs.Empty );
		}

		/// <summary>
		/// Raises <see cref="AfterExitEditMode"/>.
		/// </summary>
		protected virtual void OnAfterExitEditMode()
		{
			if ( null != this.AfterExitEditMode )
				this.AfterExitEditMode( this, EventArgs.Empty );
		}

		/// <summary>
		/// Raises <see cref="MouseDown"/>.
		/// </summary>
		protected internal virtual void OnMouseDown( EmbeddableMouseDownEventArgs e )
		{
			if ( null != this.MouseDown )
				this.MouseDown( this, e );
		}

		private void OnControlKeyDown( object sender, KeyEventArgs e )
		{
			this.OnOwnerKeyDown( e );
		}

		private void OnControlKeyPress( object sender, KeyPressEventArgs e )
		{
			this.OnOwnerKeyPress( e );
		}

		private void OnControlKeyUp( object sender, KeyEventArgs e )
		{
			this.OnOwnerKeyUp( e );
		}

		/// <summary>
		/// Called when a key goes down in the owner's control in edit mode.
		/// </summary>
		protected virtual void OnOwnerKeyDown( KeyEventArgs e )
		{
		}

		/// <summary>
		/// Called when a character is typed in the owner's control in edit mode.
		/// </summary>
		protected virtual void OnOwnerKeyPress( KeyPressEventArgs e )
		{
		}

		/// <summary>
		/// Called when a key goes up in the owner's control in edit mode.
		/// </summary>
		protected virtual void OnOwnerKeyUp( KeyEventArgs e )
		{
		}

		/// <summary>
		/// Returns true if the editor takes the key rather than the control's navigation.
		/// </summary>
		public virtual bool IsInputKey( Keys keyData )
		{
			return false;
		}

		/// <summary>
		/// Gives the editor the focus; returns true if it took it.
		/// </summary>
		public virtual bool Focus()
		{
			return false;
		}

		#endregion //Edit Mode

		#region Values

		/// <summary>
		/// Returns the value being edited: the owner's value by default.
		/// </summary>
		protected virtual object GetEditorValue()
		{
			return this.elementBeingEdited.Owner.GetValue( this.elementBeingEdited.OwnerContext );
		}

		/// <summary>
		/// Returns the text of the value being edited.
		/// </summary>
		protected virtual string GetDisplayValue()
		{
			return this.DataValueToText( this.GetEditorValue(), this.elementBeingEdited.Owner, this.elementBeingEdited.OwnerContext, true );
		}

		/// <summary>
		/// Returns true if the value being edited is valid; the message tells why not.
		/// </summary>
		public bool IsValidValue( out string errorMessage )
		{
			errorMessage = null;

			if ( ! this.IsInEditMode )
				return true;

			EmbeddableEditorOwnerBase owner = this.elementBeingEdited.Owner;
			object context = this.elementBeingEdited.OwnerContext;
			ValueConstraint constraints = owner.GetConstraints( context );
			object value = this.GetEditorValue();

			if ( null == constraints || null == constraints.MinInclusive || null == value )
				return true;

			try
			{
				object min = ValueConstraint.ValueToDataValue( constraints.MinInclusive, value.GetType(), null, null );

				if ( min is IComparable && ( (IComparable)min ).CompareTo( value ) > 0 )
				{
					errorMessage = "The value is less than " + min + ".";
					return false;
				}
			}
			catch ( Exception e )
			{
				errorMessage = e.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the text that shows the value.
		/// </summary>
		public virtual string DataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString )
		{
			if ( null == valueToConvert || valueToConvert is DBNull )
				return string.Empty;

			string format = null;
			IFormatProvider provider = null;

			if ( applyFormatString && null != owner )
				owner.GetFormatInfo( ownerContext, out format, out provider );

			IFormattable formattable = valueToConvert as IFormattable;

			if ( null != formattable && null != format )
				return formattable.ToString( format, provider );

			return valueToConvert.ToString();
		}

		/// <summary>
		/// Returns true if two values are compared by value rather than by their text.
		/// </summary>
		public virtual bool ComparesByValue( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return true;
		}

		/// <summary>
		/// Returns the value as it is to be taken on the other side of the conversion. No data
		/// filter is set on this library's editors: the value passes unchanged.
		/// </summary>
		protected object GetDataFilteredDestinationValue( object value, ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			bool acceptAsValid;
			string message;
			return this.GetDataFilteredDestinationValue( value, direction, out acceptAsValid, owner, ownerContext, out message, false, false );
		}

		/// <summary>
		/// Returns the value as it is to be taken on the other side of the conversion, whether it is
		/// accepted and the message if it is not. No data filter is set on this library's editors:
		/// the value passes unchanged and is accepted.
		/// </summary>
		protected object GetDataFilteredDestinationValue( object value, ConversionDirection direction, out bool acceptAsValid, EmbeddableEditorOwnerBase owner, object ownerContext, out string message, bool forDisplay, bool raiseErrors )
		{
			acceptAsValid = true;
			message = null;
			return value;
		}

		/// <summary>
		/// Returns true if the editor can edit values of the type.
		/// </summary>
		public virtual bool CanEditType( Type type )
		{
			return this.CanRenderType( type );
		}

		/// <summary>
		/// Returns true if the editor can show values of the type.
		/// </summary>
		public virtual bool CanRenderType( Type type )
		{
			return true;
		}

		/// <summary>
		/// Returns the object a spell checker checks, or null.
		/// </summary>
		public virtual object GetSpellCheckTarget()
		{
			return null;
		}

		/// <summary>
		/// Returns true if the ink button is shown.
		/// </summary>
		public virtual bool ResolveShowInkButton( IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return false;
		}

		#endregion //Values

		#region Elements and Size

		/// <summary>
		/// Returns the element that shows the owner's value, reusing the previous element where it
		/// can.
		/// </summary>
		public abstract EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement );

		/// <summary>
		/// Returns the type of the element that <see cref="GetEmbeddableElement"/> creates.
		/// </summary>
		public abstract Type GetEmbeddableElementType();

		/// <summary>
		/// Returns the size the owner's value needs.
		/// </summary>
		public abstract Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders, int maxTextWidth );

		/// <summary>
		/// Adds the owner's outer borders, one pixel on each side, to the size.
		/// </summary>
		protected void AdjustSizeForOwnerBorders( EmbeddableEditorOwnerBase owner, object ownerContext, ref Size size )
		{
			size.Width += 2;
			size.Height += 2;
		}

		/// <summary>
		/// Adds the padding on each side to the size.
		/// </summary>
		protected void AdjustSizeForOwnerPadding( EmbeddableEditorOwnerBase owner, object ownerContext, ref Size size, Size padding )
		{
			size.Width += 2 * padding.Width;
			size.Height += 2 * padding.Height;
		}

		#endregion //Elements and Size

		#region Clone

		/// <summary>
		/// Returns a copy of the editor with the given default owner.
		/// </summary>
		public abstract EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner );

		/// <summary>
		/// Copies the settings of the source editor.
		/// </summary>
		protected virtual void InitializeFrom( EmbeddableEditorBase source )
		{
			this.editorSharedObjectName = source.editorSharedObjectName;
		}

		#endregion //Clone

		#region OnDispose

		/// <summary>
		/// Leaves edit mode and releases the editor.
		/// </summary>
		protected override void OnDispose()
		{
			this.ExitEditMode();
			base.OnDispose();
		}

		#endregion //OnDispose
	}
}
