namespace Infragistics.Win
{
	/// <summary>
	/// How a colour selector picks.
	/// </summary>
	public enum ColorSelectorMode
	{
		/// <summary>The left and right buttons pick the fore and back colours.</summary>
		Multi,
		/// <summary>One colour is active; the keys move it.</summary>
		Single,
	}
}
