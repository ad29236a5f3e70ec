/*
 * Tracks interaction state for one formatted text element: the hovered node, the pressed node, the
 * last pressed button and a cached StringFormat. The element forwards mouse events here. Hover
 * changes walk the node tree, sending leave and enter notifications up to the common ancestor,
 * while presses and releases invalidate the highest ancestor that repaints for that input. In edit
 * mode, found through a FormattedLinkEmbeddableUIElement ancestor, left presses without Ctrl start
 * a drag in the edit info instead of pressing nodes. The cached StringFormat is rebuilt when the
 * horizontal alignment changes and disposed by ClearCache after each draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A class that maintains everything you need to know aout the state of a FormattedTextUIElement.
	/// </summary>
	internal class FormattedTextUIStateInfo
	{
		#region private members

		private UIElement lastElemUnderMouse = null;
		private NodeBase lastNodeUnderMouse = null;
		private FormattedTextUIElement formattedTextElem = null;
		/// <summary>
		/// Captured once at construction from the element's LinkLabelOwner.
		/// </summary>
		private IFormattedLinkLabelOwner owner = null;
		/// <summary>
		/// Node under the last handled press; cleared on mouse up, or when IsMouseDownOnNode finds
		/// no button down.
		/// </summary>
		private NodeBase mouseDownNode = null;
		/// <summary>
		/// Alignment the cached format was built for, compared after Default has been mapped to
		/// Left.
		/// </summary>
		private Infragistics.Win.HAlign cachedStringFormat_hAlign = Infragistics.Win.HAlign.Default;
		private System.Drawing.StringFormat cachedStringFormat = null;
		/// <summary>
		/// Button of the last handled press, passed on to click and double-click handling because
		/// those calls carry no button.
		/// </summary>
		private System.Windows.Forms.MouseButtons lastMouseDown_MouseButton = MouseButtons.None;

		#endregion // private members

		#region constructor

		/// <summary>
		/// Constructs a FormattedTextUIStateInfo instance.
		/// </summary>
		/// <param name="formattedTextElem">The element that this object will provide state information for.</param>
		internal FormattedTextUIStateInfo(FormattedTextUIElement formattedTextElem)
		{
			if (formattedTextElem == null)
				throw new ArgumentNullException();

			this.formattedTextElem = formattedTextElem;
			this.owner = this.formattedTextElem.LinkLabelOwner;
		}

		#endregion constructor

		#region internal methods

		/// <summary>
		/// Default alignment is treated as Left, and Left keeps the format's own alignment; Right
		/// maps to Far and Center to Center. The previous format is disposed when replaced, so a
		/// returned format must not be kept past the next rebuild or ClearCache.
		/// </summary>
		internal StringFormat GetCachedStringFormat(ref UIElementDrawParams drawParams)
		{
			HAlign hAlign = drawParams.AppearanceData.TextHAlign;
			if (hAlign == HAlign.Default)
				hAlign = HAlign.Left;

			if (this.cachedStringFormat == null || this.cachedStringFormat_hAlign != hAlign)
			{
				if (this.cachedStringFormat != null)
					this.cachedStringFormat.Dispose();

				this.cachedStringFormat = PositionElementsCache.CreateStringFormat(true);
				this.cachedStringFormat_hAlign = hAlign;
				if (HAlign.Left != hAlign)
				{
					StringAlignment strAlign = StringAlignment.Near;
					if (HAlign.Right == hAlign)
					{
						strAlign = StringAlignment.Far;
					}
					else if (HAlign.Center == hAlign)
					{
						strAlign = StringAlignment.Center;
					}
					this.cachedStringFormat.Alignment = strAlign;
				}
			}

			return this.cachedStringFormat;
		}

		internal void InitializeTextSmoothingMode(NodeText n)
		{
			this.formattedTextElem.InitializeTextSmoothingMode(n);
		}

		/// <summary>
		/// Releases the cached format after drawing; the next GetCachedStringFormat call builds a
		/// new one.
		/// </summary>
		internal void ClearCache(System.Drawing.Graphics g)
		{
			if (this.cachedStringFormat != null)
			{
				this.cachedStringFormat.Dispose();
				this.cachedStringFormat = null;
			}
		}

		#endregion // internal methods

		#region internal properties

		internal IFormattedLinkLabelOwner Owner
		{
			get
			{
				return this.owner;
			}
		}

		#endregion // internal properties

		#region private/internal methodds

		internal bool IsNodeHotTracked(NodeBase node)
		{
			// Uses IsAncestorOf against the hovered node, so a container node reacts while the
			// mouse is over a node inside it.
			return this.lastNodeUnderMouse != null && node.IsAncestorOf(this.lastNodeUnderMouse);
		}

		/// <summary>
		/// When the stored pressed node matches but no mouse button is down, the pressed state is
		/// dropped and the affected ancestors are invalidated so the node repaints unpressed.
		/// </summary>
		internal bool IsMouseDownOnNode(NodeBase node)
		{
			bool isMouseDown = this.mouseDownNode != null && node.IsAncestorOf(this.mouseDownNode);

			// if this node is the mouseDown node, but the mouse isn't actually down, we have a bug.
			if (isMouseDown && Control.MouseButtons == MouseButtons.None)
			{
				isMouseDown = false;
				this.InvalidateAncestors(this.mouseDownNode, UIElementInputType.MouseDownUp);
				this.mouseDownNode = null;
			}

			return isMouseDown;
		}

		internal static NodeBase GetNode(UIElement elem)
		{
			if (elem == null)
				return null;

			return (NodeBase)elem.GetContext(typeof(NodeBase), true);
		}

		internal NodeBase GetAncestorNode(UIElement elem, Type nodeType)
		{
			NodeBase node = GetNode(elem);

			if (node == null)
				return null;

			return node.GetAncestor(nodeType);
		}

		/// <summary>
		/// Returns early when the element is unchanged, and again when the new element maps to the
		/// same node, so moving within one node sends nothing. Otherwise nodes from the old node up
		/// to the common ancestor get leave processing bottom-up, then nodes below the common
		/// ancestor down to the new node get enter processing top-down. Example: moving from text
		/// inside anchor A to plain text T under root R leaves the text, then A, then enters T.
		/// </summary>
		internal void SyncElemUnderMouse(UIElement newElemUnderMouse)
		{
			if (this.lastElemUnderMouse == newElemUnderMouse)
				return;

			this.lastElemUnderMouse = newElemUnderMouse;

			NodeBase lastNode = this.lastNodeUnderMouse;
			NodeBase newNodeUnderMouse = FormattedTextUIStateInfo.GetNode(newElemUnderMouse);

			if (this.lastNodeUnderMouse == newNodeUnderMouse)
				return;

			NodeBase commonAncestor = NodeBase.GetCommonAncestor(newNodeUnderMouse, lastNode);
			this.OnNodeEnterLeaveHelper(commonAncestor, lastNode, false);

			this.lastNodeUnderMouse = newNodeUnderMouse;

			this.OnNodeEnterLeaveHelper(commonAncestor, newNodeUnderMouse, true);

			this.lastNodeUnderMouse = newNodeUnderMouse;
		}

		private void OnNodeEnterLeaveHelper(NodeBase ceiling, NodeBase node, bool enter)
		{
			if (ceiling != node && node != null)
			{
				// if we're leaving this node, then the leaving event happens first...
				if (!enter)
					this.OnNodeEnterLeave(node, true);

				// recursive call to parents
				this.OnNodeEnterLeaveHelper(ceiling, node.Parent, enter);

				// if we're entering this node, then the entering event happens last...
				if (enter)
					this.OnNodeEnterLeave(node, false);
			}
		}

		/// <summary>
		/// Entering and leaving are handled the same way: a node that repaints on enter/leave has
		/// the elements of its subtree dirtied so they are positioned again.
		/// </summary>
		internal void OnNodeEnterLeave(NodeBase node, bool enter)
		{
			if (node.ShouldInvalidate(this, UIElementInputType.MouseEnterLeave))
				this.InvalidateDescendants(node, true);
		}

		internal void InvalidateDescendants(NodeBase node)
		{
			this.InvalidateDescendants(node, false);
		}

		internal void InvalidateDescendants(NodeBase node, bool dirtyElem)
		{
			this.InvalidateDescendants(node, this.formattedTextElem, dirtyElem);
		}

		/// <summary>
		/// Depth-first search of the element tree: the first element found whose node descends from
		/// node is dirtied or invalidated and its children are skipped; other elements are searched
		/// through their children.
		/// </summary>
		internal void InvalidateDescendants(NodeBase node, UIElement elem, bool dirtyElem)
		{
			NodeBase associatedNode = GetNode(elem); 

			if (associatedNode != null && associatedNode.IsDescendantOf(node))
			{
				if (dirtyElem)
					elem.DirtyChildElements();
				else
					elem.Invalidate();

				return;
			}

			if (elem.HasChildElements)
			{
				foreach (UIElement child in elem.ChildElements)
					this.InvalidateDescendants(node, child, dirtyElem);
			}
		}

		/// <summary>
		/// Converts the screen cursor position to the hosting control's client coordinates; without
		/// a control the screen position is returned unchanged.
		/// </summary>
		internal Point GetCurrMousePos()
		{
			Control ctrl = this.formattedTextElem.Control;
			Point mousePos = Control.MousePosition;
			return ctrl == null ? mousePos : ctrl.PointToClient(mousePos);
		}

		/// <summary>
		/// Outside edit mode, or with Ctrl held, the click goes straight to the node. In edit mode
		/// without Ctrl it passes only after a press that armed processNextLinkClick, and that flag
		/// is then consumed.
		/// </summary>
		internal void OnElementClicked(UIElement elem, Point mousePos)
		{
			FormattedTextEditInfo editInfo = this.EditInfo;
			if (editInfo != null && !this.IsControlKeyDown)
			{
				if (!editInfo.processNextLinkClick)
					return;

				editInfo.processNextLinkClick = false;
			}

			NodeBase node = GetNode(elem);
			if (node != null)
				node.OnClick(this, elem, mousePos, this.lastMouseDown_MouseButton);
		}

		internal void OnElementDoubleClicked(UIElement elem, Point mousePos)
		{
			FormattedTextEditInfo editInfo = this.EditInfo;
			if (editInfo != null && !this.IsControlKeyDown)
			{
				editInfo.OnDoubleClick(elem, mousePos, this.lastMouseDown_MouseButton);
			}
		}

		/// <summary>
		/// Walks from node to the root, keeping the highest node that repaints for inputType and
		/// falling back to node itself, then invalidates that node's elements. Example: pressing
		/// text inside an anchor that reacts to presses repaints the whole anchor.
		/// </summary>
		private void InvalidateAncestors(NodeBase node, UIElementInputType inputType)
		{
			NodeBase startNode = node;

			while (node != null)
			{
				if (node.ShouldInvalidate(this, inputType))
					startNode = node;

				node = node.Parent;
			}

			if (startNode != null)
				this.InvalidateDescendants(startNode);
		}

		internal void OnElementMouseDown(
			UIElement elem, 
			System.Windows.Forms.MouseEventArgs eventArgs, 
			out bool captureMouse, 
			bool dontStartDragOperation)
		{
			// Recorded before any early return, so later click handling knows the button even for
			// presses that start a drag.
			this.lastMouseDown_MouseButton = eventArgs.Button;

			captureMouse = false;

			Point mousePos = new Point(eventArgs.X, eventArgs.Y);

			#region Editing Related

			// In edit mode a left press without Ctrl and without the suppress flag starts a drag
			// and skips node pressing, and captureMouse reports whether dragging began; any other
			// press cancels a drag first.
			if (this.EditInfo != null)
			{
				// start tracking potential drag operation only if the left mouse button is pressed
				// and the cursor is not over a hyperlink
				if (!this.IsControlKeyDown && (MouseButtons.Left == eventArgs.Button && !dontStartDragOperation))
				{
					this.EditInfo.OnDragStart(mousePos);
					captureMouse = this.EditInfo.IsDragging;
					return;
				}
				else
				{
					this.EditInfo.OnDragCancel();
				}
			}

			#endregion Editing Related

			NodeBase node = GetNode(elem);

			// The old pressed node is invalidated before being replaced and the new one
			// afterwards, so both repaint with the right state.
			if (this.mouseDownNode != null)
				this.InvalidateAncestors(this.mouseDownNode, UIElementInputType.MouseDownUp);

			this.mouseDownNode = node;

			if (this.mouseDownNode != null)
			{
				this.InvalidateAncestors(this.mouseDownNode, UIElementInputType.MouseDownUp);
				this.mouseDownNode.OnMouseDown(this, elem, eventArgs);
			}
		}

		internal void OnMouseMove(UIElement elemUnderMouse, System.Windows.Forms.MouseEventArgs e)
		{
			Point mousePos = new Point(e.X, e.Y);
			// Hover tracking is updated before drag handling, so it follows the cursor during a
			// drag as well.
			this.SyncElemUnderMouse(elemUnderMouse);

			// while dragging, continue the drag operation
			if (null != this.EditInfo && this.EditInfo.IsDragging)
			{
				this.EditInfo.OnDragMove(mousePos);
				return;
			}
		}

		internal void OnElementMouseUp(UIElement elemUnderMouse, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			Point mousePos = new Point(eventArgs.X, eventArgs.Y);

			#region Editing Related

			// A drag in progress is ended and nothing else happens for that release.
			if (this.EditInfo != null && this.EditInfo.IsDragging && this.EditInfo.IsDragging)
			{
				this.EditInfo.OnDragEnd(mousePos);
				return;
			}

			#endregion Editing Related

			if (this.mouseDownNode != null)
				this.InvalidateAncestors(this.mouseDownNode, UIElementInputType.MouseDownUp);

			this.mouseDownNode = null;

			#region Editing Related
			// Only a right button release in edit mode opens the edit info's context menu, at the
			// release point.
			if (this.EditInfo != null && MouseButtons.Right == eventArgs.Button)
				this.EditInfo.ShowContextMenu(mousePos);

			#endregion Editing Related
		}
		
		#endregion // private/internal methodds

		#region internal/private properties

		internal bool AreLinksUIActive(bool checkCtrlKey)
		{
			// False when the owner does not support links or is disabled. In edit mode links are
			// active only when checkCtrlKey is true and Ctrl is held; outside edit mode Ctrl does
			// not matter.
			if (!this.owner.AreLinksSupported || !this.owner.IsEnabled)
				return false;

			if (this.IsInEditMode)
			{
				if (!checkCtrlKey || !this.IsControlKeyDown)
					return false;
			}

			return true;
		}

		internal FormattedTextEditInfo EditInfo
		{
			get
			{
				// Looked up on each access through the element's editor ancestor; IsInEditMode
				// treats a null result as not editing.
				FormattedLinkEmbeddableUIElement formattedLinkUIElem = 
					this.formattedTextElem.GetAncestor(typeof(FormattedLinkEmbeddableUIElement)) as FormattedLinkEmbeddableUIElement;

				if (formattedLinkUIElem == null)
					return null;

				return formattedLinkUIElem.EditInfo;


			}
		}

		internal bool IsInEditMode
		{
			get
			{
				return null != this.EditInfo;
			}
		}

		internal bool IsControlKeyDown
		{
			get
			{
			    // Reads the modifier state at call time, not as it was when the mouse event was
			    // raised.
			    return 0x00020000 == ((int)Control.ModifierKeys & (int)0x00020000);   // VK_CONTROL
			}
		}

		#endregion // internal/private properties
	}
}
