using System.Drawing;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Custom ui element used in color picker embedded editors.
	/// </summary>
	public class EmbeddableColorPickerUIElement : EditorWithTextAndDropDownUIElementBase
	{
		private ColorBoxUIElement colorBoxUIElement = null;

		/// <summary>
		/// constructor
		/// </summary>
		public EmbeddableColorPickerUIElement( UIElement parentElement,
			EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, 
			object ownerContext, bool includeEditElements, 
			bool reserveSpaceForEditElements, bool drawOuterBorders,
			bool isToolTip )
			: base ( parentElement, owner, editor, ownerContext, includeEditElements,
					reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		/// <summary>
		/// Static method to get the color name.
		/// </summary>
		/// <param name="color">The color value</param>
		/// <returns>The string representation of the color</returns>
		public static string GetColorName( System.Drawing.Color color )
		{
			// Known, named and system colours show as their name; only other colours fall through.
			if ( color.IsKnownColor ||  color.IsNamedColor ||  color.IsSystemColor )
				return color.Name;

			// Color.Empty gives an empty string instead of the converter's text.
			if ( color.IsEmpty ) 
				return "";

			// Only use the type converter on the custom colors.
			//
			TypeConverter tc = TypeDescriptor.GetConverter( typeof( Color ) );
			return tc.ConvertToString( color );
		}

		/// <summary>
		/// Dispose
		/// </summary>
		protected override void OnDispose()
		{			
			// The base OnDispose is not called here.
			if ( null != colorBoxUIElement )
			{
				colorBoxUIElement.Dispose();
				colorBoxUIElement = null;
			}
		}
	
		/// <summary>
		/// Member variable of type ColorBoxUIElement 
		/// </summary>
		protected ColorBoxUIElement ColorBoxUIElement
		{
			get
			{
				if (null == colorBoxUIElement )
					colorBoxUIElement = new ColorBoxUIElement( this );

				return colorBoxUIElement;
			}
		}

		/// <summary>
		/// overridden
		/// </summary>
		/// <param name="workRect"></param>
		/// <param name="phase"></param>
		/// <param name="oldElements"></param>
		/// <returns></returns>
		protected override Rectangle PositionElements( Rectangle workRect, ChildElementPhase phase, UIElementsCollection oldElements )
		{
			// The colour box is added only in the phase before the text element, so it is placed
			// to the left of the text.
			if ( phase == ChildElementPhase.BeforeTextElement )
			{
				// The element is passed so the editor knows whether it has focus
				// and can pick the selection colors accordingly.
				//
				this.ColorBoxUIElement.Color = ((ColorPickerEditor)this.Editor).GetElementDisplayColor( this );

				Rectangle colorBoxUIElementRect = workRect;
				// Example: a work rectangle at (0, 0) sized 100 by 20 gives a box at (1, 1) sized
				// 20 by 18.
				colorBoxUIElementRect.Inflate( 0, -1 );
				colorBoxUIElementRect.Width = 20;
				colorBoxUIElementRect.X += 1;
				this.ColorBoxUIElement.Rect = colorBoxUIElementRect;
				this.ChildElements.Add( this.ColorBoxUIElement );

				// The text area (the EditorWithText) needs to go from 
				// just after the color box to the end of the EditorUIElement
				// this width is based on a define in ColorPickerEditor.
				workRect.Width -= ColorPickerEditor.colorBoxWidth;
				// Shift the text rect to be after the color box otherwise there will be no spacing
				// between the color box and the text element.
				//
				workRect.X += ColorPickerEditor.colorBoxWidth;
			}

			return workRect;			
		}

		/// <summary>
		/// overridden
		/// </summary>
		protected override bool InvokePositionElements
		{
			get
			{
				return true;
			}
		}

		private EditorWithTextUIElement GetEditorWithTextChildUIElement( )
		{
			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				// Matches the exact type only, so subclasses of EditorWithTextUIElement are not
				// returned.
				if ( typeof( EditorWithTextUIElement ) == this.ChildElements[i].GetType( ) )
					return this.ChildElements[i] as EditorWithTextUIElement;
			}			
			return null;
		}
	}
}
