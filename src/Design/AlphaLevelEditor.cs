using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Design-time editor for alpha level properties; named by attributes only.
	/// </summary>
	public class AlphaLevelEditor : UITypeEditor
	{
	}
}
