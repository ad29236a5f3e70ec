using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An embeddable editor that shows a colour as a colour box and the colour's name.
	/// </summary>
	public class ColorPickerEditor : EmbeddableEditorButtonBase
	{
		/// <summary>
		/// The width taken from the text for the colour box and the space after it.
		/// </summary>
		internal const int colorBoxWidth = 22;

		/// <summary>
		/// Creates the editor without a default owner.
		/// </summary>
		public ColorPickerEditor()
			: this( null )
		{
		}

		/// <summary>
		/// Creates the editor with the owner it uses when no other is given.
		/// </summary>
		/// <param name="defaultOwner">The default owner; may be null.</param>
		public ColorPickerEditor( EmbeddableEditorOwnerBase defaultOwner )
			: base( defaultOwner )
		{
			this.EditorSharedObjectName = "ColorPickerEditor";
		}

		/// <summary>
		/// Returns the colour the element shows: the owner's value as a colour, or no colour.
		/// </summary>
		/// <param name="element">The colour picker element.</param>
		public Color GetElementDisplayColor( EmbeddableColorPickerUIElement element )
		{
			return ColorPickerEditor.ToColor( element.Owner.GetValue( element.OwnerContext ) );
		}

		private static Color ToColor( object value )
		{
			if ( value is Color )
				return (Color)value;

			string text = value as string;

			if ( string.IsNullOrEmpty( text ) )
				return Color.Empty;

			return (Color)TypeDescriptor.GetConverter( typeof( Color ) ).ConvertFromString( text );
		}

		/// <summary>
		/// Returns the name of the colour the value stands for.
		/// </summary>
		public override string DataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString )
		{
			return EmbeddableColorPickerUIElement.GetColorName( ColorPickerEditor.ToColor( valueToConvert ) );
		}

		/// <summary>
		/// Returns true for colours and their names.
		/// </summary>
		public override bool CanRenderType( Type type )
		{
			return typeof( Color ) == type || typeof( string ) == type;
		}

		/// <summary>
		/// Returns the colour picker element for the owner's value, reusing the previous one where
		/// it has the same parent or is being edited.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement )
		{
			EmbeddableColorPickerUIElement element = previousElement as EmbeddableColorPickerUIElement;

			if ( null != element && ( element.Parent == parentElement || element == this.ElementBeingEdited ) )
			{
				element.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return element;
			}

			return new EmbeddableColorPickerUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		/// <summary>
		/// Returns the type of the colour picker element.
		/// </summary>
		public override Type GetEmbeddableElementType()
		{
			return typeof( EmbeddableColorPickerUIElement );
		}

		/// <summary>
		/// Returns the size of the colour box and the colour's name, with the borders if asked.
		/// </summary>
		public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders, int maxTextWidth )
		{
			string text = this.DataValueToText( owner.GetValue( ownerContext ), owner, ownerContext, true );
			Control control = owner.GetControl( ownerContext );
			Size size = TextRenderer.MeasureText( text, null != control ? control.Font : SystemFonts.DefaultFont );
			size.Width += ColorPickerEditor.colorBoxWidth;

			if ( 0 < maxTextWidth )
				size.Width = Math.Min( size.Width, maxTextWidth );

			if ( borders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );

			return size;
		}

		/// <summary>
		/// Returns a copy of the editor with the given default owner.
		/// </summary>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			ColorPickerEditor editor = new ColorPickerEditor( defaultOwner );
			editor.InitializeFrom( this );
			return editor;
		}
	}
}
