using System.Drawing.Design;

namespace Infragistics.Win
{
	/// <summary>
	/// Design-time editor of a component's About property; named by attributes only.
	/// </summary>
	public class AboutDialogEditor : UITypeEditor
	{
	}
}
