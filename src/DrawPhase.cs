namespace Infragistics.Win
{
	/// <summary>
	/// The step of an element's drawing a draw filter is asked about.
	/// </summary>
	public enum DrawPhase
	{
		/// <summary>Before the back colour is drawn.</summary>
		BeforeDrawBackColor,
		/// <summary>Before the borders are drawn.</summary>
		BeforeDrawBorders,
	}
}
