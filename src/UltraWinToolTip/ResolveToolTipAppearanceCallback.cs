using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// Lets a caller supply the appearance of a tool tip shown for a control: it sets the values
	/// it wants and clears their flags.
	/// </summary>
	public delegate void ResolveToolTipAppearanceCallback( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProperties, Control control );
}
