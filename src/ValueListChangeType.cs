namespace Infragistics.Win
{
	/// <summary>
	/// How the items of a value list changed.
	/// </summary>
	public enum ValueListChangeType
	{
		/// <summary>An item was added.</summary>
		ItemAdded,
		/// <summary>An item was removed.</summary>
		ItemRemoved,
	}
}
