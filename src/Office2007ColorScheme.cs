namespace Infragistics.Win
{
	/// <summary>
	/// The Office 2007 color schemes the <see cref="Office2007ColorTable"/> supplies colors for.
	/// </summary>
	public enum Office2007ColorScheme
	{
		/// <summary>The blue scheme.</summary>
		Blue,
		/// <summary>The black scheme.</summary>
		Black,
		/// <summary>The silver scheme.</summary>
		Silver,
	}
}
