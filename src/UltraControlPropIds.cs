namespace Infragistics.Win
{
	/// <summary>
	/// Ids of the properties of the library's controls and components.
	/// </summary>
	public enum UltraControlPropIds
	{
		/// <summary>StyleSetName.</summary>
		StyleSetName,
		/// <summary>UseAppStyling.</summary>
		UseAppStyling,
		/// <summary>UseFlatMode.</summary>
		UseFlatMode,
		/// <summary>FlatMode.</summary>
		FlatMode,
		/// <summary>UseOsThemes.</summary>
		UseOsThemes,
		/// <summary>SupportThemes.</summary>
		SupportThemes,
		/// <summary>AlphaBlendEnabled.</summary>
		AlphaBlendEnabled,
		/// <summary>AlphaBlendMode.</summary>
		AlphaBlendMode,
		/// <summary>DrawFilter.</summary>
		DrawFilter,
		/// <summary>CreationFilter.</summary>
		CreationFilter,
		/// <summary>CursorFilter.</summary>
		CursorFilter,
	}
}
