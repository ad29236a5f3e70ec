namespace Infragistics.Win
{
	/// <summary>
	/// The look of headers.
	/// </summary>
	public enum HeaderStyle
	{
		/// <summary>Taken from the style set; Standard if none sets it.</summary>
		Default = 0,
		/// <summary>The standard look (the same value as Default).</summary>
		Standard = Default,
	}
}
