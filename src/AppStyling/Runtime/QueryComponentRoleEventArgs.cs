using System;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Provides event information to the QueryComponentRole event.
	/// </summary>
	public class QueryComponentRoleEventArgs : EventArgs
    {
		#region Private Members

        /// <summary>
        /// Stays null until a handler assigns a role, so null means no handler supplied one.
        /// </summary>
        private ComponentRole componentRole;
        private Control control;

		#endregion //Private Members

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the QueryComponentRoleEventArgs class.
        /// </summary>
        /// <param name="control">The control that will be queried for a componentRole.</param>
        public QueryComponentRoleEventArgs(Control control)
		{
            this.control = control;
        }

		#endregion //Constructor

        #region Public Instance Properties

        /// <summary>
        /// Gets the control that is being queried.
        /// </summary>
        public Control Control { get { return this.control; } }

        /// <summary>
        /// Gets and sets the ComponentRole instance that will be associated with the specified control.
        /// </summary>
        public ComponentRole ComponentRole { get { return this.componentRole; } set { this.componentRole = value; } }

		#endregion // Public Instance Properties

    }
}
