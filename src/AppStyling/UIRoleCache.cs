namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A role an element keeps for reuse; Reset forgets it when what picks the role changes.
	/// </summary>
	internal struct UIRoleCache
	{
		private UIRole role;

		/// <summary>
		/// Forgets the kept role.
		/// </summary>
		internal void Reset()
		{
			this.role = null;
		}
	}
}
