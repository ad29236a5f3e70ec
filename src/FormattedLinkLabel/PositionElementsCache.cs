/*
 * Holds the measuring context for formatted text: the Graphics to measure with, the base font,
 * default appearance, a lazily built StringFormat and, while the ancestor embeddable element is in
 * edit mode, its edit info. The constructors get a Graphics, from the editor owner's cache when
 * possible and otherwise from DrawUtility, and then call Initialize. MeasureText measures one
 * substring with MeasureCharacterRanges, MeasurePart turns a character range into boundary offsets
 * for MeasureParts, and the caret helpers build on MeasurePart. TextSmoothingModeSetter switches
 * the rendering hint per text node. Dispose restores that hint and returns the Graphics to its
 * cache when releaseGraphicsOnDispose is set.
 */
#region using directives

using System;
using System.Drawing;



#endregion // using directives

namespace Infragistics.Win.FormattedLinkLabel
{   
    // A class rather than a struct because of the
    // TextSmoothingModeXXX fields which have to be persisted
    // across measuring operations
    internal partial class PositionElementsCache : System.IDisposable
    {
        internal const int MAX_MEASURE_PARTS = 32;

        /// <summary>
        /// Set by InitializeTextTrimmingInfo only when the resolved trimming is not None; otherwise
        /// this method leaves it untouched.
        /// </summary>
        internal PositionElementsInfo.TextTrimmingInfo textTrimmingInfo;

        #region Private Vars

        private Graphics graphics;

        /// <summary>
        /// Records that the Graphics came from the editor owner's cache, so Dispose hands it back
        /// there instead of to DrawUtility.
        /// </summary>
        private bool isGraphicsFromEditorOwner;

        private Font baseFont;     

        /// <summary>
        /// Dispose releases the Graphics to a cache only when this is true; at false the Graphics
        /// is left to whoever supplied it.
        /// </summary>
        private bool releaseGraphicsOnDispose = false;
        private IFormattedLinkLabelOwner owner;

        private StringFormat measureTextStringFormat;

        /// <summary>
        /// A field, not a property, so it can be passed by ref to AppearanceData.Merge; its
        /// TextTrimming also drives TextTrimmingResolved.
        /// </summary>
        internal AppearanceData DefaultAppearanceData;
        /// <summary>
        /// A mutable struct kept in a field; calls through the field change its state in place, and
        /// copying it to a local would lose the saved rendering hint that Dispose restores.
        /// </summary>
        private TextSmoothingModeSetter textSmoothingModeSetter;

        private FormattedTextEditInfo editInfo = null;

        #endregion // Private Vars

        #region Constructor

		/// <summary>
		/// Used when the caller already holds a Graphics; no edit info is captured, so IsInEditMode
		/// is false.
		/// </summary>
		public PositionElementsCache(IFormattedLinkLabelOwner owner, Graphics graphics)
        {
            this.Initialize(owner, graphics, false, null);
		}
        
        /// <summary>
        /// containerElem must not be null: even when the editor supplies a Graphics, it is still
        /// used below to find the embeddable ancestor.
        /// </summary>
        public PositionElementsCache( IFormattedLinkLabelOwner owner, UIElement containerElem )        
        {
            Graphics graphics = null;

            this.isGraphicsFromEditorOwner = false;

            { 
                LinkEditorInfo editorOwner = owner as LinkEditorInfo;

                if (editorOwner != null)
                {
                    graphics = editorOwner.Owner.GetCachedGraphics(editorOwner.OwnerContext);
                    this.isGraphicsFromEditorOwner = null != graphics;
                }
            }

            // Falls back to the Graphics cached for the element's control when the owner is not a
            // LinkEditorInfo or its cache returned null.
            if (graphics == null)
            {
                graphics = DrawUtility.GetCachedGraphics(containerElem.Control);
            }

            FormattedTextEditInfo editInfo = null;

            FormattedLinkEmbeddableUIElement embeddableElem =
                (FormattedLinkEmbeddableUIElement)containerElem.GetAncestor(typeof(FormattedLinkEmbeddableUIElement));

            if (embeddableElem != null && embeddableElem.IsInEditMode)
            {
                FormattedTextEditInfo einfo = embeddableElem.EditInfo;

                // The edit info is taken only if it belongs to this same embeddable element, so a
                // cache built for one element never measures with another element's edit state.
                if (einfo != null && embeddableElem == einfo.EmbeddableElem)
                {
                    editInfo = einfo;
                }
            }

            this.Initialize(owner, graphics, true, editInfo);            
        }

