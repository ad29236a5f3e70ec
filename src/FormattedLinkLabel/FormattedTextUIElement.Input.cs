using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
	public partial class FormattedTextUIElement
	{
		#region Overrides

		/// <summary>
		/// Handles a press on the element or one of its sections: a press that the element does
		/// not take is passed to the parent, unless it is an editor's element that has been told
		/// already. While an editor is told, it knows which of its elements the press is on, so
		/// that the caret can be put where the press was if the press starts the editing.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			EmbeddableUIElementBase editorElem = (EmbeddableUIElementBase)this.GetAncestor( typeof( EmbeddableUIElementBase ) );
			FormattedLinkEditor editor = null != editorElem ? editorElem.Editor as FormattedLinkEditor : null;
			bool notifyParent;
			bool handled;

			if ( null != editor )
			{
				editor.processingMouseDownOnFormattedTextElem = editorElem as FormattedLinkEmbeddableUIElement;
				editor.processingMouseDownOnFormattedTextElem_MousePoint = new Point( e.X, e.Y );
			}

			try
			{
				handled = this.ProcessMouseDownHelper( editorElem, e, adjustableArea, ref captureMouseForElement, out notifyParent );
			}
			finally
			{
				if ( null != editor )
					editor.processingMouseDownOnFormattedTextElem = null;
			}

			if ( handled )
				return true;

			// The editor's element has had the press through ProcessMouseDownHelper.
			if ( null == editorElem && notifyParent && null != this.Parent )
				return this.Parent.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			return false;
		}

		#endregion // Overrides

		#region InitializeTextSmoothingModeSetter

		/// <summary>
		/// Builds the text smoothing setter for the graphics, with the smoothing mode of the
		/// owner's editor as the default.
		/// </summary>
		internal void InitializeTextSmoothingModeSetter( Graphics graphics )
		{
			this.textSmoothingModeSetter = new PositionElementsCache.TextSmoothingModeSetter( this.LinkLabelOwner, graphics );
		}

		#endregion // InitializeTextSmoothingModeSetter
	}
}
