using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// The tool-tip manager component; named here only as a styled component type.
	/// </summary>
	public class UltraToolTipManager : Component
	{
	}
}