        /// <summary>
        /// True only when the constructor captured edit info from an ancestor in edit mode.
        /// </summary>
        internal bool IsInEditMode
        {
            get { return null != this.editInfo; }
        }

        private void InitializeTextTrimmingInfo()
        {
            TextTrimming textTrimming = this.TextTrimmingResolved;
            if (textTrimming != TextTrimming.None)
            {
                this.textTrimmingInfo = new PositionElementsInfo.TextTrimmingInfo(textTrimming);
            }
        }

        /// <summary>
        /// Keeps the listed trimming modes as they are but forces None in edit mode, so text being
        /// edited is not trimmed. Any other value, including None, resolves to None.
        /// </summary>
        private TextTrimming TextTrimmingResolved
        {
            get
            {
                TextTrimming textTrimming = this.DefaultAppearanceData.TextTrimming;

                switch (textTrimming)
                {
                    case TextTrimming.Character:
                    case TextTrimming.EllipsisCharacter:
                    case TextTrimming.EllipsisWord:
                    case TextTrimming.Word:
                    case TextTrimming.NoneWithLineLimit:
                    case TextTrimming.CharacterWithLineLimit:
                    case TextTrimming.EllipsisCharacterWithLineLimit:
                    case TextTrimming.EllipsisWordWithLineLimit:
                    case TextTrimming.WordWithLineLimit:
                        if (this.IsInEditMode)
                        {
                            textTrimming = TextTrimming.None;
						}
						break;
                    default:
                        textTrimming = TextTrimming.None;
                        break;
                }

                return textTrimming;
            }
        }

        #endregion // Constructor

        #region InitializeTextSmoothingMode

        /// <summary>
        /// Goes through the field so the struct's state (last node, saved hint) is updated in
        /// place.
        /// </summary>
        internal void InitializeTextSmoothingMode(NodeText n)
        {
            this.textSmoothingModeSetter.InitializeTextSmoothingMode(n);
        }

        #endregion // InitializeTextSmoothingMode

        #region Dispose

        /// <summary>
        /// Calling it twice does nothing the second time, because both fields are nulled.
        /// </summary>
        public void Dispose()
        {
            if (this.measureTextStringFormat != null)
            {
                this.measureTextStringFormat.Dispose();
                this.measureTextStringFormat = null;
            }

            if (this.graphics != null)
            {
                // The original hint is restored while this cache still holds the Graphics; it is a
                // shared cached Graphics, so a leftover AntiAlias hint would otherwise carry into
                // later users.
                this.textSmoothingModeSetter.RestoreTextSomoothingMode();

                if (this.releaseGraphicsOnDispose)
                {
                    // An editor-owned Graphics goes back to the owner, and graphics is nulled so
                    // the DrawUtility release below is skipped; if the owner is no longer a
                    // LinkEditorInfo, the DrawUtility release runs instead.
                    if (this.isGraphicsFromEditorOwner)
                    {
                        LinkEditorInfo editorOwner = this.owner as LinkEditorInfo;

                        if (editorOwner != null)
                        {
                            editorOwner.Owner.ReleaseCachedGraphics(this.graphics);
                            this.graphics = null;
                        }
                    }

                    if (this.graphics != null)
                    {
                        DrawUtility.ReleaseCachedGraphics(this.graphics);
                    }
                }

                this.graphics = null;
            }
        }

