using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Design-time editor for back hatch style properties; named by attributes only.
	/// </summary>
	public class BackHatchStyleEditor : UITypeEditor
	{
	}
}
