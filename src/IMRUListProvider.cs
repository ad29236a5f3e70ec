using System.Collections;

namespace Infragistics.Win
{
	/// <summary>
	/// Supplies the most recently used values that a value list shows above its items.
	/// </summary>
	public interface IMRUListProvider
	{
		/// <summary>True if the list of recently used values is shown.</summary>
		bool SupportsMRUList { get; }

		/// <summary>The most values kept; 0 shows none.</summary>
		int MaxItems { get; }

		/// <summary>The data values used most recently, most recent first.</summary>
		ArrayList MRUList { get; }
	}
}
