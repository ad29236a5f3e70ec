namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Whether a standard control is styled by the application style.
	/// </summary>
	public enum ApplyAppStyling
	{
		/// <summary>As the control's settings say; styled by default.</summary>
		UseControlSettingAndDefaultToEnabled,
		/// <summary>As the control's settings say; not styled by default.</summary>
		UseControlSettingAndDefaultToDisabled,
		/// <summary>Always styled.</summary>
		Always,
		/// <summary>Never styled.</summary>
		Never,
	}
}
