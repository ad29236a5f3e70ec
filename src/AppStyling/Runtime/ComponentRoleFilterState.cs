namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Whether a component role is affected by the current style set.
	/// </summary>
	public enum ComponentRoleFilterState
	{
		/// <summary>The component role can be filtered.</summary>
		Available,
		/// <summary>The current style set does not affect the component role.</summary>
		NotAffectedByCurrentStyleSet,
	}
}
