namespace Infragistics.Win
{
	/// <summary>
	/// The properties of a value list and its items whose changes are notified.
	/// </summary>
	public enum ValueListPropIds
	{
		/// <summary>The data value of an item.</summary>
		DataValue,
		/// <summary>The display text of an item.</summary>
		DisplayText,
		/// <summary>The display style of the list.</summary>
		DisplayStyle,
		/// <summary>An appearance.</summary>
		Appearance,
		/// <summary>An item of the list.</summary>
		ValueListItems,
	}
}
