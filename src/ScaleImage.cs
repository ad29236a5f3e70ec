namespace Infragistics.Win
{
	/// <summary>
	/// When an item's image is scaled to the item's height.
	/// </summary>
	public enum ScaleImage
	{
		/// <summary>When it is taller than the item.</summary>
		OnlyWhenNeeded,
		/// <summary>Always.</summary>
		Always,
		/// <summary>Never.</summary>
		None,
	}
}
