using System;
using Infragistics.Win.AppStyling;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Represents event information when a user has selected a  role.
	/// </summary>
	public class RoleSelectedEventArgs : EventArgs
	{
		#region Private Members

        private string roleName;
        private string componentRoleName;
        private ComponentRole componentRole;
        private RoleSelectionAction action;

		#endregion //Private Members

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the RoleSelectedEventArgs class.
        /// </summary>
        /// <param name="roleName">Name of the role, as it is known by the StyleManager, that was selected</param>
        /// <param name="componentRoleName">Name of the role, as it is known by the host, that is associated with the selected StyleManager role</param>
        /// <param name="componentRole">The instance of the ComponentRole associated with the selected StyleManager role.</param>
        /// <param name="action">An enumeration that indicates what role selection action occurred, for example if the role is being selected to be edited.</param>
        public RoleSelectedEventArgs(string roleName, string componentRoleName, ComponentRole componentRole, RoleSelectionAction action)
		{
            // Values are stored as passed; none are checked for null.
            this.roleName = roleName;
            this.componentRoleName = componentRoleName;
            this.componentRole = componentRole;
            this.action = action;
		}

		#endregion //Constructor

        #region Public Instance Properties

        /// <summary>
        /// An enumeration that indicates what role selection action occurred, for example if the role is being selected to be edited.
        /// </summary>
        public RoleSelectionAction Action { get { return this.action;} }

        /// <summary>
        /// Gets the name of the role, as it is known by the StyleManager, that was selected.
        /// </summary>
        public string RoleName { get { return this.roleName;} }

        /// <summary>
        /// Gets the name of the role, as it is known by the host, that is associated with the selected StyleManager role
        /// </summary>
        public string ComponentRoleName { get { return this.componentRoleName;} }

        /// <summary>
        /// Gets the instance of the ComponentRole associated with the selected StyleManager role..
        /// </summary>
        public ComponentRole ComponentRole { get { return this.componentRole; } }
		#endregion // Public Instance Properties
    }
}
