namespace Infragistics.Win
{
	/// <summary>
	/// Ids of the properties of the library's editors.
	/// </summary>
	public enum PropertyIds
	{
		/// <summary>TreatValueAs.</summary>
		TreatValueAs,
		/// <summary>UnderlineLinks.</summary>
		UnderlineLinks,
		/// <summary>ShowTitleToolTips.</summary>
		ShowTitleToolTips,
		/// <summary>TextSmoothingMode.</summary>
		TextSmoothingMode,
		/// <summary>ScrollBarDisplayStyle.</summary>
		ScrollBarDisplayStyle,
		/// <summary>ContextMenuItems.</summary>
		ContextMenuItems,
		/// <summary>HideSelection.</summary>
		HideSelection,
		/// <summary>BaseURL.</summary>
		BaseURL,
		/// <summary>ButtonStyle.</summary>
		ButtonStyle,
		/// <summary>Which steps a spin button can take.</summary>
		CanSpin,
	}
}
