using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Shows the text of the value of the embeddable element it is in.
	/// </summary>
	public class EditorWithTextUIElement : UIElement
	{
		/// <summary>
		/// Creates the element in the embeddable element.
		/// </summary>
		/// <param name="parent">The embeddable element or one of its parts.</param>
		public EditorWithTextUIElement( UIElement parent )
			: base( parent )
		{
		}

		/// <summary>
		/// Mouse presses go to the embeddable element, which tells its editor.
		/// </summary>
		protected override bool WantsInputNotification( UIElementInputType inputType, Point point )
		{
			return false;
		}

		/// <summary>
		/// Draws the text the editor gives for the owner's value, in the resolved font, colour
		/// and alignment.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			EmbeddableUIElementBase element = this.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

			if ( null == element || null == element.Editor || null == element.Owner )
				return;

			string text = element.Editor.DataValueToText( element.Owner.GetValue( element.OwnerContext ), element.Owner, element.OwnerContext, true );

			if ( string.IsNullOrEmpty( text ) )
				return;

			AppearanceData appearance = drawParams.AppearanceData;
			Control control = this.Control;
			Color color = this.Enabled ? appearance.ForeColor : appearance.ForeColorDisabled;

			if ( color.IsEmpty )
				color = this.Enabled ? SystemColors.WindowText : SystemColors.GrayText;

			Font baseFont = null != control ? control.Font : SystemFonts.DefaultFont;
			Font createdFont = appearance.CreateFont( baseFont );

			using ( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
			using ( SolidBrush brush = new SolidBrush( color ) )
			{
				format.Alignment = HAlign.Center == appearance.TextHAlign ? StringAlignment.Center : ( HAlign.Right == appearance.TextHAlign ? StringAlignment.Far : StringAlignment.Near );
				format.LineAlignment = VAlign.Top == appearance.TextVAlign ? StringAlignment.Near : ( VAlign.Bottom == appearance.TextVAlign ? StringAlignment.Far : StringAlignment.Center );
				format.Trimming = StringTrimming.EllipsisCharacter;
				drawParams.Graphics.DrawString( text, null != createdFont ? createdFont : baseFont, brush, this.RectInsideBorders, format );
			}

			if ( null != createdFont )
				createdFont.Dispose();
		}
	}
}
