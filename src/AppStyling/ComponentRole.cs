/*
 * Per-component styling role that caches what it reads from a StyleManager and throws that cache
 * away when styles change. The constructor subscribes to the static StyleManager.StyleChanged
 * event, and OnDispose removes the handler. Styled getters call VerifyCache, which refreshes
 * through VerifyCacheImpl when no manager is held or the manager's StyleVersion has moved on.
 * ClearCache runs on a style change event, a new StyleSetName or a new Enabled value. It resets
 * the cached manager, info, UIRoles, resolved name and property values, then can notify the
 * subclass and owning control. CachePropertyValue chooses between style and control values by
 * resolution order and stores the result by index.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling
{
    public abstract partial class ComponentRole : DisposableObject
    {
        #region Member Variables

        /// <summary>
        /// Never null: the setter maps null to String.Empty, so the comparison there and later
        /// reads see one consistent empty value.
        /// </summary>
        private string     styleSetName = String.Empty;
        private StyleManager manager;
        /// <summary>
        /// Style version seen at the last refresh; VerifyCache compares it with
        /// manager.StyleVersion to detect stale info.
        /// </summary>
        private int          managerVersion;
        private ComponentStyleInfo info;

        private bool         enabled = true;

        // Cache a member of the role names array
        private string[]     roleNames;
        /// <summary>
        /// Parallel to roleNames: slot i holds the UIRole for roleNames[i], filled on first request
        /// and dropped by ClearCache.
        /// </summary>
        private UIRole[]     cachedRoles;

        private ResolutionOrderInfo resolutionOrderInfo;

        private StylePropertyCache          propertyCache;

        private string name;
        private System.ComponentModel.Component component;

		// Store the resolved style set name which reduces the number of times we need to do string compares
		// by not having to compare the current style set name since it'll be cached within this role.
		//
		private string styleSetNameResolved = null;
		/// <summary>
		/// Private lock used only by ClearCache while it resets the cached fields.
		/// </summary>
		private readonly object SyncObject = new object();

        #endregion
        // -------------------------------------------------------------------------------------------
        // CONSTRUCTOR

        #region Constructor

        protected ComponentRole(System.ComponentModel.Component component, string componentRoleName)
        {
            if (componentRoleName == null)
                throw new ArgumentNullException("componentRoleName");

            if (component == null)
                throw new ArgumentNullException("component");


            // The static event's delegate references this role, so the StyleManager keeps it
            // reachable until OnDispose removes the handler.
            StyleManager.StyleChanged += new StyleChangedEventHandler(this.OnAppStyleChanged);

            this.propertyCache = new StylePropertyCache(0);
            // Interned so roles with the same name share one string instance.
            this.name = string.Intern(componentRoleName);
            this.component = component;


        }

        #endregion
        // ---------------------------------------------------------------------------
        // PROPERTIES

        #region Properties

        #region Component

        public System.ComponentModel.Component Component
        {
            get { return this.component; }
        }

        #endregion Component

        #region Name

        public string Name
        {
            get { return this.name; }
        }

        #endregion Name

        #region ResolutionOrder

        public ResolutionOrder ResolutionOrder
        {
            // Every styled getter verifies the cache first, because info is null after ClearCache
            // and stale after a manager version change.
            get { this.VerifyCache(); return this.info.ResolutionOrder; }
        }

        #endregion Control ResolutionOrder

        #region UseFlatMode

        public DefaultableBoolean UseFlatMode
        {
            get { this.VerifyCache(); return this.info.UseFlatMode; }
        }

        #endregion UseFlatMode

        #region UseOsThemes

        public DefaultableBoolean UseOsThemes
        {
            get { this.VerifyCache(); return this.info.UseOsThemes; }
        }

        #endregion UseOsThemes

        #region Control ButtonStyle

        public UIElementButtonStyle ButtonStyle
        {
            get { this.VerifyCache(); return this.info.ButtonStyle; }
        }

        #endregion Control ButtonStyle

        #region HeaderStyle

        public HeaderStyle HeaderStyle
        {
            get { this.VerifyCache(); return this.info.HeaderStyle; }
        }

        #endregion HeaderStyle

        #region ViewStyle

        public ViewStyle ViewStyle
        {
            get { this.VerifyCache(); return this.info.ViewStyle; }
        }

        #endregion ViewStyle

        #region StyleSetName

        public string StyleSetName
        {
            get { return this.styleSetName; }

            set
            {
                // Treating null as empty means setting null when the name is already empty is not
                // a change and clears nothing.
                if (null == value)
                    value = String.Empty;

                if (value != this.styleSetName)
                {
                    this.styleSetName = value;

                    // Any real change invalidates all cached style data and notifies the owner so
                    // it picks up the new style set.
                    this.ClearCache( true );
                }
           }
        }

        #endregion StyleSetName

		#region StyleSetNameResolved
		//
		public string StyleSetNameResolved
		{ 
			get 
			{
				// Lazily initialize it.
				//
				if (this.styleSetNameResolved == null)
				{
					// Resolved once and kept until ClearCache resets the field to null.
					this.styleSetNameResolved = StyleManager.GetResolvedStyleSetName( this, true );

					// cache an empty string so the name isn't resolved again on every get
					if (this.styleSetNameResolved == null)
						this.styleSetNameResolved = string.Empty;
				}
           
				return this.styleSetNameResolved; 
			}
		}

		#endregion StyleSetNameResolved

		#region StyleManager

		public StyleManager StyleManager
		{
			get 
			{
               // VerifyCache may replace the manager, so the field is read only after it runs.
               this.VerifyCache(); 
                return this.manager; 
			}
		}

		#endregion StyleManager
        
        #region PropertiesCacheCount

        public int PropertiesCacheCount 
        {
            get { return this.propertyCache.PropertiesCacheCount; }
            set 
            {
                // A different count replaces the cache with a new, empty one, discarding every
                // cached value; the same count keeps the existing cache and its values.
                if (value != this.PropertiesCacheCount)
                    this.propertyCache = new StylePropertyCache(value);;
            }
        }

        #endregion PropertiesCacheCount

        #region Enabled

        public bool Enabled
        {
            get { return this.enabled; }

            set
            {
                if ( value != this.enabled )
                {
                    this.enabled = value;

                    this.ClearCache( true );
                }
            }
        }

        #endregion Enabled

        #endregion Properties

        #region Abstract Members

        protected abstract ISynchronizeInvoke SynchronizingObject { get; }

        protected abstract void OnStyleChanged();

        #endregion Abstract Members

        #region Methods Shared By All Components

        #region ClearCache

        private void ClearCache( bool notifyOwner )
        {
			// TryEnter does not wait: if another thread holds the lock, the reset is skipped for
			// this call, but the notification below still runs.
			if (Monitor.TryEnter(this.SyncObject))
			{
				try
				{
					this.cachedRoles = null;
					this.manager = null;
					this.info = null;
					this.styleSetNameResolved = null;

					// Make sure to clear the property value even if we aren't
					// going to notify the manager or control, etc.
					this.ClearCachedPropertyValues();
				}
				finally
				{
					Monitor.Exit(this.SyncObject);
				}
			}

			// Notification runs outside the lock, first to the subclass and then to the owning
			// control.
			if (notifyOwner)
            {
                this.OnStyleChanged();

                // Only UltraControlBase and UltraComponentControlManagerBase owners get
                // OnAppStyleChanged; any other component gets only the subclass callback.
                if (this.Component is UltraControlBase)
                    ((UltraControlBase)this.Component).OnAppStyleChanged();
                else if (this.Component is UltraComponentControlManagerBase)
                    ((UltraComponentControlManagerBase)this.Component).OnAppStyleChanged();

            }
        }

        #endregion ClearCache

        #region GetResolutionOrderInfo

        public ResolutionOrderInfo GetResolutionOrderInfo()
        {
            this.VerifyCache();

            return this.resolutionOrderInfo;
        }

        // Added a helper method that also accounts for a null ComponentRole
        public static ResolutionOrderInfo GetResolutionOrderInfo(ComponentRole role)
        {
            // A null role yields ControlOnly info: UseControlInfo true, both style flags false.
            if (role != null)
                return role.GetResolutionOrderInfo();

            return ResolutionOrderInfo.ControlOnly;
        }

        #endregion GetResolutionOrderInfo

        #region GetProperty

        public object GetProperty( string propertyName )
        {
            // Goes through the StyleManager property so the cache is verified before the lookup by
            // this role's Name.
            return this.StyleManager.GetComponentPropertyValue( this.Name, propertyName );
        }

        #endregion GetProperty

        #region GetProperty

        public object GetProperty( string sharedObjectName, string propertyName )
        {
            return this.StyleManager.GetSharedObjectPropertyValue( this, sharedObjectName, propertyName );
        }

        #endregion GetProperty

        #region HasProperty

        public bool HasProperty( string propertyName )
        {
            this.VerifyCache();

            // HasProperty is consulted only when the info reports custom properties at all.
            return this.info.HasCustomProperties && this.info.HasProperty( propertyName );
        }

        #endregion HasProperty

        #region GetRole

        /// <summary>
        /// Returns the corresponding UIRole for the specified role name.
        /// </summary>
        /// <param name="roleName">The specified role name</param>
        public UIRole GetRole( string roleName )
        {
            return this.StyleManager.GetRole( this, roleName );
        }

        // cache UIRoles by index for the lifetime of this role or until the
        // style information changes
        #region GetRole (by index)

        public UIRole GetRole(int cachedRoleIndex)
        {
            // Built on the first call and again after ClearCache. With the base GetRoleNames
            // returning null the array has length 0, so any index throws IndexOutOfRangeException.
            if (this.cachedRoles == null)
            {
                this.roleNames  = this.GetRoleNames();

                int cachedRolesCount = this.roleNames == null ? 0 : this.roleNames.Length;

                this.cachedRoles = new UIRole[cachedRolesCount];
            }

            // cachedRoleIndex must lie within roleNames; a null slot means the role has not been
            // looked up since the last reset.
            UIRole role = this.cachedRoles[cachedRoleIndex];

            if (role == null)
            {
                string name = this.roleNames[cachedRoleIndex];

                // The string argument selects the GetRole(string) overload, and the result is
                // stored so later calls with this index skip the StyleManager.
                role = this.cachedRoles[cachedRoleIndex] = this.GetRole(name);
            }

            return role;
        }

        #region GetRoleNames

        /// <summary>
        /// Returns a list of role names to be cached until the style information changes.
        /// Should be overridden by subclasses
        /// </summary>
        /// <returns></returns>
        protected virtual string[] GetRoleNames()
        {
            // Null means this role has no names to cache by index.
            return null;
        }
        #endregion // GetRoleNames


        #endregion // GetRole (by index)


        #endregion GetRole

        #region OnAppStyleChanged

        private void OnAppStyleChanged( object sender, StyleChangedEventArgs e )
        {


            // The object whose thread must handle the change, such as the owning control.
            ISynchronizeInvoke invokeObject = this.SynchronizingObject;

            if (invokeObject != null)
            {
                // When the event arrives on another thread, the handler re-invokes itself
                // synchronously on the owner's thread and returns. Any exception from Invoke is
                // swallowed, and in that case no clearing happens on this call.
                if (invokeObject.InvokeRequired)
                {
                    try 
                    {
                        invokeObject.Invoke(new StyleChangedEventHandler(this.OnAppStyleChanged), new object[] { sender, e } );
                    }
                    catch (Exception)
                    {
                    }
                    
                    return;
                }

                // On the right thread the cache is always cleared, but the owner is notified only
                // while the role is enabled.
                this.ClearCache( this.enabled );
            }
            else
                this.ClearCache(false);
        }

        #endregion // OnAppStyleChanged

        #region OnDispose

        protected override void OnDispose()
		{
            // A new delegate instance still removes the handler, because delegate equality
            // compares target and method.
            StyleManager.StyleChanged -= new StyleChangedEventHandler(this.OnAppStyleChanged);

            // Clears cached data without notifying the owner.
            this.ClearCache(false);
        }

        #endregion OnDispose

        #region VerifyCache

        private void VerifyCache()
        {
			// Refreshes when no manager is held yet, for example right after ClearCache, or when
			// the manager's StyleVersion differs from the one recorded.
			if (this.manager == null || this.managerVersion != this.manager.StyleVersion)
				this.VerifyCacheImpl();
        }

        #endregion // VerifyCache

        #endregion // Methods Shared By All Components

        #region App Styling

		#region GetCachedProperty

		public bool GetCachedProperty(int propertyIndex, out object value)
        {
            // Reports whether a value is stored at propertyIndex; it does not resolve anything
            // itself.
            return this.propertyCache.GetCachedProperty(propertyIndex, out value);
        }

        #endregion GetCachedProperty

        #region ClearCachedPropertyValues

        public void ClearCachedPropertyValues()
        {
            propertyCache.ClearCachedPropertyValues( );
        }

        #endregion ClearCachedPropertyValues

        #region CachePropertyValue

        public object CachePropertyValue(int propertyIndex, string propertyName, object controlValue, object defaultValue, object resolveValue)
        {
			// This method should simply delegate to the other CachePropertyValue
			//
			return this.CachePropertyValue( propertyIndex, propertyName, controlValue, new object [] { defaultValue }, resolveValue );
		}

		#endregion CachePropertyValue

		#region CachePropertyValue

		/// <summary>
		/// Gets the styled property value and resolves it based on the specified default values.
		/// </summary>
		/// <param name="propertyIndex"></param>
		/// <param name="propertyName"></param>
		/// <param name="controlValue"></param>
		/// <param name="defaultValues"></param>
		/// <param name="resolveValue"></param>
		/// <returns></returns>
		public object CachePropertyValue(int propertyIndex, string propertyName, object controlValue, object[] defaultValues, object resolveValue)
		{
			// Reads the application style value for this role before resolving it against the
			// control value.
			object styleValue = this.GetProperty(propertyName);

			return this.CachePropertyValue(styleValue, controlValue, defaultValues, resolveValue, propertyIndex);
		}

		#endregion //CachePropertyValue
	
		#region CachePropertyValue

		public object CachePropertyValue(object styleValue, object controlValue, object defaultValue, object resolveValue, int propertyIndex)
        {
			// This method should simply delegate to the other CachePropertyValue
			//
			return this.CachePropertyValue( styleValue, controlValue, new object [] { defaultValue }, resolveValue, propertyIndex );
		}

		#endregion CachePropertyValue

		#region CachePropertyValue

		/// <summary>
		/// Gets a property value for the specified role and resolves it based on the specified default values.
		/// </summary>
		/// <param name="styleValue"></param>
		/// <param name="controlValue"></param>
		/// <param name="defaultValues"></param>
		/// <param name="resolveValue"></param>
		/// <param name="propertyIndex"></param>
		/// <returns></returns>
		public object CachePropertyValue(object styleValue, object controlValue, object[] defaultValues, object resolveValue, int propertyIndex)
		{
			// 'A' keeps the style value, 'U' takes the control value and '0' yields null before
			// the default check below.
			char propertyCode;

			// the resolution order determines which
			// value is used
			if (this.ResolutionOrder == ResolutionOrder.ApplicationOnly)
			{
				propertyCode = 'A';
			}
			else if (this.ResolutionOrder == ResolutionOrder.ControlOnly)
			{
				propertyCode = 'U';
			}
			else if (this.ResolutionOrder == ResolutionOrder.ControlThenApplication)
			{
				// ControlThenApplication takes the control value unless it matches one of the
				// defaults.
				propertyCode = !StylePropertyCache.IsValueDefault(defaultValues, controlValue) ? 'U' : 'A';
			}
			else if (this.ResolutionOrder == ResolutionOrder.None)
			{
				propertyCode = '0';
			}
			else
			{
				// Default and any other order: the style value wins unless it matches a default.
				// For example, when styleValue equals defaultValues[0], the code becomes 'U' and
				// controlValue is used.
				propertyCode = !StylePropertyCache.IsValueDefault(defaultValues, styleValue) ? 'A' : 'U';
			}

			switch (propertyCode)
			{
				case 'A':
					break;
				case 'U':
					styleValue = controlValue;
					break;
				case '0':
					styleValue = null;
					break;
			}

			// This is just to make sure we aren't caching the logical default value.
			if (StylePropertyCache.IsValueDefault(defaultValues, styleValue))
			{
				styleValue = resolveValue;
			}

			// Stored by index, so GetCachedProperty(propertyIndex) returns this value until
			// ClearCachedPropertyValues runs.
			this.propertyCache.CachePropertyValue(propertyIndex, styleValue);

			return styleValue;
		}

		#endregion //CachePropertyValue

		#endregion App Styling
    }
}
