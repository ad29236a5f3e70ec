namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// How the formatted link editor interprets its value.
	/// </summary>
	public enum TreatValueAs
	{
		/// <summary>Decided from the value itself.</summary>
		Auto,
		/// <summary>The value is formatted text markup.</summary>
		FormattedText,
		/// <summary>The value is plain text.</summary>
		UnformattedText,
		/// <summary>The value is a URL shown as a link.</summary>
		URL,
	}
}
