namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// The look of a context menu.
	/// </summary>
	public enum MenuStyle
	{
		/// <summary>The system's menus.</summary>
		Default,
		/// <summary>The Office 2007 look.</summary>
		Office2007,
	}
}
