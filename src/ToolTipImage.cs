namespace Infragistics.Win
{
	/// <summary>
	/// The image shown beside the text of a tool tip.
	/// </summary>
	public enum ToolTipImage
	{
		/// <summary>Not set: the default applies.</summary>
		Default = 0,
		/// <summary>No image.</summary>
		None = 1,
		/// <summary>The information icon.</summary>
		Info = 2,
		/// <summary>The warning icon.</summary>
		Warning = 3,
		/// <summary>The error icon.</summary>
		Error = 4,
	}
}
