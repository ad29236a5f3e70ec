using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Design-time editor for appearance properties; named by attributes only.
	/// </summary>
	public class AppearanceUITypeEditor : UITypeEditor
	{
	}
}
