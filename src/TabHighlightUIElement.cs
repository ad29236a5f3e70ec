using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win
{
    /// <summary>
    /// Used to display the glow effect around the Tab when HotTracking is enabled.This UIElement is a child of the TabItemUIElement
    /// </summary>
    public class TabHighlightUIElement : UIElement
    {
        #region Tab

        private ITabItem tab = null;
        /// <summary>
        /// Gets/Sets the Tab
        /// </summary>
        public ITabItem Tab
        {
            get { return this.tab; }
            set
            {
                // The check only skips assigning the same reference again. Setting Tab does not
                // update PrimaryContext, which keeps the tab that was passed to the constructor.
                if (this.tab != value)
                    this.tab = value;
            }
        }

        #endregion //Tab

        #region TabManager

        private Infragistics.Win.UltraWinTabs.TabManager tabManager = null;
        /// <summary>
        /// Returns the tabManager object
        /// </summary>
        public Infragistics.Win.UltraWinTabs.TabManager TabManager
        {
            get { return this.tabManager; }
        }

        #endregion //TabManager

        /// <summary>
        /// Initializes a new <see cref="TabHighlightUIElement"/>
        /// </summary>
        /// <param name="parent">The parent element</param>
        /// <param name="tab">The associated tab item</param>
        /// <param name="tabManager">The associated Tab manager</param>
        public TabHighlightUIElement(UIElement parent, ITabItem tab, TabManager tabManager)
            : base(parent)
        {
            this.tab = tab;
            this.tabManager = tabManager;
            // PrimaryContext is set to the tab so the element can be identified by its tab item.
            this.PrimaryContext = tab;
        }

        /// <summary>
        /// Overridden. InitializeAppearance
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // A transparent back colour is the default unless something earlier in the resolution
            // chain has already set alpha. Clearing the flag from requestedProps stops later
            // resolution steps from replacing it.
            if (0 != (AppearancePropFlags.BackColorAlpha & requestedProps)
                && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
            {
                appearance.BackColorAlpha = Alpha.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColorAlpha;
            }

            // The tab's own appearance is merged in only while the ribbon style is in effect, the
            // tab allows hot tracking and its state carries the Hot flag. In every other case the
            // element keeps the transparent back colour set above and otherwise uses the base
            // defaults.
            if (TabManager.StyleResolved == TabStyle.Office2007Ribbon
                && tab.HotTrack && 0 != (TabState.Hot & this.tabManager.TabProvider.GetTabItemState(tab)))
            {
                // Hot state has just been confirmed through TabProvider, but the state passed to
                // ResolveAppearance is read again through TabManager, so the appearance resolves
                // against whatever that call reports.
                TabState state = this.TabManager.GetTabItemState(tab);
                tab.ResolveAppearance(state, ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Overridden. DrawBorders.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Reference the tab as the owner and check whether we want it drawn,
            // based upon our other criteria.  Check this before any other checks
            // as if we shouldn't be drawing, we won't.
            //
            if (TabManager.ShouldSuppressTabHighlightGlow(this.tab))
                return;

            // This is the same three-part test as in InitAppearance. Whenever it fails, the
            // element falls back to the base border drawing and draws no glow.
            if (TabManager.StyleResolved == TabStyle.Office2007Ribbon
                && tab.HotTrack && 0 != (TabState.Hot & this.tabManager.TabProvider.GetTabItemState(tab)))
            {
                Graphics graphics = drawParams.Graphics;
                Rectangle rect = this.Rect;
                TabOrientation resolvedOrientation = TabManager.TabOrientationResolved;

                // The glow shape depends on whether this tab is the selected one. The selected tab
                // takes its colours from the resolved appearance, while an unselected tab takes
                // them from the Office 2007 colour table.
                if (tabManager.SelectedTabItem == tab)
                {
                    // If the selected tab is hot tracked then given the impression
                    // that the glow is coming out of the tab itself.
                    // 
                    // First we determine the glow area center point.
                    //
                    int glowCenterPointHorizontal = rect.Left + rect.Width / 2;
                    int glowCenterPointVertical = rect.Top + rect.Height / 2;

                    Color opaqueOuterGlowBorderColorStart = drawParams.AppearanceData.BorderColor;
                    Color opaqueOuterGlowBorderColorEnd   = drawParams.AppearanceData.BorderColor2;

                    Color outerGlowBorderColorStart;
                    Color outerGlowBorderColorEnd;

                    // Both border colours must be set for any glow to be drawn on the selected
                    // tab. If either one is Color.Empty, nothing is drawn and the method falls
                    // through without calling the base border drawing.
                    if (Color.Empty != opaqueOuterGlowBorderColorStart &&
                        Color.Empty != opaqueOuterGlowBorderColorEnd)
                    {
                        // Each channel is averaged and rounded down by integer division, and the
                        // alpha channels are ignored. For example, R values of 200 and 101 give
                        // (200 + 101) / 2 = 150.
                        int averageR = (opaqueOuterGlowBorderColorEnd.R + opaqueOuterGlowBorderColorStart.R) / 2;
                        int averageG = (opaqueOuterGlowBorderColorEnd.G + opaqueOuterGlowBorderColorStart.G) / 2;
                        int averageB = (opaqueOuterGlowBorderColorEnd.B + opaqueOuterGlowBorderColorStart.B) / 2;

                        Color baseColor = drawParams.AppearanceData.BorderColor2;
                        // The average always has full alpha. The Color.FromArgb calls below then
                        // set the glow alpha explicitly while keeping the averaged RGB.
                        Color averageColor = Color.FromArgb(averageR, averageG, averageB);

                        if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                        {
                            // The Black scheme ignores the appearance colours for the outer glow
                            // and uses the table glow colour at alpha 150. The end colour reuses
                            // its RGB at alpha 20, so the gradient fades almost to nothing.
                            outerGlowBorderColorStart = Color.FromArgb(150, Office2007ColorTable.Colors.TabNonSelectedHotTrackedGlowColor);
                            outerGlowBorderColorEnd = Color.FromArgb(20, outerGlowBorderColorStart);
                        }
                        else
                        {
                            // In the other schemes both ends of the outer glow share the averaged
                            // colour and differ only in alpha, 225 at the start and 150 at the
                            // end.
                            outerGlowBorderColorStart = Color.FromArgb(225, averageColor);
                            outerGlowBorderColorEnd = Color.FromArgb(150, averageColor);
                        }


                        // Both inner rim colours are built from BorderColor2 alone. They differ
                        // only in alpha: 150 for the opaque end and 50 for the translucent end.
                        Color opaqueInnerGlowBorderColor = Color.FromArgb(150, baseColor);

                        Color translucentInnerGlowBorderColor = Color.FromArgb(50, baseColor);

                        // These are declared outside the switch so that the disposal after it can
                        // reach whichever objects the chosen case created.
                        Pen solidPen = null, outerBlackGlowPen = null;
                        LinearGradientBrush outerColorGlowBrush = null, outerBlackGlowBrush = null;

                        switch (resolvedOrientation)
                        {
                            case TabOrientation.TopLeft:
                            case TabOrientation.TopRight:
                                {
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        // We need to extend the rectangle vertically down beneath the tab border, in order
                                        // to get a gradient that will be the same angle as what will be below
                                        Rectangle outerBorderBrushRect = rect;
                                        // Inflating by 1 on every side makes the gradient run one
                                        // pixel past the lines drawn at rect.Top and rect.Bottom.
                                        // This keeps the end colours from being clamped right at
                                        // the line ends.
                                        outerBorderBrushRect.Inflate(1, 1);

                                        // For top tabs the gradient runs from the faint end colour
                                        // at the top to the stronger start colour at the bottom.
                                        // The bottom-tab case reverses this order.
                                        outerBlackGlowBrush = new LinearGradientBrush(
                                            outerBorderBrushRect, outerGlowBorderColorEnd, outerGlowBorderColorStart,
                                            LinearGradientMode.Vertical);

                                        outerBlackGlowPen = new Pen(outerBlackGlowBrush);

                                        // Lines are drawn one pixel inside the edges: Right - 2
                                        // and Left + 1. That is the inner column of a
                                        // two-pixel-wide glow, and the Black branch below adds the
                                        // outer column at Right - 1 and Left.
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Right - 2, rect.Top), new Point(rect.Right - 2, rect.Bottom));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left + 1, rect.Bottom - 1), new Point(rect.Left + 1, rect.Top));
                                    }
                                    else
                                    {

                                        // For the outlining the right and the left
                                        // we use solid pens. Most of the drawing is done in vertical direction.
                                        //
                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorStart);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Right - 2, rect.Top), new Point(rect.Right - 2, rect.Bottom));

                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorEnd);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Left + 1, rect.Bottom - 1), new Point(rect.Left + 1, rect.Top));
                                    }
                                    // Need to do the same thing for the LEFT and BOTTOM edges that we did above for the TOP/RIGHT edges
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        // This reuses the pen created in the Black branch above.
                                        // Both branches test the same scheme, so outerBlackGlowPen
                                        // is never null here.
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left, rect.Bottom-1), new Point(rect.Left, rect.Top));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Right - 1, rect.Bottom - 1), new Point(rect.Right - 1, rect.Top));
                                    }
                                    else
                                    {
                                    // Getting ready to draw the inner rim. Note that inner rim does not
                                    // extend fully to the edges like the outer glow borders extenddo
                                    //
                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, translucentInnerGlowBorderColor, opaqueInnerGlowBorderColor,
                                        LinearGradientMode.Vertical);

                                    // Assigning outerBlackGlowPen here replaces nothing: in this
                                    // branch the Black branch above did not run, so the variable
                                    // is still null.
                                    outerBlackGlowPen = new Pen(outerColorGlowBrush);

                                    // Assigning a new brush to outerColorGlowBrush drops the
                                    // reference to the first brush. From here on, only the pens
                                    // refer to either brush.
                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, opaqueInnerGlowBorderColor, translucentInnerGlowBorderColor,
                                        LinearGradientMode.Vertical);

                                    solidPen = new Pen(outerColorGlowBrush);


                                    // Once that is set, we draw upward from the center and downward from the center
                                    // slightly offset
                                    // 
                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(rect.Left, glowCenterPointVertical),
                                        new Point(rect.Left, rect.Top + 1));
                                    // The lower half starts at glowCenterPointVertical + 1 so it
                                    // does not redraw the centre pixel the upper half ends on.
                                    // With Top 0 and Height 20, the centre is 10: the upper half
                                    // covers 10 to 1 and the lower half covers 19 to 11.
                                    graphics.DrawLine(solidPen,
                                        new Point(rect.Left, rect.Bottom - 1),
                                        new Point(rect.Left, glowCenterPointVertical + 1));

                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(rect.Right - 1, glowCenterPointVertical),
                                        new Point(rect.Right - 1, rect.Top + 1));
                                    graphics.DrawLine(solidPen,
                                        new Point(rect.Right - 1, rect.Bottom - 1),
                                        new Point(rect.Right - 1, glowCenterPointVertical + 1));
                                    }// end else
                                }
                                break;

                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                {
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        // We need to extend the rectangle vertically down beneath the tab border, in order
                                        // to get a gradient that will be the same angle as what will be below
                                        Rectangle outerBorderBrushRect = rect;
                                        // The gradient colours are in start-to-end order here, the
                                        // reverse of the top-tab case. This puts the stronger
                                        // colour at the top edge, which sits next to the tab body
                                        // when tabs are at the bottom.
                                        outerBorderBrushRect.Inflate(1, 1);

                                        outerBlackGlowBrush = new LinearGradientBrush(
                                            outerBorderBrushRect, outerGlowBorderColorStart, outerGlowBorderColorEnd,
                                            LinearGradientMode.Vertical);

                                        outerBlackGlowPen = new Pen(outerBlackGlowBrush);

                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Right - 2, rect.Bottom), new Point(rect.Right - 2, rect.Top));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left + 1, rect.Top), new Point(rect.Left + 1, rect.Bottom));
                                    }
                                    else
                                    {

                                        // For the outlining the right and the left
                                        // we use solid pens. Most of the drawing is done in vertical direction.
                                        //
                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorStart);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Right - 2, rect.Bottom), new Point(rect.Right - 2, rect.Top));

                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorEnd);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Left + 1, rect.Top), new Point(rect.Left + 1, rect.Bottom));
                                    }

                                    // Need to do the same thing for the LEFT and BOTTOM edges that we did above for the TOP/RIGHT edges
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        // These outer lines stop at Bottom - 2 instead of Bottom -
                                        // 1, which leaves the outermost bottom corner pixel
                                        // undrawn on bottom tabs.
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left, rect.Bottom-2), new Point(rect.Left, rect.Top));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Right - 1, rect.Bottom - 2), new Point(rect.Right - 1, rect.Top));
                                    }
                                    else
                                    {
                                    // Getting ready to draw the inner rim. Note that inner rim does not
                                    // extend fully to the edges like the outer glow borders extenddo
                                    //
                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, translucentInnerGlowBorderColor, opaqueInnerGlowBorderColor,
                                        LinearGradientMode.Vertical);

                                    outerBlackGlowPen = new Pen(outerColorGlowBrush);

                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, opaqueInnerGlowBorderColor, translucentInnerGlowBorderColor,
                                        LinearGradientMode.Vertical);

                                    solidPen = new Pen(outerColorGlowBrush);


                                    // Once that is set, we draw upward from the center and downward from the center
                                    // slightly offset
                                    // 
                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(rect.Left, glowCenterPointVertical),
                                        new Point(rect.Left, rect.Top + 1));
                                    graphics.DrawLine(solidPen,
                                        new Point(rect.Left, rect.Bottom - 1),
                                        new Point(rect.Left, glowCenterPointVertical + 1));

                                    // Unlike the left edge and the top-tab case, this upper half
                                    // runs all the way to rect.Top, and the lower half below stops
                                    // at Bottom - 2.
                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(rect.Right - 1, glowCenterPointVertical),
                                        new Point(rect.Right - 1, rect.Top));
                                    graphics.DrawLine(solidPen,
                                        new Point(rect.Right - 1, rect.Bottom - 2),
                                        new Point(rect.Right - 1, glowCenterPointVertical + 1));
                                    }// end else
                                }
                                break;

                            case TabOrientation.LeftTop:
                            case TabOrientation.LeftBottom:
                                {
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        // We need to extend the rectangle horizontally down beneath the tab border, in order
                                        // to get a gradient that will be the same angle as what will be below
                                        Rectangle outerBorderBrushRect = rect;
                                        // This inflates in both directions even though the
                                        // gradient is horizontal. Only the horizontal growth of
                                        // one pixel changes where the colours end.
                                        outerBorderBrushRect.Inflate(1, 1);

                                        // For left tabs the faint end colour is on the left and
                                        // the strong start colour on the right, which is the side
                                        // next to the tab body.
                                        outerBlackGlowBrush = new LinearGradientBrush(
                                            outerBorderBrushRect, outerGlowBorderColorEnd, outerGlowBorderColorStart,
                                            LinearGradientMode.Horizontal);

                                        outerBlackGlowPen = new Pen(outerBlackGlowBrush);

                                        // Lines run from right to left at Top + 1 and Bottom - 2,
                                        // giving the inner row of the glow. The following Black
                                        // pair adds the outer row at Top and Bottom - 1.
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Right - 1, rect.Top + 1), new Point(rect.Left, rect.Top + 1));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Right - 1, rect.Bottom - 2), new Point(rect.Left, rect.Bottom - 2));
                                    }
                                    else
                                    {
                                        // Use solid pens because the drawing is done along the horizontal direction.
                                        //
                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorStart);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Right - 1, rect.Top + 1), new Point(rect.Left, rect.Top + 1));

                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorEnd);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Right - 1, rect.Bottom - 2), new Point(rect.Left, rect.Bottom - 2));
                                    }

                                    // Need to do the same thing for the LEFT and BOTTOM edges that we did above for the TOP/RIGHT edges
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left + 1, rect.Top), new Point(rect.Right -1, rect.Top));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left + 1, rect.Bottom - 1), new Point(rect.Right - 1, rect.Bottom - 1));
                                    }
                                    else
                                    {
                                    // The brushes are horizontal here, so along each edge the
                                    // alpha changes with x. Each edge is split at
                                    // glowCenterPointHorizontal into a left half and a right half.
                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, translucentInnerGlowBorderColor, opaqueInnerGlowBorderColor,
                                        LinearGradientMode.Horizontal);

                                    outerBlackGlowPen = new Pen(outerColorGlowBrush);

                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, opaqueInnerGlowBorderColor, translucentInnerGlowBorderColor,
                                        LinearGradientMode.Horizontal);

                                    solidPen = new Pen(outerColorGlowBrush);

                                    // Like the drawing performed above, we use the initial coordinates that are
                                    // the offset of rectangle width from the rectangle center and we draw to the center.
                                    //
                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(glowCenterPointHorizontal, rect.Top),
                                        new Point(rect.Left + 1, rect.Top));
                                    // The right half starts at the centre + 1 so the centre pixel
                                    // is painted only once. With Left 0 and Width 30, the centre
                                    // is 15: the left half covers 15 to 1 and the right half
                                    // covers 16 to Right.
                                    graphics.DrawLine(solidPen,
                                        new Point(glowCenterPointHorizontal + 1, rect.Top),
                                        new Point(rect.Right, rect.Top));

                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(glowCenterPointHorizontal, rect.Bottom - 1),
                                        new Point(rect.Left + 1, rect.Bottom - 1));
                                    graphics.DrawLine(solidPen,
                                        new Point(glowCenterPointHorizontal + 1, rect.Bottom - 1),
                                        new Point(rect.Right, rect.Bottom - 1));
                                    }// end else
                                }
                                break;
                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                {
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        // We need to extend the rectangle horizontally down beneath the tab border, in order
                                        // to get a gradient that will be the same angle as what will be below
                                        Rectangle outerBorderBrushRect = rect;
                                        outerBorderBrushRect.Inflate(1, 1);

                                        // For right tabs the colour order is reversed from left
                                        // tabs, so the strong start colour sits on the left, which
                                        // is the side next to the tab body.
                                        outerBlackGlowBrush = new LinearGradientBrush(
                                            outerBorderBrushRect, outerGlowBorderColorStart, outerGlowBorderColorEnd,
                                            LinearGradientMode.Horizontal);

                                        outerBlackGlowPen = new Pen(outerBlackGlowBrush);

                                        // Unlike the other orientations, these inner lines run the
                                        // full width to rect.Right.
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left, rect.Top + 1), new Point(rect.Right, rect.Top + 1));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left, rect.Bottom - 2), new Point(rect.Right, rect.Bottom - 2));
                                    }
                                    else
                                    {
                                        // Use solid pens because the drawing is done along the horizontal direction.
                                        //
                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorStart);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Left, rect.Top + 1), new Point(rect.Right, rect.Top + 1));

                                        solidPen = drawParams.GetPen(DrawCache.PenType.Solid, outerGlowBorderColorEnd);
                                        graphics.DrawLine(solidPen,
                                            new Point(rect.Left, rect.Bottom - 2), new Point(rect.Right, rect.Bottom - 2));
                                    }

                                    // Need to do the same thing for the LEFT and BOTTOM edges that we did above for the TOP/RIGHT edges
                                    if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
                                    {
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left, rect.Top), new Point(rect.Right - 1, rect.Top));
                                        graphics.DrawLine(outerBlackGlowPen,
                                            new Point(rect.Left, rect.Bottom - 1), new Point(rect.Right - 1, rect.Bottom - 1));
                                    }
                                    else
                                    {
                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, translucentInnerGlowBorderColor, opaqueInnerGlowBorderColor,
                                        LinearGradientMode.Horizontal);

                                    outerBlackGlowPen = new Pen(outerColorGlowBrush);

                                    outerColorGlowBrush = new LinearGradientBrush(
                                        rect, opaqueInnerGlowBorderColor, translucentInnerGlowBorderColor,
                                        LinearGradientMode.Horizontal);

                                    solidPen = new Pen(outerColorGlowBrush);

                                    // Like the drawing performed above, we use the initial coordinates that are
                                    // the offset of rectangle width from the rectangle center and we draw to the center.
                                    //
                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(glowCenterPointHorizontal, rect.Top),
                                        new Point(rect.Left, rect.Top));
                                    graphics.DrawLine(solidPen,
                                        new Point(glowCenterPointHorizontal + 1, rect.Top),
                                        new Point(rect.Right - 1, rect.Top));

                                    graphics.DrawLine(outerBlackGlowPen,
                                        new Point(glowCenterPointHorizontal, rect.Bottom - 1),
                                        new Point(rect.Left + 1, rect.Bottom - 1));
                                    graphics.DrawLine(solidPen,
                                        new Point(glowCenterPointHorizontal + 1, rect.Bottom - 1),
                                        new Point(rect.Right - 1, rect.Bottom - 1));
                                    } // end else									   
                                }
                                break;
                        }

                        // Only the two pens are disposed here. Pens from drawParams.GetPen are
                        // left alone in the cases that create no pen of their own, and the
                        // LinearGradientBrush objects are never disposed in this method.
                        if (null != outerBlackGlowPen)
                            outerBlackGlowPen.Dispose();

                        if (null != solidPen)
                            solidPen.Dispose();

                        // Returning here skips base.DrawBorders, so the glow replaces the default
                        // border instead of being drawn on top of it.
                        return;
                    }
                }
                else
                {
                    // If the tab is hot tracked then given the impression
                    // that the glow is going into the tab itself.
                    // 
                    // First we determine the glow area center point.
                    //
                    int glowCenterPointHorizontal = rect.Left + rect.Width / 2;
                    int glowCenterPointVertical = rect.Top + rect.Height / 2;

                    // An unselected tab uses fixed table colours at the alpha they already carry.
                    // Its glow does not depend on the resolved appearance, so it is drawn even
                    // when the border colours are empty.
                    Color opaqueOuterGlowBorderColorStart = Office2007ColorTable.Colors.TabNonSelectedOuterGlowBorderColorStart;
                    Color opaqueOuterGlowBorderColorEnd = Office2007ColorTable.Colors.TabNonSelectedOuterGlowBorderColorEnd;

                    Pen solidPen = null, outerBlackGlowPen = null;
                    LinearGradientBrush outerColorGlowBrush = null, outerBlackGlowBrush = null;

                    switch (resolvedOrientation)
                    {
                        case TabOrientation.TopLeft:
                        case TabOrientation.TopRight:
                            {
                                // The two brushes are mirror images: the pen made from the first
                                // brush paints the half that runs toward Top or Left, and the pen
                                // made from the second paints the half that runs toward Bottom or
                                // Right. The two ends of each edge therefore meet in the same
                                // colour at the centre.
                                outerColorGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorEnd, opaqueOuterGlowBorderColorStart,
                                    LinearGradientMode.Vertical);

                                outerBlackGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorStart, opaqueOuterGlowBorderColorEnd,
                                    LinearGradientMode.Vertical);

                                outerBlackGlowPen = new Pen(outerColorGlowBrush);
                                solidPen = new Pen(outerBlackGlowBrush);

                                // Fairly simple, drawing of four lines, one in each direction. Pen
                                // drawn depends on the color that is being drawn at the given end
                                // of the lines.
                                //
                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(rect.Left + 1, glowCenterPointVertical),
                                    new Point(rect.Left + 1, rect.Top + 1));

                                graphics.DrawLine(solidPen,
                                    new Point(rect.Left + 1, glowCenterPointVertical + 1),
                                    new Point(rect.Left + 1, rect.Bottom - 1));

                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(rect.Right - 2, glowCenterPointVertical),
                                    new Point(rect.Right - 2, rect.Top + 1));

                                graphics.DrawLine(solidPen,
                                    new Point(rect.Right - 2, glowCenterPointVertical + 1),
                                    new Point(rect.Right - 2, rect.Bottom - 1));
                            }
                            break;
                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:
                            {
                                outerColorGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorEnd, opaqueOuterGlowBorderColorStart,
                                    LinearGradientMode.Vertical);

                                outerBlackGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorStart, opaqueOuterGlowBorderColorEnd,
                                    LinearGradientMode.Vertical);

                                outerBlackGlowPen = new Pen(outerColorGlowBrush);
                                solidPen = new Pen(outerBlackGlowBrush);

                                // Fairly simple, drawing of four lines, one in each direction. Pen
                                // drawn depends on the color that is being drawn at the given end
                                // of the lines.
                                //
                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(rect.Left + 1, glowCenterPointVertical),
                                    new Point(rect.Left + 1, rect.Top));

                                graphics.DrawLine(solidPen,
                                    new Point(rect.Left + 1, glowCenterPointVertical + 1),
                                    new Point(rect.Left + 1, rect.Bottom - 1));

                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(rect.Right - 2, glowCenterPointVertical),
                                    new Point(rect.Right - 2, rect.Top));

                                graphics.DrawLine(solidPen,
                                    new Point(rect.Right - 2, glowCenterPointVertical + 1),
                                    new Point(rect.Right - 2, rect.Bottom - 1));
                            }
                            break;
                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:
                            {
                                outerColorGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorEnd, opaqueOuterGlowBorderColorStart,
                                    LinearGradientMode.Horizontal);

                                outerBlackGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorStart, opaqueOuterGlowBorderColorEnd,
                                    LinearGradientMode.Horizontal);

                                outerBlackGlowPen = new Pen(outerColorGlowBrush);
                                solidPen = new Pen(outerBlackGlowBrush);

                                // Fairly simple, drawing of four lines, one in each direction. Pen
                                // drawn depends on the color that is being drawn at the given end
                                // of the lines.
                                //
                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(glowCenterPointHorizontal, rect.Top + 1),
                                    new Point(rect.Left + 1, rect.Top + 1));

                                graphics.DrawLine(solidPen,
                                    new Point(glowCenterPointHorizontal + 1, rect.Top + 1),
                                    new Point(rect.Right - 1, rect.Top + 1));

                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(glowCenterPointHorizontal, rect.Bottom - 2),
                                    new Point(rect.Left + 1, rect.Bottom - 2));

                                // This bottom line stops at Right - 2 while the top line reaches
                                // Right - 1, so the last pixel on the lower right is left out.
                                graphics.DrawLine(solidPen,
                                    new Point(glowCenterPointHorizontal + 1, rect.Bottom - 2),
                                    new Point(rect.Right - 2, rect.Bottom - 2));
                            }
                            break;
                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:
                            {
                                outerColorGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorEnd, opaqueOuterGlowBorderColorStart,
                                    LinearGradientMode.Horizontal);

                                outerBlackGlowBrush = new LinearGradientBrush(
                                    rect, opaqueOuterGlowBorderColorStart, opaqueOuterGlowBorderColorEnd,
                                    LinearGradientMode.Horizontal);

                                outerBlackGlowPen = new Pen(outerColorGlowBrush);
                                solidPen = new Pen(outerBlackGlowBrush);

                                // Fairly simple, drawing of four lines, one in each direction. Pen
                                // drawn depends on the color that is being drawn at the given end
                                // of the lines.
                                //
                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(glowCenterPointHorizontal, rect.Top + 1),
                                    new Point(rect.Left, rect.Top + 1));

                                graphics.DrawLine(solidPen,
                                    new Point(glowCenterPointHorizontal + 1, rect.Top + 1),
                                    new Point(rect.Right - 1, rect.Top + 1));

                                graphics.DrawLine(outerBlackGlowPen,
                                    new Point(glowCenterPointHorizontal, rect.Bottom - 2),
                                    new Point(rect.Left, rect.Bottom - 2));

                                graphics.DrawLine(solidPen,
                                    new Point(glowCenterPointHorizontal + 1, rect.Bottom - 2),
                                    new Point(rect.Right - 1, rect.Bottom - 2));
                            }
                            break;
                    }

                    if (null != outerBlackGlowPen)
                        outerBlackGlowPen.Dispose();

                    if (null != solidPen)
                        solidPen.Dispose();

                    // This return also bypasses base.DrawBorders, so an unselected hot tab shows
                    // only the glow lines.
                    return;
                }
            }
            else
            {
                // This path is taken when the style is not the ribbon style, hot tracking is off,
                // or the tab is not hot. The element then draws the default border.
                base.DrawBorders(ref drawParams);
            }
        }

        // Optimaztion: Avoid unnecessary traversals of the child elements for notifications we don't 
        // need.
        //
        /// <summary>
        /// If true then this element gets notified when the mouse moves. For optimization, certain 
        /// elements may not need mouse notifications so they can return false to prevent the notifications.
        /// </summary>
        /// <param name="inputType">Type of the input that just occurred.</param>
        /// <param name="point">Point in client co-ordinates</param>
        /// <returns>Returns true if it wants mouse notification otherwise returns false.</returns>
        protected override bool WantsInputNotification(UIElementInputType inputType, Point point)
        {
            // Returning false for every input type means the element never receives mouse
            // notifications, so input is handled by the TabItemUIElement and the other elements
            // around it.
            return false;
        }
    }
}
