/*
 * Component role for a standard control wrapped by InboxControlStyleSettings. The settings'
 * Control supplies both the component passed to the base role and the synchronizing object. Style
 * changes are forwarded to the settings while the control is not disposed.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling
{
    public class InboxControlRole : ComponentRole
    {
        #region Constructor

        public InboxControlRole(Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings controlStyleSettings, string componentRoleName)
            : base(controlStyleSettings.Control, componentRoleName)
        {
            if (controlStyleSettings == null)
                throw new ArgumentNullException("controlStyleSettings");

            this._controlStyleSettings = controlStyleSettings;
        }

        #endregion Constructor

        #region Member Variables

        private Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings _controlStyleSettings;

        #endregion Member Variables

        #region Base Class Overrides

        protected override ISynchronizeInvoke SynchronizingObject
        {
            get 
            {
                if (this._controlStyleSettings == null)
                    return null;

                // The control serves as ISynchronizeInvoke, so style change events are marshaled
                // to its UI thread.
                return this._controlStyleSettings.Control; 
            }
        }

        protected override void OnStyleChanged()
        {
            // Once the control is disposed, style changes are no longer forwarded to the settings.
            if (!this._controlStyleSettings.Control.IsDisposed)
            {
                this._controlStyleSettings.OnComponentRoleStyleChanged();
            }
        }

        #endregion // Base Class Overrides
    }
}
