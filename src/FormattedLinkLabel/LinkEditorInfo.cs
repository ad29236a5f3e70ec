using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The owner of a formatted text value that a FormattedLinkEditor shows for an owner of the
	/// editor: it asks that owner (and the editor's element, when there is one) for the
	/// appearance and font, and tells the editor of clicked links.
	/// </summary>
	internal class LinkEditorInfo : IFormattedLinkLabelOwner
	{
		#region Private Members

		private FormattedLinkEditor editor;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;
		private FormattedLinkEmbeddableUIElement element;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the info for a value of the owner, without an element (to measure it).
		/// </summary>
		internal LinkEditorInfo( FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext )
			: this( editor, owner, ownerContext, null )
		{
		}

		/// <summary>
		/// Creates the info for a value of the owner shown in the editor's element.
		/// </summary>
		internal LinkEditorInfo( FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext, FormattedLinkEmbeddableUIElement element )
		{
			this.element = element;
			this.Initialize( editor, owner, ownerContext );
		}

		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Sets the editor, owner and context, for an element that is reused for another value.
		/// </summary>
		internal void Initialize( FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null == editor )
				throw new ArgumentNullException( "editor" );

			this.editor = editor;
			this.owner = owner;
			this.ownerContext = ownerContext;
		}

		#endregion // Initialize

		#region Properties

		/// <summary>
		/// The editor that shows the value.
		/// </summary>
		internal FormattedLinkEditor Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// The owner of the value.
		/// </summary>
		internal EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Tells the owner which value is meant.
		/// </summary>
		internal object OwnerContext
		{
			get { return this.ownerContext; }
		}

		#endregion // Properties

		#region ProcessLinkClickedEvent

		/// <summary>
		/// Does what the handlers of a link click left asked for: records the link as visited and
		/// opens it (resolved against the owner's base URL).
		/// </summary>
		internal static void ProcessLinkClickedEvent( LinkClickedEventArgs e, IVisitedLinksManager visitedLinks, IFormattedLinkLabelOwner owner )
		{
			if ( Parser.IsNullOrEmpty( e.LinkRef ) )
				return;

			if ( e.AddToVisitedLinks && null != visitedLinks )
				visitedLinks.AddVisitedLink( e.LinkRef );

			if ( e.OpenLink )
			{
				string link = FormattedTextUtils.ResolveURI( null != owner ? owner.BaseURL : null, e.LinkRef );

				try
				{
					Process.Start( link );
				}
				catch ( Exception )
				{
					// A link nothing can open is not an error of the value.
				}
			}
		}

		#endregion // ProcessLinkClickedEvent

		#region IFormattedLinkLabelOwner

		/// <summary>
		/// Supplies the default appearance: that of the formatted text element (and through it
		/// the editor's element and the owner), or the owner's when there is no element. The owner
		/// has no appearance for link states.
		/// </summary>
		public void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
		{
			if ( ResolveAppearanceContext.Context.None != info.context )
				return;

			FormattedTextUIElement formattedTextElem = null != this.element ? this.element.FormattedTextElem : null;

			if ( null != formattedTextElem )
				formattedTextElem.ResolveParentAppearance( ref appData, ref info.flags );
			else if ( null != this.element )
				this.element.ResolveParentAppearance( ref appData, ref info.flags );
			else if ( null != this.owner )
				this.owner.ResolveAppearance( this.ownerContext, ref appData, ref info.flags, EmbeddableEditorArea.Default, false, null );
		}

		/// <summary>
		/// Raises the editor's LinkClicked event, then records and opens the link as its handlers
		/// left it.
		/// </summary>
		public void OnLinkClicked( NodeAnchor node )
		{
			object context = null != this.owner ? this.owner.GetExternalContext( this.ownerContext ) : null;
			LinkClickedEventArgs e = new LinkClickedEventArgs( node.HRef, node.GetText( true ), context );

			this.editor.OnLinkClicked( e );

			ProcessLinkClickedEvent( e, this.editor.VisitedLinksManager, this );
		}

		/// <summary>
		/// Asks the editor's visited links manager.
		/// </summary>
		public bool IsLinkVisited( NodeAnchor node )
		{
			IVisitedLinksManager visitedLinks = this.editor.VisitedLinksManager;
			return null != visitedLinks && visitedLinks.IsLinkVisited( node.HRef );
		}

		/// <summary>
		/// The font of the control the value is shown in; the default font without one.
		/// </summary>
		public Font BaseFont
		{
			get
			{
				Control control = null != this.element ? this.element.Control : null;

				if ( null == control && null != this.owner )
					control = this.owner.GetControl( this.ownerContext );

				return null != control ? control.Font : Control.DefaultFont;
			}
		}

		/// <summary>
		/// Returns true while the editor's element is enabled; true without one.
		/// </summary>
		public bool IsEnabled
		{
			get { return null == this.element || this.element.Enabled; }
		}

		/// <summary>
		/// Links are supported.
		/// </summary>
		public bool AreLinksSupported
		{
			get { return true; }
		}

		/// <summary>
		/// The editor's image cache.
		/// </summary>
		public ImageCache ImageCache
		{
			get { return this.editor.GetImageCache( this ); }
		}

		/// <summary>
		/// Left to the value.
		/// </summary>
		public DefaultableBoolean WrapText
		{
			get { return DefaultableBoolean.Default; }
		}

		/// <summary>
		/// The editor's base URL, else the default base URL of all editors.
		/// </summary>
		public string BaseURL
		{
			get { return null != this.editor.BaseURL ? this.editor.BaseURL : FormattedLinkEditor.BaseURLDefault; }
		}

		#endregion // IFormattedLinkLabelOwner
	}
}
