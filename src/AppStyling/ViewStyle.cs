namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The view style of a component.
	/// </summary>
	public enum ViewStyle
	{
		/// <summary>Taken from the style set; Standard if none sets it.</summary>
		Default = 0,
		/// <summary>The standard look (the same value as Default).</summary>
		Standard = Default,
		/// <summary>The Office 2007 look.</summary>
		Office2007,
	}
}
