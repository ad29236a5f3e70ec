using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A collection of appearances, looked up by key.
	/// </summary>
	public class AppearancesCollection : KeyedSubObjectsCollectionBase
	{
		/// <summary>
		/// The capacity the list is created with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// The collection can be changed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}
	}
}
