/*
 * Draws a horizontal-rule section by taking over the back-color and border phases when the node's
 * settings call for it. Both overrides pass their phase to DrawHelper and fall through to the base
 * drawing only when it returns false. A NoShade rule gets a flat fill shaded away from its back
 * color. Other rules whose border is InsetSoft on all four sides get a two-tone solid border.
 * Selection is painted in OnAfterDraw rather than through the selection back color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// UIElement that serves as the physical presentation for a horizontal rule.
	/// </summary>
	public class HRUIElement : SectionUIElement
    {		
        #region Constructor
        /// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent"></param>
        public HRUIElement(UIElement parent) : base(parent) { }
        #endregion 
 
        #region DrawBackColor
        /// <summary>
        /// Method responsible for drawing the back color.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            if (!DrawHelper(ref drawParams, DrawPhase.BeforeDrawBackColor))
                base.DrawBackColor(ref drawParams );
        }
        #endregion DrawBackColor
        #region DrawBorders
		/// <summary>
        /// Method responsible for drawing borders.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
			if (!DrawHelper(ref drawParams, DrawPhase.BeforeDrawBorders))
				base.DrawBorders(ref drawParams);			
        }
        #endregion DrawBorders

		#region DrawHelper
		/// <summary>
		/// Returns true only when it has painted this phase itself. Any other node type, phase or
		/// setting returns false so the base draws normally; for example, a NoShade rule in the
		/// borders phase keeps the base border.
		/// </summary>
		private bool DrawHelper(ref UIElementDrawParams drawParams, DrawPhase phase)
		{
			NodeHR nodeHR = Node as NodeHR;
			
			if (nodeHR != null)
			{
				StyleInfo style = nodeHR.StyleIfAllocated;
				// With no style or no appearance this stays null, and every later check treats
				// that as no property explicitly set.
				AppearanceBase appearance = style != null && style.HasAppearance ? style.Appearance : null;
                if (DefaultableBoolean.True == nodeHR.NoShade)
                {
                    // An explicitly set BackColor wins: the shade is skipped and the base paints
                    // that color.
                    if (DrawPhase.BeforeDrawBackColor == phase && (null == appearance || !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor)))
                    {
                        Color bkColor = drawParams.AppearanceData.BackColor;

						Color c1 = FormattedTextUtils.GetShadeHelper(bkColor, 0.33f, true);
						Color c2 = FormattedTextUtils.GetShadeHelper(bkColor, 0.33f, false);
						float brightness = bkColor.GetBrightness();
						float bright1 = c1.GetBrightness();
						float bright2 = c2.GetBrightness();

						// Picks whichever shade differs more in brightness from the back color,
						// and a tie goes to c1. Example: back brightness 0.9, c1 at 1.0 and c2 at
						// 0.6 give differences 0.1 and 0.3, so c2 is used.
						Color shadedColor = Math.Abs( bright1 - brightness) >= Math.Abs( bright2 - brightness) ? c1 : c2;

						drawParams.AppearanceData.BackColor = shadedColor;
						drawParams.DrawBackColor(drawParams.InvalidRect);
						return true;
					}
				}
				else  
				{
					if(DrawPhase.BeforeDrawBorders == phase)
					{
						UIElementBorderStyle borderStyle = this.BorderStyle;
						Border3DSide allSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;

						// Both conditions are needed: the InsetSoft style and all four side bits
						// in BorderSides. Any other case, such as a top-only border, returns false
						// and keeps the base border.
						if (UIElementBorderStyle.InsetSoft == borderStyle &&
							allSides == (allSides & this.BorderSides))
						{
							Color bkColor = drawParams.AppearanceData.BackColor;

							// An explicit BorderColor3DBase replaces the back color as the base
							// both shades are derived from.
							if (null != appearance && appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
								bkColor = appearance.BorderColor3DBase;

							Color c1 = FormattedTextUtils.GetShadeHelper(bkColor, 0.33f, true);
							Color c2 = FormattedTextUtils.GetShadeHelper(bkColor, 0.33f, false);

							Rectangle rect = this.Rect;
							Rectangle clipRect = this.ClipRect;

							// simulate inset border for hr by drawing the top-left and bottom-right sides in two shades
							drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.Left | Border3DSide.Top, c1, rect, clipRect);
							drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.Right | Border3DSide.Bottom, c2, rect, clipRect);
							return true;
						} 
					}
				}
			}
			return false;
		}
		#endregion // DrawHelper

		#region OnAfterDraw

		/// <summary>
		/// Method responsible for fill the selection background
		/// </summary>
		protected override void OnAfterDraw( ref UIElementDrawParams drawParams )
		{
			DrawSelectedRectHelper(ref drawParams, true);
		}
		
		#endregion OnAfterDraw

		#region ShouldDrawSelectedBackColor

		/// <summary>
		/// Property indicating whether this UIElement should have the 
		/// selection bk color applied.
		/// </summary>
		internal override bool ShouldDrawSelectedBackColor
		{
			get { return false; }
		}
		
		#endregion ShouldDrawSelectedBackColor
    }
}
