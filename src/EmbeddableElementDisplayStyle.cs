namespace Infragistics.Win
{
	/// <summary>
	/// How an embeddable element draws its borders and buttons.
	/// </summary>
	public enum EmbeddableElementDisplayStyle
	{
		/// <summary>Taken from the owner; Standard if it gives none.</summary>
		Default,
		/// <summary>The standard look.</summary>
		Standard,
		/// <summary>The Office 2007 look.</summary>
		Office2007,
	}
}
