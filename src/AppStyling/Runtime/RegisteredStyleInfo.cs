namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Stores the cached information read from the registry about the registered controls
	/// and available properties, grouped by roles.
	/// </summary>
	/// <remarks>
	/// <p class="body">This type is used internally by Infragistics components and is not
	/// intended to be used directly from your code.</p>
	/// </remarks>
	internal class RegisteredStyleInfo
	{
		#region Private/Internal Vars
		/// <summary>
		/// The root roles, component roles and shared objects are kept as separate collections.
		/// </summary>
		private RoleNodeCollection rootRoles;
		private ComponentRoleInfoCollection components;
		private SharedObjectInfoCollection sharedObjects;

		#endregion // Private/Internal Vars

		#region Constructor
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		internal RegisteredStyleInfo()
		{
			// All three collections are created here, so the properties never return null.
			this.rootRoles = new RoleNodeCollection();
			this.components = new ComponentRoleInfoCollection();
			this.sharedObjects = new SharedObjectInfoCollection();
		}


		#endregion // Constructor

		#region Properties

		#region RootRoles
		/// <summary>
		/// Describes the top level role names and their associated <see cref="RoleState"/>. From this collection
		/// a tree can be built up for each role identified by registered components and
		/// their shared objects.
		/// </summary>
		public RoleNodeCollection RootRoles
		{
			get
			{
				return this.rootRoles;
			}
		}
		#endregion // RootRoles
		
		#region ComponentRoles
		/// <summary>
		/// Returns a collection of one or more <see cref="ComponentRoleInfo"/> objects that describe the roles available
		/// for a given component id.
		/// </summary>
		public ComponentRoleInfoCollection ComponentRoles
		{
			get 
			{
				return this.components;
			}
		}
		#endregion // ComponentRoles

		#region SharedObjects
		/// <summary>
		/// Returns a collection of one or <see cref="SharedObjectInfo"/> objects that are shared by
		/// one or more components.
		/// </summary>
		public SharedObjectInfoCollection SharedObjects
		{
			get
			{
				return this.sharedObjects;
			}
		}
		#endregion // SharedObjects
			
		#endregion //Properties
	}
}
