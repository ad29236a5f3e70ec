namespace Infragistics.Win
{
	/// <summary>
	/// The style of a tool-tip window.
	/// </summary>
	public enum ToolTipDisplayStyle
	{
		/// <summary>The plain tool tip.</summary>
		Default,
		/// <summary>A balloon tip, coloured by the balloon roles of the application style.</summary>
		BalloonTip,
	}
}
