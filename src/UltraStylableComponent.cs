/*
 * Serves as an abstract base for components that take part in application styling. The constructor
 * checks that style information is registered for the concrete type. A subclass supplies its
 * styling role by overriding CreateComponentRole, and ComponentRole creates that role on first
 * access and caches it. StyleSetName and UseAppStyling read and write through the role and fall
 * back to defaults when there is none. Dispose releases the role.
 */
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
    [DesignerAttribute( typeof( Infragistics.Shared.UltraComponentDesigner ), typeof( System.ComponentModel.Design.IDesigner ) )]
    public abstract class UltraStylableComponent : 
        UltraComponentBase,
        ISupportAppStyling
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UltraStylableComponent class. 
        /// </summary>
        protected UltraStylableComponent()
        {
            // GetType returns the runtime type, so the check covers the derived class rather than
            // this abstract base.
            StyleManager.VerifyStyleInformationRegistered( this.GetType( ) ); 
        }

        #endregion // Constructor

        #region AppStyling

        #region CreateComponentRole

        /// <summary>
        /// Called when the UltraStylableComponent needs to create its ComponentRole.
        /// </summary>
        protected virtual ComponentRole CreateComponentRole( )
        {
            // Returning null leaves the component without a role, so StyleSetName reads empty,
            // UseAppStyling reads true, and both setters do nothing.
            return null;
        }

        #endregion // CreateComponentRole

        #region StyleSetName

        [LocalizedDescription( "LD_UltraStylableComponent_P_StyleSetName" )]
        [LocalizedCategory( "LC_Appearance" )]
        [DefaultValue( "" )]
        public string StyleSetName
        {
            get
            {
                return this.ComponentRole != null ? this.ComponentRole.StyleSetName : string.Empty;
            }
            set
            {
                // Skips values equal to the current one and does nothing when there is no role, so
                // no change notification is raised in either case.
                if ( value != this.StyleSetName && this.ComponentRole != null )
                {
                    this.ComponentRole.StyleSetName = value;
                    this.NotifyPropChange( UltraControlPropIds.StyleSetName );
                }
            }
        }

        #endregion // StyleSetName

        #region UseAppStyling

        [LocalizedDescription( "LD_UltraStylableComponent_P_UseAppStyling" )]
        [LocalizedCategory( "LC_Appearance" )]
        [DefaultValue( true )]
        public bool UseAppStyling
        {
            get
            {
                // With no role this reports true, which matches the declared DefaultValue.
                return (this.ComponentRole == null) || this.ComponentRole.Enabled;
            }
            set
            {
                if ( value != this.UseAppStyling && this.ComponentRole != null )
                {
                    this.ComponentRole.Enabled = value;
                    this.NotifyPropChange( UltraControlPropIds.UseAppStyling );
                }
            }
        }

        #endregion // UseAppStyling

        #region ComponentRole

        private ComponentRole componentRole;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable( false )]
        public ComponentRole ComponentRole
        {
            get
            {
                // A null result is not cached, so CreateComponentRole runs again on each access
                // until it returns a role.
                if ( this.componentRole == null )
                {
                    this.componentRole = this.CreateComponentRole( );
                }

                return this.componentRole;
            }
        }

        #endregion // ComponentRole
        
        #endregion // AppStyling

        #region Base Class Overrides

        #region Dispose

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // Reads the field rather than the property, so disposing never creates a role only
                // to dispose it.
                if ( this.componentRole != null )
                    this.componentRole.Dispose();
            }

            base.Dispose( disposing );
        }

        #endregion // Dispose
        
        #endregion // Base Class Overrides
    }
}