        #endregion // Dispose

        #region BaseFont

        internal Font BaseFont { get { return this.baseFont; } }

        #endregion // BaseFont

        #region Graphics

        internal Graphics Graphics { get { return this.graphics; } }

        #endregion // Graphics

        #region Owner

        public IFormattedLinkLabelOwner Owner
        {
            get { return this.owner; }
        }

        #endregion // Owner

        #region CreateStringFormat

        /// <summary>
        /// Builds a typographic format that measures trailing spaces and neither wraps nor clips;
        /// the forDrawing argument does not change the result in this body.
        /// </summary>
        internal static StringFormat CreateStringFormat(bool forDrawing)
        {
            StringFormat stringFormat = (StringFormat)StringFormat.GenericTypographic.Clone();

            StringFormatFlags flags = stringFormat.FormatFlags;

            // Measure trailing spaces and neither clip nor wrap
            flags |= StringFormatFlags.NoClip | StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;

            // Turn off the FitBlackBox bit
            flags &= ~StringFormatFlags.FitBlackBox;               

            // Turn off the LineLimit mode so non-fitting text can 
            // be clipped and drawn
            flags &= ~StringFormatFlags.LineLimit;

            // Aligmnment is overridden in the node drawing code for justify
            // so make sure we start off with left.
            stringFormat.Alignment = StringAlignment.Near;

            stringFormat.Trimming = StringTrimming.None;

            stringFormat.FormatFlags = flags;

            return stringFormat;
        }

        #endregion // CreateStringFormat

        #region MeasureTextStringFormat

        /// <summary>
        /// Created on first use, reused for every measurement, and disposed in Dispose. MeasureText
        /// sets measurable ranges on it and clears them again after each call.
        /// </summary>
        internal StringFormat MeasureTextStringFormat
        {
            get
            {
                if (this.measureTextStringFormat == null)
                {
                    this.measureTextStringFormat = PositionElementsCache.CreateStringFormat(false);
                }

                return this.measureTextStringFormat;
            }
        }

        #endregion // MeasureTextStringFormat

        #region GetSubRangesHelper

        /// <summary>
        /// Returns the first len ranges, reusing arr itself when len equals its length; with 5
        /// ranges and len 3, a new 3-element array is built.
        /// </summary>
        private CharacterRange[] GetSubRangesHelper(CharacterRange[] arr, int len)
        {
            if (len == arr.Length)
            {
                return arr;
            }

            CharacterRange[] arr2 = new CharacterRange[len];

            for (int i = 0; i < arr2.Length; i++)
            {
                arr2[i] = arr[i];
            }

            return arr2;
        }

        #endregion // GetSubRangesHelper

        #region MeasureParts

        /// <summary>
        /// parts holds boundary offsets; n boundaries give n-1 widths, one per consecutive pair, so
        /// {0, 3, 7} yields two widths. The array is filled by ReMeasureParts, which gets the first
        /// and last indexes, 0 and n-2.
        /// </summary>
        internal float[] MeasureParts(string text, int[] parts, Font font, out float lineHeight)
        {
            // Allocate the array  up front to avoid thrashing
            float[] lineWidths = new float[parts.Length - 1];

            this.ReMeasureParts(text, parts, lineWidths, 0, parts.Length - 2, font, out lineHeight);

            return lineWidths;
        }

        #endregion // MeasureParts

        #region MeasureText

