using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Design-time editor for multi-line text properties; named by attributes only.
	/// </summary>
	public class MultiLineTextEditor : UITypeEditor
	{
	}
}
