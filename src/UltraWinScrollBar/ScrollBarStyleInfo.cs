/*
 * Resolves and caches the style-dependent settings of one scroll bar element, and fills in the
 * appearance data for its parts. It combines the application style's component role, the element's
 * ScrollBarLook and ScrollBarInfo, and built-in view-style colors. Each resolved-property getter
 * first calls VerifyCache, which compares the role's current StyleManager and Version with the
 * pair remembered at the last check; on any change it drops both the per-property slot cache and
 * the per-part role cache. ResolveAppearance is the drawing entry point: it applies role and
 * view-style colors for the pressed or hot-tracked state, then the Office2007/Outlook2007 extras,
 * then hands the rest to ScrollBarLook. Every resolver writes a property only when it is still
 * unset and still requested, then clears its request bit, so the first writer wins.
 */
using System;
using System.Windows.Forms;
using base_Appearance = Infragistics.Win.Appearance;
using base_AppearancePropFlags = Infragistics.Win.AppearancePropFlags;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using ColorScheme = Infragistics.Win.Office2007ColorScheme;

namespace Infragistics.Win.UltraWinScrollBar
{
    /// <summary>
    /// The element is fixed at construction and the component role is read only once, in the
    /// constructor. A different role therefore takes a new instance, while style changes within the
    /// same role are picked up through VerifyCache.
    /// </summary>
    internal class ScrollBarStyleInfo
    {
        /// <summary>
        /// Slot indices into propertyCache, one per resolved property. PropertyCount (6) sizes the
        /// cache, so slots 0 to 5 are valid. A new resolved property needs its own new index, with
        /// PropertyCount raised to match.
        /// </summary>
        private const int ButtonStyleProperty = 0;
        private const int ArrowStyleProperty = 1;
        private const int MinMaxVisibleProperty = 2;
        private const int MinThumbWidthProperty = 3;
        private const int MinThumbHeightProperty = 4;
        private const int ViewStyleProperty = 5;
        private const int PropertyCount = 6;

        #region Private Members

        /// <summary>
        /// Source of Orientation, ScrollInfo, ScrollLook, Enabled and IsMouseOverElement for every
        /// resolution here. It must be non-null, because the constructor calls GetComponentRole on
        /// it straight away.
        /// </summary>
        private ScrollBarUIElement scrollBarElement;
        /// <summary>
        /// May be null, and every use checks for that. Without a role, resolution falls back to
        /// ResolutionOrder.ControlOnly, role lookups yield null, and the caches are never
        /// invalidated by style changes.
        /// </summary>
        private Infragistics.Win.AppStyling.ComponentRole componentRole;
        /// <summary>
        /// Manager seen at the last VerifyCache, compared by reference in IsCacheDirty to notice
        /// that the role now uses a different style manager.
        /// </summary>
        private Infragistics.Win.AppStyling.StyleManager styleManager;
        /// <summary>
        /// Version of that manager at the last check, or int.MinValue when there was no manager.
        /// With a null manager, IsCacheDirty compares only the references, so this value is not
        /// read then.
        /// </summary>
        private int styleManagerVersion;
        /// <summary>
        /// Lazily built array holding one UIRole per ScrollBarItem, indexed by the enum value and
        /// sized to the role-name list. VerifyCache sets it to null on a style change so that
        /// GetRole rebuilds it.
        /// </summary>
        private Infragistics.Win.AppStyling.UIRole[] roleCache;
		/// <summary>
		/// Holds one boxed resolved value per property slot. VerifyCache and ClearCachedValues both
		/// empty it.
		/// </summary>
		private StylePropertyCache propertyCache;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Only captures the role and sizes the slot cache. Nothing is resolved yet, so the first
        /// call to each getter computes and stores its value.
        /// </summary>
        internal ScrollBarStyleInfo(ScrollBarUIElement scrollBarElement)
        {
            this.scrollBarElement = scrollBarElement;
            // Read once here and kept for the lifetime of this object; a null result is allowed
            // and handled throughout.
            this.componentRole = scrollBarElement.GetComponentRole();
			this.propertyCache = new StylePropertyCache(ScrollBarStyleInfo.PropertyCount);
        }

        #endregion Constructor

        #region Private Properties

        /// <summary>
        /// True only when a role exists and either it now reports a different StyleManager
        /// instance, or the same non-null manager's Version has moved. On the first call
        /// styleManager is still null, so a role that has a manager reports dirty and VerifyCache
        /// records it. With no role this is always false.
        /// </summary>
        private bool IsCacheDirty
        {            
            get
            {
                return null != componentRole 
                    && ( componentRole.StyleManager != styleManager || ( null != styleManager && styleManagerVersion != styleManager.Version ) );
            }
        }

        /// <summary>
        /// Used by GetRoleName to decide whether role names must have Vertical rewritten to
        /// Horizontal.
        /// </summary>
        private bool IsVertical
        {
            get { return Orientation.Vertical == scrollBarElement.Orientation; }
        }

        #endregion Private Properties

        #region Internal Properties

        /// <summary>
        /// Read live from the element on every call, not cached. A change of orientation therefore
        /// does not empty any property slot, though role names already cached in roleCache keep
        /// their earlier orientation.
        /// </summary>
        internal Orientation Orientation
        {
            get { return scrollBarElement.Orientation; }
        }

