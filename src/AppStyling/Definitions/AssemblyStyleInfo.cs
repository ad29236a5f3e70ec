namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Declares the roles, component roles and shared objects of an assembly. The style manager
	/// finds the non-abstract classes derived from it in loaded assemblies and registers what
	/// they declare.
	/// </summary>
	public abstract class AssemblyStyleInfo
	{
		/// <summary>
		/// Returns the roles the assembly declares; a role's parent comes before it.
		/// </summary>
		public abstract UIRoleDefinition[] GetRoles();

		/// <summary>
		/// Returns the component roles the assembly declares.
		/// </summary>
		public abstract ComponentRoleDefinition[] GetComponents();

		/// <summary>
		/// Returns the shared objects the assembly declares.
		/// </summary>
		public abstract SharedObjectDefinition[] GetSharedObjects();
	}
}
