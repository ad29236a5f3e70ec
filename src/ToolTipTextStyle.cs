namespace Infragistics.Win
{
	/// <summary>
	/// Whether the text of a tool tip is shown as it is or read as formatted text.
	/// </summary>
	public enum ToolTipTextStyle
	{
		/// <summary>Not set: the style is worked out from the text.</summary>
		Default = 0,
		/// <summary>The text is shown as it is.</summary>
		Raw = 1,
		/// <summary>The text is read as formatted text.</summary>
		Formatted = 2,
	}
}
