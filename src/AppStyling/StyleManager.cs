/*
 * Resolves style settings for controls from a loaded style library, separately for each thread and
 * each style set name. One global library, installed by Load or LoadHelper, is guarded by
 * GlobalStyleLock and versioned by globalStyleVersion. Each thread clones that library in
 * SyncThreadStyleInfo and compares its own version with the global one to know when to clone
 * again. StyleManager instances exist one per style set name and thread; VerifyStyleSetInfo picks
 * their style set and they cache merged component, shared object and role data, dropping those
 * caches when the thread version moves. Assemblies loaded into the app domain are queued and later
 * scanned for style metadata, which is published as copy-on-write registry tables, and changes are
 * announced through the static StyleChanged event, raised after locks are released.
 */
namespace Infragistics.Win.AppStyling
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.IO;
    using System.Security.Permissions;
    using System.Threading;
    using Infragistics.Shared;
    using Infragistics.Win.AppStyling.Definitions;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// This class provides access to style information that controls appearance throughout the application.
    /// </summary>
    public partial class StyleManager
    {
        #region Static fields

        /// <summary>
        /// The Load overloads that take no validate flag pass this value, so they load without
        /// validation.
        /// </summary>
        private const bool ValidateOnLoad = false;

        /// <summary>
        /// The calling thread's own clone of the global library. SyncThreadStyleInfo replaces it
        /// and disposes the old clone whenever the global version moves, so each thread reads
        /// styles without taking a lock.
        /// </summary>
        [ThreadStatic]
        private static StyleLibraryInfo threadStyleLibrary;

        /// <summary>
        /// Version of the global state that this thread's clone reflects. It starts at 0 while
        /// globalStyleVersion starts at 1, so a thread's first check always finds a change and
        /// clones the library.
        /// </summary>
        [ThreadStatic]
        private static int threadStyleVersion = 0;

        /// <summary>
        /// This should only be accessed within a lock(globalStyleLock){} statement.
        /// </summary>
        private static StyleLibraryInfo globalStyleLibrary;

        /// <summary>
        /// Bumped under GlobalStyleLock on every change that should restyle controls: a new
        /// library, a new default set name, a theme change, first use of style info, or a change of
        /// the effective designer default. Threads compare it with their own version.
        /// </summary>
        private static int globalStyleVersion = 1;

        /// <summary>
        /// Do not use this for locking if you will call out of this code or the lock could deadlock
        /// with the events that are fired. Any code locking on this object must not call out of the quick
        /// table lookup code. Make any code callouts after using this lock.
        /// </summary>
        private static readonly object GlobalStyleLock = new object();

        /// <summary>
        /// Random per-process keys used in place of a real style set name: one for the default
        /// manager when FromName gets null or empty, one for disabled components. Being fresh GUID
        /// strings, they are not expected to match any style set name in a library.
        /// </summary>
        private static readonly string DefaultStyleNameId = Guid.NewGuid().ToString();
        private static readonly string DisabledStyleNameId = Guid.NewGuid().ToString();

        /// <summary>
        /// Guards only the add and remove of the two event delegates, and is separate from
        /// GlobalStyleLock so subscribing never waits on style work.
        /// </summary>
        private static object EventLock = new object();
        private static StyleChangedEventHandler styleChangedDelegate = null;
        private static AssemblyStyleInfoLoadedEventHandler assemblyStyleInfoLoadedDelegate = null;

        // This is accessed within global locks
        private static string defaultStyleName = null;

        /// <summary>
        /// The registry tables are typed object so they can be swapped with Interlocked.Exchange;
        /// each holds a Hashtable. roleHierarchy maps a role name to its parent role name, and the
        /// others map names to supported-property flags or property definitions.
        /// ProcessLoadedAssembliesImpl rebuilds them as copies and does not edit a table after
        /// publishing it.
        /// </summary>
        private static object roleHierarchy;
        private static object registeredComponentProps;
        /// <summary>
        /// Incremented under AssemblyLoadSyncObject each time an assembly is queued in
        /// assemblyList. Comparing it with lastProcessedAssemblyVersion shows whether queued work
        /// is waiting.
        /// </summary>
        private static int loadedAssemblyVersion = 0; // Internal use - for querying purposes
        private static object supportedComponentProps;
        private static object supportedRoleProps;
        private static object registeredSharedObjProps;
        /// <summary>
        /// Set once a non-null library is loaded or NotifyStyleInfoUsed runs. GetRole uses it to
        /// decide whether disabled styling or an empty style set collapses roles to the empty name.
        /// </summary>
        private static bool styleInfoUsed = false;

        // There are scenarios, specifically in the designer
        // or when StyleComponent or StyleFormManager objects are
        // being used, in which the default style set name should
        // change based on the component being styled and the style set
        // name it references.  When this Name is defined and the
        // StyleSet via this Name exists in the StyleLibrary, then
        // it overrides all other defaults.  This is not by way of
        // setting the StyleLibrary's DefaultStyleSet property but
        // is "outside" of this.
        private static string designerDefaultStyleSetName = null;
        /// <summary>
        /// Gates designerDefaultStyleSetName in GetDefaultStyleSetInfo.
        /// EnableDesignerDefaultStyleSetName turns it on, and nothing here turns it off.
        /// </summary>
        private static bool useDesignerDefaultStyleSetName = false;

        /// <summary>
        /// Value of loadedAssemblyVersion at the last drain of assemblyList. The two differ exactly
        /// when queued assemblies are waiting to be scanned.
        /// </summary>
        private static int lastProcessedAssemblyVersion = 0;
        /// <summary>
        /// Queue of assemblies not yet scanned for style metadata. The static constructor and
        /// OnAssemblyLoaded fill it and ProcessLoadedAssembliesImpl empties it, always under
        /// AssemblyLoadSyncObject.
        /// </summary>
        private static ArrayList assemblyList = new ArrayList();

        /// <summary>
        /// AssemblyLoadSyncObject guards the queue and its version. AssemblyProcessSyncObject
        /// serialises rebuilding the registry tables, so two threads draining at once don't publish
        /// over each other's copies.
        /// </summary>
        private static readonly object AssemblyLoadSyncObject = new object();
        private static readonly object AssemblyProcessSyncObject = new object();

        //
        // This block of static variables is used to hook the AssemblyLoad
        // event. Since trust levels and therefore security permission
        // for different application scenarios may vary, we need to
        // have a fail-safe design. We use static initialization to
        // determine whether we have permission to hook the assembly
        // load event, and if so we do that.
        //
        // In the case that we can't hook the event, then we need a
        // make sure that we review all successfully loaded assemblies
        // within the application domain to see if the quacking duck
        // is there (i.e. the hashtables that we use to remember that
        // an assembly has been reviewed).
        //
        private static readonly bool hookedAssemblyLoad;
        /// <summary>
        /// Filled only when hooking AssemblyLoad failed. It records assemblies already queued so
        /// VerifyStyleInformationRegistered queues each one only once.
        /// </summary>
        private static readonly Hashtable reviewedAssemblies;


        #endregion Static Fields

        #region Static Constructor

        /// <summary>
        /// Builds empty registry tables from a zero-length metadata array, queues every assembly
        /// already loaded, then tries to hook AssemblyLoad for later ones. The scanning itself
        /// waits for the first query through ProcessLoadedAssemblies.
        /// </summary>
        static StyleManager()
        {
            Infragistics.Win.AppStyling.Definitions.AssemblyStyleInfo[] assemblies = new Infragistics.Win.AppStyling.Definitions.AssemblyStyleInfo[0];
            roleHierarchy = StyleUtilities.CreateRoleHierarchy(assemblies);
            supportedComponentProps = StyleUtilities.CreateSupportedComponentProps(assemblies);
            supportedRoleProps = StyleUtilities.CreateSupportedRoleProps(assemblies);
            registeredComponentProps = StyleUtilities.CreateCustomPropertyTable(assemblies);
            registeredSharedObjProps = StyleUtilities.CreateSharedCustomPropertyTable(assemblies);

            // Scan for assemblies already loaded in
            //  the current application domain.
            Assembly[] assemblyArray = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblyArray)
            {
                assemblyList.Add(assembly);
            }
            // Moves the version from 0 to 1 while lastProcessedAssemblyVersion stays 0, so the
            // first style query drains the queued assemblies.
            loadedAssemblyVersion++;

            // Hook the AssemblyLoad event.
            // To do that, we need a security permission.
            // If we don't have that permission, then
            // we have to note which assemblies we've
            // reviewed already so that we can go the other
            // route if on the StyleLibrary restore we find
            // an assembly that was loaded before this code
            // ran.
            {
                SecurityPermission permission;
                try
                {
                    // Hooking the app domain event needs ControlAppDomain. The Assert lets the
                    // call succeed when callers up the stack lack that permission but this code
                    // has it, and a SecurityException means the hook is unavailable.
                    permission = new SecurityPermission(SecurityPermissionFlag.ControlAppDomain);
                    permission.Assert();

                    HookAssemblyLoad();
                    hookedAssemblyLoad = true;
                }
                catch (System.Security.SecurityException)
                {
                    hookedAssemblyLoad = false;

                    // Fallback: marks the assemblies just queued as reviewed, so
                    // VerifyStyleInformationRegistered doesn't queue them a second time.
                    reviewedAssemblies = new Hashtable();

                    int assemblyCount = assemblyArray.Length;
                    for (int i = 0; i < assemblyCount; i++)
                    {
                        reviewedAssemblies.Add(assemblyArray[i], null);
                    }
                }
            }
        }

        #endregion // Static Constructor

        #region Non-Static Fiels

        /// <summary>
        /// Per-thread map from a style set name, or one of the two id keys, to its StyleManager.
        /// Each thread has its own table, so FromName needs no lock.
        /// </summary>
        [ThreadStatic]
        private static Hashtable styleManagers;

        /// <summary>
        /// Instance caches are filled under this lock with a double check, while reads happen
        /// without it.
        /// </summary>
        private readonly object InstanceStyleLock = new object();
        private string styleName;
        /// <summary>
        /// Map from role name to UIRole, created on first use and filled by GetRole.
        /// </summary>
        private Hashtable roleTable;
        private bool isStylingDisabled = false;

        /// <summary>
        /// Thread style version for which styleSet and the caches were built. VerifyStyleSetInfo
        /// rebuilds them when it differs from threadStyleVersion.
        /// </summary>
        private int styleVersion;
        private StyleSetInfo styleSet;

        /// <summary>
        /// Caches of merged style data per component name and per shared object name, cleared
        /// whenever styleSet is resolved again.
        /// </summary>
        private Hashtable componentStyleTable;
        private Hashtable sharedObjectTable;

        #endregion Non-Static Fiels

        #region Constructors

        /// <summary>
        /// Instances are created only through FromName. A manager made with DisabledStyleNameId has
        /// styling disabled, so its style set always resolves to StyleSetInfo.Empty.
        /// </summary>
        private StyleManager(string styleName)
        {
            this.styleName = styleName;
            this.componentStyleTable = StyleUtilities.CreateHashtable();
            this.sharedObjectTable = StyleUtilities.CreateHashtable();

            this.isStylingDisabled = styleName == DisabledStyleNameId;
        }

        #endregion Constructors

        #region Static Methods and Properties

        /// <summary>
        /// Returns the default StyleManager.
        /// </summary>
        public static StyleManager Default
        {
            // Null maps to DefaultStyleNameId, so this returns the calling thread's manager for
            // the default style set.
            get { return StyleManager.FromName(null); }
        }

        /// <summary>
        /// Gets or sets the name of the default style set.
        /// </summary>
        public static string DefaultStyleSetName
        {
            get
            {
                return defaultStyleName;
            }
            set
            {
                // Only a real change of name bumps the version, so setting the same value does
                // nothing. The event is raised after the lock is released, as the GlobalStyleLock
                // rule requires.
                bool raiseEvent = false;
                lock (GlobalStyleLock)
                {
                    if (false == StyleUtilities.AreEqual(value, defaultStyleName))
                    {
                        defaultStyleName = value;
                        globalStyleVersion++;
                        raiseEvent = true;
                    }
                }

                if (raiseEvent)
                {
                    OnStyleChanged(new StyleChangedEventArgs());
                }
            }
        }

        internal static bool HasApplicationStyleChanged
        {
            get
            {
                // True when this thread's clone is older than the global state. A thread that has
                // never synced holds 0 and sees true.
                return globalStyleVersion != threadStyleVersion;
            }
        }

        internal static int LoadedAssemblyVersion
        {
            get
            {
                return loadedAssemblyVersion;
            }
        }

        private Hashtable RoleTable
        {
            get
            {
                // Double-checked creation: the outer test keeps the common path free of locking.
                if (this.roleTable == null)
                {
                    lock (InstanceStyleLock)
                    {
                        if (this.roleTable == null)
                        {
                            this.roleTable = StyleUtilities.CreateHashtable(20, 0.8f);
                        }
                    }
                }

                return this.roleTable;
            }
        }

        private static Hashtable StyleManagers
        {
            get
            {
                // No lock is needed because the table belongs to the current thread.
                if (StyleManager.styleManagers == null)
                {
                    StyleManager.styleManagers = StyleUtilities.CreateHashtable(3, 0.1f);
                }
                return StyleManager.styleManagers;
            }
        }

        private StyleSetInfo StyleSetInfo
        {
            get
            {
                // Reading the style set first refreshes it against the thread's library, so
                // callers never get a set from an older version.
                this.VerifyStyleSetInfo();
                return this.styleSet;
            }
        }


        internal int StyleVersion
        {
            get
            {
                // Sums the instance's thread version and the current global version, so a change
                // to either moves the result. For example 3 + 4 gives 7, and after a global bump
                // it gives 3 + 5 = 8.
                return this.styleVersion + globalStyleVersion;
            }
        }

        /// <summary>
        /// Returns an integer value that represents the state of this <see cref="StyleManager"/> instance; the version changes whenever the state of the <see cref="StyleManager"/> (or the <see cref="StyleLibraryInfo"/> to which is applies) changes.
        /// </summary>
        public int Version
        {
            get { return this.StyleVersion; }
        }

        #endregion Static Methods and Properties

        #region Methods

        /// <summary>
        /// Returns a copy of the global library with its default style set aligned to
        /// defaultStyleName. If that name exists in the library it becomes the default. If the name
        /// is non-empty but absent, the default is cleared; if it is null or empty and absent, the
        /// clone keeps its own default. With no library loaded, a new empty StyleLibraryInfo is
        /// returned.
        /// </summary>
        internal static StyleLibraryInfo CloneGlobalStyleLibraryInfo()
        {
            StyleLibraryInfo library;
            lock (StyleManager.GlobalStyleLock)
            {
                if (globalStyleLibrary != null)
                {
                    library = globalStyleLibrary.Clone();
                    if (library.HasStyleSet(defaultStyleName))
                    {
                        library.DefaultStyleSet = StyleManager.defaultStyleName;
                    }
                    else if (defaultStyleName != null && defaultStyleName.Length > 0)
                    {
                        library.DefaultStyleSet = null;
                    }
                }
                else
                {
                    library = new StyleLibraryInfo();
                }
            }

            return library;
        }

        internal ComponentStyleInfo CreateComponentStyleInfo(ComponentRole componentRole)
        {
            // Goes through the per-component cache, so repeated calls for one component name on
            // this manager return the same merged info until the next version change.
            StyleManager.ComponentStyleCache coboInfo = this.GetComponentStyleCache(componentRole.Name);

            return coboInfo.MergedInfo;
        }

        /// <summary>
        /// Merges the component's style from the resolved set and then from each set it is based
        /// on, following GetBasedOnStyleSet until null. At each level the component entry is merged
        /// first and then the set itself. StyleSetInfo.Empty gives a fresh info marked
        /// ResolutionOrder.ControlOnly instead of a merge. The entry is stored in
        /// componentStyleTable; its caller here invokes it under InstanceStyleLock.
        /// </summary>
        private StyleManager.ComponentStyleCache CreateComponentStyleCache(string componentName)
        {
            StyleSetInfo set = this.StyleSetInfo;
            ComponentStyleInfo styleInfo;

            if (set != null)
            {
                styleInfo = new ComponentStyleInfo();

                if (set != StyleSetInfo.Empty)
                {
                    StyleLibraryInfo owner = set.Owner;

                    // The walk ends at a set with no base; each pass adds that level's settings to
                    // the one accumulating info.
                    while (set != null)
                    {
                        ComponentStyleInfo info = set.GetComponentStyle(componentName);
                        styleInfo.Merge(info);
                        styleInfo.Merge(set);
                        set = set.GetBasedOnStyleSet();
                    }
                }
                else
                {
                    styleInfo.ResolutionOrder = ResolutionOrder.ControlOnly;
                }
            }
            else
            {
                styleInfo = ComponentStyleInfo.Empty;
            }

            StyleManager.ComponentStyleCache result = new StyleManager.ComponentStyleCache(componentName, styleInfo);
            this.componentStyleTable[componentName] = result;
            return result;
        }

        /// <summary>
        /// Same chain walk as for components, but it merges only the named shared object from each
        /// set. A null or empty set gives SharedObjectStyleInfo.Empty, and the caller stores the
        /// entry under InstanceStyleLock.
        /// </summary>
        private StyleManager.SharedObjectCache CreateSharedObjectCache(string sharedObjectName)
        {
            StyleSetInfo set = this.StyleSetInfo;
            SharedObjectStyleInfo styleInfo;

            if (set != null && false == this.StyleSetInfo.IsEmpty)
            {
                styleInfo = new SharedObjectStyleInfo();

                StyleLibraryInfo owner = set.Owner;
               
                while (set != null)
                {
                    SharedObjectStyleInfo info = set.GetSharedObject(sharedObjectName);
                    styleInfo.Merge(info);
                    set = set.GetBasedOnStyleSet();
                }
            }
            else
                styleInfo = SharedObjectStyleInfo.Empty;

            StyleManager.SharedObjectCache result = new StyleManager.SharedObjectCache(sharedObjectName, styleInfo);
            this.sharedObjectTable[sharedObjectName] = result;
            return result;
        }

        /// <summary>
        /// Maps simpleType names in the embedded schema to the types whose member names fill them
        /// when GetSchema is asked for enum values. Each entry is an enum except Cursors, which
        /// GetSchema reads as a list of static Cursor properties.
        /// </summary>
        private static Hashtable CreateEnumReplacementTable()
        {
            Hashtable enumReplacementTable = new System.Collections.Hashtable();
            enumReplacementTable["gradientAlignmentEnum"] = typeof(GradientAlignment);
            enumReplacementTable["gradientStyleEnum"] = typeof(GradientStyle);
            enumReplacementTable["backHatchStyleEnum"] = typeof(BackHatchStyle);
            enumReplacementTable["imageBackgroundOriginEnum"] = typeof(ImageBackgroundOrigin);
            enumReplacementTable["imageBackgroundStyleEnum"] = typeof(ImageBackgroundStyle);
            enumReplacementTable["textTrimmingEnum"] = typeof(TextTrimming);
            enumReplacementTable["alphaEnum"] = typeof(Alpha);
            enumReplacementTable["defaultablBoolEnum"] = typeof(DefaultableBoolean);
            enumReplacementTable["vAlignEnum"] = typeof(VAlign);
            enumReplacementTable["hAlignEnum"] = typeof(HAlign);
            enumReplacementTable["roleStateEnum"] = typeof(RoleState);
            enumReplacementTable["viewStyleEnum"] = typeof(ViewStyle);
            enumReplacementTable["resolutionOrderEnum"] = typeof(ResolutionOrder);
            enumReplacementTable["borderStyleEnum"] = typeof(UIElementBorderStyle);
            enumReplacementTable["buttonStyleEnum"] = typeof(Infragistics.Win.UIElementButtonStyle);
            enumReplacementTable["cursorEnum"] = typeof(Cursors); // need special processing

            enumReplacementTable["headerStyleEnum"] = typeof(Infragistics.Win.HeaderStyle);

            return enumReplacementTable;
        }

        /// <summary>
        /// Walks every set in the based-on chain and, inside each set, the role and all its
        /// ancestors from roleHierarchy, OR-ing the state and property flags of each non-empty
        /// style found. For role B with parent A, in a set based on one other set, that is four
        /// lookups. The combined flags, the role name and the starting set then go to
        /// CreateMergedStyleInfo with all categories. A null or empty role gives StyleInfo.Empty.
        /// </summary>
        internal StyleInfo CreateStyleInfo(UIRole role)
        {
            if (role != null && false == role.IsEmpty)
            {
                StyleSetInfo set = this.StyleSetInfo;
                if (set != null)
                {
                    StyleSetInfo baseSet = set;
                    StyleLibraryInfo owner = set.Owner;

                    RoleState comboState = RoleState.None;
                    StyleProperty comboProp = StyleProperty.None;

                    while (set != null)
                    {
                        string roleName = role.Name;
                        while (roleName != null)
                        {
                            StyleInfo info = set.GetStyle(roleName);
                            if (info != null && false == info.IsEmpty)
                            {
                                comboState |= info.StateFlags;
                                comboProp |= info.PropertyFlags;
                            }

                            // Null ends the inner walk; it comes back for a role with no
                            // registered parent.
                            roleName = GetParentRole(roleName);
                        }

                        set = set.GetBasedOnStyleSet();
                    }

                    return CreateMergedStyleInfo(role.Name, baseSet, comboState, comboProp, StyleMergeCategories.All);
                }
            }

            return StyleInfo.Empty;
        }

        /// <summary>
        /// Static form for a known set and state, with no property flags passed.
        /// </summary>
        internal static StyleInfo CreateStyleInfo(string roleName, StyleSetInfo styleSet, RoleState state, StyleMergeCategories categories)
        {
            return CreateMergedStyleInfo(roleName, styleSet, state, StyleProperty.None, categories);
        }

        /// <summary>
        /// Called by the designer when a user is working with a style_library authoring document;
        /// this allows the StyleManager to properly use the style_set croresponding to the current
        /// designer selection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void EnableDesignerDefaultStyleSetName()
        {
            lock (GlobalStyleLock)
            {
                StyleManager.useDesignerDefaultStyleSetName = true;
            }
        }

        /// <summary>
        /// Returns a StyleManager.
        /// </summary>
        /// <param name="styleName">Name of style registered with this StyleManager</param>
        public static StyleManager FromName(string styleName)
        {
            // Null and empty both select the default manager. Any other name keys its own manager,
            // created on first request and reused by this thread afterwards.
            if (styleName == null || styleName.Length == 0)
            {
                styleName = StyleManager.DefaultStyleNameId;
            }

            StyleManager sm;
            if (StyleManager.StyleManagers.ContainsKey(styleName))
            {
                sm = (StyleManager)StyleManager.StyleManagers[styleName];
            }
            else
            {
                sm = new StyleManager(styleName);
                StyleManager.StyleManagers.Add(styleName, sm);
            }
            return sm;
        }

        /// <summary>
        /// Picks the manager for a component. No component gives the default manager, and a
        /// disabled one gets the manager with styling turned off. An enabled one gets the manager
        /// named by its resolved style set, or the default manager when no name resolves, since the
        /// default set is not requested as a fallback here.
        /// </summary>
        public static StyleManager FromComponentRole(ComponentRole component)
        {
            string styleName = null;
            if (null != component)
            {
                if (component.Enabled)
                {
                    SyncThreadStyleInfo();
                    styleName = GetResolvedStyleSetName(component, false);
                }
                else
                {
                    styleName = StyleManager.DisabledStyleNameId;
                }
            }
            return StyleManager.FromName(styleName);
        }

        /// <summary>
        /// Reads one custom property of a component, parsed from the merged component style and
        /// memoised for the current manager version.
        /// </summary>
        public object GetComponentPropertyValue(string componentRoleName, string propertyName)
        {
            StyleManager.ComponentStyleCache info = this.GetComponentStyleCache(componentRoleName);
            return info.GetProperty(propertyName);
        }

        /// <summary>
        /// The value is looked up by shared object name; componentRole must be non-null.
        /// </summary>
        public object GetSharedObjectPropertyValue(ComponentRole componentRole, string sharedObjectName, string propertyName)
        {
            if (null == componentRole)
                throw new ArgumentNullException("componentRole");

            StyleManager.SharedObjectCache info = this.GetSharedObjectCache(sharedObjectName);
            return info.GetProperty(propertyName);
        }

        /// <summary>
        /// VerifyStyleSetInfo runs first so a stale table is cleared before the lookup. The entry
        /// is then built with a double check, so concurrent callers create it once.
        /// </summary>
        private StyleManager.ComponentStyleCache GetComponentStyleCache(string componentName)
        {
            this.VerifyStyleSetInfo();

            if (false == this.componentStyleTable.ContainsKey(componentName))
            {
                lock (this.InstanceStyleLock)
                {
                    if (false == this.componentStyleTable.ContainsKey(componentName))
                    {
                        this.CreateComponentStyleCache(componentName);
                    }
                }
            }

            return (StyleManager.ComponentStyleCache)this.componentStyleTable[componentName];
        }

        /// <summary>
        /// Chooses the fallback set from this thread's library: the designer name when enabled and
        /// present, else defaultStyleName if present, else the library's first set. Returns null
        /// when the thread has no library or the library has no sets. It reads threadStyleLibrary,
        /// so the calling thread must already be synced for the result to be current.
        /// </summary>
        private static StyleSetInfo GetDefaultStyleSetInfo()
        {
            StyleSetInfo defaultStyleSet = null;
            if (threadStyleLibrary != null)
            {
                if (null == defaultStyleSet && useDesignerDefaultStyleSetName && designerDefaultStyleSetName != null &&
                    threadStyleLibrary.HasStyleSet(designerDefaultStyleSetName))
                {
                    defaultStyleSet = threadStyleLibrary.GetStyleSet(designerDefaultStyleSetName);
                }

                if (null == defaultStyleSet && threadStyleLibrary.HasStyleSet(defaultStyleName))
                {
                    defaultStyleSet = threadStyleLibrary.GetStyleSet(defaultStyleName);
                }
                if (defaultStyleSet == null && threadStyleLibrary.StyleSetCount > 0)
                {
                    defaultStyleSet = threadStyleLibrary.GetStyleSet(0);
                }
            }

            return defaultStyleSet;
        }

        /// <summary>
        /// Same pattern as GetComponentStyleCache, except that a null name skips creating an entry.
        /// </summary>
        private StyleManager.SharedObjectCache GetSharedObjectCache(string sharedObjectName)
        {
            this.VerifyStyleSetInfo();

            if (null != sharedObjectName && false == this.sharedObjectTable.ContainsKey(sharedObjectName))
            {
                lock (this.InstanceStyleLock)
                {
                    if (false == this.sharedObjectTable.ContainsKey(sharedObjectName))
                    {
                        this.CreateSharedObjectCache(sharedObjectName);
                    }
                }
            }

            return (StyleManager.SharedObjectCache)this.sharedObjectTable[sharedObjectName];
        }

        /// <summary>
        /// Each registry read first drains queued assemblies, so definitions from newly loaded
        /// assemblies are visible. A component with no registered properties gives null.
        /// </summary>
        internal static AppStyleProperty[] GetComponentProperties(string componentRoleName)
        {
            ProcessLoadedAssemblies();

            return (AppStyleProperty[])((Hashtable)registeredComponentProps)[componentRoleName];
        }

        /// <summary>
        /// Returns null for a role with no registered parent, which ends the ancestor walk in
        /// CreateStyleInfo.
        /// </summary>
        private static string GetParentRole(string role)
        {
            ProcessLoadedAssemblies();

            return (string)((Hashtable)roleHierarchy)[role];
        }

        /// <summary>
        /// Returns the cached UIRole for a name, creating it once per name and manager. Every name
        /// becomes the empty string in two cases: a library has been used and this is the disabled
        /// manager, or no library has been used and the set is empty. All such requests then share
        /// one role.
        /// </summary>
        public UIRole GetRole(ComponentRole componentRole, string roleName)
        {
            if (null == componentRole)
                throw new ArgumentNullException("componentRole");
            if (roleName == null)
                throw new ArgumentNullException("roleName");

            if (styleInfoUsed)
            {
                if (isStylingDisabled)
                {
                    roleName = string.Empty;
                }
            }
            else
            {
                StyleSetInfo info = this.StyleSetInfo;
                if (info != null && info.IsEmpty)
                {
                    roleName = string.Empty;
                }
            }

            UIRole role = this.RoleTable[roleName] as UIRole;
            if (null == role)
            {
                lock (this.InstanceStyleLock)
                {
                    // Re-checked under the lock so two threads asking for the same name at once
                    // end up with the same UIRole.
                    if (this.RoleTable[roleName] == null)
                    {
                        this.RoleTable[roleName] = role = new UIRole(roleName, this);
                    }
                    else
                    {
                        role = (UIRole)this.RoleTable[roleName];
                    }
                }
            }
            return role;
        }

        /// <summary>
        /// Loads the XSD embedded next to StyleManager and returns it as an XmlSchema, or null when
        /// the resource is absent. With includeEnumValues, each xsd:restriction whose parent
        /// simpleType is named in the replacement table is swapped for a new restriction on
        /// xsd:string that lists the allowed names. Whitespace is kept and copied, so the rewritten
        /// document keeps its indentation.
        /// </summary>
        public static System.Xml.Schema.XmlSchema GetSchema(bool includeEnumValues)
        {
            System.Type styleManagerType = typeof(StyleManager);
            Stream initialStream = styleManagerType.Module.Assembly.GetManifestResourceStream(styleManagerType, "StyleSchema.xml");
            Stream processingStream = null;
            if (initialStream == null)
                return null;

            try
            {
                Stream resultStream;
                if (includeEnumValues)
                {
                    Hashtable enumReplacementTable = CreateEnumReplacementTable();
                    XmlDocument doc = new System.Xml.XmlDocument();
                    doc.PreserveWhitespace = true;
                    doc.Load(initialStream);

                    // GetElementsByTagName matches the qualified name, so this lookup relies on
                    // the schema writing its elements with the xsd prefix.
                    XmlNodeList restrictionNodes = doc.GetElementsByTagName("xsd:restriction");
                    for (int i = 0; i < restrictionNodes.Count; i++)
                    {
                        XmlNode parent = restrictionNodes[i].ParentNode;
                        XmlNode restrictionNode = restrictionNodes[i];

                        XmlAttribute nameAttr = parent.Attributes != null ? parent.Attributes["name"] : null;
                        if (parent.LocalName == "simpleType" && nameAttr != null && enumReplacementTable.Contains(nameAttr.Value))
                        {
                            Type type = (Type)enumReplacementTable[nameAttr.Value];
                            string[] nameArray;
                            if (type.IsEnum)
                            {
                                nameArray = Enum.GetNames(type);
                            }
                            else if (type == typeof(Cursors))
                            {
                                ArrayList list = new ArrayList();

                                // Cursors is not an enum; its public static properties of type
                                // Cursor supply the names instead.
                                PropertyInfo[] properties = properties = typeof(Cursors).GetProperties(BindingFlags.Static | BindingFlags.Public);
                                foreach (PropertyInfo info in properties)
                                {
                                    if (info.PropertyType == typeof(Cursor))
                                        list.Add(info.Name);
                                }

                                nameArray = (string[])list.ToArray(typeof(string));
                            }
                            else
                            {
                                nameArray = null;
                            }

                            if (nameArray != null)
                            {
                                XmlElement newRestrictionElement = doc.CreateElement("xsd", "restriction", "http://www.w3.org/2001/XMLSchema");
                                XmlAttribute baseAttr = doc.CreateAttribute("base");
                                baseAttr.Value = "xsd:string";
                                newRestrictionElement.Attributes.Append(baseAttr);

                                XmlWhitespace whitespaceSibling = null;
                                // The whitespace before the old restriction, plus one tab, indents
                                // each new enumeration one level deeper. Without a preceding
                                // whitespace node, a bare newline is used.
                                if (restrictionNode.PreviousSibling is XmlWhitespace)
                                {
                                    whitespaceSibling = restrictionNode.PreviousSibling.CloneNode(false) as XmlWhitespace;
                                    whitespaceSibling.Value += '\t';
                                }
                                else
                                {
                                    whitespaceSibling = doc.CreateWhitespace(Environment.NewLine);
                                }

                                // Add each enum value
                                foreach (string name in nameArray)
                                {
                                    XmlElement enumValueElement = doc.CreateElement("xsd", "enumeration", "http://www.w3.org/2001/XMLSchema");
                                    XmlAttribute valueAttr = doc.CreateAttribute("value");
                                    valueAttr.Value = name;
                                    enumValueElement.Attributes.Append(valueAttr);

                                    // Each enumeration gets its own clone of the whitespace,
                                    // because a node can have only one parent.
                                    newRestrictionElement.AppendChild(whitespaceSibling.Clone() as XmlWhitespace);
                                    newRestrictionElement.AppendChild(enumValueElement);
                                }

                                // The trailing whitespace, also extended by a tab, goes last so it
                                // sits before the closing tag of the new restriction.
                                if (restrictionNode.NextSibling is XmlWhitespace)
                                {
                                    whitespaceSibling = restrictionNode.NextSibling.CloneNode(false) as XmlWhitespace;
                                    whitespaceSibling.Value += '\t';
                                }
                                else
                                {
                                    whitespaceSibling = doc.CreateWhitespace(Environment.NewLine);
                                }
                                newRestrictionElement.AppendChild(whitespaceSibling);
                                // Replacing the node rather than editing it drops all children of
                                // the old restriction.
                                parent.ReplaceChild(newRestrictionElement, restrictionNode);
                            }
                        }
                    }

                    // The edited document is saved to memory and rewound so XmlSchema.Read parses
                    // the modified text.
                    processingStream = new MemoryStream();
                    doc.Save(processingStream);
                    processingStream.Position = 0;
                    resultStream = processingStream;
                }
                else
                {
                    resultStream = initialStream;
                }

                return System.Xml.Schema.XmlSchema.Read(resultStream, null);
            }
            finally
            {
                // Both streams are closed whether reading the schema succeeds or throws.
                if (processingStream != null)
                    processingStream.Close();

                if (initialStream != null)
                    initialStream.Close();
            }
        }

        /// <summary>
        /// Drains queued assemblies, then looks up the shared object's property definitions; a null
        /// name gives null.
        /// </summary>
        internal static AppStyleProperty[] GetSharedObjectProperties(string sharedObjectName)
        {
            ProcessLoadedAssemblies();

            Hashtable propTable = (Hashtable)registeredSharedObjProps;

            if (sharedObjectName == null)
            {
                return null;
            }

            return (AppStyleProperty[])propTable[sharedObjectName];
        }

        /// <summary>
        /// Resolution order: the component's own StyleSetName if the thread library has it, then
        /// the library's target set for the component's name, then the default set from
        /// GetDefaultStyleSetInfo. That last step runs only when includeDefaultStyleSetName is
        /// true. Without a library the result is null.
        /// </summary>
        internal static string GetResolvedStyleSetName(ComponentRole component, bool includeDefaultStyleSetName)
        {
            string styleSetName = null;
            StyleManager.SyncThreadStyleInfo();

            if (threadStyleLibrary != null)
            {
                if (threadStyleLibrary.HasStyleSet(component.StyleSetName))
                {
                    styleSetName = component.StyleSetName;
                }
                else
                {
                    styleSetName = threadStyleLibrary.GetTargetStyleSet(component.Name);
                }

                if (styleSetName == null)
                {
                    if (includeDefaultStyleSetName)
                    {
                        StyleSetInfo defaultStyleSet = GetDefaultStyleSetInfo();
                        styleSetName = defaultStyleSet != null ? defaultStyleSet.Name : null;
                    }
                }
            }

            return styleSetName;
        }

        private static void HookAssemblyLoad()
        {
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(OnAssemblyLoaded);
        }

        /// <summary>
        /// Bitwise test that every requested flag is registered for the role. Asking for two flags
        /// when the role registers only one gives false. An unregistered role counts as 0, so only
        /// a request with no flags passes.
        /// </summary>
        internal static bool IsPropertySupported(string roleName, SupportedRoleProperties property)
        {
            ProcessLoadedAssemblies();

            object value = ((Hashtable)supportedRoleProps)[roleName];
            SupportedRoleProperties supportedProperties = (SupportedRoleProperties)(value != null ? (SupportedRoleProperties)value : 0);

            return property == (property & supportedProperties);
        }

        /// <summary>
        /// Same bitwise test for component-level flags.
        /// </summary>
        internal static bool IsPropertySupported(string componentName, SupportedComponentProperties property)
        {
            ProcessLoadedAssemblies();

            object value = ((Hashtable)supportedComponentProps)[componentName];
            SupportedComponentProperties supportedProperties = (SupportedComponentProperties)(value != null ? (SupportedComponentProperties)value : 0);

            return property == (property & supportedProperties);
        }

        /// <summary>
        /// The overloads all end in Load(Stream, bool); the file variants open the file read-only
        /// and close it after parsing.
        /// </summary>
        public static void Load(string fileName)
        {
            StyleManager.Load(fileName, StyleManager.ValidateOnLoad);
        }

        public static void Load(string fileName, bool validate)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                StyleManager.Load(stream, validate);
            }
        }

        public static void Load(Stream stream)
        {
            StyleManager.Load(stream, StyleManager.ValidateOnLoad);
        }

        /// <summary>
        /// Parses the stream into a new library, using ValidateAndDiscard when validation is
        /// requested. It clears the new library's cached objects and installs it through
        /// LoadHelper. If parsing throws, LoadHelper is never reached and the current library
        /// stays.
        /// </summary>
        public static void Load(Stream stream, bool validate)
        {
            StyleLoadOption options = validate ? StyleLoadOption.ValidateAndDiscard : StyleLoadOption.None;
            StyleLibraryInfo newStyleSetInformation = new StyleLibraryInfo(stream, options);
            newStyleSetInformation.ClearCachedObjects();
            LoadHelper(newStyleSetInformation);
        }

        /// <summary>
        /// Swaps the global library under GlobalStyleLock, bumps the global version and takes the
        /// default style set name from the new library, or null. The old library is disposed after
        /// the swap. Passing the library already installed changes nothing and raises no event.
        /// </summary>
        internal static void LoadHelper(StyleLibraryInfo newStyleLibrary)
        {
            bool raiseEvent = true;
            lock (StyleManager.GlobalStyleLock)
            {
                if (newStyleLibrary != StyleManager.globalStyleLibrary)
                {
                    // We only flip the flag when StyleLibraryInfo is non-null;
                    // this allows us to be lazy in the code calling this method.
                    // On reset we basically will just end up calling this with null anyway.
                    if (newStyleLibrary != null)
                    {
                        StyleManager.styleInfoUsed = true;
                    }

                    globalStyleVersion++;
                    StyleLibraryInfo library = StyleManager.globalStyleLibrary;
                    StyleManager.globalStyleLibrary = newStyleLibrary;
                    // Loading a library replaces any name set earlier through DefaultStyleSetName
                    // with the library's own default.
                    StyleManager.defaultStyleName = newStyleLibrary != null ? newStyleLibrary.DefaultStyleSet : null;
                    
                    if (library != null)
                    {
                        library.Dispose();
                    }
                }
                else
                {
                    raiseEvent = false;
                }
            }

            if (raiseEvent)
            {
                OnStyleChanged(new StyleChangedEventArgs());
            }
        }

        /// <summary>
        /// Notifies all controls about control management change (theme change is same as a version change).
        /// </summary>
        internal static void NotifyThemeChanged()
        {
            // The version bump makes every thread clone again and every manager rebuild its
            // caches; StyleChanged is then raised outside the lock.
            lock (GlobalStyleLock)
            {
                globalStyleVersion++;
            }

            OnStyleChanged(new StyleChangedEventArgs());
        }

        /// <summary>
        /// The unlocked pre-check keeps repeat calls cheap. The re-check under the lock lets only
        /// one caller bump the version and raise the event.
        /// </summary>
        internal static void NotifyStyleInfoUsed()
        {
            if (styleInfoUsed == false)
            {
                bool raiseEvent = false;
                lock (GlobalStyleLock)
                {
                    if (styleInfoUsed == false)
                    {
                        styleInfoUsed = true;
                        globalStyleVersion++;
                        raiseEvent = true;
                    }
                }

                if (raiseEvent)
                {
                    OnStyleChanged(new StyleChangedEventArgs());
                }
            }
        }

        /// <summary>
        /// Runs on whichever thread loads the assembly, so it only queues it; scanning waits for
        /// the next style query.
        /// </summary>
        private static void OnAssemblyLoaded(object sender, AssemblyLoadEventArgs e)
        {
            StyleManager.OnAssemblyLoaded(e.LoadedAssembly);
        }

        private static void OnAssemblyLoaded(Assembly loadedAssembly)
        {
            try
            {
                Monitor.Enter(AssemblyLoadSyncObject);
                assemblyList.Add(loadedAssembly);
                loadedAssemblyVersion++;
            }
            finally
            {
                Monitor.Exit(AssemblyLoadSyncObject);
            }
        }

        private static void ProcessLoadedAssemblies()
        {
            // This is a fast check to do - especially important
            // because every style query goes through here.
            if (lastProcessedAssemblyVersion != loadedAssemblyVersion)
            {
                StyleManager.ProcessLoadedAssembliesImpl();
            }
        }

        /// <summary>
        /// Snapshots the queue and marks it processed under the load lock, then scans outside that
        /// lock. Metadata found is applied to copies of each registry table, and each copy is
        /// published with Interlocked.Exchange. Readers therefore see either the old or the new
        /// table, never a half-built one.
        /// </summary>
        private static void ProcessLoadedAssembliesImpl()
        {
            Assembly[] assemblyArray;
            try
            {
                Monitor.Enter(AssemblyLoadSyncObject);
                assemblyArray = new Assembly[assemblyList.Count];
                assemblyList.CopyTo(assemblyArray);
                assemblyList.Clear();

                // Recording the version together with the drain means an assembly queued after
                // this point leaves the versions unequal and is picked up on the next pass.
                lastProcessedAssemblyVersion = loadedAssemblyVersion;
            }
            finally
            {
                Monitor.Exit(AssemblyLoadSyncObject);
            }

            ArrayList assemblyInfoTypes = new ArrayList();
            int assemblyCount = assemblyArray.Length;
            for (int i = 0; i < assemblyCount; i++)
            {
                StyleUtilities.GetAssemblyInfoTypes(assemblyInfoTypes, assemblyArray[i]);
            }

            int styleCount = assemblyInfoTypes.Count;
            // Assemblies without style metadata change nothing and raise no event.
            if (styleCount > 0)
            {
                System.Type[] infoTypes = (System.Type[])assemblyInfoTypes.ToArray(typeof(System.Type));
                Infragistics.Win.AppStyling.Definitions.AssemblyStyleInfo[] styles = StyleUtilities.CreateAssemblyStyleInfos(infoTypes);

                lock (AssemblyProcessSyncObject)
                {
                    Hashtable newRoleHierarchy = (Hashtable)((Hashtable)StyleManager.roleHierarchy).Clone();
                    StyleUtilities.UpdateRoleHierarchy(newRoleHierarchy, styles);
                    Interlocked.Exchange(ref StyleManager.roleHierarchy, newRoleHierarchy);

                    Hashtable newComponentProperties = (Hashtable)((Hashtable)StyleManager.supportedComponentProps).Clone();
                    StyleUtilities.UpdateSupportedCompProps(newComponentProperties, styles);
                    Interlocked.Exchange(ref StyleManager.supportedComponentProps, newComponentProperties);

                    Hashtable newRoleProperties = (Hashtable)((Hashtable)StyleManager.supportedRoleProps).Clone();
                    StyleUtilities.UpdateSupportedRoleProps(newRoleProperties, styles);
                    Interlocked.Exchange(ref StyleManager.supportedRoleProps, newRoleProperties);

                    Hashtable newCustomProperties = (Hashtable)((Hashtable)StyleManager.registeredComponentProps).Clone();
                    StyleUtilities.UpdateCustomPropertyTable(newCustomProperties, styles);
                    Interlocked.Exchange(ref StyleManager.registeredComponentProps, newCustomProperties);

                    Hashtable newSOCustomProperties = (Hashtable)((Hashtable)StyleManager.registeredSharedObjProps).Clone();
                    StyleUtilities.UpdateSharedCustomPropertyTable(newSOCustomProperties, styles);
                    Interlocked.Exchange(ref StyleManager.registeredSharedObjProps, newSOCustomProperties);
                }

                // Raised outside both locks, after all tables are published, so handlers can query
                // the new data.
                AssemblyStyleInfoLoadedEventArgs args = new AssemblyStyleInfoLoadedEventArgs(styles);
                OnAssemblyStyleInfoLoaded(args);

                // Need to drain any newly loaded assemblies
                StyleManager.ProcessLoadedAssemblies();
            }
        }

        /// <summary>
        /// Passing null clears the global library and bumps the version, but leaves styleInfoUsed
        /// as it is. With no library loaded it does nothing.
        /// </summary>
        public static void Reset()
        {
            LoadHelper(null);
        }

        /// <summary>
        /// Provides a mechanism for the designer to set a DefaultStyleSetName that does not
        /// permanently replace the DefaultStyleSetName property of the StyleLibrary.
        /// </summary>
        /// <param name="defaultStyleSet">
        /// May be null, or the name of a StyleSet.
        /// </param>
        /// <param name="invokeStyleChange">
        /// If true and if the new name is different from the old, the StyleChanged event will
        /// fire.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetDesignerDefaultStyleSetName(string defaultStyleSet, bool invokeStyleChange)
        {
            // Compares the effective default set before and after the name change, using the
            // calling thread's library. The version is bumped and the event raised only when that
            // set really changes and invokeStyleChange is true. When designer names are not
            // enabled, both lookups match and no event fires.
            bool raiseStyleChanged = false;
            StyleSetInfo info1, info2;
            lock (StyleManager.GlobalStyleLock)
            {
                if (false == StyleUtilities.AreEqual(defaultStyleSet, designerDefaultStyleSetName))
                {
                    info1 = StyleManager.GetDefaultStyleSetInfo();
                    
                    designerDefaultStyleSetName = defaultStyleSet;

                    info2 = StyleManager.GetDefaultStyleSetInfo();

                    if (invokeStyleChange && info1 != info2)
                    {
                        ++globalStyleVersion;

                        raiseStyleChanged = true;
                    }
                }
            }

            if (raiseStyleChanged)
            {
                OnStyleChanged(new StyleChangedEventArgs());
            }
        }

        /// <summary>
        /// Double-checked refresh of this thread's clone. The unlocked check is the fast path, and
        /// the locked re-check keeps the clone and its version in step. The new version is stored
        /// with the clone, and the previous clone is disposed after being replaced. With no global
        /// library, the thread's library becomes null.
        /// </summary>
        private static void SyncThreadStyleInfo()
        {
            if (StyleManager.HasApplicationStyleChanged)
            {
                StyleLibraryInfo threadLibrary;
                lock (StyleManager.GlobalStyleLock)
                {
                    if (StyleManager.HasApplicationStyleChanged)
                    {
                        threadLibrary = StyleManager.threadStyleLibrary;
                        StyleManager.threadStyleVersion = StyleManager.globalStyleVersion;
                        if (StyleManager.globalStyleLibrary != null)
                        {
                            // A clone per thread lets this thread read without holding
                            // GlobalStyleLock while other threads load new libraries.
                            StyleManager.threadStyleLibrary = StyleManager.globalStyleLibrary.Clone();
                        }
                        else
                        {
                            StyleManager.threadStyleLibrary = null;
                        }
                        if (threadLibrary != null)
                        {
                            threadLibrary.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves this manager's style set for the current thread version: its own named set if
        /// the library has it, else the default set, else StyleSetInfo.Empty. The disabled manager
        /// always ends with Empty. All caches built for the previous version are cleared first.
        /// </summary>
        private void VerifyStyleSetInfo()
        {
            SyncThreadStyleInfo();

            if (this.styleSet == null || this.styleVersion != StyleManager.threadStyleVersion)
            {
                // If this.styleSet is null, it would have been cleared in a previous
                // call where threadStyleVersion didn't equal this.styleVersion, so
                // we can use a fairly quick check to avoid locking
                this.styleVersion = StyleManager.threadStyleVersion;
                this.componentStyleTable.Clear();
                this.sharedObjectTable.Clear();
                // The role table is cleared only when it holds the empty-name role, which GetRole
                // uses to collapse roles; named roles are kept.
                if (this.roleTable != null && this.roleTable.ContainsKey(string.Empty))
                {
                    this.roleTable.Clear();
                }

                StyleSetInfo set = null;
                if (null != StyleManager.threadStyleLibrary && isStylingDisabled == false)
                {
                    if (StyleManager.threadStyleLibrary.HasStyleSet(this.styleName))
                    {
                        set = StyleManager.threadStyleLibrary.GetStyleSet(this.styleName);
                    }

                    // A name that is not in the library falls back to the default set, so unknown
                    // names style like the default manager.
                    if (set == null)
                    {
                        set = StyleManager.GetDefaultStyleSetInfo();
                    }

                    this.styleSet = set;
                }
                else
                {
                    this.styleSet = null;
                }

                // Use the empty style set info. This prevents
                // the theme from being consulted when no style information has been
                // loaded. We do this to not screw up everyone else's app
                if (this.styleSet == null)
                {
                    this.styleSet = StyleSetInfo.Empty;
                }
            }
        }

        /// <summary>
        /// This API is meant for internal use.
        /// 
        /// When the AssemblyLoad event could not be hooked, this registers the assembly that defines
        /// the given type so that its style information is processed. Assemblies that have already
        /// been reviewed are skipped.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void VerifyStyleInformationRegistered(System.Type type)
        {
            if (type != null && hookedAssemblyLoad == false)
            {
                Assembly assembly = type.Assembly;
                // The hashtable makes this a one-time queue per assembly; later calls for types of
                // the same assembly do nothing.
                if (reviewedAssemblies.ContainsKey(assembly) == false)
                {
                    reviewedAssemblies.Add(assembly, null);
                    OnAssemblyLoaded(assembly);
                }
            }
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// The StyleChanged event is raised as a result of changes in the style library in use and/or changes to the style library's properties (e.g. DefaultStyleSetName). When this event fires, the <see cref="StyleManager.Version"/> will change as well as the version of the <see cref="UIRole"/> returned by <see cref="StyleManager.GetRole"/>.
        /// </summary>
        public static event StyleChangedEventHandler StyleChanged
        {
            // The custom accessors combine delegates under EventLock. Removing a handler that was
            // never added leaves the list unchanged.
            add
            {
                lock (EventLock)
                {
                    if (styleChangedDelegate == null)
                    {
                        styleChangedDelegate = value;
                    }
                    else
                    {
                        styleChangedDelegate += value;
                    }
                }
            }

            remove
            {
                lock (EventLock)
                {
                    if (styleChangedDelegate != null)
                    {
                        styleChangedDelegate = styleChangedDelegate - value;
                    }
                }
            }
        }

        /// <summary>
        /// Internal counterpart that lets other style code learn of metadata from newly scanned
        /// assemblies.
        /// </summary>
        internal static event AssemblyStyleInfoLoadedEventHandler AssemblyStyleInfoLoaded
        {
            add
            {
                lock (StyleManager.EventLock)
                {
                    if (assemblyStyleInfoLoadedDelegate == null)
                    {
                        assemblyStyleInfoLoadedDelegate = value;
                    }
                    else
                    {
                        assemblyStyleInfoLoadedDelegate += value;
                    }
                }
            }

            remove
            {
                lock (StyleManager.EventLock)
                {
                    if (assemblyStyleInfoLoadedDelegate != null)
                    {
                        assemblyStyleInfoLoadedDelegate = assemblyStyleInfoLoadedDelegate - value;
                    }
                }
            }
        }

        /// <summary>
        /// The delegate is copied to a local before the null test, so a concurrent unsubscribe
        /// can't clear it between test and call. The sender is null because the event is static.
        /// </summary>
        private static void OnStyleChanged(StyleChangedEventArgs e)
        {
            StyleChangedEventHandler ecev = styleChangedDelegate;
            if (ecev != null)
            {
                ecev(null, e);
            }
        }

        private static void OnAssemblyStyleInfoLoaded(AssemblyStyleInfoLoadedEventArgs e)
        {
            AssemblyStyleInfoLoadedEventHandler ecev = StyleManager.assemblyStyleInfoLoadedDelegate;
            if (ecev != null)
            {
                ecev(null, e);
            }
        }

        #endregion Events

        #region StyleCache

        /// <summary>
        /// Base for per-name caches that turn the raw string values in a merged style info into
        /// typed property values. The subclass's GetProperties supplies the definitions, and parsed
        /// results are memoised per property name.
        /// </summary>
        private abstract class PropertyInfoCache
        {
            private string name;
            private CustomPropertyInfo mergedInfo;
            private Hashtable parsedProperties;

            internal PropertyInfoCache(string name, CustomPropertyInfo mergedInfo)
            {
                this.name = name;
                this.mergedInfo = mergedInfo;
            }

            internal string Name
            {
                get
                {
                    return this.name;
                }
            }

            private CustomPropertyInfo MergedInfo
            {
                get
                {
                    return mergedInfo;
                }
            }

            private Hashtable ParsedProperties
            {
                get
                {
                    if (this.parsedProperties == null)
                    {
                        this.parsedProperties = StyleUtilities.CreateHashtable();
                    }
                    return this.parsedProperties;
                }
            }

            internal abstract AppStyleProperty[] GetProperties();

            /// <summary>
            /// Returns the memoised value when one exists, and otherwise parses the value now.
            /// </summary>
            internal object GetProperty(string propertyName)
            {
                object value;
                if (this.parsedProperties != null && this.parsedProperties.ContainsKey(propertyName))
                {
                    value = this.parsedProperties[propertyName];
                }
                else
                {
                    value = this.ParseProperty(propertyName);
                }

                return value;
            }

            /// <summary>
            /// Finds the property definition, reads the raw string from the merged info and
            /// converts it with the definition's resolved converter. A missing definition, a
            /// missing value or a converter that throws all give null. Results, null included, are
            /// memoised only when a definitions table exists, so a null caused by no registration
            /// is retried later, once new assemblies register properties.
            /// </summary>
            private object ParseProperty(string propertyName)
            {
                object result;
                AppStyleProperty[] properties = GetProperties();
                if (properties != null)
                {
                    string innerValue;
                    AppStyleProperty prop = StyleUtilities.FindProperty(propertyName, properties);
                    if (prop != null && this.mergedInfo.TryGetProperty(propertyName, out innerValue))
                    {
                        AppStylePropertyConverter converter = prop.ConverterResolved;
                        try
                        {
                            result = converter.ConvertFromString(prop, innerValue);
                        }
                        catch (Exception)
                        {
                            result = null;
                        }
                    }
                    else
                    {
                        result = null;
                    }

                    this.ParsedProperties[propertyName] = result;
                }
                else
                {
                    result = null;
                }

                return result;
            }
        }

        /// <summary>
        /// Keeps the merged info with its component-specific type for CreateComponentStyleInfo, and
        /// takes its definitions from the component registry.
        /// </summary>
        private class ComponentStyleCache : StyleManager.PropertyInfoCache
        {
            private ComponentStyleInfo mergedInfo;

            internal ComponentStyleCache(string name, ComponentStyleInfo mergedInfo)
                : base(name, mergedInfo)
            {
                this.mergedInfo = mergedInfo;
            }

            internal ComponentStyleInfo MergedInfo
            {
                get
                {
                    return this.mergedInfo;
                }
            }

            internal override AppStyleProperty[] GetProperties()
            {
                return StyleManager.GetComponentProperties(base.Name);
            }
        }

        /// <summary>
        /// Shared object counterpart of ComponentStyleCache, taking its definitions from the shared
        /// object registry.
        /// </summary>
        private class SharedObjectCache : StyleManager.PropertyInfoCache
        {
            private SharedObjectStyleInfo mergedInfo;

            internal SharedObjectCache(string name, SharedObjectStyleInfo mergedInfo)
                : base(name, mergedInfo)
            {
                this.mergedInfo = mergedInfo;
            }

            internal SharedObjectStyleInfo MergedInfo
            {
                get
                {
                    return this.mergedInfo;
                }
            }

            internal override AppStyleProperty[] GetProperties()
            {
                return StyleManager.GetSharedObjectProperties(base.Name);
            }
        }

        #endregion StyleCache
    }
}
