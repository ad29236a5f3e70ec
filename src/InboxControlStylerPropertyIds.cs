namespace Infragistics.Win
{
	/// <summary>
	/// The properties of the standard-control styler's settings whose changes are notified.
	/// </summary>
	public enum InboxControlStylerPropertyIds
	{
		/// <summary>The style set of the control.</summary>
		StyleSetName,
		/// <summary>Whether the control is styled.</summary>
		UseAppStyling,
	}
}
