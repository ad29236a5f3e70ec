namespace Infragistics.Win
{
	/// <summary>
	/// When the links of formatted text are underlined.
	/// </summary>
	public enum UnderlineLink
	{
		/// <summary>Not set: always.</summary>
		Default,
		/// <summary>Always.</summary>
		Always,
		/// <summary>While the mouse is over the link.</summary>
		WhenHovered,
		/// <summary>Never.</summary>
		Never,
	}
}
