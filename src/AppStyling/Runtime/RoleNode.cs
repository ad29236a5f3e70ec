using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Encapsulates role/state information for use with the registry.
	/// </summary>
	/// <remarks>
	/// <strong>Important: For <i>Infragistics Internal Use Only</i></strong>
	/// </remarks>
	public class RoleNode
	{
		#region Private/Internal Vars
		private string name;
		private string description;
		private RoleNode parent;
		private RoleNodeCollection nodes;
		private RoleState states;
		private SupportedRoleProperties supportedProperties;

		#endregion //Private/Internal Vars

		#region Constructor
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="name">Name of the role.</param>
        /// <param name="description">Description of the role.</param>
        /// <param name="parent">Parent node of the role.</param>
        /// <param name="states">States defined by the role.</param>
        /// <param name="supportedProperties">Properties supported by the role.</param>
		internal RoleNode(string name, string description, RoleNode parent, 
		                  RoleState states, SupportedRoleProperties supportedProperties)
		{
			this.name = name;
			this.description = description;
			// The parent is only referenced. This node is not added to the parent's Nodes here.
			this.parent = parent;
			this.states = states;
			this.supportedProperties = supportedProperties;
		}
		#endregion //Constructor
		
		#region Properties

		#region Description
        /// <summary>
        /// Returns the description of the role.
        /// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
		}
		#endregion //Description

		#region Name
        /// <summary>
        /// Returns the name of the role.
        /// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
		}
		#endregion //Name

		#region Nodes
        /// <summary>
        /// Returns the collection of child nodes contained in the role.
        /// </summary>
		public RoleNodeCollection Nodes
		{
			get
			{
				// The collection is created on first access. The state methods read the field
				// instead, so they never allocate it.
				if (this.nodes == null)
				{
					this.nodes = new RoleNodeCollection();
				}

				return this.nodes;
			}
		}
		#endregion //Nodes

		#region Parent
        /// <summary>
        /// Returns the parent node of the role.
        /// </summary>
		public RoleNode Parent
		{
			get
			{
				return this.parent;
			}
		}
		#endregion //Parent

		#region States
        /// <summary>
        /// Returns one or more <see cref="RoleState"/> flags indicating the states defined 
        /// by the role.
        /// </summary>
		public RoleState States
		{
			get
			{
				return this.states;
			}
		}
		#endregion //States
		#endregion //Properties

		#region Methods
		#region GetCommonStates
		/// <summary>
		/// Returns the <see cref="RoleState"/> flags shared by the role and all of its
		/// children.
		/// </summary>
		/// <returns><see cref="RoleState"/> flags describing the states
		/// defined by this role and each of its children.</returns>
		/// <remarks>
		/// <p class="body">
		/// For example, let's say Role A has a child Role B. If Role A has states of 
		/// Normal and Over and Role B has states of Normal, Over and Down, then the common state
		/// mask would be Normal|Over since those are the states defined by both Role A and B.
		/// </p>
		/// </remarks>
		public RoleState GetCommonStates()
		{
			// The result is ANDed with each child's result recursively. For example, Normal|Over
			// in the parent and Normal|Over|Down in a child gives Normal|Over. A leaf returns its
			// own states.
			RoleState state = this.states;
			if (this.nodes != null)
			{
				foreach (RoleNode node in this.nodes)
				{
					state &= node.GetCommonStates();
				}
			}

			return state;
		} 
		#endregion //GetCommonStates
        
		#region GetAllStates
		/// <summary>
		/// Returns the aggregate <see cref="RoleState"/> of the role and it's
		/// children.
		/// </summary>
		/// <returns><see cref="RoleState"/> flags describing the sum of states
		/// defined by this role and its children.</returns>
		/// <remarks>
		/// <p class="body">
		/// For example, let's say Role A has a child Role B. If Role A has states of 
		/// Normal and Over and Role B has states of Normal, Over and Down, then the childstate
		/// mask would be Normal|Over|Down since it is the combination of the states of Role A and B.
		/// </p>
		/// </remarks>
		public RoleState GetAllStates()
		{

			// The result is ORed with each child's result recursively. The same example gives
			// Normal|Over|Down.
			RoleState state = this.states;
            
			if (this.nodes != null)
			{
                    foreach (RoleNode node in this.nodes)
					{
                        state |= node.GetAllStates();
					}
			}
            
			return state;
		}
		#endregion //GetAllStates

        #region IsPropertySupported
        /// <summary>
        /// Indicates if a given property is supported by Infragistics components for the specific role.
        /// </summary>
        /// <param name="property">One or more <see cref="SupportedRoleProperties"/> flags to test for support.</param>
        /// <returns>True if all of the specified properties are supported.</returns>
        public bool IsPropertySupported( SupportedRoleProperties property )
        {
            // Every requested flag must be present. Passing no flags returns true.
            return ( this.supportedProperties & property ) == property;
        }
        #endregion //IsPropertySupported

        #endregion //Methods
	}
}
