#region Using directives

using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A link: its contents are shown in the link colors and clicking them tells the owner.
	/// </summary>
	internal class NodeAnchor : NodeInline
	{
		#region Private Members

		private string href = null;

		#endregion // Private Members

		#region Constructor(s)
		/// <summary>
		/// Initializes a new NodeAnchor instance.
		/// </summary>
		public NodeAnchor( )
		{
		}
		#endregion Constructor(s)

		#region Properties

			#region HRef
		/// <summary>
		/// The link target.
		/// </summary>
		internal string HRef
		{
			get
			{
				return this.href;
			}
			set
			{
				this.href = value;
			}
		}
			#endregion //HRef

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "a";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_HREF = "href";

		#endregion Properties

		#region Base class overrides

			#region XmlElementName
		/// <summary>
		/// Name of the XML element associated with this node.
		/// </summary>
		public override string XmlElementName
		{
			get
			{
				return NodeAnchor.XML_ELEMENT_NAME;
			}
		}
			#endregion //XmlElementName

			#region ReadAttribute
		/// <summary>
		/// Parses and sets the attribute
		/// </summary>
		/// <param name="nv">nv.Name indicates the attribute name and nv.Value indicates the value.</param>
		/// <returns>Returns true to indicate that it was able to interpret and set the attribute and false if not.</returns>
		public override bool ReadAttribute( ref AttributeNameValue nv )
		{
			if ( ATTRIBUTE_HREF == nv.NameLower )
			{
				this.href = nv.Value;
				return true;
			}

			return base.ReadAttribute( ref nv );
		}
			#endregion //ReadAttribute

			#region GetAttributes
		/// <summary>
		/// Adds the attributes (serialized to strings) for this node to the passed in StringBuilder.
		/// </summary>
		/// <param name="appendStringBuilder">StringBuilder instance that attributes (serialized to strings) will be added to</param>
		public override void GetAttributes( StringBuilder appendStringBuilder )
		{
			Parser.AppendAttribute( appendStringBuilder, ATTRIBUTE_HREF, this.href );

			base.GetAttributes( appendStringBuilder );
		}
			#endregion //GetAttributes

			#region ResolveSelfAppearance
		/// <summary>
		/// Fills in the appearance properties specified for the node that are currently not set and are still
		/// relevant to what the inheritance effects. The style of the link comes first, then what
		/// the owner gives for the state of the link, then the default link look: blue (purple
		/// once visited, hovered or not; red while pressed) and underlined (as the editor's
		/// UnderlineLinks says), with a hand cursor while links can be
		/// clicked.
		/// </summary>
		/// <param name="appData">This gets all the appearance data filled in.</param>
		/// <param name="info">Information on the appearance properties needed, the default appearances and infra-structure for loop elimination</param>
		protected override void ResolveSelfAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
		{
			base.ResolveSelfAppearance( ref appData, ref info );

			IFormattedLinkLabelOwner owner = info.Owner;
			if ( null == owner || ! owner.AreLinksSupported || 0 == info.flags )
				return;

			FormattedTextUIStateInfo uiStateInfo = info.UIStateInfo;
			bool linksActive = null != uiStateInfo && uiStateInfo.AreLinksUIActive( true );

			bool visited = owner.IsLinkVisited( this );
			bool active = linksActive && uiStateInfo.IsMouseDownOnNode( this );

			ResolveAppearanceContext.Context state = ResolveAppearanceContext.Context.Link;
			if ( active )
				state = ResolveAppearanceContext.Context.LinkActive;
			else if ( linksActive && uiStateInfo.IsNodeHotTracked( this ) )
				state = ResolveAppearanceContext.Context.LinkHovered;
			else if ( visited )
				state = ResolveAppearanceContext.Context.LinkVisited;

			// The owner may have an appearance for the state of the link, then for links in general.
			ResolveAppearanceContext.Context previousContext = info.context;
			info.context = state;
			owner.ResolveAppearance( ref appData, ref info );
			if ( ResolveAppearanceContext.Context.Link != state && 0 != info.flags )
			{
				info.context = ResolveAppearanceContext.Context.Link;
				owner.ResolveAppearance( ref appData, ref info );
			}
			info.context = previousContext;

			// A hovered link keeps the color of its visited state.
			info.ResolveDefaultForeColor( ref appData, active ? Color.Red : ( visited ? Color.Purple : Color.Blue ) );

			// An editor says when its links are underlined; always by default.
			LinkEditorInfo editorInfo = owner as LinkEditorInfo;
			UnderlineLink underlineLinks = null != editorInfo ? editorInfo.Editor.UnderlineLinks : UnderlineLink.Default;
			bool underline = UnderlineLink.Never != underlineLinks
				&& ( UnderlineLink.WhenHovered != underlineLinks || ( ResolveAppearanceContext.Context.Link != state && ResolveAppearanceContext.Context.LinkVisited != state ) );

			if ( underline && 0 != ( AppearancePropFlags.FontUnderline & info.flags ) )
			{
				appData.FontData.Underline = DefaultableBoolean.True;
				info.flags = info.flags ^ AppearancePropFlags.FontUnderline;
			}

			if ( linksActive && 0 != ( AppearancePropFlags.Cursor & info.flags ) )
			{
				appData.Cursor = Cursors.Hand;
				info.flags = info.flags ^ AppearancePropFlags.Cursor;
			}
		}
			#endregion //ResolveSelfAppearance

			#region HasMouseActionAt
		/// <summary>
		/// A press on a link follows it while links can be clicked.
		/// </summary>
		internal override bool HasMouseActionAt( FormattedTextUIStateInfo stateInfo, UIElement elem, MouseEventArgs e )
		{
			return stateInfo.AreLinksUIActive( true );
		}
			#endregion //HasMouseActionAt

			#region OnClick
		/// <summary>
		/// A left click follows the link: the owner is told, and the link is drawn again in its
		/// new (visited) state.
		/// </summary>
		internal override void OnClick( FormattedTextUIStateInfo stateInfo, UIElement elem, Point mousePos, MouseButtons button )
		{
			if ( MouseButtons.Left != button || ! stateInfo.AreLinksUIActive( true ) )
				return;

			stateInfo.Owner.OnLinkClicked( this );
			stateInfo.InvalidateDescendants( this, true );
		}
			#endregion //OnClick

			#region ShouldInvalidate
		/// <summary>
		/// A link changes its look when hovered and pressed.
		/// </summary>
		internal override bool ShouldInvalidate( FormattedTextUIStateInfo stateInfo, UIElementInputType inputType )
		{
			return stateInfo.Owner.AreLinksSupported
				&& ( UIElementInputType.MouseEnterLeave == inputType || UIElementInputType.MouseDownUp == inputType );
		}
			#endregion //ShouldInvalidate

		#endregion Base class overrides
	}
}
