/*
 * Renders a parsed formatted-text value as a block element. The value's node tree lays out the
 * child elements, and mouse input from those children goes to a FormattedTextUIStateInfo created
 * on first use. Setting Value reinitializes the element with the value's root node, or with an
 * empty NodeRoot. Positioning asks that root node to lay out children for the link-label owner and
 * records whether everything fit. The owner is the nearest FormattedLinkEmbeddableUIElement
 * ancestor's LinkEditorInfo when one exists, otherwise a nested adapter that reads font, enabled
 * state, wrapping and link support from this element. A mouse down handled by
 * ProcessMouseDownHelper arms processNextClick, so only the following OnClick is forwarded as an
 * element click.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A UIElement that renders a formatted text value.
	/// </summary>
	public partial class FormattedTextUIElement : BlockUIElement
	{
		#region private members

		private PositionElementsCache.TextSmoothingModeSetter textSmoothingModeSetter;
		private InternalFormattedLinkLabelOwner internalOwner = null;
		private FormattedTextUIStateInfo uiStateInfo = null;
		private ParsedFormattedTextValue formattedTextValue = null;
		/// <summary>
		/// Result of the last PositionElementsHelper call; it stays false until the element has
		/// been positioned at least once.
		/// </summary>
		private bool isDataFullyVisible = false;
		/// <summary>
		/// Set only when ProcessMouseDownHelper handled the press; OnClick consumes and clears it,
		/// so a click whose press was not handled here is not forwarded to the node under the
		/// mouse.
		/// </summary>
		private bool processNextClick = false;

		#endregion // private members

		#region constructor

		/// <summary>
		/// Constructs a new FormattedTextUIElement instance.
		/// </summary>
		/// <param name="parent">The parent element</param>
		public FormattedTextUIElement(UIElement parent) : base(parent)
		{
			// Starts with an empty root node so the element has a node tree before any Value is
			// assigned.
			this.Initialize(new NodeRoot());
		}

		#endregion constructor

		#region internal methods and properties

		internal void InternalSetParent(UIElement parent)
		{
			this.parentElement = parent;
		}

		/// <summary>
		/// Created on first access and then kept; the state info reads LinkLabelOwner in its
		/// constructor, so the owner resolved at that first access stays in use afterwards.
		/// </summary>
		internal override FormattedTextUIStateInfo UIStateInfo
		{
			get
			{
				if (this.uiStateInfo == null)
					this.uiStateInfo = new FormattedTextUIStateInfo(this);

				return this.uiStateInfo;
			}
		}

		/// <summary>
		/// Created on first access; besides serving as owner outside an editor, it holds the
		/// backing field for the WrapText property.
		/// </summary>
		internal InternalFormattedLinkLabelOwner InternalOwner
		{
			get
			{
				if (this.internalOwner == null)
					this.internalOwner = new InternalFormattedLinkLabelOwner(this);

				return this.internalOwner;
			}
		}

		/// <summary>
		/// Resolved on every call: inside a FormattedLinkEmbeddableUIElement the editor's
		/// LinkEditorInfo is used, so WrapText set on this element only affects layout when no such
		/// ancestor exists.
		/// </summary>
		internal IFormattedLinkLabelOwner LinkLabelOwner
		{
			get
			{
				FormattedLinkEmbeddableUIElement formattedLinkUIElem =
					this.GetAncestor(typeof(FormattedLinkEmbeddableUIElement)) as FormattedLinkEmbeddableUIElement;

				if (formattedLinkUIElem != null)
					return formattedLinkUIElem.LinkEditorInfo;

				return this.InternalOwner;
			}
		}

		internal UIElement GetElementFromPoint(Point mousePos, UIElementInputType inputType)
		{
			return this.ElementFromPoint(mousePos, inputType);
		}

		/// <summary>
		/// Lays out the value's nodes within layoutRect and returns the size they need; a null
		/// value counts as fully visible with Size.Empty. With setElemRect the element rect grows
		/// to the needed size but never below layoutRect, e.g. a 100x20 rect with 80x35 content
		/// becomes 100x35, and the child collection is marked clean. Any caret element from the
		/// edit info is appended after the nodes have added their elements.
		/// </summary>
		internal Size PositionElementsHelper(Rectangle layoutRect, bool setElemRect)
		{
			ParsedFormattedTextValue value = this.Value;
			Size size = Size.Empty;

			this.isDataFullyVisible = value == null || value.RootNode.PositionElements(this.LinkLabelOwner, this, layoutRect, out size);

			if (setElemRect)
			{
				Rectangle rect = layoutRect;
				rect.Width = Math.Max(rect.Width, size.Width);
				rect.Height = Math.Max(rect.Height, size.Height);
				this.rectValue = rect;
				this.childElementsCollectionDirty = false;
			}

			FormattedTextEditInfo editInfo = this.UIStateInfo.EditInfo;
			if (editInfo != null && editInfo.CaretElement != null)
				this.ChildElements.Add(editInfo.CaretElement);

			return size;
		}

		internal void InitializeTextSmoothingMode(NodeText n)
		{
			this.textSmoothingModeSetter.InitializeTextSmoothingMode(n);
		}

		#endregion // internal methods and properties

		#region public properties

		/// <summary>
		/// Gets or sets the parsed formatted text value that is displayed.
		/// </summary>
		public ParsedFormattedTextValue Value
		{
			get
			{
				return this.formattedTextValue;
			}
			set
			{
				// Reference comparison: assigning the same instance does nothing, so a changed
				// node tree needs a different instance to trigger reinitialization.
				if (this.formattedTextValue != value)
				{
					this.formattedTextValue = value;

					// A null value, or one without a root node, falls back to an empty NodeRoot so
					// Initialize always receives a tree.
					NodeBase rootNode = value != null ? value.RootNode : null;
					if (rootNode == null)
						rootNode = new NodeRoot();

					this.Initialize(rootNode);
				}
			}
		}

		/// <summary>
		/// Returns true if the whole value fit within the element when it was last positioned.
		/// </summary>
		public bool IsDataFullyVisible
		{
			get
			{
				return this.isDataFullyVisible;
			}
		}

		/// <summary>
		/// Returns true if links are supported otherwise returns false.
		/// </summary>
		public virtual bool AreLinksSupported
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets or sets whether the contained text will be wrapped when its size exceeds the bounds.
		/// </summary>
		public DefaultableBoolean WrapText
		{
			get
			{
				// Stored on the internal owner adapter, which reports it through its WrapText
				// override.
				return this.InternalOwner.wrapText;
			}
			set
			{
				this.InternalOwner.wrapText = value;
			}
		}

		#endregion // public properties

		#region Overrides and virtual methods

		/// <summary>
		/// Called when a link is clicked.
		/// </summary>
		/// <param name="e">The event arguments describing the clicked link</param>
		protected virtual void OnLinkClicked(LinkClickedEventArgs e)
		{
			// Default handling passes the link to LinkEditorInfo together with the shared
			// visited-links collection and the internal owner; overrides can replace or extend it.
			LinkEditorInfo.ProcessLinkClickedEvent(e, FormattedLinkEditor.VisitedLinks, this.InternalOwner);
		}

		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			base.InitAppearance(ref appData, ref flags);

			// In edit mode a cursor supplied by the edit info replaces the resolved one; since the
			// Cursor bit is known to be set here, the XOR clears it, marking the cursor as
			// resolved so later sources do not override it.
			if (0 != (flags & AppearancePropFlags.Cursor) && this.UIStateInfo.IsInEditMode)
			{
				FormattedTextEditInfo editInfo = this.UIStateInfo.EditInfo;
				System.Windows.Forms.Cursor cursor = editInfo != null ? editInfo.ResolveCursor() : null;

				if (cursor != null)
				{
					appData.Cursor = cursor;
					flags ^= AppearancePropFlags.Cursor;
				}
			}
		}

		/// <summary>
		/// Positions children through the node tree without changing the element rect, then lets
		/// the base class finish.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.PositionElementsHelper(this.Rect, false);
			base.PositionChildElements();
		}

		protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Point mousePos = new Point(e.X, e.Y);
			// The element under the mouse goes to the state info, which updates hover tracking and
			// continues any drag in progress.
			UIElement elemUnderMouse = this.GetElementFromPoint(mousePos, UIElementInputType.MouseClick);
			this.UIStateInfo.OnMouseMove(elemUnderMouse, e);
		}

		protected internal override void OnMouseLeave()
		{
			// Clearing the element under the mouse sends leave processing to the hovered node and
			// every ancestor of it.
			this.UIStateInfo.SyncElemUnderMouse(null);
			base.OnMouseLeave();
		}

		protected internal override void OnClick()
		{
			if (this.processNextClick)
			{
				this.processNextClick = false;

				// OnClick carries no coordinates, so the current cursor position is hit tested
				// instead.
				Point mousePos = this.UIStateInfo.GetCurrMousePos();
				UIElement elem = this.GetElementFromPoint(mousePos, UIElementInputType.MouseClick);

				if (elem != null)
					this.UIStateInfo.OnElementClicked(elem, mousePos);
			}

			base.OnClick();
		}

		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			// Double clicks are forwarded regardless of processNextClick; the state info only acts
			// on them in edit mode without Ctrl.
			Point mousePos = this.UIStateInfo.GetCurrMousePos();
			UIElement elem = this.GetElementFromPoint(mousePos, UIElementInputType.MouseDoubleClick);

			if (elem != null)
				this.UIStateInfo.OnElementDoubleClicked(elem, mousePos);

			base.OnDoubleClick(adjustableArea);
		}

		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			Point mousePos = new Point(e.X, e.Y);
			UIElement elem = this.GetElementFromPoint(mousePos, UIElementInputType.MouseClick);
			// The state info uses the release to end a drag or clear the pressed node.
			this.UIStateInfo.OnElementMouseUp(elem, e);

			return base.OnMouseUp(e);
		}

		protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
		{
			FormattedTextUIStateInfo stateInfo = this.UIStateInfo;

			if (stateInfo != null)
			{
				// Each draw disposes the cached StringFormat, so the next paint builds a fresh
				// one.
				stateInfo.ClearCache(defaultDrawParams.Graphics);

				FormattedTextEditInfo editInfo = stateInfo.EditInfo;
				if (editInfo != null && editInfo.HasSpellCheckerTarget)
				{
					// The spell checker comes from the owner of a LinkEditorInfo, so error marks
					// are drawn only when the state info's owner is an editor.
					LinkEditorInfo linkEditorInfo = stateInfo.Owner as LinkEditorInfo;
					IUltraSpellChecker spellChecker = linkEditorInfo != null ? linkEditorInfo.Owner.GetSpellChecker(linkEditorInfo.OwnerContext) : null;

					if (spellChecker != null)
						spellChecker.DrawErrors(FormattedTextUtils.GetSpellCheckerTarget(editInfo), ref defaultDrawParams);
				}
			}

			base.OnAfterDraw(ref defaultDrawParams);
		}

		#endregion // Overrides and virtual methods

		#region Private methods

		/// <summary>
		/// Decides whether a mouse down belongs to this element. The message is eaten when the
		/// press is over an active link or the editor was already in edit mode, and handlers of the
		/// editor's MouseDown event may change that and NotifyParentElement. If the press put the
		/// editor into edit mode, a selection change during that step suppresses the drag start,
		/// and a press on a link arms the edit info to handle the next link click. An eaten press
		/// starts node mouse-down handling, may capture the mouse, arms processNextClick and
		/// returns true. It also returns true when handlers turned parent notification off, and
		/// false otherwise.
		/// </summary>
		private bool ProcessMouseDownHelper(EmbeddableUIElementBase editorElem, System.Windows.Forms.MouseEventArgs mouseArgs, bool adjustableArea, ref UIElement captureMouseForElement, out bool notifyParent)
		{
			notifyParent = true;
			// Cleared first so that a press this element does not handle cannot leave an earlier
			// click armed.
			this.processNextClick = false;

			FormattedTextUIStateInfo stateInfo = this.UIStateInfo;
			Point mousePos = new Point(mouseArgs.X, mouseArgs.Y);
			UIElement elem = this.GetElementFromPoint(mousePos, UIElementInputType.MouseDownUp);
			NodeBase node = FormattedTextUIStateInfo.GetNode(elem);

			if (node != null && elem != null)
			{
				bool dontStartDragOperation = false;
				bool isOverLink = node.HasMouseActionAt(stateInfo, elem, mouseArgs) && this.uiStateInfo.Owner.AreLinksSupported;
				bool eatMessage = isOverLink;

				if (editorElem != null)
				{
					bool wasInEditMode = editorElem.IsInEditMode;
					eatMessage = eatMessage || wasInEditMode;

					if (stateInfo.EditInfo != null)
						stateInfo.EditInfo.selectionChangedExternallyFlag = false;

					EmbeddableClickEventArgs.EmbeddableElementType elementType = EmbeddableClickEventArgs.EmbeddableElementType.Text;
					if (isOverLink)
						elementType = EmbeddableClickEventArgs.EmbeddableElementType.Link;

					EmbeddableMouseDownEventArgs mouseDownArgs = new EmbeddableMouseDownEventArgs(editorElem, elementType, mouseArgs);
					mouseDownArgs.EatMessage = eatMessage;
					mouseDownArgs.NotifyParentElement = notifyParent;
					editorElem.RaiseMouseDownEvent(mouseDownArgs);
					eatMessage = mouseDownArgs.EatMessage;
					notifyParent = mouseDownArgs.NotifyParentElement;

					// the mouse down put the editor into edit mode
					if (!wasInEditMode && editorElem.IsInEditMode)
					{
						FormattedTextEditInfo editInfo = stateInfo.EditInfo;
						if (editInfo != null)
						{
							dontStartDragOperation = editInfo.selectionChangedExternallyFlag;
							editInfo.selectionChangedExternallyFlag = false;

							if (isOverLink && eatMessage)
								editInfo.processNextLinkClick = true;
						}
					}
				}

				if (eatMessage)
				{
					bool captureMouse;
					stateInfo.OnElementMouseDown(elem, mouseArgs, out captureMouse, dontStartDragOperation);

					if (captureMouse)
						captureMouseForElement = this;

					this.processNextClick = true;
					return true;
				}

				if (!notifyParent)
					return true;
			}

			return false;
		}

		#endregion // Private methods

		#region InternalFormattedLinkLabelOwner

		/// <summary>
		/// Owner used when no editor ancestor exists. It answers appearance, font, enabled state,
		/// link support and wrapping from the wrapped element, and shares the visited-links
		/// collection with the editor.
		/// </summary>
		internal class InternalFormattedLinkLabelOwner : ParsedFormattedTextValue.LinkLabelOwnerAdapter
		{
			private FormattedTextUIElement formattedTextElem = null;
			internal DefaultableBoolean wrapText = DefaultableBoolean.Default;

			internal InternalFormattedLinkLabelOwner(FormattedTextUIElement formattedTextElem)
			{
				this.formattedTextElem = formattedTextElem;
			}

			/// <summary>
			/// Only the default context is resolved. Font bits still unresolved after the element's
			/// own appearance are requested from the parent, and the XOR removes from info.flags
			/// exactly the bits the parent call cleared. Example: Bold and Italic requested, parent
			/// leaves Italic set, so Bold is cleared and Italic stays requested.
			/// </summary>
			public override void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
			{
				if (info.context != ResolveAppearanceContext.Context.None)
					return;

				this.formattedTextElem.InitAppearance(ref appData, ref info.flags);

				// let the parent element supply any font settings that are still unresolved
				AppearancePropFlags fontFlags = AppearancePropFlags.FontData & info.flags;
				if (0 != fontFlags)
				{
					UIElement parent = this.formattedTextElem.Parent;
					if (parent != null)
					{
						AppearancePropFlags requestedFontFlags = fontFlags;
						parent.ResolveParentAppearance(ref appData, ref fontFlags);
						info.flags ^= requestedFontFlags ^ fontFlags;
					}
				}
			}

			public override void OnLinkClicked(NodeAnchor node)
			{
				// Clicks are ignored when links are unsupported; otherwise the anchor's HRef and
				// plain text go to the element's virtual OnLinkClicked.
				if (this.AreLinksSupported)
				{
					LinkClickedEventArgs e = new LinkClickedEventArgs(node.HRef, node.GetText(true), null);
					this.formattedTextElem.OnLinkClicked(e);
				}
			}

			public override bool IsLinkVisited(NodeAnchor node)
			{
				return FormattedLinkEditor.VisitedLinks.IsLinkVisited(node.HRef);
			}

			public override Font BaseFont
			{
				get
				{
					// Uses the hosting control's font, so the element must be attached to a
					// control when this is read.
					return this.formattedTextElem.Control.Font;
				}
			}

			public override bool IsEnabled
			{
				get
				{
					return this.formattedTextElem.Enabled;
				}
			}

			public override bool AreLinksSupported
			{
				get
				{
					return this.formattedTextElem.AreLinksSupported;
				}
			}

			public FormattedTextUIElement FormattedTextElem
			{
				get
				{
					return this.formattedTextElem;
				}
			}

			public override DefaultableBoolean WrapText
			{
				get
				{
					return this.wrapText;
				}
			}
		}

		#endregion // InternalFormattedLinkLabelOwner
	}
}
