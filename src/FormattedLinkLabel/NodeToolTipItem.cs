using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Attached per UI element to supply the node's resolved title as a hover tooltip; a single
    /// instance holds no state, so it can be reused across elements.
    /// </summary>
    internal class NodeToolTipItem : IToolTipItem
	{
		private NodeToolTipItem( )
		{
		}

		#region SetToolTipItem

		internal static void SetToolTipItem( UIElement elem )
		{
			// Reuse the element's existing nodeTooltip if it has one.
			NodeToolTipItem nodeTooltip = elem.ToolTipItem as NodeToolTipItem;
			// Cleared first so every early return below leaves the element with no node tooltip.
			elem.ToolTipItem = null;

			// can't attach a nodeTooltip to a tooltip element because we are going to use the tooltip element's tooltip property
			// to render the node's title if any (i.e. infinite loop)
			EmbeddableUIElementBase tempEmbeddable = (EmbeddableUIElementBase)elem.GetAncestor( typeof( EmbeddableUIElementBase ) );
			if (tempEmbeddable != null && tempEmbeddable.IsToolTip )
				return;

			FormattedLinkEditor linkEditor = tempEmbeddable != null ? tempEmbeddable.Editor as FormattedLinkEditor : null;
			// Only an explicit False turns title tooltips off; True and Default both let them
			// through.
			if ( linkEditor != null && DefaultableBoolean.False == linkEditor.ShowTitleToolTips )
				return;

			// create a new one.
			if ( nodeTooltip == null )
				nodeTooltip = new NodeToolTipItem( );

			elem.ToolTipItem = nodeTooltip;
			
		}

		#endregion // SetToolTipItem

		#region GetToolTip

		private string GetToolTip( UIElement elem )
		{
			// A null element or an element with no node yields no tooltip.
			NodeBase node = elem != null ? FormattedTextUIStateInfo.GetNode( elem ) : null;
			if ( node == null )
				return null;
			 
			return node.TitleResolved;	// use the title property (maybe using the url property)
		}

		#endregion GetToolTip

		#region HasToolTip

		internal bool HasToolTip( UIElement elem )
		{
			string tooltip = GetToolTip( elem );
			// An empty title counts the same as no title.
			return tooltip != null && tooltip.Length > 0;
		}

		#endregion HasToolTip

		#region IToolTipItem Interface Methods

		ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition, 
			UIElement element, UIElement previousToolTipElement, 
			ToolTipInfo toolTipInfoDefault )
		{
			string tooltip = GetToolTip( element );
			// With no title the default info is returned unchanged.
			if ( tooltip != null && tooltip.Length > 0 )
			{
				toolTipInfoDefault.ToolTipText = tooltip;
				// Waits for a hover instead of showing the title at once.
				toolTipInfoDefault.DelayUntilMouseHover = true;
			}
			
			return toolTipInfoDefault;
		}
        
		#endregion  IToolTipItem Interface Methods

	}
}
