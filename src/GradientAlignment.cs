namespace Infragistics.Win
{
	/// <summary>
	/// The area a background gradient is aligned to.
	/// </summary>
	public enum GradientAlignment
	{
		/// <summary>The element.</summary>
		Default,
		/// <summary>The form that holds the control.</summary>
		Form,
	}
}
