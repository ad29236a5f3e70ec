namespace Infragistics.Win
{
	/// <summary>
	/// What the items of a value list show.
	/// </summary>
	public enum ValueListDisplayStyle
	{
		/// <summary>The text and the picture.</summary>
		DisplayTextAndPicture,
		/// <summary>The text only.</summary>
		DisplayText,
		/// <summary>The picture only.</summary>
		Picture,
	}
}
