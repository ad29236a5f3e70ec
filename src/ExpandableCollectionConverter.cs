using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// Type converter that shows a collection as an expandable object; named by attributes.
	/// </summary>
	public class ExpandableCollectionConverter : ExpandableObjectConverter
	{
	}
}
