using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

namespace Example
{
	/// <summary>
	/// The host's control that shows a formatted value through the library's formatted-text
	/// editor, as the owner of that value.
	/// </summary>
	public class FormattedHost : UltraControlBase
	{
		private FormattedRoot root;

		public FormattedHost()
		{
			this.BackColor = Color.White;
			this.Markup = "<p>Some <b>bold</b> text in <font color=\"Red\">red</font>,</p><hr/><p>and a <a href=\"http://example.com/\" title=\"Goes to example.com\">link</a>.</p>";
			this.Editor = new FormattedLinkEditor( true );
			this.Owner = new FormattedOwner( this );
			this.Editor.LinkClicked += ( sender, e ) =>
			{
				e.OpenLink = false;

				if ( null != this.LinkClicked )
					this.LinkClicked( this, e );
			};

			// A press on the text (not on a link) starts editing; leaving the control takes the
			// edited markup back.
			this.Editor.MouseDown += ( sender, e ) =>
			{
				if ( EmbeddableClickEventArgs.EmbeddableElementType.Link == e.ElementType || this.Editor.IsInEditMode )
					return;

				this.Focus();
				this.Editor.EnterEditMode( e.EmbeddableElement );
			};
			this.LostFocus += ( sender, e ) => this.EndEdit();
		}

		internal void EndEdit()
		{
			if ( ! this.Editor.IsInEditMode )
				return;

			this.Markup = (string)this.Editor.Value;
			this.Editor.ExitEditMode();
			this.Invalidate();
		}

		// The editor never claims a key with Ctrl, but Mono's container takes Ctrl+arrows as focus
		// moves, so the host claims what the editor claims without the Ctrl.
		protected override bool IsInputKey( Keys keyData )
		{
			return this.Editor.IsInputKey( keyData & ~Keys.Control ) || base.IsInputKey( keyData );
		}

		/// <summary>The formatted value shown.</summary>
		public string Markup { get; set; }

		internal FormattedLinkEditor Editor { get; private set; }

		internal FormattedOwner Owner { get; private set; }

		/// <summary>Raised when a link is clicked; the link is not opened.</summary>
		public event Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler LinkClicked;

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.root )
					this.root = new FormattedRoot( this );

				return this.root;
			}
		}
	}

	internal class FormattedRoot : ControlUIElementBase
	{
		private FormattedHost host;
		private EmbeddableUIElementBase element;

		public FormattedRoot( FormattedHost host ) : base( host, host )
		{
			this.host = host;
		}

		protected override void PositionChildElements()
		{
			this.element = this.host.Editor.GetEmbeddableElement( this, this.host.Owner, null, true, true, true, false, this.element );
			Rectangle rect = this.Rect;
			rect.Inflate( -2, -2 );
			this.element.Rect = rect;
			this.ChildElements.Clear();
			this.ChildElements.Add( this.element );
		}
	}

	/// <summary>
	/// The host's part as the owner of the formatted value.
	/// </summary>
	internal class FormattedOwner : EmbeddableEditorOwnerBase
	{
		private FormattedHost host;

		public FormattedOwner( FormattedHost host )
		{
			this.host = host;
		}

		public override object GetValue( object ownerContext )
		{
			return this.host.Markup;
		}

		public override Control GetControl( object ownerContext )
		{
			return this.host;
		}
	}
}