        #endregion Internal Properties
        
        #region Public Properties

        /// <summary>
        /// Depends on the resolved view style as well as the ScrollBarButton role. Both values sit
        /// in slots that VerifyCache empties together, so they stay consistent after a style
        /// change.
        /// </summary>
        public UIElementButtonStyle ButtonStyleResolved
        {
            get
            {                
                // Runs before the slot is read, so a stale value from before a style change is
                // never returned.
                this.VerifyCache();

                object resolvedProp;
				// A miss means the slot was never filled or has been cleared. The computed value
				// is then stored boxed and unboxed on return.
				if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.ButtonStyleProperty, out resolvedProp))
                {
                    // GetRole is asked only when a role exists; otherwise no button role takes
                    // part in the calculation.
                    Infragistics.Win.AppStyling.UIRole buttonRole = null != componentRole ? this.GetRole( ScrollBarItem.ScrollBarButton ) : null;

					// The resolved view style is passed in here, so evaluating this property may
					// also fill the ViewStyleProperty slot.
					resolvedProp = ScrollBarInfo.GetButtonStyleResolved(scrollBarElement.ScrollInfo, this.componentRole, buttonRole, this.ViewStyleResolved);
					this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.ButtonStyleProperty, resolvedProp);
                }

                return (UIElementButtonStyle) resolvedProp;
            }
        }

        /// <summary>
        /// Arrow style depends only on the look and the component role, not on orientation, so one
        /// slot serves both directions.
        /// </summary>
        public ScrollBarArrowStyle ScrollBarArrowStyleResolved
        {
            get
            {                
                this.VerifyCache();

                object resolvedProp;
				if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.ArrowStyleProperty, out resolvedProp))
                {
                    // ScrollLook may be null here; it is passed as is, and the static resolver
                    // decides how to handle it.
                    resolvedProp = ScrollBarLook.GetScrollBarArrowStyleResolved( scrollBarElement.ScrollLook, this.componentRole );
					this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.ArrowStyleProperty, resolvedProp);
                }

                return (ScrollBarArrowStyle) resolvedProp;
            }            
        }

        /// <summary>
        /// Whether the min/max buttons are shown follows the same slot pattern: check the cache,
        /// resolve from look and role on a miss, store the result.
        /// </summary>
        public bool ShowMinMaxButtonsResolved
        {
            get
            {
                this.VerifyCache();

                object resolvedProp;
				if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.MinMaxVisibleProperty, out resolvedProp))
                {
                    // Result is boxed bool; the cast on return relies on the resolver producing a
                    // bool.
                    resolvedProp = ScrollBarLook.GetShowMinMaxButtonsResolved(scrollBarElement.ScrollLook, this.componentRole);
					this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.MinMaxVisibleProperty, resolvedProp);
                }

                return (bool)resolvedProp;
            }
        }

        /// <summary>
        /// Minimum thumb size along the horizontal axis. MinThumbExtentResolved uses it for
        /// horizontal bars.
        /// </summary>
        public int MinThumbWidthResolved
        {
            get
            {	                
                this.VerifyCache();

                object resolvedProp;
				if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.MinThumbWidthProperty, out resolvedProp))
                {
                    // Cached in its own slot, independent of the height slot, so asking for one
                    // never computes the other.
                    resolvedProp = ScrollBarLook.GetMinThumbWidthResolved(scrollBarElement.ScrollLook, this.componentRole);
					this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.MinThumbWidthProperty, resolvedProp);
                }

                return (int)resolvedProp;
            }
        }

        /// <summary>
        /// Minimum thumb size along the vertical axis. MinThumbExtentResolved uses it for vertical
        /// bars.
        /// </summary>
        public int MinThumbHeightResolved
        {
            get
            {                
                this.VerifyCache();

                object resolvedProp;
				if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.MinThumbHeightProperty, out resolvedProp))
                {
                    // Resolved from the same look and role as the width. Only the slot and the
                    // resolver method differ.
                    resolvedProp = ScrollBarLook.GetMinThumbHeightResolved(scrollBarElement.ScrollLook, this.componentRole);
					this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.MinThumbHeightProperty, resolvedProp);
                }

                return (int)resolvedProp;
            }
        }
 
        /// <summary>
        /// Picks the minimum along the thumb's direction of travel. For example, with
        /// MinThumbHeightResolved 8 and MinThumbWidthResolved 12, a vertical bar gives 8 and a
        /// horizontal bar gives 12. No slot of its own: each branch goes through the cached
        /// property it reads.
        /// </summary>
        public int MinThumbExtentResolved
        {
            get
            {                
				return this.Orientation == Orientation.Vertical ? this.MinThumbHeightResolved : this.MinThumbWidthResolved;
            }
        }

		/// <summary>
		/// Returns resolved ViewStyle of the UltraScrollBar. Returns ScrollBarViewStyle enum type.
		/// </summary>
        public ScrollBarViewStyle ViewStyleResolved
        {
            // Gathers four candidates and lets StyleUtilities.CalculateResolvedValue choose by
            // resolution order: the role's explicit value, the ScrollLook's ViewStyle, a Default
            // fallback, and a value taken from ScrollInfo.
            get
            {               
                // VerifyCache will dirty the property if the style has been changed
                this.VerifyCache();                

                // Check whether the resolved prop is already cached for this property
                object resolvedProp;
				if (!this.propertyCache.GetCachedProperty(ScrollBarStyleInfo.ViewStyleProperty, out resolvedProp))
                {
                    // Setup the variables content and calculate resolved prop
                    ScrollBarInfo scrollInfo = scrollBarElement.ScrollInfo;

                    // An explicit ScrollBar ViewStyle property set in the style takes precedence
                    // over anything derived from the role below.
                    object roleResolvedValue = null != this.componentRole ? this.componentRole.GetProperty( "ScrollBar", "ViewStyle" ) : null;
                    // With a role but no explicit value, the role's general ViewStyle is mapped
                    // instead. Without a role, roleResolvedValue stays null.
                    if ( null == roleResolvedValue && null != this.componentRole )
                    {
                        // For example, a role whose ViewStyle is Office2007 yields Outlook2007 for
                        // the scroll bar; any other role view style yields Default.
                        ViewStyle resolvedViewStyle = this.componentRole.ViewStyle;
                        if ( ViewStyle.Office2007 == resolvedViewStyle )
                        {
                            roleResolvedValue = ScrollBarViewStyle.Outlook2007;
                        }
                        else
                        {
                            roleResolvedValue = ScrollBarViewStyle.Default;
                        }
                    }

                    // Boxed so that a missing look can be passed on as null rather than as some
                    // enum value.
                    object diffResolvedValue = null != this.scrollBarElement.ScrollLook ? (object)this.scrollBarElement.ScrollLook.ViewStyle : null;
                    // Without a role, only the control-side values can count, so ControlOnly is
                    // used.
                    Infragistics.Win.AppStyling.ResolutionOrder resolutionOrder = null != this.componentRole
                        ? this.componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly;
                    ScrollBarViewStyle defaultValue = ScrollBarViewStyle.Default;
                    // A missing ScrollInfo, or one whose ViewStyle is Default, becomes Standard;
                    // any other value passes through unchanged. For example, ScrollInfo.ViewStyle
                    // Default gives Standard, while Office2007 gives Office2007.
                    ScrollBarViewStyle resolvedValue = ( null != scrollInfo && ScrollBarViewStyle.Default != (ScrollBarViewStyle)scrollInfo.ViewStyle )
                        ? (ScrollBarViewStyle)scrollInfo.ViewStyle : ScrollBarViewStyle.Standard;

                    // The outcome is cached below. Later calls skip all of this until VerifyCache
                    // or ClearCachedValues empties the slot.
                    resolvedProp = (ScrollBarViewStyle)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue( resolutionOrder, roleResolvedValue, diffResolvedValue, defaultValue, resolvedValue );

					this.propertyCache.CachePropertyValue(ScrollBarStyleInfo.ViewStyleProperty, resolvedProp);
                }

                return (ScrollBarViewStyle)resolvedProp;
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Empties every property slot but leaves roleCache and the remembered style manager and
        /// version alone. VerifyCache calls it and also drops the roles itself.
        /// </summary>
        public void ClearCachedValues()
        {
			this.propertyCache.ClearCachedPropertyValues();
		}
        #endregion Methods

        #region NAS 5.2 Extended UI Role

        #region GetResolutionOrder

        /// <summary>
        /// Supplies the before/after flags that ResolveAppearance checks before looking up any
        /// role. With no component role it reports ControlOnly.
        /// </summary>
        private Infragistics.Win.AppStyling.ResolutionOrderInfo GetResolutionOrder( )
        {
            if ( null == this.componentRole )
                return new Infragistics.Win.AppStyling.ResolutionOrderInfo( Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly );

            return this.componentRole.GetResolutionOrderInfo( );
        }

        #endregion // GetResolutionOrder

        #region VerifyCache

        /// <summary>
        /// Must run before any slot or role is read, which is why every getter and GetRole call it
        /// first.
        /// </summary>
        private void VerifyCache( )
        {
            // Compares against the remembered manager and version, so a clean cache costs only a
            // reference and an integer comparison.
            if ( this.IsCacheDirty )
            {
                // Roles come from the style manager, so a new manager or version can change them
                // just as it changes the property values.
                this.roleCache = null;
                this.ClearCachedValues( );

                // Recording the current manager and version makes IsCacheDirty false until the
                // next style change.
                this.styleManager = null != this.componentRole ? this.componentRole.StyleManager : null;
                this.styleManagerVersion = null != this.styleManager ? this.styleManager.Version : int.MinValue;
            }
        }

        #endregion // VerifyCache

        #region GetRole

        /// <summary>
        /// Returns the UIRole for a part, looking it up by name on first use and keeping it in
        /// roleCache. The index is the enum value, so GetRoleNames must list names in ScrollBarItem
        /// order; an item at or past the list length would fall outside the array. With no
        /// component role the result is null.
        /// </summary>
        internal Infragistics.Win.AppStyling.UIRole GetRole( ScrollBarItem item )
        {
            this.VerifyCache( );

            // Created after VerifyCache, so a cache dropped for a style change is rebuilt here
            // with fresh entries.
            if ( null == this.roleCache )
                this.roleCache = new Infragistics.Win.AppStyling.UIRole[ GetRoleNames( ).Length ];

            // For example, ScrollBarItem.ScrollBar maps to slot 0 and the name ScrollBarVertical,
            // as long as the enum order and the name list agree.
            int index = (int)item;

            // A null lookup result is not remembered as found, so the same lookup runs again on
            // the next call for that part.
            if ( null == this.roleCache[index] && null != componentRole )
            {
                string roleName = this.GetRoleName( item );

                // The name already reflects the current orientation. The role cached here keeps
                // that orientation until the cache is dropped.
                this.roleCache[index] = this.componentRole.GetRole( roleName );
            }

            return this.roleCache[index];
        }

        #endregion // GetRole

        #region GetRoleName

        /// <summary>
        /// Maps a part to its style role name for the current orientation. For a horizontal bar,
        /// every name containing Vertical is rewritten: ScrollBarVertical becomes
        /// ScrollBarHorizontal and ScrollBarMinButtonVertical becomes ScrollBarMinButtonHorizontal.
        /// Names such as ScrollBarArrowLeft or ScrollBarTrackSectionTop come back unchanged.
        /// </summary>
        private string GetRoleName( ScrollBarItem item )
        {
            string roleName = GetRoleNames( )[(int)item];

            // Plain string replacement, so any occurrence of Vertical in the name is replaced, not
            // only a suffix.
            if ( !this.IsVertical )
                roleName = roleName.Replace( "Vertical", "Horizontal" );

            return roleName;
        }

        #endregion // GetRoleName

        #region GetRoleNames

        /// <summary>
        /// Builds a new array on every call. Its length, sixteen names, also sizes roleCache, and
        /// each position is the role name for the ScrollBarItem with that numeric value.
        /// </summary>
        private static string[] GetRoleNames( )
        {
            // Order is significant. It should match the order in the ScrollBarItem enum.
            return new string[] 
			{ 
				"ScrollBarVertical",
				"ScrollBarThumbVertical",
				"ScrollBarTrackVertical",
				"ScrollBarTrackSectionTop",
				"ScrollBarTrackSectionBottom",
				"ScrollBarTrackSectionLeft",
				"ScrollBarTrackSectionRight",
				"ScrollBarArrowUp",
				"ScrollBarArrowDown",
				"ScrollBarArrowLeft",
            	"ScrollBarArrowRight",
            	"ScrollBarMinButtonVertical",
            	"ScrollBarMaxButtonVertical",
            	"ScrollBarMinButtonHorizontal",
            	"ScrollBarMaxButtonHorizontal",
            	"ScrollBarButton",
            };
        }

        #endregion // GetRoleNames

        #region ResolveAppearance

        /// <summary>
        /// Fills the appearance of one part in a fixed order of precedence: role for the current
        /// mouse state, view-style colors for that state, view-style extras, then ScrollBarLook.
        /// Each step writes only unset, requested properties and clears the bits it satisfies, so
        /// earlier steps win. For example, a pressed Outlook2007 arrow button gets its pressed
        /// BackColor first; the mouse-over step that runs later then finds BackColor taken and
        /// leaves it alone.
        /// </summary>
        public void ResolveAppearance(
            ScrollBarItem item,
            UIElementButtonState state,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps
        )
        {
            // Will we need the role after all?
            Infragistics.Win.AppStyling.ResolutionOrderInfo ri = this.GetResolutionOrder( );
            // The role is looked up only when style settings apply before or after control
            // settings. Otherwise role stays null and every role-based step below is skipped.
            Infragistics.Win.AppStyling.UIRole role = ri.UseStyleAfter || ri.UseStyleBefore
                ? this.GetRole( item ) : null;

            // Read once here. A null look only stops the final stage; the role and view-style
            // steps above it still run.
            ScrollBarLook look = scrollBarElement.ScrollLook;
            // If it's pressed, call ResolveAppearance with pressed role state
            if ( null != role && (state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver )
                role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed );
            // Pressed requires every bit of MouseDownAndOver, while hot tracking below requires
            // the masked state to equal MouseOver exactly, so the two cases never both apply. The
            // view-style colors run even without a role, after it when one exists.
            if ( (state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver )
                this.ResolveViewStyleAppearance( item, ref appearance, ref requestedProps, RoleState.Pressed, this.Orientation );

            // If it's hot, call ResolveAppearance with the hot role state.
            if ( null != role && (state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseOver )
                role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked );
            // Hot-tracked colors come after any role colors for the same state, so a style that
            // sets hot colors overrides the built-in ones.
            if ( (state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseOver )
                this.ResolveViewStyleAppearance( item, ref appearance, ref requestedProps, RoleState.HotTracked, this.Orientation );

            // Runs for pressed, hot and normal states alike, after the state-specific colors, so
            // it only fills what those left open.
            if ( ScrollBarViewStyle.Office2007 == this.ViewStyleResolved 
                || ScrollBarViewStyle.Outlook2007 == this.ViewStyleResolved )
            {
                // The thumb image is filled only if still unset and requested, so a role image set
                // above takes priority.
                if ( ScrollBarItem.Thumb == item )
                    this.ResolveOffice2007ScrollThumbImage( ref appearance, ref requestedProps, this.Orientation );

                // While the pointer is anywhere over the scroll bar element, its arrow and min/max
                // buttons get the mouse-over look even when they are not hot themselves. Passing
                // Normal with true selects that branch in ResolveScrollButtonViewStyleAppearance.
                if ( this.scrollBarElement.IsMouseOverElement 
                    && ( ScrollBarItem.ArrowDown == item || ScrollBarItem.ArrowLeft == item 
                    || ScrollBarItem.ArrowRight == item || ScrollBarItem.ArrowUp == item
                    || ScrollBarItem.MinMaxDown == item || ScrollBarItem.MinMaxLeft == item 
                    || ScrollBarItem.MinMaxRight == item || ScrollBarItem.MinMaxUp == item ) )
                {
                    this.ResolveScrollButtonViewStyleAppearance( ref appearance, ref requestedProps, RoleState.Normal, this.Orientation, true );
                }
            }

            // Without a look, the remaining properties stay as the earlier steps left them.
            if ( null == look )
                return;

            // Each kind of part goes to its own look resolver. Every part except the whole bar
            // also receives the ScrollBar role as a second, parent-level role. Items not listed
            // get no look resolution.
            switch ( item )
            {
                case ScrollBarItem.ScrollBar:                    
                    // The whole bar passes its own role and the resolved view style. The meaning
                    // of the two boolean arguments is decided inside ScrollBarLook.
                    look.ResolveAppearance( ref appearance, ref requestedProps, this.Orientation, role, ri, false, this.ViewStyleResolved, true );
                    break;
                case ScrollBarItem.Thumb:
                    look.ResolveScrollThumbAppearance( ref appearance, ref requestedProps, this.Orientation, role,
                        this.GetRole( ScrollBarItem.ScrollBar ), ri, this.ViewStyleResolved );
                    break;
                case ScrollBarItem.Track:
                    look.ResolveScrollTrackAppearance( ref appearance, ref requestedProps, this.Orientation, role,
                        this.GetRole( ScrollBarItem.ScrollBar ), ri, this.ViewStyleResolved );
                    break;
                // The four track sections share one resolver. Unlike the other cases, it receives
                // the raw button state instead of the view style.
                case ScrollBarItem.SubTrackUp: case ScrollBarItem.SubTrackDown: case ScrollBarItem.SubTrackLeft: case ScrollBarItem.SubTrackRight:
                    look.ResolveScrollTrackSectionAppearance( ref appearance, ref requestedProps, this.Orientation, role,
                        this.GetRole( ScrollBarItem.ScrollBar ), ri, state );
                    break;
                // Arrow and min/max buttons in all four directions share one look resolver,
                // differing only in the role passed.
                case ScrollBarItem.ArrowUp: case ScrollBarItem.ArrowDown: case ScrollBarItem.ArrowLeft: case ScrollBarItem.ArrowRight: 
                case ScrollBarItem.MinMaxUp: case ScrollBarItem.MinMaxDown: case ScrollBarItem.MinMaxLeft: case ScrollBarItem.MinMaxRight:
                    look.ResolveButtonAppearance( ref appearance, ref requestedProps, this.Orientation, role,
                        this.GetRole( ScrollBarItem.ScrollBar ), ri, false, this.ViewStyleResolved );
                    break;
            }
        }

        #region ResolveViewStyleAppearance

        // Resolves the appearance of the parts of the scrollbar depending
        // on the resolved ViewStyle.
        // 
        internal void ResolveViewStyleAppearance( ScrollBarItem item, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            RoleState state, Orientation orientation )
        {
            // Only the thumb, the track sections and the buttons have state-dependent view-style
            // colors. The whole bar and the track fall to default and are left unchanged.
            switch ( item )
            {
                case ScrollBarItem.Thumb:
                    this.ResolveScrollThumbViewStyleAppearance( item, ref appearance, ref requestedProps, state, orientation );
                    break;
                case ScrollBarItem.SubTrackUp:
                case ScrollBarItem.SubTrackDown:
                case ScrollBarItem.SubTrackLeft:
                case ScrollBarItem.SubTrackRight:
                    this.ResolveScrollTrackSectionViewStyleAppearance( ref appearance, ref requestedProps, state, orientation );
                    break;
                case ScrollBarItem.ArrowUp:
                case ScrollBarItem.ArrowDown:
                case ScrollBarItem.ArrowLeft:
                case ScrollBarItem.ArrowRight:
                case ScrollBarItem.MinMaxUp:
                case ScrollBarItem.MinMaxDown:
                case ScrollBarItem.MinMaxLeft:
                case ScrollBarItem.MinMaxRight:
                    this.ResolveScrollButtonViewStyleAppearance( ref appearance, ref requestedProps, state, orientation, false );
                	break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Supplies hot-tracked and pressed thumb colors for the Office2007 and Outlook2007 view
        /// styles; any other view style gets nothing. In the Normal state only ThemedElementAlpha
        /// is set, to Transparent.
        /// </summary>
        internal void ResolveScrollThumbViewStyleAppearance( ScrollBarItem item, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            RoleState state, Orientation orientation )
        {
            ScrollBarViewStyle viewStyle = this.ViewStyleResolved;


            if ( ScrollBarViewStyle.Office2007 == viewStyle )
            {
                // Each block runs only when the property is not set yet and the caller still asks
                // for it. Clearing the request bit afterwards tells later resolvers that the
                // property is done.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                    && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                {
                    if ( RoleState.HotTracked == state )
                    {
                        // The color table holds separate horizontal and vertical thumb colors,
                        // chosen by the orientation argument rather than by the element.
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor;

                        requestedProps &= ~ AppearancePropFlags.BackColor;
                    }
                    else if ( RoleState.Pressed == state )
                    {
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor;
                         
                        requestedProps &= ~ AppearancePropFlags.BackColor;
                    }
                }

                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                    && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                {
                    if ( RoleState.HotTracked == state )
                    {
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor2;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor2;

                        requestedProps &= ~ AppearancePropFlags.BackColor2;
                    }
                    else if ( RoleState.Pressed == state )
                    {
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor2;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor2;

                        requestedProps &= ~ AppearancePropFlags.BackColor2;
                    }
                }
                
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
                    && 0 != ( AppearancePropFlags.BorderColor & requestedProps ) )
                {
                    // Hot and pressed share one border color. A normal thumb keeps its border for
                    // later resolvers.
                    if ( RoleState.HotTracked == state || RoleState.Pressed == state )
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.ScrollbarThumbHotTrackBorderColor;
                        requestedProps &= ~ AppearancePropFlags.BorderColor;
                    }
                }

                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) 
                    && 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
                {
                    if ( RoleState.HotTracked == state || RoleState.Pressed == state )
                    {                        
                        // Vertical bars take the GlassLeft50 style and horizontal ones GlassTop50,
                        // in both the hot and pressed states.
                        switch ( orientation )
                        {
                            case Orientation.Vertical:
                                appearance.BackGradientStyle = GradientStyle.GlassLeft50;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                break;
                            case Orientation.Horizontal:
                                appearance.BackGradientStyle = GradientStyle.GlassTop50;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                break;
                        }
                    }
                }
                
                // Set in every state, Normal included, and regardless of orientation.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha )
                    && 0 != ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) )
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                }
            }
            else if ( ScrollBarViewStyle.Outlook2007 == viewStyle )
            {
                // Same structure as the Office2007 branch, but BackColor comes from the Outlook
                // thumb colors whose names end in GradientDark, and BackColor2 below from those
                // ending in GradientLight.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                    && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                {
                    if ( RoleState.HotTracked == state )
                    {
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalHotTrackGradientDark;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalHotTrackGradientDark;

                        requestedProps &= ~ AppearancePropFlags.BackColor;
                    }
                    else if ( RoleState.Pressed == state )
                    {
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalPressedGradientDark;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalPressedGradientDark;
                         
                        requestedProps &= ~ AppearancePropFlags.BackColor;
                    }
                }

                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                    && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                {
                    if ( RoleState.HotTracked == state )
                    {
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalHotTrackGradientLight;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalHotTrackGradientLight;

                        requestedProps &= ~ AppearancePropFlags.BackColor2;
                    }
                    else if ( RoleState.Pressed == state )
                    {
                        if ( Orientation.Horizontal == orientation )
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalPressedGradientLight;
                        else
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalPressedGradientLight;

                        requestedProps &= ~ AppearancePropFlags.BackColor2;
                    }
                }
                
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
                    && 0 != ( AppearancePropFlags.BorderColor & requestedProps ) )
                {
                    if ( RoleState.HotTracked == state || RoleState.Pressed == state )
                    {
                        // Hot and pressed share one Outlook thumb border color, as in the
                        // Office2007 branch.
                        appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarThumbHotTrackBorderColor;
                        requestedProps &= ~ AppearancePropFlags.BorderColor;
                    }
                }

                // Same orientation split as Office2007, but with the Bright glass variants.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) 
				    && 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
                {
                    if ( RoleState.HotTracked == state || RoleState.Pressed == state )
                    {
                        switch ( orientation )
                        {
                            case Orientation.Vertical:
                                appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                break;
                            case Orientation.Horizontal:
                                appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                break;
                        }
                    }
                }

                // As in the Office2007 branch, transparency is applied in every state.
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha )
                    && 0 != ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) )
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                }
            }
        }

        /// <summary>
        /// Takes the thumb image for the given orientation from ScrollInfo, so ScrollInfo must be
        /// non-null when this runs. ResolveAppearance calls it for the thumb under both 2007 view
        /// styles, not only Office2007.
        /// </summary>
        internal void ResolveOffice2007ScrollThumbImage( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
        {
            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) 
                && 0 != ( AppearancePropFlags.Image & requestedProps ) )
            {
                // Horizontal and vertical thumbs use different images, chosen by the orientation
                // argument.
                if ( Orientation.Horizontal == orientation )
                    appearance.Image = this.scrollBarElement.ScrollInfo.Office2007HorizontalScrollThumbImage;
                else
                    appearance.Image = this.scrollBarElement.ScrollInfo.Office2007VerticalScrollThumbImage;

                requestedProps &= ~AppearancePropFlags.Image;
            }
        }

        #region ResolveScrollTrackSectionViewStyleAppearance

        /// <summary>
        /// Colors only the pressed track section. Any other state, or any view style other than the
        /// two 2007 ones, leaves appearance untouched.
        /// </summary>
        internal void ResolveScrollTrackSectionViewStyleAppearance( ref AppearanceData appearance, 
            ref AppearancePropFlags requestedProps, RoleState state, Orientation orientation )
        {
            ScrollBarViewStyle viewStyle = this.ViewStyleResolved;
            switch ( viewStyle )
            {
                case ScrollBarViewStyle.Office2007:
                    // If it's pressed, that means only one of the two track scroll area will be displayed
                    if ( RoleState.Pressed != state )
                        return;

                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                        && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                    {
                        // The light color becomes BackColor and the dark one BackColor2, giving
                        // the pressed section its two-color gradient.
                        appearance.BackColor = Office2007ColorTable.Colors.ScrollBarTrackSectionGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                        && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                    {
                        appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarTrackSectionGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                    
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle )
                        && 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
                    {
                        ColorScheme colorScheme = Office2007ColorTable.ColorScheme;
                        // Same orientation split as the Office2007 thumb: GlassLeft50 for
                        // vertical, GlassTop50 for horizontal.
                        switch ( orientation )
                        {
                            case Orientation.Vertical:
                                appearance.BackGradientStyle = GradientStyle.GlassLeft50;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;;
                                break;
                            case Orientation.Horizontal:
                                appearance.BackGradientStyle = GradientStyle.GlassTop50;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                break;
                        }
                    }

                    // Reached only in the pressed state, because of the early return above.
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha )
                        && 0 != ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) )
                    {
                        appearance.ThemedElementAlpha = Alpha.Transparent;
                        requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                    }

                    break;
                case ScrollBarViewStyle.Outlook2007:
                    // If it's pressed, that means only one of the two track scroll area will be displayed
                    if ( RoleState.Pressed != state )
                        return;

                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                        && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                    {
                        // Here the order is reversed compared with Office2007: the dark color goes
                        // to BackColor and the light one to BackColor2.
                        appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarTrackPressedGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                        && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                    {
                        appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarTrackPressedGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                    
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle )
                        && 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
                    {
                        ColorScheme colorScheme = Office2007ColorTable.ColorScheme;
                        // Outlook2007 uses plain linear gradients instead of glass:
                        // GradientStyle.Horizontal for a vertical bar and GradientStyle.Vertical
                        // for a horizontal one.
                        switch ( orientation )
                        {
                            case Orientation.Vertical:
                                appearance.BackGradientStyle = GradientStyle.Horizontal;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;;
                                break;
                            case Orientation.Horizontal:
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                break;
                        }
                    }

                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha )
                        && 0 != ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) )
                    {
                        appearance.ThemedElementAlpha = Alpha.Transparent;
                        requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                    }

                    break;
            }
        }

        #endregion // ResolveScrollTrackSectionViewStyleAppearance

        #region ResolveScrollButtonViewStyleAppearance

        /// <summary>
        /// Works in two modes. With shouldResolveAsMouseOverScrollbar set on an enabled element,
        /// the button gets a state-independent mouse-over look. Otherwise it gets pressed or
        /// hot-tracked colors and no back colors in the Normal state. ForeColor and
        /// ThemedElementAlpha are applied in both modes.
        /// </summary>
        internal void ResolveScrollButtonViewStyleAppearance( ref AppearanceData appearance, 
            ref AppearancePropFlags requestedProps, RoleState state, Orientation orientation, 
            bool shouldResolveAsMouseOverScrollbar )
        {
            ScrollBarViewStyle viewStyle = this.ViewStyleResolved;
            switch ( viewStyle )
            {
                case ScrollBarViewStyle.Office2007:
                    
                    // A disabled element falls to the state branch even when the flag is set.
                    // ResolveAppearance passes Normal in that call, so only the gradient style,
                    // ForeColor and alpha get filled.
                    if ( shouldResolveAsMouseOverScrollbar && this.scrollBarElement.Enabled )
                    {
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                            && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                        {
                            if ( Orientation.Vertical == orientation )
                            {
                                // Office2007 buttons under the pointer reuse the thumb's normal
                                // back colors for their orientation.
                                appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            else
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                        }

                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                            && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                        {
                            if ( Orientation.Vertical == orientation )
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor2;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }
                            else
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor2;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }
                        }
                        
                        // The mouse-over mode uses the Bright glass variants; the state branch
                        // below uses the plain ones.
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle )
                            && 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
                        {
                            switch ( orientation )
                            {
                                case Orientation.Vertical:
                                    appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;;
                                    break;
                                case Orientation.Horizontal:
                                    appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;;
                                    break;
                            }
                        }

                        // In mouse-over mode the border always takes the normal thumb border
                        // color.
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
                            && 0 != ( AppearancePropFlags.BorderColor & requestedProps ) )
                        {                            
                            appearance.BorderColor = Office2007ColorTable.Colors.ScrollbarThumbBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    else
                    {
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                            && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                        {
                            if ( Orientation.Vertical == orientation )
                            {
                                // Normal state sets no BackColor here, so a button that is neither
                                // pressed nor hot keeps its request bit for later resolvers.
                                if ( RoleState.Pressed == state )
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor;
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                }
                                else if ( RoleState.HotTracked == state )
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor;
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                }
                            }
                            else
                            {
                                if ( RoleState.Pressed == state )
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor;
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                }
                                else if ( RoleState.HotTracked == state )
                                {
                                    appearance.BackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor;
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                }
                            }
                        }

                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                            && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                        {
                            if ( Orientation.Vertical == orientation )
                            {
                                if ( RoleState.Pressed == state )
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalPressedBackColor2;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                                else if ( RoleState.HotTracked == state )
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbVerticalHighlightBackColor2;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                            }
                            else
                            {
                                if ( RoleState.Pressed == state )
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor2;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                                else if ( RoleState.HotTracked == state )
                                {
                                    appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor2;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                            }
                        }
                        
                        // Set in every state here, Normal included, so even an idle Office2007
                        // button receives a glass gradient unless one was already set.
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle )
                            && 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) )
                        {
                            switch ( orientation )
                            {
                                case Orientation.Vertical:                                    
                                    appearance.BackGradientStyle = GradientStyle.GlassLeft50;
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    break;
                                case Orientation.Horizontal:
                                    appearance.BackGradientStyle = GradientStyle.GlassTop50;
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    break;
                            }
                        }
                    }

                    // Applied after both mode branches, for every state and for disabled elements
                    // too.
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor )
                        && 0 != ( AppearancePropFlags.ForeColor & requestedProps ) )
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.ScrollBarButtonForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    // Applied after both modes as well, so every button under this view style ends
                    // up with a transparent themed alpha unless one was already set.
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha )
                        && 0 != ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) )
                    {
                        appearance.ThemedElementAlpha = Alpha.Transparent;
                        requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                    }
                    
                    break;
                case ScrollBarViewStyle.Outlook2007:
                    
                    // Mouse-over mode for Outlook2007 ignores orientation: one pair of
                    // semi-highlight colors and the thumb border color for all buttons.
                    if ( shouldResolveAsMouseOverScrollbar && this.scrollBarElement.Enabled )
                    {
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                            && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                        {                            
                            appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarButtonSemiHighlightGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                            && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarButtonSemiHighlightGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
                            && 0 != ( AppearancePropFlags.BorderColor & requestedProps ) )
                        {                            
                            appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarThumbBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    else
                    {
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
                            && 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
                        {
                            // As for Office2007, only pressed and hot states get back colors;
                            // Normal leaves them requested.
                            if ( RoleState.Pressed == state )
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarButtonPressedGradientDark;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            else if ( RoleState.HotTracked == state )
                            {
                                appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarButtonHighlightGradientDark;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                        }

                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 )
                            && 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) )
                        {
                            if ( RoleState.Pressed == state )
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarButtonPressedGradientLight;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }
                            else if ( RoleState.HotTracked == state )
                            {
                                appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarButtonHighlightGradientLight;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }
                        }
                        
                        if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )
                            && 0 != ( AppearancePropFlags.BorderColor & requestedProps ) )
                        {
                            // Hot and pressed share one border color; an idle button keeps its
                            // border request open.
                            if ( RoleState.Pressed == state || RoleState.HotTracked == state )
                            {
                                appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarButtonHotTrackBorderColor;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }                            
                        }
                    }

                    // Applies only to enabled elements, and only when the button is hot, pressed
                    // or in mouse-over mode. A disabled or idle button keeps its gradient request
                    // open for later resolvers.
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle )
                        && 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps )
                        && this.scrollBarElement.Enabled )
                    {
                        if ( RoleState.HotTracked == state || RoleState.Pressed == state || shouldResolveAsMouseOverScrollbar )
                        {
                            switch ( orientation )
                            {
                                case Orientation.Vertical:
                                    // The Silver color scheme swaps the glass direction. Vertical
                                    // buttons get GlassTop50Bright and horizontal ones
                                    // GlassLeft50Bright; every other scheme uses the opposite
                                    // pairing.
                                    if ( ColorScheme.Silver == Office2007ColorTable.ColorScheme )
                                        appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                    else
                                        appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;

                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;;
                                    break;
                                case Orientation.Horizontal:
                                    if ( ColorScheme.Silver == Office2007ColorTable.ColorScheme )
                                        appearance.BackGradientStyle = GradientStyle.GlassLeft50Bright;
                                    else
                                        appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;

                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    break;
                            }
                        }
                    }

                    // Applied in every mode and state, including on disabled elements.
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor )
                        && 0 != ( AppearancePropFlags.ForeColor & requestedProps ) )
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.OutlookScrollbarButtonForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    // As in the Office2007 case, transparency is applied last and in every state.
                    if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha )
                        && 0 != ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) )
                    {
                        appearance.ThemedElementAlpha = Alpha.Transparent;
                        requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                    }

                    break;
            }
        }

        #endregion // ResolveScrollButtonViewStyleAppearance

        #endregion // ResolveViewStyleAppearance

        #endregion // ResolveAppearance

        #endregion // NAS 5.2 Extended UI Role		
    }
}
