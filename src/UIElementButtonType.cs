namespace Infragistics.Win
{
	/// <summary>
	/// How a button element behaves.
	/// </summary>
	public enum UIElementButtonType
	{
		/// <summary>A button that is pressed while the mouse is down.</summary>
		PushButton,
		/// <summary>A button that keeps a checked state.</summary>
		StateButton,
	}
}
