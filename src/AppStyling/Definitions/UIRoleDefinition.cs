namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Declares a role: its name, its parent role, the states it can be styled in and the role
	/// properties it supports.
	/// </summary>
	public class UIRoleDefinition
	{
		#region Member Variables

		private string name;
		private string parentRole;
		private RoleState states;
		private SupportedRoleProperties supportedProperties;
		private bool supportedPropertiesSpecified;

		#endregion //Member Variables

		#region Constructors

		/// <summary>
		/// Declares a role in the Normal state that supports the properties of its parent.
		/// </summary>
		public UIRoleDefinition( string name, string parentRole )
			: this( name, parentRole, RoleState.Normal )
		{
		}

		/// <summary>
		/// Declares a role in the Normal state that supports the given properties.
		/// </summary>
		public UIRoleDefinition( string name, string parentRole, SupportedRoleProperties supportedProperties )
			: this( name, parentRole, RoleState.Normal, supportedProperties )
		{
		}

		/// <summary>
		/// Declares a role in the given states that supports the properties of its parent.
		/// </summary>
		public UIRoleDefinition( string name, string parentRole, RoleState states )
		{
			this.name = name;
			this.parentRole = parentRole;
			this.states = states;
		}

		/// <summary>
		/// Declares a role in the given states that supports the given properties.
		/// </summary>
		public UIRoleDefinition( string name, string parentRole, RoleState states, SupportedRoleProperties supportedProperties )
			: this( name, parentRole, states )
		{
			this.supportedProperties = supportedProperties;
			this.supportedPropertiesSpecified = true;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>The name of the role.</summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>The name of the parent role, or null for a root role.</summary>
		public string ParentRole
		{
			get { return this.parentRole; }
		}

		/// <summary>The states the role can be styled in.</summary>
		public RoleState States
		{
			get { return this.states; }
		}

		/// <summary>The role properties the role supports; those of its parent unless given.</summary>
		public SupportedRoleProperties SupportedProperties
		{
			get { return this.supportedProperties; }
		}

		/// <summary>True if the supported properties were given rather than inherited.</summary>
		internal bool SupportedPropertiesSpecified
		{
			get { return this.supportedPropertiesSpecified; }
		}

		#endregion //Properties
	}
}