        /// <summary>
        /// Measures text[startIndex, startIndex+length) on its own; an empty slice returns
        /// SizeF.Empty without touching the Graphics.
        /// </summary>
        internal SizeF MeasureText(string text, int startIndex, int length, Font font)
        {
            SizeF size = SizeF.Empty;

            text = Parser.Substring(text, startIndex, length);

            if (text.Length > 0)
            {
                // Use a local variable to hold the CharacterRanges. We will check some stuff
                // below before we decide whether the whitespace should be included.
                CharacterRange[] measurableRanges = new CharacterRange[1];
                measurableRanges[0] = new CharacterRange(0, text.Length);

                StringFormat stringFormat = this.MeasureTextStringFormat;

                // With trailing whitespace, a 'W' is appended and measured as a second range, but
                // only the first range, the original text, supplies the returned size.
                if (Parser.IsWhiteSpace(text, text.Length - 1))
                {                    
                    // If the text ends with one or more white space chars
                    // add 1 more char (arbitrarily since we measure the last white space only)
                    text += "W";

                    // Measure both the original text and the appended 'W' character.
                    CharacterRange[] ranges = new CharacterRange[2];
                    ranges[0] = measurableRanges[0];
                    ranges[1] = new CharacterRange(text.Length - 1, 1);
                    measurableRanges = ranges;
                }

                // Use the calculated ranges and don't assume it is a simple trailing WS
                stringFormat.SetMeasurableCharacterRanges(measurableRanges);

                // An effectively unbounded layout box, so the measured size is not limited by
                // wrapping or clipping.
                RectangleF layoutRect = new RectangleF(
                    0, 0,
                    Single.MaxValue, Single.MaxValue);

                // We need to use MeasureCharacterRanges instead of MeasureString since the latter return the
                // width of a word without taking into account its following trailing whitespace. This latter
                // is required for proper line justification, as well as for proper inline formatting support.
                Region[] rect = Graphics.MeasureCharacterRanges(text, font, layoutRect, stringFormat);

                // Reset the stringFormat to not have any ranges. If we don't do this, the string format stays
                // container measureable ranges and whenever the Graphics tries to draw a string with this 
                // StringFormat, there are measureable ranges and it will have to be remeasured, hurting our
                // performance.
                stringFormat.SetMeasurableCharacterRanges(new CharacterRange[0]);

                // Only the first region (the original text) is used; every region is disposed
                // here, because Region holds a GDI+ handle.
                Region r = (rect != null && rect.Length > 0) ? rect[0] : null;

                if (r != null)
                {
                    size = r.GetBounds(this.Graphics).Size;

                    r.Dispose();

                    int len = rect.Length;

                    if (len > 1)
                    {
                        for (int i = 1; i < len; i++)
                        {
                            rect[i].Dispose();
                        }
                    }
                }
                else
                {
                    size = DrawUtility.MeasureString(this.Graphics, text, font, new SizeF(Single.MaxValue, Single.MaxValue), stringFormat);
                }
            }

            return size;
        }

        /// <summary>
        /// Returns the box of text[index, index+length) as measured inside the whole string. With
        /// length 10, index 3 and length 4, parts is {0, 3, 7, 10} and partIdx is 1, so X is the
        /// truncated width of characters 0–2 and the width is the rounded width of characters 3–6.
        /// A range ending at the text end adds a zero-width last part.
        /// </summary>
        internal Rectangle MeasurePart(string text, int index, int length, Font font)
        {
            // The add 2 dummy parts that straddle the length parameter in order to
            // make sure we take into account any trailing whitespace
            int[] parts;
            int partIdx;

            if (index == 0 && length == text.Length)
            {
                parts = new int[] {0, text.Length};
                partIdx = 0;
            }
            else if (index == 0)
            {
                parts = new int[] {0, length, text.Length};
                partIdx = 0;
            }
            else
            {
                parts = new int[] {0, index, index + length, text.Length};
                partIdx = 1;
            }

            // Height is the line height reported by the measurement, rounded; X is truncated while
            // width and height are rounded.
            float partHeight;
            // ok, this time we want to measure nested parts as well
            float[] partWidths = this.MeasureParts(text, parts, font, out partHeight);

            // build and return the bounding rect
            return new Rectangle( partIdx > 0 ? (int)partWidths[0] : 0, 0, 
                                  (int)Math.Round(partWidths[partIdx]), (int)Math.Round(partHeight));
            
        }

