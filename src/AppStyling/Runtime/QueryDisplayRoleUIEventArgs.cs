using System;
using Infragistics.Win.AppStyling;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Provides event information to the QueryDisplayRoleUI event.
	/// </summary>
	public class QueryDisplayRoleUIEventArgs : EventArgs 
	{
		#region Private Members

        private Control control;
        private ComponentRole componentRole;
        /// <summary>
        /// Defaults to Available with the selection UI shown, so handlers change only what they
        /// need to.
        /// </summary>
        private ComponentRoleFilterState filterState = ComponentRoleFilterState.Available;
        private bool canDisplaySelectionUI = true;

		#endregion //Private Members

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the QueryDisplayRoleUIEventArgs class.
        /// </summary>
        /// <param name="control">The control that is being queried.</param>
        /// <param name="componentRole">The component's ComponentRole instance.</param>
        public QueryDisplayRoleUIEventArgs(Control control, ComponentRole componentRole)
		{
            // Control and role are fixed at construction; only the two settable results are meant
            // to be changed by handlers.
            this.control = control;
            this.componentRole = componentRole;
		}

		#endregion //Constructor

		#region Public Instance Properties

        /// <summary>
        /// Gets the control being queried.
        /// </summary>
        public Control Control { get { return this.control; } }

        /// <summary>
        /// Gets the ComponentRole instance of the control.
        /// </summary>
        public ComponentRole ComponentRole { get { return this.componentRole; } }

        /// <summary>
        /// Gets or sets a value that indicates whether a UI button should be displayed to allow role selection. 
        /// </summary>
        public bool CanDisplaySelectionUI 
        { 
            get { return this.canDisplaySelectionUI;} 
            set { this.canDisplaySelectionUI = value; }
        }

        /// <summary>
        /// Gets or sets the current filter state of the role.
        /// </summary>
        public ComponentRoleFilterState FilterState
        {
            get { return this.filterState; }
            set { this.filterState = value;  }
        }
		#endregion //Public Instance Properties			
	
    }
}
