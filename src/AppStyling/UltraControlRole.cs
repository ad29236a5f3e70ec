/*
 * Component role bound to an UltraControlBase. The control is the synchronizing object for
 * cross-thread style changes and is also the target that gets invalidated when styles change,
 * unless it is already disposed.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling
{
    public class UltraControlRole : ComponentRole
    {
        #region Constructor

        public UltraControlRole(UltraControlBase control, string componentRoleName)
            : base(control, componentRoleName)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            this.control = control;
        }

        #endregion Constructor

        #region Member Variables

        private UltraControlBase control;

        #endregion Member Variables

        #region Base Class Overrides

        protected override ISynchronizeInvoke SynchronizingObject
        {
            get { return this.control; }
        }

        protected override void OnStyleChanged()
        {
            if (!this.control.IsDisposed)
            {
                // Marks the main UI element's children dirty and passes whether the control's
                // handle has been created; a null main element is skipped.
                ControlUIElementBase uiElement = ((Infragistics.Win.IUltraControlElement)this.control).MainUIElement;

                if (uiElement != null)
                    uiElement.DirtyChildElements(this.control.IsHandleCreated);
            }
        }

        #endregion // Base Class Overrides
    }
}
