using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// An element that shows (part of) a node of a formatted text value: its back color, borders
	/// and, in subclasses, its text, image or rule. The node is the element's context, and the
	/// element's tool tip item shows the node's title. Mouse input that reaches the element is
	/// handled by the formatted text element it is in.
	/// </summary>
	public class SectionUIElement : UIElement
	{
		#region Constants

		/// <summary>
		/// The appearance values of the back of an element. A section takes them only from its
		/// own node and the inline nodes around it: the block behind it draws its own.
		/// </summary>
		private const AppearancePropFlags BACK_COLOR_FLAGS =
			AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle |
			AppearancePropFlags.BackGradientAlignment | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackColorAlpha |
			AppearancePropFlags.BackColorDisabled | AppearancePropFlags.BackColorDisabled2;

		#endregion // Constants

		#region Private Members

		private NodeBase node = null;
		private FormattedTextEditInfo.Range caretRange = null;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a section element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public SectionUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Sets the node the element shows. The element keeps its children only while it shows the
		/// same node. It gets the tool tip item that shows the title of its node.
		/// </summary>
		internal void Initialize( NodeBase node )
		{
			if ( this.node != node )
			{
				if ( this.HasChildElements )
					this.ChildElements.Clear( );

				this.node = node;
				this.PrimaryContext = node;
			}

			NodeToolTipItem.SetToolTipItem( this );
			this.DirtyChildElements( false );
		}

		#endregion // Initialize

		#region Properties

		/// <summary>
		/// The node the element shows.
		/// </summary>
		internal NodeBase Node
		{
			get
			{
				return this.node;
			}
		}

		/// <summary>
		/// The caret positions of the node that the element shows, relative to the start of the
		/// node; null when not set.
		/// </summary>
		internal FormattedTextEditInfo.Range CaretRange
		{
			get
			{
				return this.caretRange;
			}
			set
			{
				this.caretRange = value;
			}
		}

		/// <summary>
		/// The formatted text element this element is in (or is).
		/// </summary>
		internal FormattedTextUIElement FormattedTextElem
		{
			get
			{
				FormattedTextUIElement elem = this as FormattedTextUIElement;
				return null != elem ? elem : (FormattedTextUIElement)this.GetAncestor( typeof( FormattedTextUIElement ) );
			}
		}

		/// <summary>
		/// The state of the formatted text element this element is in; null outside one.
		/// </summary>
		internal virtual FormattedTextUIStateInfo UIStateInfo
		{
			get
			{
				FormattedTextUIElement elem = this.FormattedTextElem;
				return null != elem ? elem.UIStateInfo : null;
			}
		}

		/// <summary>
		/// The border style of the node.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return null != this.node ? this.node.BorderStyleResolved : UIElementBorderStyle.None;
			}
			set
			{
			}
		}

		/// <summary>
		/// The border sides of the node.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return null != this.node ? StyleInfo.ToBorder3DSide( this.node.BorderSidesResolved ) : base.BorderSides;
			}
			set
			{
			}
		}

		/// <summary>
		/// Property indicating whether this UIElement should have the selection bk color applied.
		/// </summary>
		internal virtual bool ShouldDrawSelectedBackColor
		{
			get
			{
				return true;
			}
		}

		#endregion // Properties

		#region Appearance

		/// <summary>
		/// Resolves the appearance of the node of the element. The back color is taken only from
		/// the node and the inline nodes around it (a rule takes the color behind it); the other
		/// values from the node, its ancestors and the owner. The formatted text element itself
		/// takes only its root node's own values, then those it inherits from its parent.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			NodeBase node = this.node;
			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;

			if ( null == node || null == formattedTextElem )
			{
				base.InitAppearance( ref appData, ref flags );
				return;
			}

			ResolveAppearanceContext context = new ResolveAppearanceContext( formattedTextElem );

			if ( formattedTextElem == this )
			{
				// The root's font size is relative to the owner's, which asks this element: it is
				// left to the nodes to avoid asking in a circle.
				AppearancePropFlags fontSize = flags & AppearancePropFlags.FontSize;
				context.flags = flags & ~AppearancePropFlags.FontSize;
				node.ResolveInlineAppearance( ref appData, ref context, true );
				flags = context.flags | fontSize;

				base.InitAppearance( ref appData, ref flags );
				return;
			}

			AppearancePropFlags backFlags = flags & BACK_COLOR_FLAGS;
			if ( 0 != backFlags )
			{
				context.flags = backFlags;

				if ( node is NodeHR )
					ResolveNodeAndOwnerAppearance( node, ref appData, ref context );
				else
					node.ResolveInlineAppearance( ref appData, ref context, this is BlockUIElement );
			}

			context.flags = flags & ~BACK_COLOR_FLAGS;
			ResolveNodeAndOwnerAppearance( node, ref appData, ref context );
			flags = context.flags;
		}

		// The node's appearance, then the owner's for the values no node sets.
		private static void ResolveNodeAndOwnerAppearance( NodeBase node, ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			node.ResolveAppearance( ref appData, ref context );

			if ( 0 != context.flags && null != context.Owner )
				context.Owner.ResolveAppearance( ref appData, ref context );
		}

		#endregion // Appearance

		#region Drawing

		/// <summary>
		/// Fills the element with its back color, then with the selection color over the part of
		/// it that is selected.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			base.DrawBackColor( ref drawParams );

			if ( this.ShouldDrawSelectedBackColor )
				this.DrawSelectedRectHelper( ref drawParams, false );
		}

		/// <summary>
		/// Fills the selected part of the element with the selection color, translucent over what
		/// is drawn when asked to. Only in edit mode, and not while the selection is hidden.
		/// </summary>
		internal void DrawSelectedRectHelper( ref UIElementDrawParams drawParams, bool translucent )
		{
			FormattedTextUIStateInfo stateInfo = this.UIStateInfo;
			FormattedTextEditInfo editInfo = null != stateInfo ? stateInfo.EditInfo : null;

			if ( null == editInfo || null == this.node || null == this.caretRange || ! editInfo.HasSelection )
				return;

			if ( editInfo.Editor.HideSelection && ! editInfo.IsFocused )
				return;

			int nodeStart = editInfo.GetNodeCaretStartPosition( this.node );
			int start = Math.Max( this.caretRange.Start, editInfo.SelectionStart - nodeStart );
			int end = Math.Min( this.caretRange.End, editInfo.SelectionStart + editInfo.SelectionLength - nodeStart );

			if ( end <= start )
				return;

			Rectangle rect;
			PositionElementsCache cache = editInfo.CreatePositionElementsCache( );
			try
			{
				rect = this.GetSelectionRect( cache, new FormattedTextEditInfo.Range( start, end - start ) );
			}
			finally
			{
				cache.Dispose( );
			}

			rect.Offset( this.Rect.Location );

			Color color = translucent ? Color.FromArgb( 128, SystemColors.Highlight ) : SystemColors.Highlight;
			using ( SolidBrush brush = new SolidBrush( color ) )
				drawParams.Graphics.FillRectangle( brush, rect );
		}

		/// <summary>
		/// Returns the rectangle, relative to the element, of the caret positions of the range
		/// (relative to the node) that the element shows: the whole element when the range
		/// meets its caret range.
		/// </summary>
		internal virtual Rectangle GetSelectionRect( PositionElementsCache cache, FormattedTextEditInfo.Range range )
		{
			if ( null != this.caretRange && ( range.End <= this.caretRange.Start || range.Start >= this.caretRange.End ) )
				return Rectangle.Empty;

			return new Rectangle( Point.Empty, this.Rect.Size );
		}

		#endregion // Drawing

		#region Offset

		/// <summary>
		/// Moves the element, and its descendants when recursive is set, by the distances given.
		/// </summary>
		internal void Offset( int deltaX, int deltaY, bool recursive )
		{
			this.rectValue.Offset( deltaX, deltaY );
			this.childElementsCollectionDirty = true;

			if ( ! recursive || ! this.HasChildElements )
				return;

			foreach ( UIElement child in this.ChildElements )
			{
				SectionUIElement section = child as SectionUIElement;

				if ( null != section )
					section.Offset( deltaX, deltaY, true );
				else
				{
					Rectangle rect = child.Rect;
					rect.Offset( deltaX, deltaY );
					child.Rect = rect;
				}
			}
		}

		#endregion // Offset

		#region Mouse

		/// <summary>
		/// The formatted text element that contains this element, which handles its mouse input.
		/// </summary>
		private FormattedTextUIElement InputTarget
		{
			get
			{
				return (FormattedTextUIElement)this.GetAncestor( typeof( FormattedTextUIElement ) );
			}
		}

		/// <summary>
		/// Tells the formatted text element that the mouse is over this element (and so over its
		/// node).
		/// </summary>
		protected internal override void OnMouseEnter( )
		{
			FormattedTextUIElement target = this.InputTarget;
			if ( null != target )
				target.UIStateInfo.SyncElemUnderMouse( this );

			base.OnMouseEnter( );
		}

		/// <summary>
		/// Passes the leave to the formatted text element, which forgets the node under the mouse
		/// until the mouse enters another of its elements.
		/// </summary>
		protected internal override void OnMouseLeave( )
		{
			FormattedTextUIElement target = this.InputTarget;
			if ( null != target )
				target.OnMouseLeave( );
			else
				base.OnMouseLeave( );
		}

		/// <summary>
		/// Passes the press to the formatted text element.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			FormattedTextUIElement target = this.InputTarget;
			return null != target ? target.OnMouseDown( e, adjustableArea, ref captureMouseForElement ) : base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Passes the release to the formatted text element.
		/// </summary>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			FormattedTextUIElement target = this.InputTarget;
			return null != target ? target.OnMouseUp( e ) : base.OnMouseUp( e );
		}

		/// <summary>
		/// Passes the move to the formatted text element.
		/// </summary>
		protected internal override void OnMouseMove( MouseEventArgs e )
		{
			FormattedTextUIElement target = this.InputTarget;
			if ( null != target )
				target.OnMouseMove( e );
			else
				base.OnMouseMove( e );
		}

		/// <summary>
		/// Passes the click to the formatted text element.
		/// </summary>
		protected internal override void OnClick( )
		{
			FormattedTextUIElement target = this.InputTarget;
			if ( null != target )
				target.OnClick( );
			else
				base.OnClick( );
		}

		/// <summary>
		/// Passes the double click to the formatted text element.
		/// </summary>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			FormattedTextUIElement target = this.InputTarget;
			if ( null != target )
				target.OnDoubleClick( adjustableArea );
			else
				base.OnDoubleClick( adjustableArea );
		}

		#endregion // Mouse
	}
}
