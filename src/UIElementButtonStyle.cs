namespace Infragistics.Win
{
	/// <summary>
	/// The look of a button element.
	/// </summary>
	public enum UIElementButtonStyle
	{
		/// <summary>Taken from the resolved settings; Standard if nothing sets it.</summary>
		Default = 0,
		/// <summary>A standard button (the same value as Default).</summary>
		Standard = Default,
		/// <summary>A button.</summary>
		Button,
		/// <summary>A three-dimensional button.</summary>
		Button3D,
		/// <summary>A flat button.</summary>
		Flat,
		/// <summary>A flat button without borders.</summary>
		FlatBorderless,
		/// <summary>An Office 2000 table border.</summary>
		Office2000TableBorder,
		/// <summary>An Office XP table border.</summary>
		OfficeXPTableBorder,
	}
}
