using System.ComponentModel.Design;

namespace Infragistics.Shared
{
	/// <summary>
	/// Designer for the library's components.
	/// </summary>
	public class UltraComponentDesigner : ComponentDesigner
	{
	}
}
