namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// How a component weighs the application style against its own settings.
	/// </summary>
	public enum ResolutionOrder
	{
		/// <summary>The application style first, then the control's settings.</summary>
		Default = 0,
		/// <summary>The application style first, then the control's settings (the same order as Default).</summary>
		AppStyleBeforeControlStyle = Default,
		/// <summary>Only the application style.</summary>
		ApplicationOnly,
		/// <summary>The control's settings first, then the application style.</summary>
		ControlThenApplication,
		/// <summary>Only the control's settings.</summary>
		ControlOnly,
		/// <summary>Neither.</summary>
		None,
	}
}
