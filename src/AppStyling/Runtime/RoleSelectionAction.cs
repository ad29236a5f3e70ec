namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// What a key pressed in the role inspector selects.
	/// </summary>
	public enum RoleSelectionAction
	{
		/// <summary>A role.</summary>
		SelectRole,
		/// <summary>The component role.</summary>
		SelectComponentRole,
		/// <summary>Filter by the component role.</summary>
		FilterByComponentRole,
	}
}
