/*
 * Draws and measures explorer-bar elements such as pin buttons, arrow buttons and group
 * backgrounds, and reports their text colors, gradients, borders and padding from the current
 * visual style. Most members first ask the nested ThemeSectionParser whether the current theme's
 * shellstyle.dll yielded any style sections. If it did, the answer comes from that parsed UI-file
 * text; otherwise it comes from EXPLORERBAR part and state ids passed to the ThemeItemBase drawing
 * and color methods. The parser loads the DLL as a data file on first use, reads its UIFILE
 * resource, and splits it with regular expressions into sections, items and name/value attributes.
 * It caches every answer in its own lock-guarded table. ThemeHandleReset clears those tables,
 * frees the module and drops the parsed sections, so the next query reads the style of whichever
 * theme is current then.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.IO;
using System.Text;
using Infragistics.Shared;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.Layout;
namespace Infragistics.Win
{
	/// <summary>
	/// Class that is used to draw theme explorer elements (for example, Outlook bar).
	/// </summary>
	public class ThemedExplorer : ThemeItemBase
	{
		// For caching background images
        private Hashtable imageHash = null;
		/// <summary>
		/// Shares its keys with imageHash: for each key, ThemeHandleReset disposes the image held
		/// weakly in imageHash and closes the stream stored here under the same key.
		/// </summary>
		private Hashtable imageStreamHash = null;

		/// <summary>
		/// One parser per instance, created eagerly; its constructor only resets state, and the
		/// shell-style DLL is not touched until a member reads IsSectionsEmpty or a lookup walks
		/// the sections.
		/// </summary>
		private ThemeSectionParser sectionParser = new ThemeSectionParser();

		// Theme part and state ids of the header pin button
		private const int HeaderPinPartId = 3;
		/// <summary>
		/// Unpinned states are 1 to 3 and their pinned (selected) counterparts are 4 to 6, so each
		/// selected state is its unpinned state plus 3; for example, hot 2 becomes selected hot 5.
		/// </summary>
		private const int PinStateNormal = 1;
		private const int PinStateHot = 2;
		private const int PinStatePressed = 3;
		private const int PinStateSelectedNormal = 4;
		private const int PinStateSelectedHot = 5;
		private const int PinStateSelectedPressed = 6;

		/// <summary>
		/// The base receives the visual-style class name, and every part and state id used below is
		/// an id within that EXPLORERBAR class.
		/// </summary>
		internal ThemedExplorer() : base("EXPLORERBAR")
		{

		}

		/// <summary>
		/// Draws the pin button of the explorer bar element.
		/// </summary>
		/// <param name="pinned">Determines whether the pin button is pinned or unpinned</param>
		/// <param name="buttonState">Button state to draw</param>
		/// <param name="drawParams">Draw params to draw the element (includes Graphics object and scaling factors)</param>
		/// <param name="rect">Button rectangle</param>
		/// <param name="clipRect">Clip rectangle</param>
		/// <param name="scale">whether or not to scale the image</param>
		/// <returns>Boolean indicating whether the pin button was drawn successully</returns>
		public bool DrawPinButton(
			bool pinned, 
			UIElementButtonState buttonState,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect,
            bool scale
        ) 
		{
            // The state is chosen by priority: Inactive first, then MouseDownAndOver, then
            // MouseOver, then the resting state, with pinned picking the selected variant at each
            // level. For example, MouseDownAndOver while pinned yields PinStateSelectedPressed
            // (6).
            int pinState;
			// Find the part id for the pin button
			int pinId = HeaderPinPartId;

			// Figure out the state
			if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive) 
			{
				// Inactive is tested before any mouse flag, so a disabled button is drawn in a
				// normal state even when the mouse flags are also set.
				if (pinned)
				{
					pinState = PinStateSelectedNormal;
				}
				else
				{
					pinState = PinStateNormal;
				}

			} 
			else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver) 
			{
				// The masked-equality test needs every bit of MouseDownAndOver to be present, and
				// it comes before the MouseOver test, so a state that passes both is drawn pressed
				// rather than hot.
				if (pinned)
				{
					pinState = PinStateSelectedPressed;
				}
				else
				{
					pinState = PinStatePressed;
				}
			} 
			else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver) 
			{
				// Mouse over without a press maps to hot: 2 when unpinned, 5 when pinned.
				if (pinned)
				{
					pinState = PinStateSelectedHot;
				}
				else
				{
					pinState = PinStateHot;
				}
			} 
			else if (pinned)
			{
				// No relevant flag is set, so only the pinned flag decides between selected normal
				// (4) and normal (1).
				pinState = PinStateSelectedNormal;
			}
			else
			{
				pinState = PinStateNormal;
			}
            // When scaling is requested, the part is drawn through DrawSystemSizeItemPart, which
            // takes no clip rectangle. Otherwise DrawThemeBackground draws it clipped to clipRect.
            // Either way the base method's result is returned unchanged.
            if(scale)
                return this.DrawSystemSizeItemPart(ref drawParams, pinId, pinState, rect);
            else
			    return this.DrawThemeBackground(ref drawParams, pinId, pinState, rect, clipRect);

		}

		/// <summary>
		/// Translates the button kind into its EXPLORERBAR part id for the theme calls in
		/// DrawButton and GetButtonSize.
		/// </summary>
		private int GetExplorerButtonPart( ExplorerButtonType type )
		{
			switch( type )
			{
				case ExplorerButtonType.HeaderClose:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_HEADERCLOSE;
				case ExplorerButtonType.NormalGroupCollapse:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPCOLLAPSE;
				case ExplorerButtonType.NormalGroupExpand:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPEXPAND;
				case ExplorerButtonType.SpecialGroupCollapse:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPCOLLAPSE;
				case ExplorerButtonType.SpecialGroupExpand:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPEXPAND;
				case ExplorerButtonType.IEBarMenu:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_IEBARMENU;
			}
			// Any enum value not listed above falls back to the header-close part, so the method
			// always returns a valid part id.
			return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_HEADERCLOSE;
		}

		/// <summary>
		/// Every button part is given a state id from the NORMALGROUPCOLLAPSE state set. The same
		/// numeric normal, hot and pressed ids are therefore passed for arrows, the close button
		/// and the menu button alike.
		/// </summary>
		private int GetExplorerButtonState( ExplorerButtonState state )
		{
			switch( state )
			{
				case ExplorerButtonState.Pressed:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_NORMALGROUPCOLLAPSE.EBNGC_PRESSED;
				case ExplorerButtonState.Normal:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_NORMALGROUPCOLLAPSE.EBNGC_NORMAL;
				case ExplorerButtonState.Hot:
					return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_NORMALGROUPCOLLAPSE.EBNGC_HOT;
			}
			// Values outside the three listed states draw as normal.
			return (int)XPThemes.NativeWindowMethods.EXPLORERBAR_NORMALGROUPCOLLAPSE.EBNGC_NORMAL;
		}

		/// <summary>
		/// Draws one explorer-bar button and returns whether drawing succeeded. Group expand and
		/// collapse arrows are drawn from the shell-style "content" attribute when sections exist,
		/// and return false when visual styles are off. The header close and menu buttons always go
		/// to the theme. In the theme path, a size mismatch picks the system-size drawing routine
		/// instead of the clipped background routine.
		/// </summary>
		public bool DrawButton( 
			ExplorerButtonType buttonType, 
			ExplorerButtonState buttonState,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect 
		)
		{
			int buttonPart = GetExplorerButtonPart( buttonType );
			int buttonStateId = GetExplorerButtonState( buttonState );

			// The theme's natural size for this part and state is fetched up front; it is compared
			// with rect below to choose between stretched and clipped drawing.
			Size sz = GetThemeItemSize( ref drawParams, buttonPart, buttonStateId );

			// Only the four group arrow types reach the default branch; HeaderClose and IEBarMenu
			// skip the themes-supported and shell-style checks and go straight to the theme
			// drawing below.
			switch( buttonType )
			{
				case ExplorerButtonType.HeaderClose:
				case ExplorerButtonType.IEBarMenu:
					break;
				default:
                    
					// For group arrows, drawing is refused when visual styles are not available,
					// and the caller receives false.
					if ( !XPThemes.ThemesSupported )
					{
						return false;
					}
                    // When shell-style sections exist, the parser's result is returned as-is,
                    // whether true or false; a false from DrawAttribute (for example, an empty or
                    // unrecognized content value) is not followed by a theme fallback.
                    if (!sectionParser.IsSectionsEmpty) { 
                        return sectionParser.DrawAttribute(ref drawParams, rect, clipRect, sectionParser.GetButtonAttribute(buttonType, buttonState));
                    }
					break;
			}

			// If the theme's natural size differs from the target, for example a 16x16 part in a
			// 20x20 rect, the system-size path draws it without the clip rectangle; an exact size
			// match draws clipped at natural size.
			if( sz != rect.Size )
				return this.DrawSystemSizeItemPart( ref drawParams, buttonPart, buttonStateId, rect );
			else
			return DrawThemeBackground(
				ref drawParams, 
				buttonPart, 
				buttonStateId, 
				rect,
				clipRect );
		}

		/// <summary>
		/// Returns the button's size, preferring the dimensions of a shell-style bitmap and falling
		/// back to the theme's part size. The parser yields Size.Empty for anything but a loadable
		/// rcbmp value. For HeaderClose, which GetButtonAttribute maps to "rgb(0,0,0)", the theme
		/// size is therefore always used.
		/// </summary>
		public Size GetButtonSize( 
			ExplorerButtonType buttonType, 
			ExplorerButtonState buttonState,
			ref UIElementDrawParams drawParams
			)
		{
            Size sz = Size.Empty;
            // Reading IsSectionsEmpty may trigger the one-time load and parse of the shell-style
            // DLL.
            if (!sectionParser.IsSectionsEmpty)
            {
                sz = sectionParser.GetAttributeMinSize(sectionParser.GetButtonAttribute(buttonType, buttonState));
            }
            // Size.Empty means no shell style, a non-bitmap attribute or a failed bitmap load; in
            // all of these the theme size is returned.
            if (sz == Size.Empty)
            {
                int buttonPart = GetExplorerButtonPart(buttonType);
                int buttonStateId = GetExplorerButtonState(buttonState);

                return GetThemeItemSize(ref drawParams, buttonPart, buttonStateId);
            }
            return sz;
		}

        /// <summary>
        /// Same lookup as the overload above, but the theme size is measured against a bare
        /// Graphics instead of draw params.
        /// </summary>
        public Size GetButtonSize(ExplorerButtonType buttonType,
            ExplorerButtonState buttonState,
            Graphics g
            )
        {
            Size sz = Size.Empty;
            if (!sectionParser.IsSectionsEmpty)
            {
                sz = sectionParser.GetAttributeMinSize(sectionParser.GetButtonAttribute(buttonType, buttonState));
            }
            if (sz == Size.Empty)
            {
                int buttonPart = GetExplorerButtonPart(buttonType);
                int buttonStateId = GetExplorerButtonState(buttonState);

                return GetThemeItemSize(g, buttonPart, buttonStateId);
            }
            return sz;
        }

		/// <summary>
		/// Fills an explorer-bar background area. Header backgrounds always use the theme part. The
		/// group and group-header types use the shell-style "background" attribute when sections
		/// exist, and return false when visual styles are off. With no sections, they use the
		/// matching theme part with state 0.
		/// </summary>
		public bool DrawBackground(
			BackgroundType type,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect
			)
		{

			// Background parts are drawn with state id 0.
			int statePart = 0;
			int viewID;
			switch( type )
			{
				case BackgroundType.Header:
					viewID = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_HEADERBACKGROUND;
					break;
				case BackgroundType.NormalGroup:
					viewID = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND;
					break;
				case BackgroundType.SpecialGroup:
					viewID = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPBACKGROUND;
					break;
				case BackgroundType.NormalGroupHeader:
					viewID = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD;
					break;
				case BackgroundType.SpecialGroupHeader:
					viewID = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD;
					break;
                // Unlisted background types draw as the header background part.
                default:
					viewID = (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_HEADERBACKGROUND;
                    break;
			}

			// The header type bypasses both the themes-supported check and the shell style, so it
			// never returns false from here without trying the theme.
			if( type != BackgroundType.Header )
			{
				if ( !XPThemes.ThemesSupported )
				{
					return false;
				}
                // With sections present, the attribute may be a gradient, a bitmap, a color, or
                // empty; an empty or unparsable value makes DrawAttribute return false, and that
                // false is returned without a theme fallback.
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.DrawAttribute(ref drawParams, rect, clipRect, sectionParser.GetBackgroundAttribute(type));
                }
			}

			// Reached for the header and for other types when no shell-style sections were found.
			return DrawThemeBackground( ref drawParams, viewID, statePart, rect, clipRect );
		}

		/// <summary>
		/// Runs as the base's theme-handle reset hook. It drops every value derived from the old
		/// theme: parser caches, the loaded shell-style module and parsed sections, and any images
		/// and streams held in the two local tables.
		/// </summary>
		protected override void ThemeHandleReset( )
		{
            // The parser is reset first and unconditionally, so its caches and module are released
            // even when the local image table was never created.
            Reset();
            
            // A null imageHash means nothing was ever cached here, so there is nothing to dispose.
            if (imageHash == null)
            {
                return;
            }
            ICollection keys = imageHash.Keys;
            WeakReference weakValue;
            foreach (object key in keys)
            {
                // Entries are WeakReference objects; only an image whose target is still alive is
                // disposed, since a collected one has no handle left to release.
                weakValue = imageHash[key] as WeakReference;
                if (weakValue.IsAlive)
                {
                    Image image = weakValue.Target as Image;
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }

                // The stream stored under the same key is closed alongside its image.
                Stream stream = imageStreamHash[key] as Stream;
                if (stream != null)
                {
                    stream.Close();
                }
            }
            // Both tables are emptied through their lazy properties after the loop, so later use
            // starts from empty tables.
            ImageHashTable.Clear();
            ImageStreamHashTable.Clear();
		}

        #region Methods and Properties
        /// <summary>
        /// Created on first access with an initial capacity of 5.
        /// </summary>
        private Hashtable ImageHashTable
        {
            get
            {
                if (imageHash == null)
                {
                    imageHash = new Hashtable(5);
                }
                return imageHash;
            }
        }
        /// <summary>
        /// Created on first access with an initial capacity of 5, mirroring ImageHashTable.
        /// </summary>
        private Hashtable ImageStreamHashTable
        {
            get
            {
                if (imageStreamHash == null)
                {
                    imageStreamHash = new Hashtable(5);
                }
                return imageStreamHash;
            }
        }

		#region Colors

		/// <summary>
		/// Text color for a normal group header. Returns Color.Empty when visual styles are off.
		/// Otherwise it reads the shell-style "foreground" of the normal-group header item, or the
		/// theme TEXTCOLOR of EBP_NORMALGROUPHEAD in the normal state when no sections exist.
		/// </summary>
		public Color GroupHeaderColor
		{
			get
			{
				if ( !XPThemes.ThemesSupported )
				{
					return Color.Empty;
				}
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD, ExplorerButtonState.Normal);
                }
				return this.GetThemeColor( (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD, GetExplorerButtonState( ExplorerButtonState.Normal ), ThemeColorProperty.TEXTCOLOR );
			}
		}

		/// <summary>
		/// Item text color. The shell-style path reads the sectiontaskss "button" foreground.
		/// Without sections it returns GroupHeaderColor, so items share the header's theme text
		/// color.
		/// </summary>
		public Color GroupItemColor
		{
			get
			{
				if ( !XPThemes.ThemesSupported )
				{
					return Color.Empty;
				}
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM, ExplorerButtonState.Normal);
                }
				return GroupHeaderColor;
			}
		}


		/// <summary>
		/// Hot-state counterpart of GroupHeaderColor. The shell-style path reads the mouse-focused
		/// title item of the normal-group section, and the theme path asks TEXTCOLOR of the hot
		/// state.
		/// </summary>
		public Color ActiveGroupHeaderColor
		{
			get
			{
				if ( !XPThemes.ThemesSupported )
				{
					return Color.Empty;
				}
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD, ExplorerButtonState.Hot);
                }
				return this.GetThemeColor( (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD, GetExplorerButtonState( ExplorerButtonState.Hot ), ThemeColorProperty.TEXTCOLOR );
			}
		}

		/// <summary>
		/// Hot-state item color; without sections it falls back to ActiveGroupHeaderColor instead
		/// of asking the theme for the item part.
		/// </summary>
		public Color ActiveGroupItemColor
		{
			get
			{
				if ( !XPThemes.ThemesSupported )
				{
					return Color.Empty;
				}
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM, ExplorerButtonState.Hot);
                }
				return ActiveGroupHeaderColor;
			}
		}

		/// <summary>
		/// Special-group header text color. It follows the same order as GroupHeaderColor, but
		/// reads the mainsectionss header button in the shell style and the EBP_SPECIALGROUPHEAD
		/// part in the theme.
		/// </summary>
		public Color SpecialGroupHeaderColor
		{
			get
			{
				if ( !XPThemes.ThemesSupported )
				{
					return Color.Empty;
				}
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD, ExplorerButtonState.Normal);
                }
				return this.GetThemeColor( (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD, GetExplorerButtonState( ExplorerButtonState.Normal ), ThemeColorProperty.TEXTCOLOR );
			}
		}

		/// <summary>
		/// Hot-state counterpart of SpecialGroupHeaderColor.
		/// </summary>
		public Color ActiveSpecialGroupHeaderColor
		{
			get
			{
				if ( !XPThemes.ThemesSupported )
				{
					return Color.Empty;
				}
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD, ExplorerButtonState.Hot);
                }
				return this.GetThemeColor( (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD, GetExplorerButtonState( ExplorerButtonState.Hot ), ThemeColorProperty.TEXTCOLOR );
			}
		}
		/// <summary>
		/// First color of the explorer-bar background gradient. Unlike the text colors, it does not
		/// check whether themes are supported. With sections present, the parser's cached or
		/// freshly parsed first color is returned. Otherwise the theme's GRADIENTCOLOR1 is read for
		/// part 0, state 0.
		/// </summary>
		public Color BackgroundGradient
		{
			get
			{
				Color c1, c2;
                GradientStyle style;
                if (!sectionParser.IsSectionsEmpty)
                {
                    sectionParser.GetBackgroundGradient(out c1, out c2, out style);
                }
                else
                {
                    return this.GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR1);
                }
                return c1;
			}
		}

		/// <summary>
		/// Second gradient color. Its order mirrors BackgroundGradient, and the theme fallback
		/// reads GRADIENTCOLOR2.
		/// </summary>
		public Color BackgroundGradient2
		{
			get
			{
				Color c1, c2;
                GradientStyle style;
                if (!sectionParser.IsSectionsEmpty)
                {
                    sectionParser.GetBackgroundGradient(out c1, out c2, out style);
                }
                else
                {
                    return this.GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR2);
                }
                return c2;
			}
		}

		/// <summary>
		/// Gradient direction. Without sections it is Vertical. With sections it is whatever the
		/// parser derived, which is None for a single plain color and None when the attribute could
		/// not be parsed.
		/// </summary>
		public GradientStyle BackgroundGradientStyle
		{
			get
			{
				Color c1, c2;
                GradientStyle gradientStyle;
                if (!sectionParser.IsSectionsEmpty)
                {
                    sectionParser.GetBackgroundGradient(out c1, out c2, out gradientStyle);
                }
                else
                {
                    gradientStyle = GradientStyle.Vertical;
                }
                return gradientStyle;
			}
		}

		/// <summary>
		/// Fill color for a normal group body. It is the shell-style tasklist "background" parsed
		/// as a color, or the theme FILLCOLOR of the normal-group background part. A shell-style
		/// gradient value does not parse as a color, so it yields Color.Empty here.
		/// </summary>
		public Color GroupFillColor
		{
			get
			{
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetBackgroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND);
                }
				return this.GetThemeColor( (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND, 0, ThemeColorProperty.FILLCOLOR );
			}
		}

		/// <summary>
		/// Border color for a normal group body, from the shell-style tasklist "bordercolor" or the
		/// theme BORDERCOLOR of the same part.
		/// </summary>
		public Color GroupBorderColor
		{
			get
			{
                if (!sectionParser.IsSectionsEmpty)
                {
                    return sectionParser.GetBorderColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND);
                }
				return this.GetThemeColor( (int)XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND, 0, ThemeColorProperty.BORDERCOLOR );
			}
		}

		#endregion Colors

        /// <summary>
        /// Header border widths. With sections they come from the shell-style "borderthickness"
        /// rect. Without sections, each side is 1 and the fifth Margins argument is false, whereas
        /// parser results pass true.
        /// </summary>
        public Margins GetHeaderBorderThicknesses(HeaderType headerType)
        {

            if (!sectionParser.IsSectionsEmpty)
            {
                return sectionParser.GetHeaderBorderThicknesses(headerType);
            }
            return new Margins(1, 1, 1, 1, false);

        }
        /// <summary>
        /// Header padding, from the shell-style "padding" rect, or 1 on every side with the false
        /// flag when no sections exist.
        /// </summary>
        public Margins GetHeaderPadding(HeaderType headerType)
        {
            if (!sectionParser.IsSectionsEmpty)
            {
                return sectionParser.GetHeaderPadding(headerType);
            }
            return new Margins(1, 1, 1, 1, false);
        }
        /// <summary>
        /// Delegates to the parser, which clears its caches, frees the shell-style module and
        /// forgets the parsed sections.
        /// </summary>
        private void Reset()
        {
            sectionParser.Reset();
        }
        #endregion Methods and Properties

        /// <summary>
        /// Collapse variants are looked up in the shell style with a "[selected]" suffix on the
        /// arrow item and expand variants without it; HeaderClose and IEBarMenu have no shell-style
        /// mapping and are drawn only from the theme.
        /// </summary>
        public enum ExplorerButtonType
		{
			HeaderClose,
			NormalGroupExpand,
			NormalGroupCollapse,
			SpecialGroupExpand,
			SpecialGroupCollapse,
			IEBarMenu
		}

		private enum ExplorerBarResourceImage
		{
			Header,
			Button
		}

		/// <summary>
		/// Pressed has no shell-style item of its own: GetButtonAttribute appends a suffix only for
		/// Hot, so Pressed reads the same item as Normal while the theme path uses the pressed
		/// state id.
		/// </summary>
		public enum ExplorerButtonState
		{
			Normal,
			Hot,
			Pressed
		}

		/// <summary>
		/// Header is the only type drawn purely from the theme; the four group types also map to
		/// shell-style items.
		/// </summary>
		public enum BackgroundType
		{
			Header,
			NormalGroup,
			SpecialGroup,
			NormalGroupHeader,
			SpecialGroupHeader
		}

        /// <summary>
        /// Selects the header item whose border thickness and padding are read.
        /// </summary>
        public enum HeaderType
        {
            NormalGroupHeader,
            SpecialGroupHeader,
        }

        /// <summary>
        /// Reads the current theme's shellstyle.dll, parses its UI-file text into sections of items
        /// with name/value attributes, and answers color, gradient, size, margin and drawing
        /// queries from it. Each query kind has its own table and lock, checked once without the
        /// lock and again inside it before any value is computed and added. Reset empties every
        /// table, disposes cached bitmaps, frees the module and clears the sections, so the next
        /// access reloads from the theme current at that time.
        /// </summary>
        class ThemeSectionParser
        {
            /// <summary>
            /// Passed as the LoadLibraryEx flag; value 2 maps the module as a data file, so its
            /// resources can be read without running any of its code.
            /// </summary>
            private const int LoadLibraryAsDataFile = 2;

            /// <summary>
            /// Builds a shared lookup from each AttributeType name, such as "padding", to its enum
            /// value, so GetAttributeType can resolve attribute names by their exact text; the
            /// table includes the "unknown" member too.
            /// </summary>
            static ThemeSectionParser()
            {
                attributeTypeTableSynchLock = new object();
                Array allAttributs = Enum.GetValues(typeof(AttributeType));
                attributeTypeTable = new Hashtable(allAttributs.Length);
                foreach (Enum value in allAttributs)
                {
                    attributeTypeTable[value.ToString()] = value;
                }
            }
            /// <summary>
            /// Reset leaves the instance with no module, no sections and empty caches; loading
            /// waits for the first read of Sections.
            /// </summary>
            public ThemeSectionParser()
            {
                this.Reset();
                
            }
            /// <summary>
            /// Loads and parses lazily, at most once per Reset, under a double-checked lock. A
            /// failed or empty load is stored as an empty array rather than null, so
            /// IsSectionsEmpty then reports true and no further load is tried until Reset sets the
            /// field back to null.
            /// </summary>
            private ShellStyleSection[] Sections
            {
                get
                {
                    if (sections == null)
                    {
                        lock (sectionLoadSynchLock)
                        {
                            if (sections == null)
                            {
                                this.LoadShellStyleLibrary();
                                sections = this.LoadSections();
                                // The empty-array sentinel distinguishes "loaded, nothing found"
                                // from "not loaded yet".
                                if (sections == null)
                                    sections = new ShellStyleSection[] { };
                            }
                        }
                    }
                        
                    return sections;
                }
            }
            #region Resources
            /// <summary>
            /// Returns null when the UIFILE resource is missing or empty; the Sections getter turns
            /// that into an empty array.
            /// </summary>
            private ShellStyleSection[] LoadSections()
            {
                string uiFile = LoadUiFile();
                ShellStyleSection[] sections = null;
                // An empty string is treated the same as a missing resource, so an empty resource
                // produces no sections.
                if (uiFile != null && uiFile.Length > 0)
                {
                    sections = ParseUiFile(uiFile);
                }
                return sections;
            }
            /// <summary>
            /// Builds the path to the theme's shellstyle.dll, or returns null when the theme file
            /// or that DLL does not exist on disk.
            /// </summary>
            private static string CurrentShellStylePath
            {
                get
                {
                    StringBuilder pathSb = new StringBuilder(255);
                    StringBuilder nameSb = new StringBuilder(255);
                    StringBuilder colorSb = new StringBuilder(255);

                    // Asks uxtheme for the current theme file path and a name string, each into a
                    // 255-character buffer; the third buffer is passed as null.
                    XPThemes.NativeWindowMethods.GetCurrentThemeName(pathSb, pathSb.Capacity, nameSb, nameSb.Capacity, null, colorSb.Capacity);

                    string path = pathSb.ToString();
                    string name = nameSb.ToString();
                    // A non-existent theme path, including an empty string when no visual style is
                    // active, leads to null.
                    if (File.Exists(path))
                    {
                        // The result is "<theme folder>\Shell\<name>\shellstyle.dll". For example,
                        // a theme file at dir\theme.msstyles with name Blue gives
                        // dir\Shell\Blue\shellstyle.dll.
                        string myString = "{0}{1}Shell{2}{3}{4}shellstyle.dll";
                        string shellStyleFileName = string.Format( myString, Path.GetDirectoryName(path), Path.DirectorySeparatorChar,Path.DirectorySeparatorChar, name, Path.DirectorySeparatorChar);
                        if (File.Exists(shellStyleFileName))
                        {
                            return shellStyleFileName;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Loads the shell-style DLL once per Reset. If no DLL path can be found, the handle
            /// stays zero and nothing is subscribed.
            /// </summary>
            private void LoadShellStyleLibrary()
            {
                if (this.IsShellStyleModuleLoaded)
                    return;
                // Stored for reference; the path is recomputed from the current theme on every
                // load.
                shellStylePath = CurrentShellStylePath;
                if (shellStylePath == null)
                {
                    return;
                }
                // The handle is zero if LoadLibraryEx fails, which makes IsShellStyleModuleLoaded
                // report false.
                this.hModuleShellStyle = XPThemes.NativeWindowMethods.LoadLibraryEx(shellStylePath, 0, LoadLibraryAsDataFile);
                // Subscribing to ApplicationExit makes Dispose, and with it Reset and FreeLibrary,
                // run when the application exits; UnloadShellStyleLibrary removes the subscription
                // again.
                Application.ApplicationExit += new EventHandler(OnApplicationExit);
            }
            /// <summary>
            /// Reads the resource with integer id 1 and type "UIFILE" from the loaded module and
            /// returns it as ANSI text of exactly its byte size. It returns null at the first of
            /// these that fails: locating the resource, reading a positive size, or loading it.
            /// </summary>
            private string LoadUiFile()
            {
                IntPtr resourceHandle = XPThemes.NativeWindowMethods.FindResource(hModuleShellStyle, 1, "UIFILE");
                if (resourceHandle != IntPtr.Zero)
                {
                    int resourceSize = XPThemes.NativeWindowMethods.SizeofResource(hModuleShellStyle, resourceHandle);
                    if (resourceSize > 0)
                    {
                        IntPtr loadedResource = XPThemes.NativeWindowMethods.LoadResource(hModuleShellStyle, resourceHandle);
                        if (loadedResource != IntPtr.Zero)
                        {
                            // The length is taken from SizeofResource, so the conversion does not
                            // rely on a terminating zero.
                            return Marshal.PtrToStringAnsi(loadedResource, resourceSize);
                        }
                    }
                }
                return null;
            }
            /// <summary>
            /// Wired to Application.ApplicationExit in LoadShellStyleLibrary.
            /// </summary>
            private void OnApplicationExit(Object sender, EventArgs e)
            {
                Dispose();
            }
            /// <summary>
            /// Does nothing when no module is loaded. Otherwise it detaches the exit handler, frees
            /// the module and zeroes the handle, so IsShellStyleModuleLoaded becomes false.
            /// </summary>
            private void UnloadShellStyleLibrary()
            {
                if (!this.IsShellStyleModuleLoaded)
                    return;

                // A new delegate for the same method and target compares equal to the one added,
                // so this removes that subscription.
                Application.ApplicationExit -= new EventHandler(OnApplicationExit);
                XPThemes.NativeWindowMethods.FreeLibrary(hModuleShellStyle);
                hModuleShellStyle = IntPtr.Zero;
            }
            /// <summary>
            /// Splits UI-file text into three levels. Each style block becomes a section named by
            /// its resid, each "header { body }" inside becomes an item, and each "name: value;" in
            /// a body becomes an attribute. For example, "&lt;style resid=sectionss&gt; button {
            /// foreground: rgb(0,0,0); } &lt;/style&gt;" gives section "sectionss", item "button"
            /// and attribute foreground = "rgb(0,0,0)".
            /// </summary>
            private static ShellStyleSection[] ParseUiFile(string uiFile)
            {
                // Matches one style element: the opening tag, contents that contain no '<', and
                // the closing tag. A block whose contents include another tag is not matched at
                // all.
                Regex sectionRegex = new Regex(@"[^\<]*(?<stylestart>\<\s*style[^\>]*\>)(?<stylecontents>[^\<]*)(?<styleend>\<\s*\/\s*style[^\>]*\>)[\<]*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                MatchCollection sectionMatches = sectionRegex.Matches(uiFile);
                ShellStyleSection[] sections = new ShellStyleSection[sectionMatches.Count];
                // Extracts the resid value from an opening tag, ending at whitespace or '>'.
                Regex resourceIdSectionRegex = new Regex(@"\<\s*style[^(resid)]*(resid\s*=\s*(?<resourceid>[^\s\>]*))[^\>]*\>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                // An item header runs up to the first '{' and its body up to the next '}', so
                // nested braces are not supported.
                Regex itemRegex = new Regex(@"\s*(?<itemHeader>[^\{]*)\{(?<itemBody>[^\}]*)\}", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                // An attribute needs a trailing ';'; text after the last semicolon in a body is
                // not captured.
                Regex itemAttributeRegex = new Regex(@"\s*(?<name>[^:]*)\:\s*(?<value>[^;]*)\;", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                for (int i = 0; i < sectionMatches.Count; i++)
                {
                    Match match = sectionMatches[i];
                    string sectionStart = match.Groups["stylestart"].Value.Trim();
                    string sectionContents = match.Groups["stylecontents"].Value.Trim();
                    string sectionEnd = match.Groups["styleend"].Value.Trim();

                    Match resourceIdSectionMatch = resourceIdSectionRegex.Match(sectionStart);
                    // A style tag with no resid gives a section with an empty name, and none of
                    // the lookups below ask for that name.
                    string sectionId = resourceIdSectionMatch.Success ? resourceIdSectionMatch.Groups["resourceid"].Value : string.Empty;

                    MatchCollection itemMatches = itemRegex.Matches(sectionContents);
                    ShellStyleItem[] items = new ShellStyleItem[itemMatches.Count];
                    for (int j = 0; j < itemMatches.Count; j++)
                    {
                        Match itemMatche = itemMatches[j];
                        string itemHeader = itemMatche.Groups["itemHeader"].Value.Trim();
                        string itemBody = itemMatche.Groups["itemBody"].Value.Trim();

                        MatchCollection attributeMatches = itemAttributeRegex.Matches(itemBody);
                        ShellStyleItemAttribute[] attributes = new ShellStyleItemAttribute[attributeMatches.Count];
                        for (int k = 0; k < attributeMatches.Count; k++)
                        {
                            Match attributeMatch = attributeMatches[k];
                            attributes[k] = new ShellStyleItemAttribute(attributeMatch.Groups["name"].Value.Trim(), attributeMatch.Groups["value"].Value.Trim());
                        }
                        items[j] = new ShellStyleItem(itemHeader, attributes);
                    }
                    sections[i] = new ShellStyleSection(sectionId, items);
                }
                return sections;
            }
            private bool IsShellStyleModuleLoaded
            {
                get { return this.hModuleShellStyle != IntPtr.Zero; }
            }

            #endregion 

            #region Methods
            /// <summary>
            /// Returns the value of the first attribute named attributeId, in the first item whose
            /// header equals itemId, in the first section named sectionId. The comparisons are
            /// exact, ordinal and case-sensitive. It returns string.Empty on any miss, and reading
            /// Sections here may trigger the initial load.
            /// </summary>
            private string GetAttributeValue(string sectionId, string itemId, string attributeId)
            {

                foreach (ShellStyleSection section in Sections)
                {
                    if (section.Name == sectionId)
                    {
                        foreach (ShellStyleItem item in section.Items)
                        {
                            if (item.Header == itemId)
                            {
                                foreach (ShellStyleItemAttribute attribute in item.Attributes)
                                {
                                    if (attribute.Name == attributeId)
                                    {
                                        return attribute.Value;
                                    }
                                }

                                // Only the first item with a matching header is searched; a later
                                // item with the same header is never consulted.
                                break;
                            }
                        }
                        break;
                    }
                }
                // Callers treat the empty string as "not set", and every parser built on it yields
                // Color.Empty, Rectangle.Empty or false for it.
                return string.Empty;
            }
            /// <summary>
            /// Parses one color value in one of four forms: "#" HTML notation, "argb(a,r,g,b)",
            /// "rgb(r,g,b)", or a known color name. Any exception, for example from an empty digit
            /// group or a component above 255, is swallowed and yields Color.Empty. The prefix
            /// tests are case-sensitive, so "RGB(1,2,3)" falls to the name branch and gives
            /// Color.Empty.
            /// </summary>
            private static Color ColorFromString(string value)
            {
                Color result = Color.Empty;

                value = value.Trim();
                try
                {
                    // Text after the "#" is handed to ColorTranslator.FromHtml as written; it
                    // throws on forms it cannot read, and that exception is swallowed below.
                    if (value.StartsWith("#"))
                    {
                        result = ColorTranslator.FromHtml(value);
                    }
                    else if (value.StartsWith("argb"))
                    {
                        // Each component is a run of digits followed by any non-comma text. For
                        // example, "argb(128,255,0,0)" gives alpha 128, red 255, green 0, blue 0.
                        Regex regEx = new Regex(@"\s*argb\s*\(\s*(?<a>\d*)[^,]*\,\s*(?<r>\d*)[^,]*\,\s*(?<g>\d*)[^,]*\,\s*(?<b>\d*)[^\\]*\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Match match = regEx.Match(value);
                        if (match.Success)
                        {
                            int a = int.Parse(match.Groups["a"].Value);
                            // An alpha of 0 is read as fully opaque, so "argb(0,255,0,0)" yields
                            // opaque red rather than a transparent color.
                            if (a == 0)
                                a = 255;
                            result = Color.FromArgb(
                                a,
                                int.Parse(match.Groups["r"].Value),
                                int.Parse(match.Groups["g"].Value),
                                int.Parse(match.Groups["b"].Value));
                        }
                    }
                    else if (value.StartsWith("rgb"))
                    {
                        Regex regEx = new Regex(@"\s*rgb\s*\(\s*(?<r>\d*)[^,]*\,\s*(?<g>\d*)[^,]*\,\s*(?<b>\d*)[^\\]*\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Match match = regEx.Match(value);
                        if (match.Success)
                        {
                            result = Color.FromArgb(
                                int.Parse(match.Groups["r"].Value),
                                int.Parse(match.Groups["g"].Value),
                                int.Parse(match.Groups["b"].Value));
                        }
                    }
                    else
                    {
                        // Names such as "White" resolve through Color.FromName. Unknown names,
                        // including the empty string, are turned into Color.Empty rather than an
                        // unknown named color.
                        result = Color.FromName(value.Trim());
                        if (!result.IsKnownColor)
                        {
                            result = Color.Empty;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return result;
            }
            /// <summary>
            /// Reads "rect(l,t,r,b)" into a Rectangle built with FromLTRB, so Left, Top, Right and
            /// Bottom hold the four numbers exactly as written. The rectangle is used only to carry
            /// four values: "rect(3,3,3,3)" has width 0 but yields 3 on every side.
            /// </summary>
            private static Rectangle RectFromString(string value)
            {

                value = value.Trim();
                // Rect(3,3,3,3)
                Regex regEx = new Regex(@"\s*rect\s*\(\s*(?<l>\d*)[^,]*\,\s*(?<t>\d*)[^,]*\,\s*(?<r>\d*)[^,]*\,\s*(?<b>\d*)[^\\]*\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                Match match = regEx.Match(value);
                if (match.Success)
                {
                    // FromLTRB stores l and t as the location and derives width and height, so
                    // Right and Bottom read back as r and b.
                    return Rectangle.FromLTRB(
                        int.Parse(match.Groups["l"].Value),
                        int.Parse(match.Groups["t"].Value),
                        int.Parse(match.Groups["r"].Value),
                        int.Parse(match.Groups["b"].Value)
                    );
                }
                // A value that does not match, including the empty string, yields Rectangle.Empty,
                // which the margin readers turn into zero on every side.
                return Rectangle.Empty;
            }
            /// <summary>
            /// Reads the "background" of item "element [id=atom(sectionlist)]" in section
            /// "taskpane". A "gradient(c1, c2, n)" value gives two colors with Horizontal for 0 and
            /// Vertical otherwise. A plain rgb or argb value gives one color twice with style None.
            /// Results are cached only when parsing succeeds.
            /// </summary>
            public void GetBackgroundGradient(out Color color1, out Color color2, out GradientStyle gradientStyle)
            {
                // A non-empty first color marks a cached result. A result whose first color parsed
                // as Empty is therefore recomputed on every call.
                if (!cachedBackgroundGradient.IsEmpty)
                {
                    color1 = cachedBackgroundGradient;
                    color2 = cachedBackgroundGradient2;
                    gradientStyle = cachedBackgroundGradientStyle;
                    return;
                }
                // The section and item names must match the UI-file text character for character,
                // including spaces and brackets.
                string attributeValue = GetAttributeValue("taskpane", @"element [id=atom(sectionlist)]", "background");

                Regex gradientRegEx;
                Match gradientMatch;
                if (attributeValue.StartsWith("gradient"))
                {
                    // Each color group accepts either text up to a comma or text containing one
                    // parenthesized list followed by a comma, so inner commas in rgb() survive.
                    // For "gradient(rgb(1,2,3), rgb(4,5,6), 1)", first is "rgb(1,2,3),", second is
                    // " rgb(4,5,6)," and third is " 1".
                    gradientRegEx = new Regex(@"\s*gradient\s*\(\s*(?<first>([^,(]*(\,|(\([^)]*\)\s*\,))))(?<second>[^,(]*(\,|(\([^\)]*\)\s*\,)))(?<third>[^)]*)\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    gradientMatch = gradientRegEx.Match(attributeValue);
                    if (gradientMatch.Success)
                    {
                        cachedBackgroundGradient = color1 = ColorFromString(gradientMatch.Groups["first"].Value);
                        cachedBackgroundGradient2 = color2 = ColorFromString(gradientMatch.Groups["second"].Value);
                        // int.Parse accepts the surrounding spaces of " 1", and that value selects
                        // Vertical; ColorFromString ignores the trailing comma, because its
                        // pattern does not need to reach the end of the text.
                        int thirdGroupInt = int.Parse(gradientMatch.Groups["third"].Value);
                        
                        if(thirdGroupInt == 0)
                        {
                            gradientStyle = cachedBackgroundGradientStyle = GradientStyle.Horizontal;
                            return;
                        }
                        else if(thirdGroupInt == 1)
                        {
                            gradientStyle = cachedBackgroundGradientStyle = GradientStyle.Vertical;
                            return;
                        }
                        
                        gradientStyle = cachedBackgroundGradientStyle = GradientStyle.Vertical;
                        return;
                    }
                }
                else if (attributeValue.StartsWith("rgb")
                  || attributeValue.StartsWith("argb"))
                {
                    // A single color fills both gradient slots with style None, so callers that
                    // blend the two colors get a flat fill.
                    cachedBackgroundGradient = color1 = ColorFromString(attributeValue);
                    cachedBackgroundGradient2 = color2 = color1;
                    gradientStyle = cachedBackgroundGradientStyle = GradientStyle.None;
                    return;

                }
                // Reached for an empty or unrecognized value, or for a gradient that did not
                // match; nothing is cached, so the next call parses again.
                color1 = Color.Empty;
                color2 = Color.Empty;
                gradientStyle = GradientStyle.None;
            }
            /// <summary>
            /// Returns the shell-style "background" text for a group or group-header type, reading
            /// it once and caching it per type. The special-group body prefers the watermark
            /// tasklist item and uses the plain tasklist when the watermark item is absent. Header
            /// and other types get the fixed string "rgb(0,0,0)", which is not cached.
            /// </summary>
            public string GetBackgroundAttribute(ThemedExplorer.BackgroundType type)
            {
                // An unlocked fast-path read; the check is repeated inside the lock, because
                // another thread may add the entry between the two checks.
                if (BackgroundAttributes.ContainsKey(type))
                    return (string)BackgroundAttributes[type];
                lock (backgroundAttributesSynchLock)
                {


                    if (BackgroundAttributes.ContainsKey(type))
                        return (string)BackgroundAttributes[type];
                    string sectionId;
                    string itemId;
                    switch (type)
                    {
                        case BackgroundType.NormalGroup:
                            sectionId = "sectionss";
                            itemId = @"tasklist [id=atom(tasklist)]";
                            break;
                        case ThemedExplorer.BackgroundType.NormalGroupHeader:
                            sectionId = "sectionss";
                            itemId = @"button";
                            break;
                        case ThemedExplorer.BackgroundType.SpecialGroup:
                            sectionId = "mainsectionss";
                            itemId = @"tasklist [id=atom(watermark)]";
                            // IsItemInSection decides between the two candidate items before the
                            // value is read, so an existing watermark item with no background
                            // gives an empty string rather than the tasklist value.
                            if (!this.IsItemInSection(sectionId, itemId))
                            {
                                itemId = @"tasklist [id=atom(tasklist)]";
                            }
                            break;
                        case ThemedExplorer.BackgroundType.SpecialGroupHeader:
                            sectionId = "mainsectionss";
                            itemId = @"button [id=atom(header)]";
                            break;
                        default:
                            // The fixed black string is returned without being cached, because it
                            // needs no lookup.
                            return "rgb(0,0,0)";
                    }
                    string background = this.GetAttributeValue(sectionId, itemId, "background");
                    // Empty strings are cached too, so a missing attribute is looked up only once
                    // per Reset.
                    this.BackgroundAttributes.Add(type, background);

                    return background;
                }
            }

            /// <summary>
            /// Reports whether the first section named sectionId contains an item with exactly that
            /// header; later sections with the same name are not checked.
            /// </summary>
            private bool IsItemInSection(string sectionId, string itemId)
            {
                foreach (ShellStyleSection section in Sections)
                {
                    if (section.Name == sectionId)
                    {
                        foreach (ShellStyleItem item in section.Items)
                        {
                            if (item.Header == itemId)
                            {
                                return true;
                            }
                        }
                        break;
                    }
                }
                return false;
            }
            /// <summary>
            /// Parses the tasklist "background" of the normal or special group section as a single
            /// color and caches the result per part, including Color.Empty. A gradient or bitmap
            /// value does not parse as a color and so gives Color.Empty. Other parts return
            /// Color.Empty without caching.
            /// </summary>
            public Color GetBackgroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part)
            {
                if (BackgroundColors.ContainsKey(part))
                    return (Color)BackgroundColors[part];
                lock (backgroundColorsSynchLock)
                {
                    if (BackgroundColors.ContainsKey(part))
                        return (Color)BackgroundColors[part];
                    string sectionId;
                    string itemId;
                    switch (part)
                    {
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND:
                            sectionId = "sectionss";
                            itemId = @"tasklist [id=atom(tasklist)]";
                            break;
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPBACKGROUND:
                            sectionId = "mainsectionss";
                            itemId = @"tasklist [id=atom(tasklist)]";
                            break;
                        default:
                            return Color.Empty;
                    }
                    string colorValue = this.GetAttributeValue(sectionId, itemId, "background");
                    // ColorFromString returns Color.Empty for a missing attribute, and that empty
                    // result is cached like any other.
                    Color color = ColorFromString(colorValue);
                    this.BackgroundColors.Add(part, color);

                    return color;
                }
            }
            /// <summary>
            /// Parses the "bordercolor" of the same tasklist items GetBackgroundColor uses, with
            /// the same caching and the same Color.Empty results for other parts and unparsable
            /// values.
            /// </summary>
            public Color GetBorderColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part)
            {
                if (BorderColors.ContainsKey(part))
                    return (Color)BorderColors[part];

                lock (borderColorsSynchLock)
                {


                    if (BorderColors.ContainsKey(part))
                        return (Color)BorderColors[part];
                    string sectionId;
                    string itemId;
                    switch (part)
                    {
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND:
                            sectionId = "sectionss";
                            itemId = @"tasklist [id=atom(tasklist)]";
                            break;
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPBACKGROUND:
                            sectionId = "mainsectionss";
                            itemId = @"tasklist [id=atom(tasklist)]";
                            break;
                        default:
                            return Color.Empty;
                    }
                    // The same section and item as the background lookup, with a different
                    // attribute name.
                    string colorValue = this.GetAttributeValue(sectionId, itemId, "bordercolor");
                    Color color = ColorFromString(colorValue);
                    this.BorderColors.Add(part, color);

                    return color;
                }
            }
            /// <summary>
            /// Returns the shell-style "content" text of a group arrow, cached by button type and
            /// state in a two-key table. Collapse types add "[selected]", and Hot adds
            /// "[mousefocused]". For example, NormalGroupCollapse with Hot reads "element
            /// [id=atom(arrow)][selected][mousefocused]" in "sectionss".
            /// </summary>
            public string GetButtonAttribute(ThemedExplorer.ExplorerButtonType buttonType, ExplorerButtonState buttonState)
            {
                object value;
                if (this.ButtonAttributes.TryGetValue(buttonType, buttonState, out value))
                    return (string)value;
                lock (buttonAttributesSynchLock)
                {


                    if (this.ButtonAttributes.TryGetValue(buttonType, buttonState, out value))
                        return (string)value;
                    string sectionId;
                    string itemId;
                    switch( buttonType )
					{
                        case ThemedExplorer.ExplorerButtonType.NormalGroupCollapse:
                            sectionId = "sectionss";
                            itemId = @"element [id=atom(arrow)][selected]";
                            break;
                        case ThemedExplorer.ExplorerButtonType.NormalGroupExpand:
                            sectionId = "sectionss";
                            itemId = @"element [id=atom(arrow)]";
                            break;
                        case ThemedExplorer.ExplorerButtonType.SpecialGroupCollapse:
                            sectionId = "mainsectionss";
                            itemId = @"element [id=atom(arrow)][selected]";
                            break;
                        case ThemedExplorer.ExplorerButtonType.SpecialGroupExpand:
                            sectionId = "mainsectionss";
                            itemId = @"element [id=atom(arrow)]";
                            break;
                        default:
                            // HeaderClose, IEBarMenu and any other type get the black color string
                            // without caching; it is not an rcbmp value, so GetButtonSize falls
                            // back to the theme size for these.
                            return "rgb(0,0,0)";
					}
                    // Pressed and Normal both keep the bare item id, but each is cached under its
                    // own state key.
                    switch (buttonState)
                    {
                        case ExplorerButtonState.Hot:
                            itemId += "[mousefocused]";
                            break;
                        case ExplorerButtonState.Normal:
                        default:
                            break;
                    }
                    string content = GetAttributeValue(sectionId, itemId, "content");
                    // A missing attribute caches an empty string, which DrawAttribute later
                    // rejects with false.
                    this.ButtonAttributes.Add(buttonType, buttonState, content);
                    return content;
                }
            }
            /// <summary>
            /// Returns a shell-style "foreground" color for one of four parts in Normal or Hot
            /// state, caching it per part and state. Normal and Pressed read the part's button
            /// item, and Hot reads the mouse-focused title element of the same section. Any other
            /// part returns Color.Empty without caching.
            /// </summary>
            public Color GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part, ExplorerButtonState buttonState)
            {
                object value;
                if (this.ForegroundColors.TryGetValue(part, buttonState, out value))
                    return (Color)value;
                lock (foregroundColorsSynchLock)
                {


                    if (this.ForegroundColors.TryGetValue(part, buttonState, out value))
                        return (Color)value;
                    string sectionId;
                    string itemId;
                    switch (part)
                    {
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM:
                            sectionId = "sectiontaskss";
                            switch (buttonState)
                            {
                                case ExplorerButtonState.Normal:
                                    itemId = @"button";
                                    break;
                                case ExplorerButtonState.Hot:
                                    // Every part maps Hot to the same item text, "element
                                    // [id=atom(title)][mousefocused]", which is looked up within
                                    // that part's own section.
                                    itemId = @"element [id=atom(title)][mousefocused]";
                                    break;
                                default:
                                    itemId = @"button";
                                    break;
                            }
                            break;
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD:
                            sectionId = "sectionss";
                            switch (buttonState)
                            {
                                case ExplorerButtonState.Normal:
                                    itemId = @"button";
                                    break;
                                case ExplorerButtonState.Hot:
                                    itemId = @"element [id=atom(title)][mousefocused]";
                                    break;
                                default:
                                    itemId = @"button";
                                    break;
                            }
                            break;
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALITEM:
                            sectionId = "mainsectiontaskss";
                            switch (buttonState)
                            {
                                case ExplorerButtonState.Normal:

                                    itemId = @"button";
                                    break;
                                case ExplorerButtonState.Hot:
                                    itemId = @"element [id=atom(title)][mousefocused]";
                                    break;
                                default:
                                    itemId = @"button";
                                    break;
                            }
                            break;
                        case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD:
                            sectionId = "mainsectionss";
                            switch (buttonState)
                            {
                                case ExplorerButtonState.Normal:
                                    itemId = @"button [id=atom(header)]";
                                    break;
                                case ExplorerButtonState.Hot:
                                    itemId = @"element [id=atom(title)][mousefocused]";
                                    break;
                                default:
                                    itemId = @"button [id=atom(header)]";
                                    break;
                            }
                            break;
                        default:
                            // Parts without a shell-style mapping return Color.Empty and are not
                            // cached.
                            return Color.Empty;

                    }
                    string colorValue = this.GetAttributeValue(sectionId, itemId, "foreground");
                    Color color = ColorFromString(colorValue);
                    this.ForegroundColors.Add(part, buttonState, color);

                    return color;
                }
            }
            /// <summary>
            /// Returns a header's "borderthickness" as Margins with the fifth argument true, cached
            /// per header type. A missing or unparsable value becomes zero on every side and is
            /// cached too. Unknown header types return zeros without caching.
            /// </summary>
            public Margins GetHeaderBorderThicknesses(ThemedExplorer.HeaderType headerType)
            {
                if (BorderThicknesses.ContainsKey(headerType))
                    return (Margins)BorderThicknesses[headerType];
                lock (borderThicknessesSynchLock)
                {


                    if (BorderThicknesses.ContainsKey(headerType))
                        return (Margins)BorderThicknesses[headerType];
                    string sectionId;
                    string itemId;
                    switch (headerType)
                    {
                        case HeaderType.NormalGroupHeader:
                            sectionId = "sectionss";
                            itemId = @"button";
                            break;
                        case HeaderType.SpecialGroupHeader:
                            sectionId = "mainsectionss";
                            itemId = @"button [id=atom(header)]";
                            break;
                        default:
                            return new Margins(0, 0, 0, 0, true);
                    }
                    string borderThicknessValue = this.GetAttributeValue(sectionId, itemId, "borderthickness");
                    // "rect(2,1,2,1)" becomes Left 2, Top 1, Right 2 and Bottom 1, which are
                    // passed straight into the Margins constructor in that order.
                    Rectangle borderThicknessRect = RectFromString(borderThicknessValue);
                    Margins margin = new Margins(borderThicknessRect.Left, borderThicknessRect.Top, borderThicknessRect.Right, borderThicknessRect.Bottom, true);
                    BorderThicknesses.Add(headerType, margin);

                    return margin;
                }
            }
            /// <summary>
            /// Same flow as GetHeaderBorderThicknesses, reading the "padding" attribute into a
            /// separate cache.
            /// </summary>
            public Margins GetHeaderPadding(ThemedExplorer.HeaderType headerType)
            {
                if (HeaderPaddings.ContainsKey(headerType))
                    return (Margins)HeaderPaddings[headerType];
                lock (headerPaddingsSynchLock)
                {


                    if (HeaderPaddings.ContainsKey(headerType))
                        return (Margins)HeaderPaddings[headerType];
                    string sectionId;
                    string itemId;
                    switch (headerType)
                    {
                        case ThemedExplorer.HeaderType.NormalGroupHeader:
                            sectionId = "sectionss";
                            itemId = @"button";
                            break;
                        case ThemedExplorer.HeaderType.SpecialGroupHeader:
                            sectionId = "mainsectionss";
                            itemId = @"button [id=atom(header)]";
                            break;
                        default:
                            return new Margins(0, 0, 0, 0, true);
                    }
                    string paddingValue = this.GetAttributeValue(sectionId, itemId, "padding");
                    Rectangle paddingRect = RectFromString(paddingValue);
                    Margins margin = new Margins(paddingRect.Left, paddingRect.Top, paddingRect.Right, paddingRect.Bottom, true);
                    HeaderPaddings.Add(headerType, margin);

                    return margin;
                }
            }
            /// <summary>
            /// Resolves an attribute name through the static table, which holds exact enum member
            /// names, and falls back to unknown for any other text, including a different letter
            /// case.
            /// </summary>
            private static AttributeType GetAttributeType(string attributeName)
            {
                object value = attributeTypeTable[attributeName];
                if (value == null)
                    return AttributeType.unknown;
                return (AttributeType)value;
            }
            /// <summary>
            /// Paints one shell-style attribute value into rect, limited to the part that
            /// intersects invalidRect. It handles gradients, rcbmp bitmaps and plain colors, and
            /// returns true only when something was painted. A "dtb" value, an empty value, an
            /// unparsable color, a gradient direction other than 0 or 1, and a bitmap that fails to
            /// load all return false.
            /// </summary>
            public bool DrawAttribute(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, string attribute)
            {
                // Fills are limited to the intersection, so only the invalidated part is
                // repainted. Bitmaps below are drawn to the full rect instead.
                Rectangle source = Rectangle.Intersect(rect, invalidRect);
                Graphics g = drawParams.Graphics;
                // The prefix checks are ordered: gradient, then rcbmp, then dtb, and anything else
                // is treated as a plain color.
                if (attribute.StartsWith("gradient"))
                {
                    // Parsed gradients are cached by their full attribute text, so the same string
                    // parses only once per Reset.
                    if (CachedGradients.ContainsKey(attribute))
                    {
                        GradientInfo gradientInfo = (GradientInfo)CachedGradients[attribute];
                        // The brush spans the whole element rect while only the clipped source
                        // area is filled, so a partial repaint keeps the same colors at each pixel
                        // as a full paint.
                        using (LinearGradientBrush brush = new LinearGradientBrush(rect, gradientInfo.Color1, gradientInfo.Color2, gradientInfo.Mode))
                            g.FillRectangle(brush, source);
                        return true;
                    }
 
                    Regex gradientRegEx = new Regex(@"\s*gradient\s*\(\s*(?<first>([^,(]*(\,|(\([^)]*\)\s*\,))))(?<second>[^,(]*(\,|(\([^\)]*\)\s*\,)))(?<third>[^)]*)\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match gradientMatch = gradientRegEx.Match(attribute);
                    if (gradientMatch.Success)
                    {

                        Color color1 = ColorFromString(gradientMatch.Groups["first"].Value);
                        Color color2 = ColorFromString(gradientMatch.Groups["second"].Value);
                        // The third field selects the direction: 0 is Horizontal, 1 is Vertical.
                        int thirdGroupInt = int.Parse(gradientMatch.Groups["third"].Value);
                        LinearGradientMode mode;
                        if (thirdGroupInt == 0)
                        {
                            mode = LinearGradientMode.Horizontal;
                        }
                        else if (thirdGroupInt == 1)
                        {
                            mode = LinearGradientMode.Vertical;
                        }
                        else
                        {
                            // Any other direction value returns false without caching, unlike
                            // GetBackgroundGradient, which treats such values as vertical.
                            return false;
                        }
                        // The gradient is cached only after all three fields parsed successfully.
                        CachedGradients.Add(attribute, new GradientInfo(color1, color2, mode));

                        using (LinearGradientBrush brush = new LinearGradientBrush(rect, color1, color2, mode))
                            g.FillRectangle(brush, source);
                        return true;
                    }
                } 
                #region rcbmp
                // "rcbmp(#2980,4,#000000,0,4,1,2)"
                else if (attribute.StartsWith("rcbmp"))
                {
                    // A cached bitmap is stretched over the full rect, from its whole source area,
                    // without regard to the invalid rectangle.
                    if (CachedImages.ContainsKey(attribute))
                    {
                        Image image = (Image)CachedImages[attribute];
                        g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                        return true;
                    }
                    // The rcbmp value has seven comma-separated fields; only the first, a resource
                    // id, and the third, a transparent color, are read. For example,
                    // "rcbmp(110,6,#FF00FF,0,0,1,0)" loads bitmap 110 with magenta as its
                    // transparent color.
                    Regex rcbmpRegEx = new Regex(@"\s*rcbmp\s*\(\s*(?<resId>([^,]*))\,\s*(?<second>([^,]*))\,\s*(?<color>([^,]*))\,\s*(?<fourth>([^,]*))\,\s*(?<fifth>([^,]*))\,\s*(?<sixth>([^,]*))\,\s*(?<seventh>([^)]*))\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match rcbmpMatch = rcbmpRegEx.Match(attribute);
                    if (rcbmpMatch.Success)
                    {
                        int resId = int.Parse(rcbmpMatch.Groups["resId"].Value);
                        string colorString = rcbmpMatch.Groups["color"].Value.Trim();
                        Color transColor = ColorFromString(rcbmpMatch.Groups["color"].Value);

                        // "#" followed by the decimal id is the Win32 string form of an integer
                        // resource id; asking for a DIB section gives access to the pixel bits
                        // through GetBitmap.
                        IntPtr hBitmap = XPThemes.NativeWindowMethods.LoadImage(hModuleShellStyle, "#" + resId.ToString(), XPThemes.NativeWindowMethods.ResourceImageType.IMAGE_BITMAP, 0, 0, XPThemes.NativeWindowMethods.LoadImageOptions.CREATEDIBSECTION);
                        if (hBitmap != IntPtr.Zero)
                        {
                            XPThemes.NativeWindowMethods.BITMAP bitmapInfo = new XPThemes.NativeWindowMethods.BITMAP();
                            // GetBitmap fills the BITMAP structure, which includes width, height,
                            // bits per pixel, row stride and a bits pointer; 0 means the call
                            // failed.
                            int rtnValue = XPThemes.NativeWindowMethods.GetBitmap(hBitmap, Marshal.SizeOf(typeof(XPThemes.NativeWindowMethods.BITMAP)), ref bitmapInfo);

                            // A 32-bit DIB is wrapped directly over its bits as ARGB, so per-pixel
                            // alpha is kept. Its rows are stored bottom-up, so the image is
                            // flipped vertically before it is cached and drawn.
                            if (rtnValue != 0 && bitmapInfo.bmBitsPixel == 32 && bitmapInfo.bmWidth > 0 && bitmapInfo.bmHeight > 0)
                            {
                                Bitmap image = new Bitmap(bitmapInfo.bmWidth, bitmapInfo.bmHeight, bitmapInfo.bmWidthBytes, PixelFormat.Format32bppArgb, bitmapInfo.bmBits);
                                image.RotateFlip(RotateFlipType.RotateNoneFlipY);
                                CachedImages.Add(attribute, image);
                                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                            }
                            else
                            {
                                // Other bit depths, and cases where GetBitmap failed, go through
                                // FromHbitmap and take transparency from a color key instead of
                                // alpha.
                                Bitmap image = Bitmap.FromHbitmap(hBitmap);
                                CachedImages.Add(attribute, image);
                                // A color field that starts with a digit but did not parse as a
                                // color selects black as the key; for example, a third field of
                                // "0" makes black pixels transparent.
                                if (transColor.IsEmpty && colorString.Length > 0 && Char.IsNumber(colorString, 0))
                                {
                                    transColor = Color.Black;
                                }
                                if (!transColor.IsEmpty)
                                {
                                    image.MakeTransparent(transColor);
                                }
                                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                                // The native handle is deleted after FromHbitmap has produced the
                                // managed Bitmap and it has been drawn.
                                NativeWindowMethods.DeleteObject(hBitmap);
                            }
                            return true;
                        }
                    }
                }
                #endregion rcbmp
                else if (attribute.StartsWith("dtb"))
                {
                    // "dtb" values are reported as not drawn, so the caller gets false and paints
                    // nothing.
                    return false;
                }
                else
                {
                    // Any other text is treated as a single fill color, cached by its text once it
                    // parses to a non-empty color.
                    Color color;
                    if (CachedColors.ContainsKey(attribute))
                    {
                        color = (Color)CachedColors[attribute];
                    }
                    else
                    {
                        color = ColorFromString(attribute);
                        if (!color.IsEmpty)
                        {
                            // Only successful parses are cached; an empty or unrecognized value is
                            // parsed again on each call and returns false.
                            CachedColors.Add(attribute, color);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    using (Brush fillBrush = new SolidBrush(color))
                        g.FillRectangle(fillBrush, source);
                    return true;
                }
                // Reached when a gradient or rcbmp value does not match its pattern, or when the
                // bitmap resource could not be loaded.
                return false;
            }
            /// <summary>
            /// Returns the pixel size of an rcbmp bitmap; any other attribute, or a failed parse or
            /// load, gives Size.Empty. A bitmap already cached by DrawAttribute is measured from
            /// the cache. Otherwise the bitmap is loaded only for measuring, and the result is not
            /// cached.
            /// </summary>
            public Size GetAttributeMinSize(string attribute)
            {
                if (attribute.StartsWith("rcbmp"))
                {
                    if (CachedImages.ContainsKey(attribute))
                    {
                        Image image = (Image)CachedImages[attribute];
                        return new Size(image.Width, image.Height);
                    }
                    Regex rcbmpRegEx = new Regex(@"\s*rcbmp\s*\(\s*(?<resId>([^,]*))\,\s*(?<second>([^,]*))\,\s*(?<color>([^,]*))\,\s*(?<fourth>([^,]*))\,\s*(?<fifth>([^,]*))\,\s*(?<sixth>([^,]*))\,\s*(?<seventh>([^)]*))\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match rcbmpMatch = rcbmpRegEx.Match(attribute);
                    if (rcbmpMatch.Success)
                    {
                        // Uses the same resource-id field and load call as DrawAttribute, so the
                        // measured size matches the bitmap that is drawn.
                        int resId = int.Parse(rcbmpMatch.Groups["resId"].Value);
                        IntPtr hBitmap = XPThemes.NativeWindowMethods.LoadImage(hModuleShellStyle, "#" + resId.ToString(), XPThemes.NativeWindowMethods.ResourceImageType.IMAGE_BITMAP, 0, 0, XPThemes.NativeWindowMethods.LoadImageOptions.CREATEDIBSECTION);
                        if (hBitmap != IntPtr.Zero)
                        {                            
                            // The temporary image is disposed and the native handle deleted
                            // whether or not reading the size succeeds.
                            try
                            {
                                using ( Image image = Bitmap.FromHbitmap(hBitmap) )
                                    return new Size(image.Width, image.Height);
                            }
                            finally
                            {
                                NativeWindowMethods.DeleteObject(hBitmap);
                            }
                        }
                    }
                }
                return Size.Empty;
            }
            #endregion methods

            #region private class ShellStyleSection

            /// <summary>
            /// Immutable holder for one parsed style block: its resid name and the items in source
            /// order, which is the order lookups search them.
            /// </summary>
            private class ShellStyleSection
            {
                private ShellStyleItem[] items;
                private string name;

                internal ShellStyleSection(string name, ShellStyleItem[] items)
                {
                    this.name = name;
                    this.items = items;
                }
                public string Name
                {
                    get
                    {
                        return name;
                    }
                }
                public ShellStyleItem[] Items
                {
                    get
                    {
                        return items;
                    }
                }
            }
            /// <summary>
            /// Immutable holder for one "header { body }" entry; Header holds the trimmed selector
            /// text that lookups compare exactly.
            /// </summary>
            private class ShellStyleItem
            {

                private ShellStyleItemAttribute[] attributes;
                private string header;

                internal ShellStyleItem(string header, ShellStyleItemAttribute[] attributes)
                {
                    this.header = header;
                    this.attributes = attributes;
                }
                public string Header
                {
                    get
                    {
                        return header;
                    }
                }
                public ShellStyleItemAttribute[] Attributes
                {
                    get
                    {
                        return attributes;
                    }
                }
                public override string ToString()
                {
                    return header;
                }
            }
            /// <summary>
            /// Immutable trimmed name/value pair from an item body.
            /// </summary>
            internal class ShellStyleItemAttribute
            {
                private string name;
                private string value;

                internal ShellStyleItemAttribute(string name, string value)
                {
                    this.name = name;
                    this.value = value;
                }
                public string Name
                {
                    get
                    {
                        return name;
                    }
                }
                public string  Value
                {
                    get
                    {
                        return value;
                    }
                }
                /// <summary>
                /// Resolved on every read through the static name table; the result is not stored.
                /// </summary>
                internal AttributeType AttributeType
                {
                    get 
                    {
                        return ThemeSectionParser.GetAttributeType(name);
                    }
                }
            }
            #endregion ShellStyleItemAttribute
            #region GradientInfo
            /// <summary>
            /// Cached result of parsing a gradient value: the two end colors and the direction
            /// passed to LinearGradientBrush.
            /// </summary>
            private class GradientInfo
            {
                public readonly Color Color1;
                public readonly Color Color2;
                public readonly LinearGradientMode Mode;

                public GradientInfo(Color color1, Color color2, LinearGradientMode mode)
                {
                    this.Color1 = color1;
                    this.Color2 = color2;
                    this.Mode = mode;
                }
            }
            #endregion GradientInfo


            #region members

            /// <summary>
            /// Set on each load attempt to the DLL path found for the theme current at that time,
            /// or to null.
            /// </summary>
            private string shellStylePath;
            /// <summary>
            /// Shared by every parser instance and filled once by the static constructor; it is
            /// only read after that.
            /// </summary>
            private static readonly Hashtable attributeTypeTable;
            private static object attributeTypeTableSynchLock;
            /// <summary>
            /// Null means not loaded yet; an empty array means a load ran and found no sections.
            /// </summary>
            private ShellStyleSection[] sections;
            /// <summary>
            /// Non-zero only between a successful LoadLibraryEx and UnloadShellStyleLibrary; the
            /// bitmap loads read their resources from this module.
            /// </summary>
            private IntPtr hModuleShellStyle = IntPtr.Zero;
            /// <summary>
            /// One lock per cache or load step, so unrelated lookups do not block each other.
            /// </summary>
            private object sectionLoadSynchLock = new object();
            private object backgroundAttributesSynchLock = new object();
            private object backgroundColorsSynchLock = new object();
            private object borderColorsSynchLock = new object();
            private object borderThicknessesSynchLock = new object();
            private object buttonAttributesSynchLock = new object();
            private object cachedGradientsSynchLock = new object();
            private object cachedColorsSynchLock = new object();
            private object cachedImagesSynchLock = new object();
            private object foregroundColorsSynchLock = new object();
            private object headerPaddingsSynchLock = new object();

            /// <summary>
            /// Lazily created per-query caches, cleared by Reset, so every value reflects the theme
            /// that was current when it was computed.
            /// </summary>
            private Hashtable backgroundAttributes;
            private Hashtable backgroundColors;
            private Hashtable borderColors;
            private Hashtable borderThicknesses;
            /// <summary>
            /// Two-key tables for lookups that depend on both a part or button type and a state.
            /// </summary>
            private DualKeyHashtable buttonAttributes;
            private Hashtable cachedGradients;
            private Hashtable cachedColors;
            private Hashtable cachedImages;
            private DualKeyHashtable foregroundColors;
            private Hashtable headerPaddings;

            /// <summary>
            /// Cached result of GetBackgroundGradient; a non-empty first color marks it as valid.
            /// </summary>
            private Color cachedBackgroundGradient;
            private Color cachedBackgroundGradient2;
            /// <summary>
            /// -1 is outside the GradientStyle values the parser assigns, and marks the style as
            /// not computed.
            /// </summary>
            private GradientStyle cachedBackgroundGradientStyle = (GradientStyle)(-1);


            #endregion members

            #region properties
            /// <summary>
            /// Each cache property creates its table on first use, under the same lock that guards
            /// that table's lookups, checking for null before and after taking the lock.
            /// </summary>
            private Hashtable BackgroundAttributes
            {
                get
                {
                    if (null == backgroundAttributes)
                    {
                        lock(backgroundAttributesSynchLock)
                        {
                            if (null == backgroundAttributes)
                            {
                                backgroundAttributes = new Hashtable();
                            }
                        }
                    }
                    return backgroundAttributes;
                }
            }
            private Hashtable BackgroundColors
            {
                get
                {
                    if (null == backgroundColors)
                    {
                        lock (backgroundColorsSynchLock)
                        {
                            if (null == backgroundColors)
                            {
                                backgroundColors = new Hashtable();
                            }
                        }
                    }
                    return backgroundColors;
                }
            }
            private Hashtable BorderColors
            {
                get
                {
                    if (null == borderColors)
                    {
                        lock (borderColorsSynchLock)
                        {
                            if (null == borderColors)
                            {
                                borderColors = new Hashtable();
                            }
                        }
                    }
                    return borderColors;
                }

            }
            private Hashtable BorderThicknesses
            {
                get
                {
                    if (null == borderThicknesses)
                    {
                        lock (borderThicknessesSynchLock)
                        {
                            if (null == borderThicknesses)
                            {
                                borderThicknesses = new Hashtable();
                            }
                        }
                    }
                    return borderThicknesses;
                }

            }

            /// <summary>
            /// Holds button content strings keyed by button type, then by state.
            /// </summary>
            private DualKeyHashtable ButtonAttributes
            {
                get
                {
                    if (null == buttonAttributes)
                    {
                        lock (buttonAttributesSynchLock)
                        {
                            if (null == buttonAttributes)
                            {
                                buttonAttributes = new DualKeyHashtable();
                            }
                        }
                    }
                    return buttonAttributes;
                }
            }
            private Hashtable CachedColors
            {
                get
                {
                    if (null == cachedColors)
                    {
                        lock (cachedColorsSynchLock)
                        {
                            if (null == cachedColors)
                            {
                                cachedColors = new Hashtable();
                            }
                        }
                    }
                    return cachedColors;
                }
            }
            private Hashtable CachedGradients
            {
                get
                {
                    if (null == cachedGradients)
                    {
                        lock (cachedGradientsSynchLock)
                        {
                            if (null == cachedGradients)
                            {
                                cachedGradients = new Hashtable();
                            }
                        }
                    }
                    return cachedGradients;
                }
            }
            private Hashtable CachedImages
            {
                get
                {
                    if (null == cachedImages)
                    {
                        lock (cachedImagesSynchLock)
                        {
                            if (null == cachedImages)
                            {
                                cachedImages = new Hashtable();
                            }
                        }
                    }
                    return cachedImages;
                }
            }
            private DualKeyHashtable ForegroundColors
            {
                get
                {
                    if (null == foregroundColors)
                    {
                        lock (foregroundColorsSynchLock)
                        {
                            if (null == foregroundColors)
                            {
                                foregroundColors = new DualKeyHashtable();
                            }
                        }
                    }
                    return foregroundColors;
                }
            }
            private Hashtable HeaderPaddings
            {
                get
                {
                    if (null == headerPaddings)
                    {
                        lock (headerPaddingsSynchLock)
                        {
                            if (null == headerPaddings)
                            {
                                headerPaddings = new Hashtable();
                            }
                        }
                    }
                    return headerPaddings;
                }
            }
            #endregion Properties

            /// <summary>
            /// Called from the ApplicationExit handler; it releases the same resources as Reset.
            /// </summary>
            public void Dispose()
            {
                this.Reset();
            }
            /// <summary>
            /// Clears every per-query cache under its own lock, disposes the cached bitmaps, frees
            /// the shell-style module and forgets the parsed sections. The next query then reloads
            /// from the theme that is current at that time.
            /// </summary>
            internal void Reset()
            {
                // Setting the first color to Empty is what invalidates the cached gradient, since
                // GetBackgroundGradient tests only that field.
                cachedBackgroundGradient = Color.Empty;
                cachedBackgroundGradient2 = Color.Empty;
                cachedBackgroundGradientStyle = (GradientStyle)(-1);
                if (backgroundAttributes != null)
                {
                    lock (backgroundAttributesSynchLock)
                    {
                        if (backgroundAttributes != null)
                        {
                            backgroundAttributes.Clear();
                        }
                    }
                }
                if (backgroundColors != null)
                {
                    lock (backgroundColorsSynchLock)
                    {
                        if (backgroundColors != null)
                        {
                            backgroundColors.Clear();
                        }
                    }
                }
                if (borderColors != null)
                {
                    lock (borderColorsSynchLock)
                    {
                        if (borderColors != null)
                        {
                            borderColors.Clear();
                        }
                    }
                }
                if (borderThicknesses != null)
                {
                    lock (borderThicknessesSynchLock)
                    {
                        if (borderThicknesses != null)
                        {
                            borderThicknesses.Clear();
                        }
                    }
                }
                if (buttonAttributes != null)
                {
                    lock (buttonAttributesSynchLock)
                    {
                        if (buttonAttributes != null)
                        {
                            buttonAttributes.Clear();
                        }
                    }
                }
                if (cachedColors != null)
                {
                    lock (cachedColorsSynchLock)
                    {
                        if (cachedColors != null)
                        {
                            cachedColors.Clear();
                        }
                    }
                }
                if (cachedGradients != null)
                {
                    lock (cachedGradientsSynchLock)
                    {
                        if (cachedGradients != null)
                        {
                            cachedGradients.Clear();
                        }
                    }
                }
                if (foregroundColors != null)
                {
                    lock (foregroundColorsSynchLock)
                    {
                        if (foregroundColors != null)
                        {
                            foregroundColors.Clear();
                        }
                    }
                }
                if (headerPaddings != null)
                {
                    lock (headerPaddingsSynchLock)
                    {
                        if (headerPaddings != null)
                        {
                            headerPaddings.Clear();
                        }
                    }
                }
                // Cached bitmaps own GDI resources, so each one is disposed before the table is
                // emptied.
                if (cachedImages != null)
                {
                    lock (cachedImagesSynchLock)
                    {
                        if (cachedImages != null)
                        {
                            foreach (Image image in cachedImages.Values)
                            {
                                image.Dispose();
                            }
                            cachedImages.Clear();
                        }
                    }
                }
                // The module is freed after the bitmaps are disposed. Setting sections to null
                // makes the next Sections read run LoadShellStyleLibrary and LoadSections again.
                this.UnloadShellStyleLibrary();
                this.sections = null;
            }
            /// <summary>
            /// Reading this property triggers the first load and parse of the shell-style DLL. It
            /// reports true when nothing was found, and the ThemedExplorer members then fall back
            /// to the theme.
            /// </summary>
            internal bool IsSectionsEmpty
            {
                get { return Sections.Length == 0; }
            }

            #region Double KeyHashTable Class
            /// <summary>
            /// A table of tables: key1 selects an inner Hashtable, and key2 selects the value
            /// inside it. Every operation locks the outer table.
            /// </summary>
            class DualKeyHashtable
            {
                private Hashtable mainTable = new Hashtable();

                public DualKeyHashtable()
                {
                }

                /// <summary>
                /// Creates the inner table the first time key1 is seen. Hashtable.Add throws on a
                /// duplicate key2, so callers repeat TryGetValue under their own lock before
                /// adding.
                /// </summary>
                public void Add(object key1, object key2, object value)
                {
                    lock (mainTable)
                    {
                        Hashtable table;
                        if (mainTable.ContainsKey(key1))
                        {
                            table = (Hashtable)mainTable[key1];
                        }
                        else
                        {
                            table = new Hashtable();
                            mainTable.Add(key1, table);
                        }
                        // Inner tables are guarded by the same outer lock, so adding here cannot
                        // race with TryGetValue.
                        table.Add(key2, value);
                    }
                }
                public void Clear()
                {
                    lock (mainTable)
                    {
                        mainTable.Clear();
                    }
                }
                /// <summary>
                /// Returns false with a null value when either key is absent; a stored Color.Empty
                /// still counts as found.
                /// </summary>
                public bool TryGetValue(object key1, object key2, out object value)
                {
                    value = null;
                    lock (mainTable)
                    {
                        if(mainTable.ContainsKey(key1))
                        {
                            Hashtable table = (Hashtable)mainTable[key1];
                            if (table.ContainsKey(key2))
                            {
                                value = table[key2];
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            #endregion Double KeyHashTable Class

            /// <summary>
            /// Member names match the attribute names in UI-file text exactly, so the static table
            /// can map text to a value; unknown is the result for any other name.
            /// </summary>
            internal enum AttributeType
            {
	            fontstyle,
	            layoutpos,
	            background,
	            animation,
	            bordercolor,
	            content,
	            padding,
	            margin,
	            foreground,
	            width,
	            alpha,
	            fontsize,
	            fontface,
	            cursor,
	            contentalign,
	            borderthickness,
	            height,
	            fontweight,
                unknown
            }
        };
    }
}