        /// <summary>
        /// The caret x after caretLocation characters is the right edge of the prefix [0,
        /// caretLocation); position 0 returns 0 without measuring.
        /// </summary>
        internal int MeasureCaretLocation(string text, int caretLocation, Font font)
        {   
            if (caretLocation == 0)
            {
                return 0;
            }

            return MeasurePart(text, 0, caretLocation, font).Right;
        }

        /// <summary>
        /// Binary search over caret indexes 0..Length. It relies on caret x growing with the index,
        /// and each probe runs a full MeasurePart. Example: with caret x at 0, 7, 14, 21 for "abc"
        /// and target 9, idx 1 gives 7 (delta 2, best so far) and idx 2 gives 14 (delta 5); the
        /// range then empties and 1 is returned. An exact hit returns at once.
        /// </summary>
        internal int GetClosestCaretLocation(string text, Font font, int caretLocationX)
        {
            if (caretLocationX == 0 || text.Length == 0)
            {
               	return 0;
            }

            // do a binary search from the middle of the string to try
            // and compute the closest caret location
            int iMin = 0;
            int iMax = text.Length;
            int closestCaretLocation = -1;
            int closestCaretLocationDelta = 0;

            while (iMin <= iMax)
            {
                int idx = (iMin + iMax)/2;

                int caretBoundX = MeasureCaretLocation(text, idx, font);

                if (caretBoundX > caretLocationX)
                {
                    iMax = idx - 1;
                }
                else if (caretBoundX < caretLocationX)
                {
                    iMin = idx + 1;
                }
                else
                {
                    return idx;
                }

                // The last probe is not always the closest, so the smallest distance seen so far
                // is tracked across probes.
                int delta = Math.Abs(caretLocationX - caretBoundX);

                if (closestCaretLocation < 0 || delta < closestCaretLocationDelta)
                {
                    closestCaretLocation = idx;
                    closestCaretLocationDelta = delta;
                }
            }

            return closestCaretLocation;
        }

        #endregion // MeasureText

        #region EditInfo

        internal FormattedTextEditInfo EditInfo
        {
            get { return this.editInfo; }
        }

        #endregion // EditInfo

        #region ResolveAppearanceHelper

        /// <summary>
        /// The node fills in what it can for the requested flags, the defaults are merged in with
        /// the flags the node left, and the final flags are copied back so the caller sees what was
        /// resolved.
        /// </summary>
        internal void ResolveAppearanceHelper(NodeBase node, ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            ResolveAppearanceContext context = new ResolveAppearanceContext(this.Owner, this.BaseFont);

            context.flags = flags;
            node.ResolveAppearance(ref appData, ref context);

            AppearanceData.Merge(ref appData, ref this.DefaultAppearanceData, ref context.flags);

            flags = context.flags;
        }

        #endregion // ResolveAppearanceHelper

        #region GetFont

        /// <summary>
        /// Resolves only font data. If CreateFont returns a new font, the caller owns it and
        /// disposeFont is true; otherwise the shared BaseFont is returned and must not be disposed.
        /// </summary>
        internal Font GetFont(NodeBase node, out bool disposeFont)
        {
            disposeFont = false;
            
            AppearanceData valueData = new AppearanceData();
                
            AppearancePropFlags flags = AppearancePropFlags.FontData;

            this.ResolveAppearanceHelper(node, ref valueData, ref flags);

            Font font = this.BaseFont;

            Font f = valueData.CreateFont(font);

            if (f != null)
            { 
                font = f;
                disposeFont = true;
            }

            return font;
        }

        #endregion // GetFont

        #region GetFontHeight

        /// <summary>
        /// Line spacing in the Graphics' units, rounded up, so 13.6 becomes 14.
        /// </summary>
        internal int GetFontHeight(Font font)
        {
            return (int)Math.Ceiling(font.GetHeight(this.Graphics));
        }

