namespace Infragistics.Win
{
	/// <summary>
	/// The style of an element's border.
	/// </summary>
	public enum UIElementBorderStyle
	{
		/// <summary>Taken from the resolved appearance or the element.</summary>
		Default,
		/// <summary>No border.</summary>
		None,
		/// <summary>A solid line.</summary>
		Solid,
		/// <summary>A one-pixel inset border.</summary>
		InsetSoft,
	}
}
