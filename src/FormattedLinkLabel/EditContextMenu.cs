/*
 * Builds and drives the right-click menu of a formatted text editor. Menu rows come from a flat
 * table. CreateMenuItems filters the rows by the editor's ContextMenuItems flags and takes each
 * caption from a resource string, and it calls itself to build the line alignment submenu from
 * rows placed after a marker row. On every popup, OnPopup re-inserts spell checker suggestions at
 * the top and asks ProcessMenuItemClickHelper in check-only mode whether each item applies, then
 * sets the enabled and visible states and tidies the separators. A click runs the same helper for
 * real inside an atomic undo operation, using the mouse position stored at popup time.
 */
using System;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.IGControls;
using System.Reflection;
using System.ComponentModel;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A context menu that provides default functionality in FormattedLinkLabel's context menu.
	/// </summary>
	internal class EditContextMenu : IGContextMenu
    {
		/// <summary>
		/// Caption and Tag of separator items. IsSeparator compares tags against this string, and
		/// any table row whose name equals it becomes a pending separator instead of an item.
		/// </summary>
		private const string SEPARATOR = "-";

        #region TABLE_YYYYY CONSTANTS

        /// <summary>
        /// Column offsets within one table row. Each row spans TABLE_STEP cells, so cell c of row r
        /// sits at r * TABLE_STEP + c. For example, Paste is the third row, so its tag is at 2 * 6
        /// + 3 = 15.
        /// </summary>
        private const int TABLE_RESOURCE_PREFX				= 0;
        private const int TABLE_RESOURCE_NAME				= 1;
		private const int TABLE_HIDE_IF_NOT_APPLICABLE 		= 2;
		private const int TABLE_TAG 						= 3;
		private const int TABLE_MENU_ITEM_FLAG 				= 4;
		private const int TABLE_SUB_MENU_ITEMS		 		= 5;
		/// <summary>
		/// Row width. Adding a column means raising this value and extending every row, otherwise
		/// every later lookup lands in the wrong cell.
		/// </summary>
		private const int TABLE_STEP 						= 6;

        #endregion

        #region MenuItemTags

        /// <summary>
        /// Tags for items this class handles itself, through support dialogs or style changes.
        /// Items tagged with a FormattedLinkEditorAction are instead passed to the edit info to
        /// perform.
        /// </summary>
        internal enum MenuItemTags
		{
			ChangeFont,
			ImageSettings,
			InsertImage,
			InsertLink,
			CreateLink,
			LinkSettings,
			ParagraphSettings,
			LineAlignment,
			LineAlignment_Left,
			LineAlignment_Center,
			LineAlignment_Right,
			LineAlignment_Justify,
		}

		/// <summary>
		/// Tag of the marker row that ends the top-level rows. A fresh object equals nothing else,
		/// so no real tag can match it by accident.
		/// </summary>
		private object TABLE_SUBMENUS_SEPARATOR_TAG = new object();

        #endregion

        #region Members

		/// <summary>
		/// Set once in the constructor and never null. It supplies the ContextMenuItems flags and,
		/// through EditInfo, the document being edited.
		/// </summary>
		private FormattedLinkEditor editor = null;
		/// <summary>
		/// Filled lazily by MenuItemsTable and reused on every later read.
		/// </summary>
		private object[] menuItemsTable = null;
		/// <summary>
		/// Cached so that every item, including spell checker items, is wired to the same delegate
		/// instance.
		/// </summary>
		private EventHandler contextMenuItemClickHandler = null;
		/// <summary>
		/// Mouse position captured in OnPopup and reused when an item is clicked, so the click acts
		/// on the same nodes that the popup checks examined.
		/// </summary>
		private Point lastMenuDropLocation = Point.Empty;

        #endregion

        #region Constructor

		/// <summary>
		/// Rejects a null editor, then builds the fixed item set once. Spell checker items and
		/// visibility are adjusted later, on each popup.
		/// </summary>
		internal EditContextMenu ( FormattedLinkEditor editor )
		{
			if ( editor == null )
				throw new ArgumentNullException();
			this.editor = editor;

			this.CreateMenuItems();
		}

		#endregion

        #region Properties

		/// <summary>
		/// Sentinel for "no location". ProcessMenuItemClickHelperHelper compares against it and, on
		/// a match, locates nodes from the selection instead of by hit-testing.
		/// </summary>
		internal static Point NULL_POINT { get { return FormattedTextUtils.NullPoint; } }

		/// <summary>
		/// Rows are read in table order. Rows before the marker row form the top-level menu. Rows
		/// after it are reached only when a submenu row lists their tags. The marker row's null
		/// cells are never cast, because CreateMenuItems stops at the marker or skips it before
		/// reading them.
		/// </summary>
		private object[] MenuItemsTable
		{
			get
			{
				if ( this.menuItemsTable != null )
					return this.menuItemsTable;

                // Separator rows ("-") and submenu rows go through the same flag test as every
                // other row when CreateMenuItems filters them.
                this.menuItemsTable = new object[]
				{
					// TABLE_RESOURCE_PREFIX				TABLE_RESOURCE_NAME		TABLE_HIDE_IF_NOT_APPLICABLE	TABLE_TAG								TABLE_MENU_ITEM_FLAG						TABLE_SUB_MENU_ITEMS
					"",										"Cut",					false,							FormattedLinkEditorAction.Cut,	FormattedTextMenuItems.Cut,					null,
					"",										"Copy",					false,							FormattedLinkEditorAction.Copy,	FormattedTextMenuItems.Copy,				null,
					"",										"Paste",				false,							FormattedLinkEditorAction.Paste,	FormattedTextMenuItems.Paste,				null,
					"",										"Delete",				true,							FormattedLinkEditorAction.Delete,FormattedTextMenuItems.Delete,				null,
					"",										"-",					true,							"-",                            FormattedTextMenuItems.None,				null,
					"",										"SelectAll",			true,							FormattedLinkEditorAction.SelectAll,FormattedTextMenuItems.SelectAll,		null,
					"",										"-",					true,							"-",                            FormattedTextMenuItems.None,				null,
					"",										"Undo",					false,							FormattedLinkEditorAction.Undo,	FormattedTextMenuItems.Undo,				null,
					"",										"Redo",					false,							FormattedLinkEditorAction.Redo,	FormattedTextMenuItems.Redo,				null,
					"",										"-",					true,							"-",                            FormattedTextMenuItems.None,				null,

					"",										"Bold",					true,							FormattedLinkEditorAction.ToggleBold,FormattedTextMenuItems.Bold,			null,
					"",										"Italics",				true,							FormattedLinkEditorAction.ToggleItalics,FormattedTextMenuItems.Italics,		null,
					"",										"Underline",			true,							FormattedLinkEditorAction.ToggleUnderline,FormattedTextMenuItems.Underline,	null,
					"",										"-",					true,							"-",                            FormattedTextMenuItems.None,				null,
					"",										"ChangeFont",			true,							MenuItemTags.ChangeFont,		FormattedTextMenuItems.Font,				null,

					"",										"InsertImage",			true,							MenuItemTags.InsertImage,		FormattedTextMenuItems.Image,				null,
					"",										"ImageSettings",		true,							MenuItemTags.ImageSettings,		FormattedTextMenuItems.Image,				null,
					"",										"InsertLink",			true,							MenuItemTags.InsertLink,		FormattedTextMenuItems.Link,				null,
					"",										"LinkSettings",			true,							MenuItemTags.LinkSettings,		FormattedTextMenuItems.Link,				null,
					"",										"CreateLink",			true,							MenuItemTags.CreateLink,		FormattedTextMenuItems.Link,				null,
                    "",										"LineAlignment",		true,							MenuItemTags.LineAlignment,		FormattedTextMenuItems.LineAlignment,		new object[]

					{
					MenuItemTags.LineAlignment_Left,
					MenuItemTags.LineAlignment_Center,
					MenuItemTags.LineAlignment_Right,
					MenuItemTags.LineAlignment_Justify,
					},
                    "",										"ParagraphSettings",	true,							MenuItemTags.ParagraphSettings,	FormattedTextMenuItems.Paragraph,			null,

					null,									null,					null,							TABLE_SUBMENUS_SEPARATOR_TAG,	null,										null,
					"LineAlignment_",						"Left",					true,							MenuItemTags.LineAlignment_Left,FormattedTextMenuItems.None,				null,
					"LineAlignment_",						"Center",				true,							MenuItemTags.LineAlignment_Center,FormattedTextMenuItems.None,				null,
					"LineAlignment_",						"Right",				true,							MenuItemTags.LineAlignment_Right,FormattedTextMenuItems.None,				null,
					"LineAlignment_",						"Justify",				true,							MenuItemTags.LineAlignment_Justify,FormattedTextMenuItems.None,				null,
				};
				return this.menuItemsTable;
			}
		}

		#endregion

        #region Methods

        #region Private CreateMenuItems

		/// <summary>
		/// Clears any existing items, then passes null so that every row up to the marker row is
		/// considered.
		/// </summary>
		private void CreateMenuItems()
		{
			this.MenuItems.Clear();
			
			IGMenuItem[] items = this.CreateMenuItems(null);
			
			if ( items != null )
                this.MenuItems.AddRange(items);
		}

        #endregion

        #region Private CreateMenuItems(object[] matchTags)

		/// <summary>
		/// With matchTags null, it walks rows until the marker row and stops. With a tag list, it
		/// scans the whole table, skips the marker, and keeps only rows whose tag is in the list;
		/// this is how a submenu reaches rows after the marker. Separators are deferred: a
		/// separator row only sets pendingSeparator, and a single separator is emitted just before
		/// the next item actually added. Runs of separator rows therefore collapse into one, and no
		/// separator follows the last added item.
		/// </summary>
		private IGMenuItem[] CreateMenuItems(
			object[] matchTags)
		{
			
			System.Collections.ArrayList list = new System.Collections.ArrayList();

			bool pendingSeparator = false;

			// Default is expanded to the six basic editing items only. The formatting, image, link
			// and alignment rows then drop out unless the editor names them explicitly.
			FormattedTextMenuItems menuItemsFlags = this.editor.ContextMenuItems;

			// ------------------------------------------------------------------------------------------
			if ( FormattedTextMenuItems.Default == menuItemsFlags )
				menuItemsFlags = FormattedTextMenuItems.Cut | FormattedTextMenuItems.Copy | FormattedTextMenuItems.Paste | FormattedTextMenuItems.Undo | FormattedTextMenuItems.Redo | FormattedTextMenuItems.SelectAll;
			// ------------------------------------------------------------------------------------------
			

			object[] table = this.MenuItemsTable;

			for (int i = 0; i < table.Length; i += TABLE_STEP)
			{
				// -----------------------------------------------------------------------------------------
				object tag = table[i + TABLE_TAG];

				// Array.IndexOf compares with Equals, so the boxed MenuItemTags values in a
				// submenu's list match the boxed tags in the table by value.
				if ( matchTags != null && Array.IndexOf(matchTags, tag) < 0 )
					continue;
				// -----------------------------------------------------------------------------------------

				if (this.TABLE_SUBMENUS_SEPARATOR_TAG == tag)
				{
					// In a submenu scan the marker is skipped, so the rows after it stay
					// reachable. At the top level the marker ends the walk.
					if ( matchTags != null )
						continue;
					break;
				}

				
				string resPrefix = Parser.ToString(table[i + TABLE_RESOURCE_PREFX]);
				string resName = Parser.ToString(table[i + TABLE_RESOURCE_NAME]);
				
				FormattedTextMenuItems menuItemFlag = (FormattedTextMenuItems)table[i + TABLE_MENU_ITEM_FLAG];

				object[] subMenuItems = (object[])table[i + TABLE_SUB_MENU_ITEMS];

                // A row is kept only when every bit of its flag is set in the editor's flags. For
                // example, with flags Cut|Copy, the Paste row gives Paste & (Cut|Copy), which is
                // not Paste, so the row is skipped.
                if ( menuItemFlag == ( menuItemsFlags & menuItemFlag ) )
				{
					if ( SEPARATOR == resName )
					{
						pendingSeparator = true;
						continue;
					}

					// For example, the row with prefix "LineAlignment_" and name "Left" builds the
					// key "FormattedTextEditor_EditContextMenu_LineAlignment_Left".
					resName = "FormattedTextEditor_EditContextMenu_" + resPrefix + resName;
                    
					string text = SR.GetString(resName);

					// A missing or empty resource string drops the row without a trace, and any
					// separator still pending waits for the next item that is added.
					if ( text == null || text.Length == 0 )
						continue;

					IGMenuItem item = new IGMenuItem(text, this.ContextMenuItemClickHandler);
					item.Tag = tag;

					bool addItem = true;

					// The child rows are built by a recursive call restricted to this row's tag
					// list. If no child survives the filtering, the parent item is not added at
					// all.
					if ( subMenuItems != null && subMenuItems.Length > 0 )
					{
						IGMenuItem[] subItems = this.CreateMenuItems(subMenuItems);

						if ( subItems != null && subItems.Length > 0 )
                            item.MenuItems.AddRange(subItems);
						else
							addItem = false;
					}

					if ( addItem )
					{
						// The pending separator is inserted just before this item, so a separator
						// row followed only by dropped rows adds nothing.
						if ( pendingSeparator )
						{
                            list.Add(this.CreateSeparatorMenuItem());
							pendingSeparator = false;
						}
						
                        list.Add(item);
					}
				}
			}
			
            // When no row passes, the result is an empty array rather than null.
            return (IGMenuItem[])list.ToArray(typeof(IGMenuItem));
		}

        #endregion

        #region Private CreateSeparatorMenuItem

        /// <summary>
        /// Separator items carry SEPARATOR both as their caption and as their Tag. IsSeparator and
        /// OnContextMenuItemClicked recognise them by that tag.
        /// </summary>
        private IGMenuItem CreateSeparatorMenuItem()
        {
            IGMenuItem item = new IGMenuItem(EditContextMenu.SEPARATOR);
            item.Tag = EditContextMenu.SEPARATOR;

            return item;
        }

        #endregion

        #region Private ContextMenuItemClickHandler

        /// <summary>
        /// Created on first use and then returned unchanged, so every item shares one handler
        /// instance.
        /// </summary>
        private EventHandler ContextMenuItemClickHandler
		{
			get
			{
				if (this.contextMenuItemClickHandler == null)
					this.contextMenuItemClickHandler = new EventHandler(this.OnContextMenuItemClicked);

				return this.contextMenuItemClickHandler;
			}
		}

		/// <summary>
		/// Ignores items with no tag and separator items. Otherwise it runs the item's tag through
		/// ProcessMenuItemClickHelper in perform mode at the location stored at popup time. Any
		/// exception thrown while performing is caught and discarded, so it does not leave the
		/// click handler.
		/// </summary>
		private void OnContextMenuItemClicked(object sender, EventArgs e)
		{
			IGMenuItem item = sender as IGMenuItem;

			object tag = item != null ? item.Tag : null;

			if ( tag != null && ! object.Equals(EditContextMenu.SEPARATOR, tag) )
			{
				try
				{
					this.ProcessMenuItemClickHelper(tag, false, this.lastMenuDropLocation);
				}
				catch ( Exception )
				{
				}
			}
		}

		#endregion

        #region Private AddSpellCheckerMenuItems

        /// <summary>
        /// Adds suggestions only when three conditions hold: the edit info has a spell checker
        /// target, all spell checker bits are present in the editor's flags, and the owner returns
        /// a spell checker. The suggestions come from the checker's MenuItemDefinition array for
        /// the location and are wired to the shared click handler. They are inserted at indices 0,
        /// 1, 2 and so on, which keeps their order at the top of the menu.
        /// </summary>
        private void AddSpellCheckerMenuItems(Point location)
		{
			FormattedTextEditInfo editInfo = this.EditInfo;

			if ( editInfo != null && editInfo.HasSpellCheckerTarget &&
				 FormattedTextMenuItems.UltraSpellCheckerMenuItems == ( FormattedTextMenuItems.UltraSpellCheckerMenuItems & this.editor.ContextMenuItems ) )
			{
                Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker spellChecker = editInfo.Owner.GetSpellChecker(editInfo.OwnerContext);

				if ( spellChecker != null )
				{
					{
                        MenuItemDefinition[] spellCheckerMenuItemsGroup = spellChecker.GetContextMenuItemsAt(FormattedTextUtils.GetSpellCheckerTarget(editInfo), location);
						IGMenuItem[] items = spellCheckerMenuItemsGroup != null ? MenuItemDefinition.CreateMenuItems(spellCheckerMenuItemsGroup, this.ContextMenuItemClickHandler) : null;

						if ( items != null && items.Length > 0 )
						{
							int insertIndex = 0;
							foreach ( IGMenuItem item in items )
								this.MenuItems.Add(insertIndex++, item);

							// One separator follows the group. RemoveSpellcheckerMenuItems later
							// strips leading separators, which is how this separator is cleared on
							// the next popup.
							this.MenuItems.Add(insertIndex++, this.CreateSeparatorMenuItem());
						}
					}
				}
			}
		}
		
        #endregion

		#region Private RemoveSpellcheckerMenuItems

        /// <summary>
        /// Undoes the previous popup's additions. It walks backwards, so removing an item does not
        /// shift indices still to be visited, and it removes and disposes every item whose Tag is a
        /// MenuItemDefinition. It then removes separators from the front of the list until a
        /// non-separator is reached. This clears the separator that followed the suggestion group,
        /// together with any other leading separator.
        /// </summary>
        private void RemoveSpellcheckerMenuItems()
		{
			for ( int i = this.MenuItems.Count - 1; i >= 0; i-- )
			{
				IGMenuItem item = this.MenuItems[i] as IGMenuItem;

                if (item.Tag is MenuItemDefinition)
				{
					this.MenuItems.RemoveAt(i);
					item.Dispose();
				}
			}

			while ( this.MenuItems.Count > 0 )
			{
				IGMenuItem firstMenuItem = this.MenuItems[0] as IGMenuItem;

				if ( ! this.IsSeparator(firstMenuItem.Tag) )
					break;

				this.MenuItems.RemoveAt(0);
			}
		}

        #endregion 

        #region Private InitializeStyle

        /// <summary>
        /// Maps the owner's display style for the current context onto the menu's Style. It does
        /// nothing when there is no edit info.
        /// </summary>
        internal void InitializeStyle()
		{
			FormattedTextEditInfo editInfo = this.EditInfo;

			if ( editInfo != null )
			{
                EmbeddableElementDisplayStyle displayStyle = editInfo.Owner.GetDisplayStyle(editInfo.OwnerContext);
                MenuStyle menuStyle = IGContextMenu.DisplayStyleToMenuStyle(displayStyle);
				this.Style = menuStyle;
			}
		}

        #endregion

        #region OnPopup

        /// <summary>
        /// The order of steps matters. The mouse position is stored before the spell checker items
        /// are rebuilt and before the applicability checks, so these steps and any later click all
        /// use the same point. When there is no edit info, the method returns without calling
        /// base.OnPopup.
        /// </summary>
        protected override void OnPopup(EventArgs e)
        {
			FormattedTextEditInfo editInfo = this.EditInfo;

			if ( editInfo == null )
				return;

			this.InitializeStyle();

			// ------------------------------------------------------------
			Point location = editInfo.FormattedTextElem.UIStateInfo.GetCurrMousePos();
			this.lastMenuDropLocation = location;

			this.RemoveSpellcheckerMenuItems();
			this.AddSpellCheckerMenuItems(location);
			// ------------------------------------------------------------

			System.Windows.Forms.MenuItem lastVisibleMenuItem = null;

			foreach ( object o in this.MenuItems )
			{
				IGMenuItem item = o as IGMenuItem;

				if ( item != null )
				{
					bool menuItemVisible = true;
					bool menuItemEnabled = true;

					// A non-separator item is enabled only when its check-only run succeeds. When
					// the check fails, the item stays visible but disabled unless its table row
					// asks for it to be hidden.
					if ( ! this.IsSeparator(item) )
					{
						bool isActionApplicable = this.IsActionApplicable(item.Tag, location);

						menuItemEnabled = isActionApplicable;
						menuItemVisible = isActionApplicable || ( ! this.HideIfNotApplicable(item.Tag) );
					}
					else
					{
						// A separator is shown only when the last visible item before it exists
						// and is not itself a separator. For example, with Cut, separator, hidden
						// SelectAll, separator, Undo, the second separator is hidden, because the
						// last visible item is then the first separator.
						menuItemVisible = lastVisibleMenuItem != null && ! this.IsSeparator(lastVisibleMenuItem);
					}

					item.Enabled = menuItemEnabled;
					item.Visible = menuItemVisible;

					if ( menuItemVisible )
						lastVisibleMenuItem = item;
				}
			}

			// A separator left as the final visible item is hidden here, since the loop cannot
			// know that nothing visible follows it.
			if ( lastVisibleMenuItem != null && this.IsSeparator(lastVisibleMenuItem) )
				lastVisibleMenuItem.Visible = false;
			
			
			base.OnPopup (e);
        }

        #endregion

        #region Private IsSeparator

        /// <summary>
        /// Accepts either a tag or a menu item; for a menu item it compares the item's Tag. This
        /// lets OnPopup pass items while RemoveSpellcheckerMenuItems passes tags. object.Equals
        /// compares strings by content, so any "-" tag counts as a separator.
        /// </summary>
        private bool IsSeparator(object menuItemTag)
		{
            object tag = menuItemTag;

            if (tag is IGMenuItem)
                tag = ((IGMenuItem)tag).Tag;

            return object.Equals(EditContextMenu.SEPARATOR, tag);
		}

        #endregion

        #region Private FullyQualifiedClassName

        /// <summary>
        /// Builds an assembly-qualified type name for a dialog class in the support dialogs
        /// namespace, so that Type.GetType can load it from that strong-named assembly.
        /// </summary>
        private string FullyQualifiedClassName(string className)
        {
            string newClassName = "Infragistics.Win.SupportDialogs.FormattedTextEditor." + className;

            return Assembly.CreateQualifiedName("Infragistics.Win.SupportDialogs.v6.3, Version=6.3.20063.1059, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", newClassName);
        }

        #endregion

        #region Private DoesDialogExist

        /// <summary>
        /// Check-only wrapper around CreateDialogHelper; the dialog out parameter is discarded.
        /// </summary>
        private bool DoesDialogExist(string dialogClassName)
		{
			ISupportDialog dlg;
			return this.CreateDialogHelper(dialogClassName, true, out dlg);
		}

        #endregion

        #region Private CreateDialogHelper

        /// <summary>
        /// Returns false for a null or empty name, for a type that cannot be resolved, and for a
        /// type that does not pass the ISupportDialog check. In check-only mode it returns true
        /// without creating anything. Otherwise it creates an instance with
        /// Activator.CreateInstance and returns whether the cast produced a dialog.
        /// </summary>
        private bool CreateDialogHelper(
			string dialogClassName, 
			bool onlyCheckForExistence, 
            out ISupportDialog dlg)
		{
			dlg = null;

			if ( dialogClassName == null || dialogClassName.Length == 0 )
				return false;

            Type type = Type.GetType(this.FullyQualifiedClassName(dialogClassName));

            if (type == null || !FormattedTextUtils.IsObjectOfType(type, typeof(ISupportDialog)))
                return false;

            if (onlyCheckForExistence)
                return true;
            else
            {
                dlg = Activator.CreateInstance(type) as ISupportDialog;

                return (null != dlg);
            }
		}

        #endregion

        #region ProcessMenuItemClickHelper (object menuItemTag)

        /// <summary>
        /// The single entry point for both the popup checks and the clicks. The versioning flag
        /// given to EndAtomicOperation is true only when performing and when the action returned
        /// true. A check run, a canceled dialog or a refused action therefore passes false, and the
        /// finally block makes sure the operation is always ended, even when an exception is
        /// thrown.
        /// </summary>
        internal bool ProcessMenuItemClickHelper(object menuItemTag, bool justCheckIfActionCanBePerformed, Point menuDropLocation)
		{
			FormattedTextEditInfo editInfo = this.EditInfo;

			if ( editInfo == null )
				return false;

			bool retVal = false;

            bool doUndoRedoVersioning = !justCheckIfActionCanBePerformed;
            editInfo.BeginAtomicOperation( doUndoRedoVersioning );

			try
			{
				retVal = this.ProcessMenuItemClickHelperHelper(editInfo, menuItemTag, justCheckIfActionCanBePerformed, menuDropLocation);
			}
			finally
			{
                editInfo.EndAtomicOperation( doUndoRedoVersioning && retVal );
			}

			return retVal;
		}

        #region Private ProcessMenuItemClickHelperHelper 

        private bool ProcessMenuItemClickHelperHelper(
			FormattedTextEditInfo editInfo,
			object menuItemTag, 
			bool justCheckIfActionCanBePerformed,
			Point menuDropLocation)
		{

			// Spell checker items are refused on read-only content. In check mode they report true
			// without running their OnClick.
			if ( menuItemTag is MenuItemDefinition )
			{
				if ( editInfo.ReadOnly )
					return false;

				if ( ! justCheckIfActionCanBePerformed )
					((MenuItemDefinition)menuItemTag).OnClick();

				return true;
			}

			// Editor actions are gated by CanPerformAction. After that, check mode returns true
			// straight away, and perform mode returns whatever PerformAction reports.
			if ( menuItemTag is FormattedLinkEditorAction )
			{
				FormattedLinkEditorAction action = (FormattedLinkEditorAction)menuItemTag;

				if ( ! editInfo.CanPerformAction(action, false, false, true) )
					return false;

				return justCheckIfActionCanBePerformed || editInfo.PerformAction(action);
			}

			// Any other kind of tag, such as a separator string, is not applicable.
			if ( ! ( menuItemTag is MenuItemTags ) )
				return false;

			if ( editInfo.ReadOnly )
				return false;

			MenuItemTags tag = (MenuItemTags)menuItemTag;

			NodeBlock paragraphBlockNode = null;
			NodeImage imageNode = null;
			NodeAnchor linkNode = null;
			NodeHR nodeHR = null;

			// With a real location, each of the four node kinds is found by hit-testing that
			// point. Otherwise the nodes are derived from the current selection.
			if ( NULL_POINT != menuDropLocation )
			{
				paragraphBlockNode = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeBlock)) as NodeBlock;
				imageNode = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeImage)) as NodeImage;
				linkNode = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeAnchor)) as NodeAnchor;
				nodeHR = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeHR)) as NodeHR;
			}
			else
			{
				// cache off to avoid unnecessary computations
				// ------------------------------------------------------------
				System.Collections.IEnumerable selNodes = editInfo.GetSelectedNodes(true);

				// FilterOut formatting node (NodeFont,NodeCenter,NodeImage,NodeAnchor,NodeHR,NodeParagraph)
				// (especially if we Allow Multiple elements to be selected)
				if ( selNodes != null )
					selNodes = FormattedTextUtils.FilterOut(selNodes, 
                        new FormattedTextEditInfo.FilterFormattingNodes());

				// Formatting nodes are filtered out first, so the common ancestor reflects the
				// selected content. The paragraph block and the enclosing link are both taken from
				// that ancestor.
				NodeBase commonNode = selNodes != null ? NodeBase.GetCommonAncestor(selNodes) : null;
				// ------------------------------------------------------------

				if ( commonNode != null )
				{
					paragraphBlockNode = commonNode.BlockNode;
					linkNode = commonNode.GetAncestor(typeof(NodeAnchor)) as NodeAnchor;

					imageNode = FormattedTextUtils.GetFirstAndOnlyFirstItem(selNodes) as NodeImage;
					nodeHR = FormattedTextUtils.GetFirstAndOnlyFirstItem(selNodes) as NodeHR;
				}
			}

			
			// These selection facts are computed once, before the switch, and shared by every case
			// below.
			bool anyTextSelected = editInfo.HasSelection;
			bool selectionContainsText = editInfo.DoesSelectionHaveContentOfType(FormattedTextEditInfo.ContentType.Text);
			bool selectionContainsLink = editInfo.DoesSelectionHaveContentOfType(FormattedTextEditInfo.ContentType.Link);

			StyleInfo currStyle = editInfo.GetCurrentStyle();
			// Stays null, and every dialog below is shown with this null parent.
			System.Windows.Forms.Form defaultParent = null;

			switch (tag)
			{
				// Requires text in the selection. The dialog starts from the current style. On OK,
				// a result whose "modified" entry is missing or is not a bool counts as modified.
				// The returned style is re-parsed through StyleInfo and applied, and any listed
				// attributes are cleared. The case returns whether either step ran. A canceled or
				// unmodified dialog breaks out and ends up returning false.
				case MenuItemTags.ChangeFont:
					{
						if ( ! selectionContainsText )
							return false;

                        ISupportDialog dlg;
						bool dlgExists = this.CreateDialogHelper("FontDialog", justCheckIfActionCanBePerformed, out dlg);

						if ( justCheckIfActionCanBePerformed )
							return dlgExists;

						if ( dlgExists && dlg != null )
						{
                            System.Collections.Hashtable inputData = new System.Collections.Hashtable();
							
							inputData["source_editor"] = this.editor;
							inputData["style"] = currStyle;
							inputData["preview_visible"] = false;

							dlg.Initialize(inputData, null);

                            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(defaultParent))
							{
								inputData = dlg.Result;
								dlg.Dispose();

                                if (!(inputData["modified"] is bool) || (bool)inputData["modified"])
								{
									bool madeChanges = false;

									if ( inputData["style"] != null )
									{
                                        StyleInfo newStyle = StyleInfo.Parse(inputData["style"].ToString());
										editInfo.ApplyStyle(newStyle.ToString(), false);
										madeChanges = true;
									}

									string[] clearArray = inputData["clear_style_attributes"] as string[];

									if ( clearArray != null && clearArray.Length > 0 )
									{
										editInfo.ClearStyleAttributes(clearArray);
										madeChanges = true;
									}

									return madeChanges;
								}
							}
						}
					}
					break;

				// Needs a non-empty selection that the edit info agrees can become a link. The
				// dialog is opened with its display text field hidden. A non-empty anchor_tag from
				// the dialog is applied to the selection, and the result of MakeSelectionIntoLink
				// is returned.
				case MenuItemTags.CreateLink:
					{
						// We want to make the selection into a link, not the paragraph.
						//
						if ( ! anyTextSelected || ! editInfo.CanMakeSelectionIntoLink() )
							return false;
						
						ISupportDialog dlg;
						bool dlgExists = this.CreateDialogHelper("HyperLinkDialog", justCheckIfActionCanBePerformed, out dlg);

						if ( justCheckIfActionCanBePerformed )
							return dlgExists;

						if ( dlgExists && dlg != null )
						{
                            System.Collections.Hashtable inputData = new System.Collections.Hashtable();
							
							inputData["source_editor"] = this.editor;
							inputData["display_text_visible"] = false;
							inputData["preview_visible"] = false;

							dlg.Initialize(inputData, null);

                            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(defaultParent))
							{
								inputData = dlg.Result;
								dlg.Dispose();

                                if (!(inputData["modified"] is bool) || (bool)inputData["modified"])
								{
									string anchorTag = inputData["anchor_tag"] as string;

									if ( anchorTag != null && anchorTag.Length > 0 )
									{
										bool retVal = editInfo.MakeSelectionIntoLink(anchorTag);

										return retVal;
									}
								}
							}
						}
					}
					break;

				// Applies only when an image node was located. The dialog is pre-filled from the
				// node. On a modified OK, the URI, title and embedded flag are written back, where
				// a missing or non-bool "embedded" value counts as false. The image itself is
				// replaced only when the node is embedded, and the style only when one is
				// returned. The element is then marked dirty and the node scrolled into view.
				case MenuItemTags.ImageSettings:
					{
						// Can only deal with images...
						// 
						if ( imageNode == null )
							return false;

                        ISupportDialog dlg;
						bool dlgExists = this.CreateDialogHelper("ImageDialog", justCheckIfActionCanBePerformed, out dlg);

						if ( justCheckIfActionCanBePerformed )
							return dlgExists;

						if ( dlgExists && dlg != null )
						{
                            System.Collections.Hashtable inputData = new System.Collections.Hashtable();
							inputData["source_editor"] = this.editor;
							
							inputData["url"] = imageNode.ImageURI;
							inputData["image"] = imageNode.Image;
							inputData["embedded"] = imageNode.ImageEmbedded;
							inputData["style"] = imageNode.Style.Clone();
							inputData["preview_visible"] = true;
							inputData["advanced_settings_visible"] = true;
							inputData["tooltip_text"] = imageNode.Title;

							dlg.Initialize(inputData, null);

                            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(defaultParent))
							{
								inputData = dlg.Result;
								dlg.Dispose();

                                if (!(inputData["modified"] is bool) || (bool)inputData["modified"])
								{
									imageNode.ImageURI = inputData["url"] as string;
									imageNode.Title = inputData["tooltip_text"] as string;
									imageNode.ImageEmbedded = inputData["embedded"] is bool && (bool)inputData["embedded"];

									if ( imageNode.ImageEmbedded )
                                        imageNode.Image = inputData["image"] as Image;

									if ( inputData["style"] != null )
                                        imageNode.Style = StyleInfo.Parse(inputData["style"].ToString());

                                    editInfo.DirtyElem(false, true);
									editInfo.ScrollNodeIntoView(imageNode, true);

									return true;
								}
							}
						}
					}
					break;

				// The check-mode gate refuses when the location or selection resolves to an image,
				// a link or a horizontal rule, or when any text is selected. Perform mode skips
				// this gate. The dialog returns image markup, which is parsed into a NodeImage and
				// inserted; a result that does not parse to a NodeImage inserts nothing.
				case MenuItemTags.InsertImage:
					{
						if ( justCheckIfActionCanBePerformed )
						{
							if ( imageNode != null || linkNode != null || nodeHR != null || anyTextSelected )
								return false;
						}

                        ISupportDialog dlg;
						bool dlgExists = this.CreateDialogHelper("ImageDialog", justCheckIfActionCanBePerformed, out dlg);

						if ( justCheckIfActionCanBePerformed )
							return dlgExists;

						if ( dlgExists && dlg != null )
						{
                            System.Collections.Hashtable inputData = new System.Collections.Hashtable();

							inputData["source_editor"] = this.editor;
							inputData["preview_visible"] = true;
							inputData["advanced_settings_visible"] = true;

							dlg.Initialize(inputData, null);

                            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(defaultParent))
							{
								inputData = dlg.Result;
								dlg.Dispose();

                                if (!(inputData["modified"] is bool) || (bool)inputData["modified"])
								{
									string imageTag = inputData["image_tag"] as string;

									if ( imageTag != null && imageTag.Length > 0 )
									{
                                        imageNode = FormattedTextUtils.ParseToNode(imageTag) as NodeImage;

										if ( imageNode != null )
										{
											// Embedding is only ever switched on here. Otherwise
											// the parsed node keeps whatever setting its markup
											// produced.
											if ( inputData["embedded"] is bool && (bool)inputData["embedded"] )
												imageNode.ImageEmbedded = true;

											editInfo.InsertValue(imageNode, true);
											return true;
										}
									}
								}
							}
						}
					}
					break;

				// Uses the same check-mode gate as InsertImage. The non-empty anchor markup
				// returned by the dialog is inserted as text at the current position.
				case MenuItemTags.InsertLink:
					{
						if ( justCheckIfActionCanBePerformed )
						{
							if ( imageNode != null || linkNode != null || nodeHR != null || anyTextSelected )
								return false;
						}

                        ISupportDialog dlg;
						bool dlgExists = this.CreateDialogHelper("HyperLinkDialog", justCheckIfActionCanBePerformed, out dlg);

						if ( justCheckIfActionCanBePerformed )
							return dlgExists;

						if ( dlgExists && dlg != null )
						{
                            System.Collections.Hashtable inputData = new System.Collections.Hashtable();

							inputData["source_editor"] = this.editor;
							inputData["preview_visible"] = false;

							dlg.Initialize(inputData, null);

                            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(defaultParent))
							{
								inputData = dlg.Result;
								dlg.Dispose();

                                if (!(inputData["modified"] is bool) || (bool)inputData["modified"])
								{
									string anchorTag = inputData["anchor_tag"] as string;

									if ( anchorTag != null && anchorTag.Length > 0 )
									{
										editInfo.InsertValue(anchorTag);
										return true;
									}
								}
							}
						}
					}
					break;

				// Needs an enclosing link node. The dialog is pre-filled with the link's href, its
				// title and its current text, and that text is kept so it can be compared
				// afterwards.
				case MenuItemTags.LinkSettings:
					{

						if ( linkNode == null )
							return false;

                        ISupportDialog dlg;
						bool dlgExists = this.CreateDialogHelper("HyperLinkDialog", justCheckIfActionCanBePerformed, out dlg);

						if ( justCheckIfActionCanBePerformed )
							return dlgExists;

						if ( dlgExists && dlg != null )
						{
                            System.Collections.Hashtable inputData = new System.Collections.Hashtable();
							
							inputData["source_editor"] = this.editor;
							inputData["preview_visible"] = false;
							inputData["url"] = linkNode.HRef;
							inputData["tooltip_text"] = linkNode.Title;

                            
							string lastText = linkNode.GetText(true);
							inputData["display_text"] = lastText;

							dlg.Initialize(inputData, null);

                            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(defaultParent))
							{
								inputData = dlg.Result;
								dlg.Dispose();

                                if (!(inputData["modified"] is bool) || (bool)inputData["modified"])
								{
									linkNode.HRef = inputData["url"] as string;
									linkNode.Title = inputData["tooltip_text"] as string;

									string newText = inputData["display_text"] as string;

									// The link's children are rebuilt only when the display text
									// changed. The new text is trimmed, and an empty result falls
									// back to the href. For example, text changed to "  " trims to
									// "", so the link shows its URL. All child nodes are replaced
									// by a single text node.
									if ( newText != lastText )
									{
										if ( newText != null )
											newText = newText.Trim();

										if ( newText == null || newText.Length == 0 )
											newText = linkNode.HRef;

										
										linkNode.ClearChildNodes();
                                        linkNode.AddChildNode(new NodeText(newText));

										editInfo.DirtyElem(true);
									}

									return true;
								}
							}
						}
					}
					break;

				// Needs a paragraph block. On a modified OK, the style is replaced when one is
				// returned. The unboxing cast requires "wrap_text" to hold a DefaultableBoolean;
				// any other value makes it throw, and the callers above catch that exception.
				case MenuItemTags.ParagraphSettings:
					{
						if ( paragraphBlockNode == null )
							return false;

                        ISupportDialog dlg;
						bool dlgExists = this.CreateDialogHelper("ParagraphDialog", justCheckIfActionCanBePerformed, out dlg);

						if ( justCheckIfActionCanBePerformed )
							return dlgExists;

						if ( dlgExists && dlg != null )
						{
                            System.Collections.Hashtable inputData = new System.Collections.Hashtable();
							
							inputData["source_editor"] = this.editor;
							inputData["style"] = paragraphBlockNode.Style.Clone();
							inputData["wrap_text"] = paragraphBlockNode.WrapText;
							inputData["advanced_settings_visible"] = true;

							dlg.Initialize(inputData, null);

                            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(defaultParent))
							{
								inputData = dlg.Result;
								dlg.Dispose();

                                if (!(inputData["modified"] is bool) || (bool)inputData["modified"])
								{
									if ( inputData["style"] != null )
                                        paragraphBlockNode.Style = StyleInfo.Parse(inputData["style"].ToString());

									paragraphBlockNode.WrapText = (DefaultableBoolean)inputData["wrap_text"];

                                    editInfo.DirtyElem(false, true);

									return true;
								}
							}
						}
					}
					break;

				// The parent alignment item and its four children share this case. In check mode,
				// it is refused on an image, a link or a horizontal rule, and otherwise reports
				// true without any dialog.
				case MenuItemTags.LineAlignment:
				case MenuItemTags.LineAlignment_Left:
				case MenuItemTags.LineAlignment_Center:
				case MenuItemTags.LineAlignment_Right:
				case MenuItemTags.LineAlignment_Justify:
					{
						if ( justCheckIfActionCanBePerformed )
						{
							if ( imageNode != null || linkNode != null || nodeHR != null )
								return false;
						}

						if ( justCheckIfActionCanBePerformed )
							return true;

                        string style;
						// Maps the tag to a CSS text-align value, with the parent tag falling back
						// to "left". For example, Justify applies "text-align:justify".
						switch ( tag )
						{
							case MenuItemTags.LineAlignment_Center:
								style = "center";
								break;

							case MenuItemTags.LineAlignment_Right:
								style = "right";
								break;

							case MenuItemTags.LineAlignment_Justify:
								style = "justify";
								break;

							case MenuItemTags.LineAlignment_Left:
							default:
								style = "left";
								break;
						}

						editInfo.ApplyStyle("text-align:" + style, true);


						return true;
					}
			}

			// Reached when a dialog type is missing, the dialog is canceled or unmodified, or it
			// returns empty markup.
			return false;
        }
		#endregion

        #endregion

        #region Private IsActionApplicable

        /// <summary>
        /// Runs the click logic in check-only mode. Any exception counts as not applicable, so a
        /// failing check disables that one item while the popup still opens.
        /// </summary>
        private bool IsActionApplicable(
			object menuItemTag, 
			Point menuDropLocation)
		{
			try
			{
				return this.ProcessMenuItemClickHelper(menuItemTag, true, menuDropLocation);
			}
			catch ( Exception )
			{
				return false;
			}
		}

        #endregion

        #region Private EditInfo

        /// <summary>
        /// Read again on every use rather than cached. Callers treat null as nothing to do.
        /// </summary>
        private FormattedTextEditInfo EditInfo { get { return this.editor.EditInfo; } }

        #endregion

        #region Private HideIfNotApplicable

        /// <summary>
        /// Searches the rows in order and returns the hide flag of the first row whose tag equals
        /// the given tag. Tags that appear in no row, such as spell checker MenuItemDefinition
        /// tags, default to hidden when not applicable.
        /// </summary>
        private bool HideIfNotApplicable(object menuItemTag)
		{
			object[] table = this.MenuItemsTable;

			for (int i = 0; i < table.Length; i += TABLE_STEP)
			{
				if ( object.Equals(menuItemTag, table[i + TABLE_TAG]) )
					return (bool)table[i + TABLE_HIDE_IF_NOT_APPLICABLE];
			}

			return true;
        }

        #endregion

        #endregion
	}
}
