namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The look in which tabs are drawn.
	/// </summary>
	public enum TabStyle
	{
		/// <summary>The plain look: tabs draw their ordinary borders.</summary>
		Standard,
		/// <summary>The Office 2007 ribbon look: a hot-tracked tab glows.</summary>
		Office2007Ribbon,
	}
}