        /// <summary>
        /// Any font created for the node is disposed here once its height is read.
        /// </summary>
        internal int GetFontHeight(NodeBase node)
        {
            bool disposeFont;

            Font font = this.GetFont(node, out disposeFont);

            int height = this.GetFontHeight(font);

            if (disposeFont)
            {
                font.Dispose();
            }

            return height;
        }

        #endregion // GetFontHeight

        #region struct TextSmoothingModeSetter

        // struct to encaspulate the cleanup of the TextRenderingHint for anti-alias
        internal struct TextSmoothingModeSetter
        {
            /// <summary>
            /// Takes the editor's smoothing mode as the fallback for nodes left at Default; for
            /// non-editor owners that fallback is Default, which changes nothing.
            /// </summary>
            internal TextSmoothingModeSetter(IFormattedLinkLabelOwner owner, Graphics g)
            {
                this.graphics = g;

                this.lastNode = null;

                this.origTextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

                this.restoreTextRenderingHint = false;

                this.lastTextSmoothingMode = TextSmoothingMode.Default;
                
                LinkEditorInfo editorOwner = owner as LinkEditorInfo;

                this.editorTextSmoothingMode = editorOwner != null
                    ? editorOwner.Editor.TextSmoothingMode
                    : TextSmoothingMode.Default;
            }

            /// <summary>
            /// Repeated calls for the same node return early; a node at Default takes the editor's
            /// mode.
            /// </summary>
            internal void InitializeTextSmoothingMode(NodeText n)
            {
                if (this.lastNode != n)
                {
                    this.lastNode = n;

                    TextSmoothingMode mode = n.TextSmoothingMode;

                    if (mode == TextSmoothingMode.Default)
                    {
                        mode = this.editorTextSmoothingMode;
                    }

                    this.InitializeTextSmoothingMode(mode);
                }
            }

            /// <summary>
            /// The original hint is captured lazily, on the first request for a mode other than
            /// Default or SystemSettings; until then such requests change nothing and leave
            /// lastTextSmoothingMode as it was. After capture, AntiAlias sets the AntiAlias hint
            /// and any other mode puts the captured hint back.
            /// </summary>
            private void InitializeTextSmoothingMode(TextSmoothingMode mode)
            {
                if (this.lastTextSmoothingMode != mode)
                {
                    if (!this.restoreTextRenderingHint)
                    {
                        if (mode == TextSmoothingMode.Default || TextSmoothingMode.SystemSettings == mode)
                        {
                            return;
                        }

                        this.origTextRenderingHint = this.graphics.TextRenderingHint;
                        this.restoreTextRenderingHint = true;
                    }

                    this.lastTextSmoothingMode = mode;

                    if (this.graphics != null)
                    {
                        this.graphics.TextRenderingHint = TextSmoothingMode.AntiAlias == mode
                            ? System.Drawing.Text.TextRenderingHint.AntiAlias
                            : this.origTextRenderingHint;
                    }
                }
            }

            /// <summary>
            /// Restores only when InitializeTextSmoothingMode actually captured and changed the
            /// hint.
            /// </summary>
            public void RestoreTextSomoothingMode()
            {
                if (this.restoreTextRenderingHint)
                {
                    if (this.graphics != null)
                    {
                        this.graphics.TextRenderingHint = this.origTextRenderingHint;
                    }
                }
            }

            /// <summary>
            /// The last text node handled, so repeated calls for one node skip the mode lookup.
            /// </summary>
            private NodeText lastNode;
            /// <summary>
            /// The Graphics' hint from before the first change, written back on restore.
            /// </summary>
            private System.Drawing.Text.TextRenderingHint origTextRenderingHint;
            private bool restoreTextRenderingHint;
            /// <summary>
            /// Starts at Default, so a first Default request counts as no change.
            /// </summary>
            private TextSmoothingMode lastTextSmoothingMode;
            private TextSmoothingMode editorTextSmoothingMode;
            private System.Drawing.Graphics graphics;
        }

        #endregion // struct TextSmoothingModeSetter
    }
}
