using System;

using System.ComponentModel.Design;
using System.ComponentModel;

namespace Infragistics.Win
{
    /// <summary>
    /// Abstract base class that should be derived from by all UltraComponents.
    /// </summary>
    public abstract class UltraComponentBase : System.ComponentModel.Component, Infragistics.Shared.IUltraComponent
    {
        #region Private Members

        /// <summary>
        /// The event handler for the PropertyChanged event
        /// </summary>
        private static readonly object EVENT_PROPERTYCHANGED = new object();

        // Save memory allocated for EventHandlerDictionaries by allocating them as needed.
        private Infragistics.Shared.EventHandlerDictionary events = null;

        /// <summary>
        /// When notifications are disabled, a change is only recorded in
        /// designerChangeNotificationSuppressed; re-enabling sends one deferred notification.
        /// </summary>
        private bool designerChangeNotificationsEnabled = true;
        private bool designerChangeNotificationSuppressed = false;

        #endregion //Private Members

        #region Public Members

		#region Events

		/// <summary>
        /// Event that indicates a property value has changed.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Property Changed")]
		[Infragistics.Shared.LocalizedDescription("LD_UltraComponentBase_E_PropertyChanged")]
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.Events.AddHandler(EVENT_PROPERTYCHANGED, value);  }
            remove { this.Events.RemoveHandler(EVENT_PROPERTYCHANGED, value); }
        }

		#endregion // Events

        #region Methods

        /// <summary>
        /// Determines if we're in design-mode and if so, notifies of the change
        /// </summary>
        protected void NotifyDesignEnvironmentOfChange()
        {
            // Honor the designer/component changed notifications
            if (!((Infragistics.Shared.IUltraComponent)this).DesignerChangeNotificationsEnabled)
            {
                // Several suppressed changes collapse into a single notification later.
                this.designerChangeNotificationSuppressed = true;
                return;
            }

            if (base.DesignMode)
            {
                try
                {
                    IComponentChangeService changeService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

                    if (null != changeService)
                    {
                        // Changing is sent before Changed with no member given, so the designer
                        // treats the whole component as modified and reserializes it.
                        changeService.OnComponentChanging(this, null);
                        changeService.OnComponentChanged(this, null, null, null);
                    }
                }
                catch (Exception)
                {
                    // don't fail if we couldn't get the services
                }
            }
        }

		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="e">PropertyChangedEventArgs that contains the event data.</param>
		protected virtual void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			// when the property changes, we need to notify the designer so it will force serialization
            this.NotifyDesignEnvironmentOfChange();

			// The designer is notified before handlers run, and even when no handler is attached.
			PropertyChangedEventHandler eventHandler = (PropertyChangedEventHandler)this.Events[EVENT_PROPERTYCHANGED];
			
			if ( eventHandler != null )
				eventHandler( this, e );
		}

        /// <summary>
        /// Notifies interested parties that the specified property has changed
        /// </summary>
        /// <param name="propId">The id of the property that has changed.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected void NotifyPropChange(Enum propId)
		{
            this.NotifyPropChange(propId, null);
		}

		/// <summary>
        /// Notifies interested parties that the specified property has changed
		/// </summary>
        /// <param name="propId">The id of the property that has changed.</param>
		/// <param name="trigger">An optional property notification associated with a change to a different object that triggered the property change notification.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected void NotifyPropChange(Enum propId, Infragistics.Shared.PropChangeInfo trigger)
		{ 
            // The args carry a PropChangeInfo in place of a plain name, keeping the trigger chain
            // of nested changes.
            this.OnPropertyChanged(new PropertyChangedEventArgs( new Infragistics.Shared.PropChangeInfo(this, propId, trigger)) );
		}

        #endregion // Methods

        #endregion // Public Members

        #region Protected Members

        #region Properties

        #region Events
        /// <summary>
		/// Returns the list of event handler associated with this control
		/// </summary>
		protected Infragistics.Shared.EventHandlerDictionary Events
		{
			get
			{
                // Save memory allocated for EventHandlerDictionaries by allocating them as needed.
                // 
				if ( null == this.events )
                    this.events = new Infragistics.Shared.EventHandlerDictionary( 8 );
                
                return this.events;
			}
		}
		#endregion // Events

		#endregion // Properties

        #endregion // Protected Members

        #region IUltraComponent Implementation

        bool Infragistics.Shared.IUltraComponent.DesignerChangeNotificationsEnabled
        {
            get { return this.designerChangeNotificationsEnabled; }
            set 
            {
                if (this.designerChangeNotificationsEnabled != value)
                {
                    this.designerChangeNotificationsEnabled = value;

                    // Only a change to enabled with a pending change sends the deferred
                    // notification; setting the same value does nothing.
                    if (this.designerChangeNotificationSuppressed && this.designerChangeNotificationsEnabled)
                    {
                        this.designerChangeNotificationSuppressed = false;
                        this.NotifyDesignEnvironmentOfChange();
                    }
                }
            }
        }
        #endregion //IUltraComponent Implementation
    }
}
