using System.ComponentModel.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// Designer for component control managers; named by attributes only.
	/// </summary>
	public class UltraComponentManagerDesigner : ComponentDesigner
	{
	}
}
