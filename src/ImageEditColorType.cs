namespace Infragistics.Win
{
	/// <summary>
	/// Which of the two selected colours a colour was picked for.
	/// </summary>
	public enum ImageEditColorType
	{
		/// <summary>The fore colour (the left button).</summary>
		ForeColor,
		/// <summary>The back colour (the right button).</summary>
		BackColor,
	}
}
