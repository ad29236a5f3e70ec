using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
    /// <summary>
    /// Base class for component control managers.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The <b>UltraComponentControlManagerBase</b> class is the base class for components that manage user interface objects that work cooperatively with
    /// each other such as <see cref="UltraDockManager"/>, <see cref="UltraToolbarsManager"/>, and <see cref="UltraMaskEditProvider"/>.
    /// </para>
    /// </remarks>
    [Designer(typeof(Infragistics.Win.Design.UltraComponentManagerDesigner), typeof(IDesigner))]
    public abstract class UltraComponentControlManagerBase : Infragistics.Win.UltraStylableComponent, Infragistics.Win.IUltraControl
    {
        #region UltraComponentControlManagerBase Members

        /// <summary> 
        /// Indicates the value of the resolved property is unset.
        /// </summary>
        private const byte ResolvedValueUnset = 255;

        /// <summary>
        /// Used internally to store UseOsThemes value.
        /// </summary>
        private Infragistics.Win.DefaultableBoolean useOsThemes;

        /// <summary>
        /// Used internally to store UseFlatMode value.
        /// </summary>
        private Infragistics.Win.DefaultableBoolean useFlatMode;

        #endregion // UltraComponentControlManagerBase Members

        #region Abstract Members

        /// <summary>
        /// Invalidates the controls associated with the manager.
        /// </summary>
        /// <seealso cref="DirtyChildElements()"/>
        protected abstract void InvalidateControls();

        /// <summary>
        /// Fires Dirty on ChildElements of the parent
        /// </summary>
        protected abstract void DirtyChildElements();


        /// <summary>
        /// Fires the ChangeVisibleState on the parent
        /// </summary>
        protected abstract void ChangeControlsVisibleState();


        /// <summary>
        /// Updates the enabled state of the associated controls.
        /// </summary>
        protected abstract void ChangeControlsEnabledState();


        #endregion // Abstract Members

        #region Events & Virtual Members

        #region MouseEnterElement

        /// <summary>
        /// Event is fired when the mouse enters an element.
        /// </summary>
        /// <seealso cref="MouseLeaveElement"/>
        /// <seealso cref="UIElementEventArgs"/>
        [Shared.LocalizedCategory("LC_Mouse")]
        [Shared.LocalizedDescription("LD_UltraComponentControlManagerBase_E_MouseEnterElement")]
        public event Infragistics.Win.UIElementEventHandler MouseEnterElement
        {
            add
            {
                this.Events.AddHandler(UltraComponentControlManagerBase.EVENT_MOUSEENTERELEMENT, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraComponentControlManagerBase.EVENT_MOUSEENTERELEMENT, value);
            }
        }

        /// <summary>
        /// Invokes any methods listening for the <see cref="MouseEnterElement"/> event.
        /// </summary>
        /// <param name="e">The <see cref="UIElementEventArgs"/> to send to the recipient methods.</param>
        /// <seealso cref="MouseEnterElement"/>
        /// <seealso cref="UIElementEventArgs"/>
        protected virtual void OnMouseEnterElement(UIElementEventArgs e)
        {
            UIElementEventHandler eventHandler = (UIElementEventHandler)this.Events[UltraComponentControlManagerBase.EVENT_MOUSEENTERELEMENT];
            // Handlers are fetched from the component's event list. With no subscribers the entry
            // is null and nothing is raised.
            if (null != eventHandler)
                eventHandler(this, e);
        }
        #endregion // MouseEnterElement

        #region MouseLeaveElement

        /// <summary>
        /// Event is fired when the mouse leaves an element.
        /// </summary>
        /// <seealso cref="MouseEnterElement"/>
        /// <seealso cref="UIElementEventArgs"/>
        [Shared.LocalizedCategory("LC_Mouse")]
        [Shared.LocalizedDescription("LD_UltraComponentControlManagerBase_E_MouseLeaveElement")]
        public event Infragistics.Win.UIElementEventHandler MouseLeaveElement
        {
            add
            {
                this.Events.AddHandler(UltraComponentControlManagerBase.EVENT_MOUSELEAVEELEMENT, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraComponentControlManagerBase.EVENT_MOUSELEAVEELEMENT, value);
            }
        }
		/// <summary>
		/// Called when an implementing control should return 
		/// its <see cref="ISelectionManager"/>. Default is null. 
		/// Subclass can override to return a reference to its 
		/// selection manager if supported.
		/// </summary>
		/// <returns>Returns the <see cref="ISelectionManager"/> for the component</returns>
		protected virtual ISelectionManager GetSelectionManager()
		{
			// Return a reference to itself if it supports the interface
			if (this is ISelectionManager)
				return (ISelectionManager)this; 

			// A null return means this manager offers no selection manager through IUltraControl.
			return null;
		}

		/// <summary>
		/// Notifies listeners of the <see cref="MouseLeaveElement"/> event.
		/// </summary>
		/// <param name="e">The <see cref="UIElementEventArgs"/> associated with the event.</param>
		/// <seealso cref="MouseEnterElement"/>
		/// <seealso cref="UIElementEventArgs"/>
		protected virtual void OnMouseLeaveElement(UIElementEventArgs e)
		{
			UIElementEventHandler eventHandler = (UIElementEventHandler)this.Events[UltraComponentControlManagerBase.EVENT_MOUSELEAVEELEMENT];
			if (null != eventHandler)
				eventHandler(this, e);
		}

        #endregion // MouseLeaveElement
        #endregion // Events & Virtual Members

        #region Methods
        /// <summary>
        /// Stops the associated object from responding to updates to its element tree until <see cref="EndUpdate()"/>
        /// method is called. Not all managers respond to updates. (Optional)
        /// </summary>
        public virtual void BeginUpdate()
        {
            // While updating is set, the managed controls' OnPaint skips drawing the element tree
            // entirely.
            this.updating = true;
        }

        /// <summary>
        /// Sets BeginUpdate to false, and calls InvalidateControls.
        /// </summary>
        public void EndUpdate()
        {
            // The parameterless overload always invalidates, so anything skipped during the update
            // gets repainted.
            this.EndUpdate(true);
        }

        /// <summary>
        /// Sets BeginUpDate to false, and optionally calls InvalidateControls
        /// </summary>
        /// <param name="invalidate">Whether the UltraControl should be refreshed.</param>
        public virtual void EndUpdate(bool invalidate)
        {

            // The flag clears before any invalidation, so the repaint this triggers actually
            // draws.
            this.updating = false;

            if (invalidate)
                InvalidateControls();
        }
        /// <summary>
        /// Allows the owner to perform additional initialization logic.
        /// </summary>
        protected internal virtual void ManagedControlInitialized(System.Windows.Forms.Control control)
        {
        }

        /// <summary>
        /// Clears the cached resolved values and invalidates the controls when the application style changes.
        /// </summary>
        internal void OnAppStyleChanged()
        {
            // Both caches go back to the sentinel so the next read re-resolves against the new
            // application style. Without this reset, controls would keep the old style's flat and
            // theme settings after the style changes.
            this.useFlatModeResolved = ResolvedValueUnset;
            this.useOsThemesResolved = ResolvedValueUnset;

            // Invalidation must come after the caches are cleared, so the repaint reads the newly
            // resolved values.
            this.InvalidateControls();
        }

        #endregion // Methods

        #region Properties

        #region IsUpdating

        /// <summary>
        /// Returns whether the manager is currently between calls to BeginUpdate and EndUpdate.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsUpdating
        {
            get
            {
                return this.updating;
            }
        }
        #endregion IsUpdating

        #region FlatMode
        /// <summary>
        /// Returns or sets whether the controls display in a flat style.
        /// </summary>
        [ Shared.LocalizedCategory("LC_Appearance")
        , Shared.LocalizedDescription("LD_UltraComponentControlManagerBase_P_FlatMode")
        , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        , System.ComponentModel.DefaultValue(false)
        , Browsable(false)
        , System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Designer", "CA1026:DefaultParametersShouldNotBeUsed")
        , System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")
        , System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")
        ]
        [Obsolete("The 'FlatMode' property has been deprecated to support application styling. Use the 'UseFlatMode' property instead.")]
        public System.Boolean FlatMode
        {
            // This reads only the raw stored value. Default gives false here even if
            // UseFlatModeResolved is true.
            get { return (Infragistics.Win.DefaultableBoolean.True == this.useFlatMode); }
            // Setting false maps to Default, not False. After that, the role or application style
            // can still resolve the value to flat.
            set { this.UseFlatMode = value ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.Default; }
        }
        #endregion // FlatMode
        #region UseFlatMode
        /// <summary>
        /// Returns or sets whether the controls display in a flat style.
        /// </summary>
        [ Shared.LocalizedCategory("LC_Appearance")
        , Shared.LocalizedDescription("LD_UltraControlBase_P_UseFlatMode")
        ,DefaultValue(DefaultableBoolean.Default)
        ]
        public DefaultableBoolean UseFlatMode
        {
            get
            {
                return this.useFlatMode;
            }
            set
            {
                if (value != this.useFlatMode)
                {
                    // Validation runs only when the value actually changes. An invalid value equal
                    // to the current field is not checked.
                    Utilities.VerifyEnumIsValid(value, "UseFlatMode");

                    this.useFlatMode = value;
                    // Clearing the cache before DirtyChildElements ensures the rebuilt elements
                    // see the new value, not the stale resolved one.
                    this.useFlatModeResolved = ResolvedValueUnset;

					// A flat mode change alters element layout, not just color, so child elements
					// are dirtied rather than only invalidated.
					this.DirtyChildElements();
                    this.NotifyPropChange( UltraControlPropIds.UseFlatMode );
                    // The obsolete FlatMode property is derived from UseFlatMode, so listeners of
                    // both ids are told about the change.
                    this.NotifyPropChange( UltraControlPropIds.FlatMode );
                }
            }
        }
        #endregion //UseFlatMode

        #region UseFlatModeResolved
        /// <summary>
        /// Returns the resolved (effective) <see cref="UseFlatMode"/> value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseFlatModeResolved
        {
            get
            {
                if (ResolvedValueUnset == this.useFlatModeResolved)
                {
					ComponentRole role = this.ComponentRole;

					// The resolution is computed once and cached as a byte until UseFlatMode
					// changes or OnAppStyleChanged clears it. The control's own value is weighed
					// against the component role's value using the role's ResolutionOrder. If both
					// are Default, the final fallback is False, so flat mode stays off unless
					// something turns it on.
					this.useFlatModeResolved = (byte)(DefaultableBoolean)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
						role != null ? role.ResolutionOrder : ResolutionOrder.Default,
						role != null ? (DefaultableBoolean)role.UseFlatMode : DefaultableBoolean.Default,
						this.useFlatMode, 
						DefaultableBoolean.Default,
						DefaultableBoolean.False);
                }

                // Only an explicit True counts as flat. Default never reaches here once resolved,
                // because the fallback is False.
                return (this.useFlatModeResolved == (int)DefaultableBoolean.True);
            }
        }
        #endregion //UseFlatModeResolved

        #region SupportThemes
        /// <summary>
        /// Returns or sets a value indiciating whether the controls support XP or Windows Visual Styles.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>SupportThemes</b> property allows for the control to support XP or Windows Visual Styles if they are enabled on the system.</p>
        /// </remarks>
        /// <seealso cref="FlatMode"/>
		[ Shared.LocalizedCategory("LC_Appearance")
         , Shared.LocalizedDescription("LD_UltraControlBase_P_SupportThemes")
		   , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		   , System.ComponentModel.DefaultValue( true )
         , Browsable(false)
		]
		[Obsolete("The 'SupportThemes' property has been deprecated to support application styling. Use the 'UseOsThemes' property instead.")]
		public System.Boolean SupportThemes
		{
			// Default counts as supporting themes, which matches the True fallback used during
			// resolution.
			get { return this.UseOsThemes != DefaultableBoolean.False; }
			// Setting true maps to Default, so the application style can still decide. Only false
			// forces themes off.
			set { this.UseOsThemes = value ? DefaultableBoolean.Default : DefaultableBoolean.False; }
		}

        #endregion	// SupportThemes

        #region UseOsThemes

        /// <summary>
        /// Returns or sets a value indiciating whether the controls support XP or Windows Visual Styles.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>UseOsThemes</b> property allows for the control to support XP or Windows Visual Styles if they are enabled on the system.</p>
        /// </remarks>
        /// <seealso cref="FlatMode"/>
        /// <seealso cref="UseOsThemesResolved"/>
        [ Shared.LocalizedCategory("LC_Appearance")
        , Shared.LocalizedDescription("LD_UltraControlBase_P_UseOsThemes")
		, DefaultValue(DefaultableBoolean.Default)
        ]
        public DefaultableBoolean UseOsThemes
        {
            get
            {
                return this.useOsThemes;
            }

            set
            {
                if (value != this.useOsThemes)
                {
                    Utilities.VerifyEnumIsValid(value, "UseOsThemes");

                    this.useOsThemes = value;
                    // The cache is cleared before invalidating, so the repaint resolves the new
                    // setting.
                    this.useOsThemesResolved = ResolvedValueUnset;

					this.InvalidateControls();

                    this.NotifyPropChange( UltraControlPropIds.UseOsThemes );
                    // The obsolete SupportThemes property is derived from UseOsThemes, so it is
                    // notified as well.
                    this.NotifyPropChange( UltraControlPropIds.SupportThemes );
                }
            }
        }

        /// <summary>
        /// Returns the resolved (effective) <see cref="UseOsThemes"/> value.
        /// </summary>
        /// <seealso cref="UseOsThemes"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseOsThemesResolved
        {
            get
            {
                if (ResolvedValueUnset == this.useOsThemesResolved)
                {
					ComponentRole role = this.ComponentRole;

					// This mirrors the flat mode resolution, but the final fallback is True. OS
					// themes are used unless the control or the role explicitly says False.
					this.useOsThemesResolved = (byte)(DefaultableBoolean)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
						role != null ? role.ResolutionOrder : ResolutionOrder.Default,
						role != null ? (DefaultableBoolean)role.UseOsThemes : DefaultableBoolean.Default,
						this.useOsThemes, 
						DefaultableBoolean.Default,
						DefaultableBoolean.True);
				}

                // Because the fallback is True, a resolved Default cannot occur here. The result
                // is therefore True unless some level set False.
                return (this.useOsThemesResolved == (int)DefaultableBoolean.True);
            }
        }
        #endregion //UseOsThemes

        #region Cursor
        /// <summary>
        /// Determines the cursor that is displayed when the mouse is over this element. Settable.
        /// </summary>
        [ Shared.LocalizedCategory("LC_Appearance")
        , Shared.LocalizedDescription("LD_UltraComponentControlManagerBase_P_Cursor")
        ]
		public Cursor Cursor
		{
			set {this.cursor = value;}
            get { return this.cursor; }
		}

        /// <summary>
        /// Returns whether the <see cref="Cursor"/> property differs from its default value.
        /// </summary>
        protected bool ShouldSerializeCursor() { return this.cursor != Cursors.Default; }

        /// <summary>
        /// Resets the cursor property back to its initial state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetCursor() { this.Cursor = Cursors.Default; }

        #endregion Cursor

        #region AlphaBlendEnabled
		/// <summary>
		/// Determines whether partially transparent colors can be rendered.
		/// </summary>
        [ Shared.LocalizedCategory("LC_Appearance")
        , Shared.LocalizedDescription("LD_UltraComponentControlManagerBase_P_AlphaBlendEnabled")
        , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        , DefaultValue( true )
        , Browsable(false)
        ]
        [Obsolete("The 'AlphaBlendEnabled' property has been deprecated. The 'AlphaBlendMode' property should be used instead.")]
		public virtual bool AlphaBlendEnabled
		{
            set
            {
                // Setting AlphaBlendEnabled also overwrites AlphaBlendMode. True always becomes
                // Optimized, not any other enabled mode the caller had picked earlier.
                if ( this.alphaBlendEnabled != value )
				{
                    this.alphaBlendEnabled = value;

                    if (value)
						this.alphaBlendMode = AlphaBlendMode.Optimized;
					else
						this.alphaBlendMode = AlphaBlendMode.Disabled;

					this.InvalidateControls();
                    this.NotifyPropChange(UltraControlPropIds.AlphaBlendEnabled);
                }
            }
			get {return this.alphaBlendEnabled;}
		}
        #endregion // AlphaBlendEnabled

		#region AlphaBlendMode

        /// <summary>
        /// Determines whether partially transparent colors can be rendered in a manager element tree.
        /// </summary>
		
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraComponentControlManagerBase_P_AlphaBlendMode")]
		[DefaultValue(AlphaBlendMode.Optimized)]
        public AlphaBlendMode AlphaBlendMode
        {
            get
            {
                return this.alphaBlendMode;
            }

            set
            {
                // Setting AlphaBlendMode directly does not update alphaBlendEnabled. The obsolete
                // AlphaBlendEnabled property can then report a value that does not match the
                // current mode.
                if (this.alphaBlendMode == value)
                    return;

                this.alphaBlendMode = value;
                this.InvalidateControls();
                this.NotifyPropChange(UltraControlPropIds.AlphaBlendMode);
            }
        }
		#endregion // AlphaBlendMode
		#region Visible

		/// <summary>
		/// Returns or sets whether the manager is visible.
		/// </summary>
        [ Shared.LocalizedCategory("LC_Appearance")
        , Shared.LocalizedDescription("LD_UltraComponentControlManagerBase_P_Visible")
        ,DefaultValue( true )
        ]
		public virtual bool Visible
		{
			set
			{
				// The early return for an unchanged value keeps controls from being told to change
				// visibility when nothing changed.
				if (value == this.visible)
					return;

				this.visible = value;
				this.ChangeControlsVisibleState();
				this.NotifyPropChange(UltraComponentPropIds.Visible);
			}

			get
			{
				return this.visible;
			}
		}
		#endregion // Visible

		#region Enabled
		/// <summary>
		/// Gets/sets a value that determines whether the element is enabled
		/// </summary>
        [ Shared.LocalizedCategory("LC_Behavior")
        , Shared.LocalizedDescription("LD_UltraComponentControlManagerBase_P_Enabled")
        , DefaultValue( true )
        ]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (value == this.enabled)
					return;

				this.enabled = value;
				this.ChangeControlsEnabledState();
				this.NotifyPropChange(UltraComponentPropIds.Enabled);
			}
		}
		#endregion Enabled
        #region DrawFilter
		/// <summary>
		/// Determines the filter used when rendering an an element associated with the manager.
		/// </summary>
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		,Browsable(false)
		, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")
		]
        public IUIElementDrawFilter DrawFilter
        {
            get
			{
                return this.drawFilter;
			}
            set
            {
                if ( value != this.drawFilter)
                {
                    this.drawFilter = value;
                    this.InvalidateControls();
                    this.NotifyPropChange(UltraControlPropIds.DrawFilter);
                }
            }
        }
        #endregion // DrawFilter

		#region CreationFilter
		/// <summary>
		/// Determines the filter used when creating an an element associated with the manager.
		/// </summary>
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		, Browsable(false)
		, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")
		]
        public IUIElementCreationFilter CreationFilter
        {
            get
			{
                return this.creationFilter;
			}
            set
            {
                if ( value != this.creationFilter)
                {
                    this.creationFilter = value;
                    this.InvalidateControls();
                    this.NotifyPropChange(UltraControlPropIds.CreationFilter);
                }
            }
        }
        #endregion // CreationFilter	

		#region CursorFilter
		/// <summary>
		/// Returns or sets the <see cref="IUIElementCursorFilter"/> which is used to determine the cursor to display.
		/// </summary>
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		,Browsable(false)
		]
		public IUIElementCursorFilter CursorFilter
		{
			get
			{
				return this.cursorFilter;
			}
			set
			{
				// The cursor filter is consulted when the cursor is determined, not when painting,
				// so no invalidation is needed here.
				if ( value != this.cursorFilter)
				{
					this.cursorFilter = value;
                    this.NotifyPropChange(UltraControlPropIds.CursorFilter);
				}
			}
		}
		#endregion // CursorFilter
        #endregion // Properties

        #region IUltraControl Members

        IUIElementDrawFilter IUltraControl.DrawFilter
        {
            get{return this.DrawFilter;}
        }

        IUIElementCreationFilter IUltraControl.CreationFilter
        {
            get{return this.CreationFilter;}
        }

		IUIElementCursorFilter IUltraControl.CursorFilter
		{
			get{return this.CursorFilter;}
		}

		#region ISelectionManager IUltraControl Members

		/// <summary>
		/// Returns the ISelectionManager for this control or null.
		/// </summary>
		ISelectionManager IUltraControl.SelectionManager
		{
			get
			{
				return this.GetSelectionManager();
			}
		}
        #endregion // ISelectionManager IUltraControl Members


		#region IsFlatMode

		bool IUltraControl.IsFlatMode
        {
            get { return this.UseFlatModeResolved; }
        }

        #endregion // IsFlatMode

        #region SupportThemes

        bool IUltraControl.SupportThemes
        {
            get { return this.UseOsThemesResolved; }
        }

        #endregion // SupportThemes

        #region DefaultCursor
        Cursor IUltraControl.DefaultCursor
        {
            get
            {
                return this.Cursor;
            }
        }
        #endregion // DefaultCursor

		#region FireMouseEnterElement

		void IUltraControl.FireMouseEnterElement(UIElementEventArgs e)
		{
			this.OnMouseEnterElement(e);
		}

		#endregion // FireMouseEnterElement

		#region FireMouseLeaveElement

		void IUltraControl.FireMouseLeaveElement(UIElementEventArgs e)
		{
			this.OnMouseLeaveElement(e);
		}

		#endregion // FireMouseLeaveElement

		#region ComponentRole

		AppStyling.ComponentRole IUltraControl.ComponentRole
        {
            get { return this.ComponentRole; }
        }

        #endregion // ComponentRole
        
		#endregion // IUltraControl Members

		#region Member Variables

		/// <summary>
		/// These are unique keys into the shared Events list, one key per event, so that
		/// subscribers are stored without a delegate field per event.
		/// </summary>
		private static readonly object EVENT_MOUSEENTERELEMENT		= new object();
		private static readonly object EVENT_MOUSELEAVEELEMENT		= new object();

		private IUIElementDrawFilter		drawFilter		= null;
		private IUIElementCursorFilter		cursorFilter	= null;
		private IUIElementCreationFilter	creationFilter  = null;

        private byte useOsThemesResolved	= ResolvedValueUnset;
        private byte useFlatModeResolved	= ResolvedValueUnset;

		private bool updating = false;
        private bool alphaBlendEnabled = true;
		private bool visible = true;
		private Cursor cursor = Cursors.Default;
		private bool enabled = true;
		private AlphaBlendMode alphaBlendMode = AlphaBlendMode.Optimized;

		#endregion //Member Variables
    }

    /// <summary>
    /// Base class for controls that render their contents through a UIElement tree and
    /// are associated with an <see cref="UltraComponentControlManagerBase"/>.
    /// </summary>
	public abstract class ManagedControlBase : System.Windows.Forms.Control, Infragistics.Win.IUltraControlElement, Infragistics.Win.IControlElementEventProcessor
	{
		private System.Collections.ArrayList eventProcessorControlElements;

		/// <summary>
		/// Returns the main UIElement of the control.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement
		{
			get;
		}

		#region Member Variables
        private UltraComponentControlManagerBase owner				= null;

		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
		#endregion //Member Variables

		#region Constructor

		protected ManagedControlBase() : base()
		{
            // The control does all of its drawing in OnPaint through its element tree. Opaque
            // suppresses background erasing, which keeps the control from flickering before the
            // element tree draws.
            this.SetStyle( ControlStyles.UserPaint, true);
            this.SetStyle( ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle( ControlStyles.Opaque, true);
            // Transparency starts off. VerifyDoubleBufferState only clears Opaque if a subclass
            // turns it on and sets a translucent BackColor.
            this.SetStyle( ControlStyles.SupportsTransparentBackColor, false);
            this.UpdateStyles();

            // This is a static event, so the handler is removed in Dispose. Without that, the
            // event would keep disposed controls alive and keep calling into them.
            XPThemes.ThemeChanged += new EventHandler(this.OnThemeChanged);
		}

		#endregion //Constructor


		#region Overrides
		public override Cursor Cursor
		{
			get
			{
				// The lookup order is: the cursor of the element under the mouse first, then the
				// owner's cursor, then the control's own. A cursor assigned through the setter is
				// returned only when neither the element nor an owner supplies one.
				if (this.ControlUIElement != null)
				{
					Cursor uiElementCursor = this.ControlUIElement.CurrentCursor;
					if ( null != uiElementCursor )
						return uiElementCursor;
				}

				if ( null != this.owner )
					return this.owner.Cursor;

				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}
        #endregion //Overrides

        #region Properties

        #region Owner

        [ Browsable(false)
        , EditorBrowsable(EditorBrowsableState.Never)
        , DefaultValue( null )
        ]
        public UltraComponentControlManagerBase Owner
        {
            get{ return this.owner; }
            set
            {
                // An owner can be set only once. Assigning a different manager, including null,
                // after one is set throws. Re-assigning the same manager is a no-op.
                if ( this.owner != null && value != this.owner )
                    throw new NotSupportedException(SR.GetString("LE_NotSupportedException_101"));

                if ( this.owner == value)
                    return;

                this.owner = value;

                // The manager gets its initialization hook before OwnerChanged, so the
                // double-buffer check below runs with the manager already set up.
                this.owner?.ManagedControlInitialized(this);

                this.OwnerChanged();
            }
        }

		#endregion //Owner

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// The delegate is created once and then reused. Unhooking with the same instance
				// is what removes the handler that was added.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

        #endregion // Properties

        #region Methods

        #region OwnerChanged

        /// <summary>
        /// Called when the owner has changed
        /// </summary>
        protected virtual void OwnerChanged()
        {
            this.VerifyDoubleBufferState();
        }
        #endregion // OwnerChanged

        #region OnPaint
        protected override void OnPaint(PaintEventArgs pe)
        {
            // we are going to do all drawing in paint not in paint background
            if (this.ControlUIElement != null && this.owner != null && !this.owner.IsUpdating)
                this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, !this.GetStyle(ControlStyles.DoubleBuffer), this.owner.AlphaBlendMode);

            base.OnPaint(pe);
        }
        #endregion // OnPaint	

		#region OnKeyDown
		protected override void OnKeyDown(KeyEventArgs e) 
		{
			// The base raises KeyDown first, so user handlers can set Handled and stop the element
			// tree from seeing the key.
			base.OnKeyDown (e);
		
			if( e.Handled )
				return;
			
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.KeyDown, e );
		} // OnKeyDown
		#endregion // OnKeyDown	

		
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object notifies us of a property change.
		/// </summary>
		/// <param name="propChange"></param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

		#endregion //OnSubObjectPropChanged
		
		#region OnThemeChanged

		private void OnThemeChanged(object sender, EventArgs e)
		{
			// Theme changes can be raised off the UI thread, so the handler marshals itself back
			// onto the control's thread. Failures while invoking, such as a handle being
			// destroyed, are swallowed and the check is skipped.
			if ( this.InvokeRequired )
			{
				try 
				{
					this.Invoke(new EventHandler(this.OnThemeChanged));
				}
				catch 
				{
				}
				return;
			}
		
			this.VerifyDoubleBufferState();
		}
		#endregion //OnThemeChanged	
    
		#region VerifyDoubleBufferState
		private bool UseDoubleBuffer
		{
			get
			{
				// Without an owner there is no resolved theme or alpha blend setting, so double
				// buffering is kept on.
				if (this.owner == null)
					return true;

				return UltraControlBase.ShouldUseDoubleBuffer(this.owner.UseOsThemesResolved, this.owner.AlphaBlendMode, 
					this.BackColor.A < 255 && this.GetStyle(ControlStyles.SupportsTransparentBackColor));
			}
		}
		
		private void VerifyDoubleBufferState()
		{
			// Styles are changed only on a live, created control. OnCreateControl runs this check
			// again once the handle exists.
			if ( base.IsDisposed || this.Disposing || !this.Created)
				return;

			bool newValue = this.UseDoubleBuffer;

			if ( newValue != this.GetStyle( ControlStyles.DoubleBuffer) )
				this.SetStyle(ControlStyles.DoubleBuffer, newValue );

			// The control is opaque unless it allows transparent back colors and its BackColor
			// alpha is below 255. For example, an alpha of 128 with transparency supported clears
			// Opaque so the parent shows through.
			bool newTransparentValue = this.BackColor.A == 255 || !this.GetStyle(ControlStyles.SupportsTransparentBackColor);

			if ( newTransparentValue != this.GetStyle(ControlStyles.Opaque) )
				this.SetStyle(ControlStyles.Opaque, newTransparentValue );
		}

		/// <summary>
		/// Notification that the control has been created
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			this.VerifyDoubleBufferState();
		}
		#endregion //VerifyDoubleBufferState	
    
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[ System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")
        , System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArithmeticOnRightShiftOfInt32Value")
        ]
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				XPThemes.ThemeChanged -= new EventHandler(this.OnThemeChanged);
			}

			base.Dispose( disposing );
		}
		#endregion //Dispose
                
	    #region Events
		protected override void OnClick(EventArgs e) 
		{
			// The element tree sees each event before the base raises it to user handlers.
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Click, e);
			base.OnClick(e);
		}

		protected override void OnDoubleClick(EventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.DoubleClick, e);
			base.OnDoubleClick(e);
		}
		protected override void OnFontChanged(EventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.FontChanged, e);
			base.OnFontChanged(e);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.GotFocus, e);
			base.OnGotFocus (e);
		}
		protected override void OnLostFocus(EventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.LostFocus, e);
			base.OnLostFocus (e);
		}
		protected override void OnMouseDown(MouseEventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseDown, e);
			base.OnMouseDown (e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseEnter, e);

			base.OnMouseEnter (e);
		}
		protected override void OnMouseHover(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseHover, e);

			base.OnMouseHover (e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseLeave, e);

			base.OnMouseLeave (e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseMove, e);

			base.OnMouseMove (e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseUp, e);
			
			base.OnMouseUp(e);
		}
		protected override void OnParentChanged(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.ParentChanged, e);
			base.OnParentChanged(e);
		}
		protected override void OnResize(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Resize, e);
			base.OnResize (e);
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.VisibleChanged, e);

			base.OnVisibleChanged (e);
		}


        #endregion // Events

        #endregion //Methods

		#region IUltraControlElement Members

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get{ return this.ControlUIElement; }
		}

		#endregion //IUltraControlElement Members

		#region IControlElementEventProcessor Members

		ArrayList IControlElementEventProcessor.ControlUIElements
		{
			get
			{
				// The list is created on first access. HasControlUIElements checks the field
				// directly so a read does not allocate the list.
				if ( null == this.eventProcessorControlElements )
					this.eventProcessorControlElements = new ArrayList();

				return this.eventProcessorControlElements;
			}
		}

		bool IControlElementEventProcessor.HasControlUIElements 
		{
			get
			{
				return
					null != this.eventProcessorControlElements &&
					this.eventProcessorControlElements.Count > 0;
			}
		}

		#endregion //IControlElementEventProcessor Members            
	} // ManagedControlBase

	/// <summary>
	/// Base class for container controls that render their contents through a UIElement tree and
	/// are associated with an <see cref="UltraComponentControlManagerBase"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body"><see cref="ManagedContainerControlBase"/> inherits from <see cref="ContainerControl"/> and implements
	/// <see cref="IUltraControlElement"/> and <see cref="IControlElementEventProcessor"/> interfaces.</p>
	/// </remarks>
	public abstract class ManagedContainerControlBase : System.Windows.Forms.ContainerControl, Infragistics.Win.IUltraControlElement, Infragistics.Win.IControlElementEventProcessor
	{
		#region Member Variables
		private UltraComponentControlManagerBase owner				= null;

		private System.Collections.ArrayList eventProcessorControlElements;

		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
		#endregion //Member Variables

		/// <summary>
		/// Returns the main UIElement of the control.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement
		{
			get;
		}

		#region Constructor

		protected ManagedContainerControlBase() : base()
		{
            this.SetStyle( ControlStyles.UserPaint, true);
            this.SetStyle( ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle( ControlStyles.Opaque, true);
            this.SetStyle( ControlStyles.SupportsTransparentBackColor, false);
            this.UpdateStyles();

			XPThemes.ThemeChanged += new EventHandler(this.OnThemeChanged);
		}

		#endregion //Constructor

		#region Overrides
		public override Cursor Cursor
		{
			get
			{
				if (this.ControlUIElement != null)
				{
					Cursor uiElementCursor = this.ControlUIElement.CurrentCursor;
					if ( null != uiElementCursor )
						return uiElementCursor;
				}

				if ( null != this.owner )
					return this.owner.Cursor;

				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}
		#endregion //Overrides

        #region Properties

        #region Owner

        [ Browsable(false)
          , EditorBrowsable(EditorBrowsableState.Never)
          , DefaultValue( null )
		]
		public UltraComponentControlManagerBase Owner
		{
			get{ return this.owner; }
			set
			{
				// An owner can be set only once. Changing it, or setting it to null, after it is
				// set throws.
				if ( this.owner != null && value != this.owner )
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_101"));

				if ( this.owner == value)
					return;

				this.owner = value;

				this.owner?.ManagedControlInitialized(this);

				this.OwnerChanged();
			}
		}

		#endregion //Owner

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

        #endregion // Properties

        #region Methods

        #region OwnerChanged

        /// <summary>
        /// Called when the owner has changed
        /// </summary>
        protected virtual void OwnerChanged()
        {
            this.VerifyDoubleBufferState();
        }
        #endregion // OwnerChanged

		#region OnPaint
		protected override void OnPaint(PaintEventArgs pe)
		{
			// we are going to do all drawing in paint not in paint background
			if (this.ControlUIElement != null && this.owner != null && !this.owner.IsUpdating)
				this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, !this.GetStyle(ControlStyles.DoubleBuffer), this.owner.AlphaBlendMode);

			base.OnPaint(pe);
		}
		#endregion // OnPaint	

		#region OnKeyDown
		protected override void OnKeyDown(KeyEventArgs e) 
		{
			base.OnKeyDown (e);
		
			if( e.Handled )
				return;
			
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.KeyDown, e );
		} // OnKeyDown
		#endregion // OnKeyDown	

		
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object notifies us of a property change.
		/// </summary>
		/// <param name="propChange"></param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

		#endregion //OnSubObjectPropChanged
		
		#region OnThemeChanged

		private void OnThemeChanged(object sender, EventArgs e)
		{
			// The handler marshals itself to the UI thread and silently drops the update if
			// invoking fails.
			if ( this.InvokeRequired )
			{
				try 
				{
					this.Invoke(new EventHandler(this.OnThemeChanged));
				}
				catch 
				{
				}
				return;
			}
		
			this.VerifyDoubleBufferState();
		}
		#endregion //OnThemeChanged	
    
		#region VerifyDoubleBufferState
		private bool UseDoubleBuffer
		{
			get
			{
				if (this.owner == null)
					return true;

				return UltraControlBase.ShouldUseDoubleBuffer(this.owner.UseOsThemesResolved, this.owner.AlphaBlendMode, 
					this.BackColor.A < 255 && this.GetStyle(ControlStyles.SupportsTransparentBackColor));
			}
		}
		
		private void VerifyDoubleBufferState()
		{
			if (this.IsDisposed || this.Disposing || !this.Created)
				return;

			bool newValue = this.UseDoubleBuffer;

			if ( newValue != this.GetStyle( ControlStyles.DoubleBuffer) )
				this.SetStyle(ControlStyles.DoubleBuffer, newValue );

			// The control stays opaque unless transparent back colors are supported and the
			// BackColor alpha is below 255.
			bool newTransparentValue = this.BackColor.A == 255 || !this.GetStyle(ControlStyles.SupportsTransparentBackColor);

			if ( newTransparentValue != this.GetStyle(ControlStyles.Opaque) )
				this.SetStyle(ControlStyles.Opaque, newTransparentValue );
		}

		/// <summary>
		/// Notification that the control has been created
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			this.VerifyDoubleBufferState();
		}
		#endregion //VerifyDoubleBufferState	
    
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[ System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")
        , System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArithmeticOnRightShiftOfInt32Value")
        ]
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// This removes the static theme subscription so a disposed container is not kept
				// alive or called back.
				XPThemes.ThemeChanged -= new EventHandler(this.OnThemeChanged);
			}

			base.Dispose( disposing );
		}
		#endregion //Dispose
                
	    #region Events events
		protected override void OnClick(EventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Click, e);
			base.OnClick(e);
		}
		protected override void OnDoubleClick(EventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.DoubleClick, e);
			base.OnDoubleClick(e);
		}
		protected override void OnFontChanged(EventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.FontChanged, e);
			base.OnFontChanged(e);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.GotFocus, e);
			base.OnGotFocus (e);
		}
		protected override void OnLostFocus(EventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.LostFocus, e);
			base.OnLostFocus (e);
		}
		protected override void OnMouseDown(MouseEventArgs e) 
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseDown, e);
			base.OnMouseDown (e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseEnter, e);

			base.OnMouseEnter (e);
		}
		protected override void OnMouseHover(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseHover, e);

			base.OnMouseHover (e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseLeave, e);

			base.OnMouseLeave (e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseMove, e);

			base.OnMouseMove (e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseUp, e);
			
			base.OnMouseUp(e);
		}
		protected override void OnParentChanged(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.ParentChanged, e);
			base.OnParentChanged(e);
		}
		protected override void OnResize(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Resize, e);
			base.OnResize (e);
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.VisibleChanged, e);

			base.OnVisibleChanged (e);
		}

		#endregion //Events

		#endregion //Methods

		#region IUltraControlElement Members

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get{ return this.ControlUIElement; }
		}

		#endregion //IUltraControlElement Members

		#region IControlElementEventProcessor Members

		ArrayList IControlElementEventProcessor.ControlUIElements
		{
			get
			{
				if ( null == this.eventProcessorControlElements )
					this.eventProcessorControlElements = new ArrayList();

				return this.eventProcessorControlElements;
			}
		}

		bool IControlElementEventProcessor.HasControlUIElements 
		{
			get
			{
				return
					null != this.eventProcessorControlElements &&
					this.eventProcessorControlElements.Count > 0;
			}
		}

		#endregion //IControlElementEventProcessor Members            
	} // ManagedContainerControlBase
}
