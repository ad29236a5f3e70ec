using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Design-time editor for gradient style properties; named by attributes only.
	/// </summary>
	public class GradientStyleEditor : UITypeEditor
	{
	}
}
