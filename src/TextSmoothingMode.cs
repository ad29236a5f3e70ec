namespace Infragistics.Win
{
	/// <summary>
	/// How the text of formatted text is smoothed.
	/// </summary>
	public enum TextSmoothingMode
	{
		/// <summary>The system's text rendering.</summary>
		Default,
		/// <summary>As the system's settings ask.</summary>
		SystemSettings,
		/// <summary>Anti-aliased.</summary>
		AntiAlias,
	}
}
