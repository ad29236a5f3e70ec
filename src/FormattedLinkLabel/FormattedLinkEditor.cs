#region Using directives
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

#endregion

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Editor component for embeddable use in content areas.
    /// </summary>
	public class FormattedLinkEditor : EmbeddableEditorButtonBase, ICloneable
	{
        /// <summary>
        /// Constant containing the text to use when the constructor overload without 
        /// the <i>supportsEditing</i> parameter is used/obsoleted
        /// </summary>
        private const string SUPPORT_EDITING_OBSOLETE_STRING = 
            "Please specify the 'supportsEditing' parameter explicitly. " +
            "Versions prior to NAS 6.3 did not support editing. NAS 6.3 and new versions " +
            "support editing. In the interest of not breaking existing applications " + 
            "unexpectedly when transitioning to NAS 6.3 from older versions, " +
            "the old constructor overloads are obsoleted. Please use the new ones taking " +
            "'supportsEditing' parameter. Specify the value based on the desired behavior.";

        #region Private Members
        private IVisitedLinksManager visitedLinksManager = null;
		private TreatValueAs treatValueAs = TreatValueAs.FormattedText;
        private DefaultableBoolean showTitleToolTips = DefaultableBoolean.Default;
		private UnderlineLink underlineLinks = UnderlineLink.Default;

		private static VisitedLinksCollection visitedLinks = null;

		private FormattedTextEditInfo editInfo = null;
		private KeyActionMappings keyActionMappings = null;
		private ImageCache imageCache = null;
		private TextSmoothingMode textSmoothingMode = TextSmoothingMode.Default;
		private Control lastHookedControl = null;
		private bool supportsEditing = false;
        private UltraWinScrollBar.ScrollBarDisplayStyle scrollbarDisplayStyle = UltraWinScrollBar.ScrollBarDisplayStyle.Never;
        private FormattedTextMenuItems contextMenuItems = FormattedTextMenuItems.Default;
        private bool hideSelection = true;
        private string baseURL = null;
        private static string baseURLStatic = null;
        /// <summary>
        /// The editor element on which the mouse was pressed to cause the editing to start
        /// </summary>
        internal FormattedLinkEmbeddableUIElement processingMouseDownOnFormattedTextElem = null;
        internal System.Drawing.Point processingMouseDownOnFormattedTextElem_MousePoint;

        #region ShowInkButton - Added in 12.1

        private ShowInkButton showInkButton = ShowInkButton.Default;

        #endregion // ShowInkButton - Added in 12.1

        #endregion
        
        #region Constructor

        /// <summary>
        /// Initializes a new FormattedLinkEditor
        /// </summary>
        [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
        [Obsolete( SUPPORT_EDITING_OBSOLETE_STRING, true )]
		public FormattedLinkEditor() : 
            this( null )
		{}
        /// <summary>
        ///   <para>[Obsolete( "Please specify the 'supportsEditing' parameter explicitly. Versions prior to NAS 6.3 did not support editing. NAS 6.3 and new versions support editing. In the interest of not breaking existing applications unexpectedly when transitioning to NAS 6.3 from older versions, the old constructor overloads are obsoleted. Please use the new ones taking 'supportsEditing' parameter. Specify the value based on the desired behavior." )]</para>
        /// </summary>
        /// <param name="defaultOwner"></param>
		[EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
		[Obsolete( SUPPORT_EDITING_OBSOLETE_STRING, true )]
        public FormattedLinkEditor( EmbeddableEditorOwnerBase defaultOwner ) : 
            this( false, defaultOwner )
		{}

        /// <summary>
        /// Initializes a new FormattedLinkEditor
        /// </summary>
        /// <param name="supportsEditing">
        ///         <para>True to support value editing, false not to.</para>
        ///         <para>
        ///             When FormattedLinkEditor is used to support in-cell / in-row editing 
        ///             (for example in UltraGrid etc...), a FormattedLinkEditor which will provide 
        ///             editing capability has to be used (<i>supportsEditing</i> specified as true).
        ///         </para> 
        ///         <para>
        ///             Purely display oriented uses (for example in cell appearance) should not 
        ///             support editing (<i>supportsEditing</i> specified as false) so the editor 
        ///             doesn't consume any resources unnecessarily
        ///         </para>
        /// </param>
        public FormattedLinkEditor(bool supportsEditing) : 
            this( supportsEditing, null)
        {
        }

        /// <summary>
        /// Initializes a new FormattedLinkEditor
        /// </summary>
        /// <param name="supportsEditing">
        ///         <para>True to support value editing, false not to.</para>
        ///         <para>
        ///             When FormattedLinkEditor is used to support in-cell / in-row editing 
        ///             (for example in UltraGrid etc...), a FormattedLinkEditor which will provide 
        ///             editing capability has to be used (<i>supportsEditing</i> specified as true).
        ///         </para> 
        ///         <para>
        ///             Purely display oriented uses (for example in cell appearance) should not 
        ///             support editing (<i>supportsEditing</i> specified as false) so the editor 
        ///             doesn't consume any resources unnecessarily
        ///         </para>
        /// </param>
        /// <param name="defaultOwner">Owner (example - UltraWinGrid, EmbeddableEditor, etc...) of this component</param>
        public FormattedLinkEditor( bool supportsEditing, EmbeddableEditorOwnerBase defaultOwner ) :
            base( defaultOwner )
        {
            this.supportsEditing = supportsEditing;
            // The shared-object name identifies this editor type to the base class's shared
            // resources.
            this.EditorSharedObjectName = "FormattedLinkEditor";
        }
		#endregion

		#region Event Handlers and Events
		
        #region LinkClicked

 	    /// <summary>
        /// Occurs when a link is clicked
 	    /// </summary>
        [LocalizedDescription("LD_UltraFormattedLinkLabel_E_LinkClicked")]
 	    public event LinkClickedEventHandler LinkClicked;

        #endregion LinkClicked

        #region ParseError

        /// <summary>
        /// Occurs when the value cannot be parsed
        /// </summary>
        [LocalizedDescription("LD_FormattedLinkEditor_E_ParseError")]
        public event ParseErrorEventHandler ParseError;

        #endregion ParseError

        #region EditStateChanged

        /// <summary>
        /// Occurs when the edit state changes
        /// </summary>
        [LocalizedDescription("LD_FormattedLinkEditor_E_EditStateChanged")]
        public event EditStateChangedEventHandler EditStateChanged;

        #endregion EditStateChanged

		#endregion

		#region ICloneable

		object System.ICloneable.Clone()
		{
			return this.Clone( this.DefaultOwner );
		}

		#endregion

		#region Implementation methods

		internal void EnsureInEditMode()
		{
			if ( !this.IsInEditMode )
				throw new InvalidOperationException("Editor must be in edit mode.");
		}

        internal void ThrowEditingNotSupported()
        {
            throw new NotSupportedException("EmbeddableImageRenderer does not support editing.");
        }

        internal FormattedLinkEmbeddableUIElement ElementBeingEdited  
		{ 
			get
			{
				return  (FormattedLinkEmbeddableUIElement) base.ElementBeingEdited; 
			}
		}

		public FormattedTextEditInfo EditInfo
		{
			get
			{
				return this.editInfo;
			}
		}

		/// <summary>
		/// One image cache is created lazily per editor and reused across every owner and context;
		/// the info argument is not used.
		/// </summary>
		internal ImageCache GetImageCache( LinkEditorInfo info )
		{
            if ( this.imageCache == null )
                this.imageCache = new ImageCache();

            return this.imageCache;
		}

		/// <summary>
		/// The static collection is created lazily on first access and shared by every instance.
		/// The creation is not synchronized.
		/// </summary>
		public static VisitedLinksCollection VisitedLinks
		{
			get
			{
                if ( visitedLinks == null )
                    visitedLinks = new VisitedLinksCollection();

				return visitedLinks;
			}
		}

        public IVisitedLinksManager VisitedLinksManager
		{
			get 
			{ 
				// A null manager falls back to the process-wide static collection, so editors
				// without their own manager share visited links.
				return visitedLinksManager == null ? FormattedLinkEditor.VisitedLinks : visitedLinksManager;
			}
			set 
			{
				visitedLinksManager = value; 
			}
		}

		public TreatValueAs TreatValueAs
		{
			get
			{
				return this.treatValueAs;
			}
			set
			{
				if ( value != this.treatValueAs )
				{
					// Validation runs only when the value changes, so an undefined value equal to
					// the current one passes silently.
					if( !Enum.IsDefined( typeof( TreatValueAs), value ) )
						throw new InvalidEnumArgumentException( "TreatValueAs", (int)value, typeof( TreatValueAs ) );

					this.treatValueAs = value;
					this.NotifyPropChange( PropertyIds.TreatValueAs );
				}
			}
		}

		public UnderlineLink UnderlineLinks
		{
			get
			{
				return this.underlineLinks;
			}
			set
			{
				if( this.underlineLinks != value )
				{
					if( !Enum.IsDefined( typeof( UnderlineLink ), value ) )
						throw new InvalidEnumArgumentException( "UnderlineLinks", (int)value, typeof( UnderlineLink ) );

					this.underlineLinks = value;
					this.NotifyPropChange( PropertyIds.UnderlineLinks );
				}
			}
		}

        public DefaultableBoolean ShowTitleToolTips
        {
            get
            {
                return this.showTitleToolTips;
            }
            set
            {
                if ( value != this.showTitleToolTips )
                {
                    this.showTitleToolTips = value;
                    this.NotifyPropChange( PropertyIds.ShowTitleToolTips );
                }
            }
        }

		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public KeyActionMappings KeyActionMappings
		{
			get
			{
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new KeyActionMappings();
			
				return this.keyActionMappings;
			}
		}

		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public FormattedLinkEditorState	CurrentState
		{
			get
			{
				// Outside edit mode this reports the zero state, not whatever the edit info last
				// held.
				if ( this.editInfo == null || !this.IsInEditMode )
					return (FormattedLinkEditorState) 0;

				return this.editInfo.CurrentState;
			}
		}

		public TextSmoothingMode TextSmoothingMode
		{
			get
			{
				return this.textSmoothingMode;
			}
			set
			{
				if ( this.textSmoothingMode != value )
				{
					this.textSmoothingMode = value;
					this.NotifyPropChange( PropertyIds.TextSmoothingMode );
				}
			}
		}

        public UltraWinScrollBar.ScrollBarDisplayStyle ScrollBarDisplayStyle
        {
            get
            {
                return this.scrollbarDisplayStyle;
            }
            set
            {
                if ( this.scrollbarDisplayStyle != value )
                {
                    this.scrollbarDisplayStyle = value;
                    this.NotifyPropChange( PropertyIds.ScrollBarDisplayStyle );
                }
            }
        }
        
        public FormattedTextMenuItems ContextMenuItems
        {
            get
            {
                return this.contextMenuItems;
            }
            set
            {
                if ( this.contextMenuItems != value )
                {
                    this.contextMenuItems = value;
                    this.NotifyPropChange( PropertyIds.ContextMenuItems );
                }
            }
        }

        public bool HideSelection
        {
            get
            {
                return this.hideSelection;
            }
            set
            {
                if ( this.hideSelection != value )
                {
                    this.hideSelection = value;
                    this.NotifyPropChange( PropertyIds.HideSelection );
                }
            }
        }

        public string BaseURL
        {
            get
            {
                return this.baseURL;
            }
            set
            {
                if ( this.baseURL != value )
                {
                    this.baseURL = value;
                    this.NotifyPropChange( PropertyIds.BaseURL );
                }
            }
        }
        /// <summary>
        /// A process-wide default value that is stored separately from each instance's BaseURL.
        /// </summary>
        public static string BaseURLDefault
        {
            get
            {
                return baseURLStatic;
            }
            set
            {
                if ( baseURLStatic != value )
                {
                    baseURLStatic = value;
                }
            }
        }

        #region ShowInkButton - Added in 12.1

        /// <summary>
		/// Determines whether an ink button should be displayed if there's an ink entry provider and which mode it should have - display on touch, always or hide.
		/// </summary>
		/// <returns>ShowInkButton setting - Default, Always, Hide or ShowOnTouch</returns>
		/// <remarks>
		/// <para><seealso cref="IInkEntryProvider"/></para>
		/// </remarks>
		[ LocalizedDescription("LD_EditorWithText_P_ShowInkButton") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DefaultValue( Win.ShowInkButton.Default ) ]
		public ShowInkButton ShowInkButton
		{
			get { return this.showInkButton; }
			set
			{
				// Unlike the other enum setters, this validates before comparing. No property
				// change notification is raised.
				if ( !Enum.IsDefined( typeof( ShowInkButton ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException ( "value", (int)value, typeof( ShowInkButton ) );
				
				if ( this.showInkButton != value )
				{
					this.showInkButton = value;
				}
			}
		}

        #endregion ShowInkButton
        #region Editor-specific implementation methods

        /// <summary>
        /// Returns the text currently displayed in the editor
        /// </summary>
        /// <param name="withoutFormatting"></param>
        /// <returns></returns>
        public string GetText( bool withoutFormatting )
        {
            this.EnsureInEditMode();

            // The parse tree is minimized before reading, so the returned text reflects the
            // compacted value. Without edit info, or with a null value, the result is an empty
            // string.
            FormattedTextEditInfo editInfo = this.EditInfo;
            if ( editInfo != null )
                editInfo.MinimizeParseTree( );
            ParsedFormattedTextValue parsedValue = editInfo != null ? (ParsedFormattedTextValue)editInfo.Value : null;

            if ( parsedValue != null )
                return parsedValue.GetText( withoutFormatting );

            return string.Empty;
        }


        /// <summary>
        /// Parses the value into a ParseFormattedTextValue
        /// </summary>
        /// <param name="val"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
        public ParsedFormattedTextValue ParseValue( object val, EmbeddableEditorOwnerBase owner, object ownerContext )
        {
            System.Exception error;
            return this.ParseValue( val, owner, ownerContext, true, out error );
        }

        /// <summary>
        /// Parses the value into a ParseFormattedTextValue
        /// </summary>
        /// <param name="val"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="raiseParseErrorEvent"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
        public ParsedFormattedTextValue ParseValue( object val, EmbeddableEditorOwnerBase owner, object ownerContext, bool raiseParseErrorEvent, out System.Exception error )
        {
            error = null; 
            
            TreatValueAs treatAs = this.TreatValueAs;
            ParsedFormattedTextValue parsedValue = null;
            // Parsing repeats until it succeeds or a ParseError handler leaves both the value and
            // TreatValueAs unchanged, so a handler that keeps returning new unparseable values
            // keeps the loop going. Each pass raises the event once, and the loop has no retry
            // limit.
            while ( true )
            {
                parsedValue = ParsedFormattedTextValue.Parse( val, ParsedFormattedTextValue.ToValueType( treatAs ), out error );
                if ( error == null )
                    break;

                ParseErrorEventArgs e = new ParseErrorEventArgs( val, treatAs, error, owner != null ? owner.GetExternalContext( ownerContext ) : null );
                this.OnParseError( e );
                // Reference equality on the value: a handler that returns an equal but distinct
                // object counts as a change and triggers another attempt. Leaving the argument
                // untouched accepts the failure and ends the loop.
                if ( e.Value == val && e.TreatValueAs == treatAs )    // if the value has been consumed skip next parsing attempt
                    break;
                 
                val = e.Value;
                treatAs = e.TreatValueAs;
            }
        
            // if something goes wrong - parse as raw
            if ( parsedValue == null )
                parsedValue = ParsedFormattedTextValue.Parse( val != null ? val.ToString() : string.Empty, ParsedFormattedTextValue.ValueType.Raw, out error );
            
            return parsedValue;
        }

        /// <summary>
        /// Fires the ParseError event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnParseError( ParseErrorEventArgs e )
        {
            if ( this.ParseError != null ) this.ParseError( this, e );
        }

        /// <summary>
        /// Fires the LinkClicked event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnLinkClicked( LinkClickedEventArgs e )
        {
            if ( this.LinkClicked != null ) this.LinkClicked( this, e );
        }
        /// <summary>
        /// Fires the EditStateChanged event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnEditStateChanged( EditStateChangedEventArgs e )
        {
            if ( this.EditStateChanged != null ) this.EditStateChanged( this, e );
        }
        
        /// <summary>
        /// Returns the vertical coordinate of the baseline of the first text in the "diplayed" text or -1
        /// </summary>
        /// <param name="editorElem"></param>
        /// <returns></returns>
        [EditorBrowsableAttribute( EditorBrowsableState.Advanced )]
        public int GetTextBaseLine( FormattedLinkEmbeddableUIElement editorElem )
        {
            TextSectionUIElement firstTextElem = editorElem != null ? (TextSectionUIElement)editorElem.GetDescendant( typeof(TextSectionUIElement) ) : null;
            // Returns -1 when there is no text section or its baseline is below 1. Otherwise the
            // baseline offset is added to the section's inner top, giving a value relative to the
            // element's coordinate space.
            return firstTextElem == null || firstTextElem.textBaseLine < 1 ? -1 : firstTextElem.RectInsideBorders.Top + firstTextElem.textBaseLine;
        }

        #region FormattedLinkEditorAction-related methods

        /// <summary>
        /// Performs the action specified, with the specified shift and control keys state
        /// </summary>
        /// <param name="actionCode"></param>
        /// <param name="shift"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool PerformAction( FormattedLinkEditorAction actionCode, bool shift, bool control )
        {
            this.EnsureInEditMode();
            FormattedLinkEmbeddableUIElement editorElem = this.ElementBeingEdited;
            if ( editorElem == null || this.EditInfo == null )
                return false;

            // An action runs only when the mappings allow it for the current state. The state is
            // passed as its integer value to match how mappings store it.
            return this.KeyActionMappings.IsActionAllowed( actionCode, (int)this.EditInfo.CurrentState )
                   && this.EditInfo.PerformAction( actionCode, shift, control );
        }

        protected override void OnOwnerKeyDown( KeyEventArgs e )
		{
			FormattedLinkEmbeddableUIElement editorElem = this.ElementBeingEdited;
			if ( editorElem == null || this.EditInfo == null )
				return;

            KeyActionMappingsBase keyActionMappings = this.KeyActionMappings;
			if ( keyActionMappings != null )
			{
		        SpecialKeys modifierKeys = 0;
		        if ( e.Shift )
					modifierKeys |= SpecialKeys.Shift; 
		        if ( e.Control )
					modifierKeys |= SpecialKeys.Ctrl; 
		        if ( e.Alt )
					modifierKeys |= SpecialKeys.Alt; 
                // Every mapping matching the key, the current state and the modifiers runs in
                // order. The key is marked handled once any mapping matches, even if an action
                // does nothing.
                KeyActionMappingBase[] kamappings = keyActionMappings.GetActionMappings( e.KeyCode, (int)this.EditInfo.CurrentState, modifierKeys );

		        if ( kamappings != null && kamappings.Length > 0 )
		        {
					for( int i = 0; i < kamappings.Length; i++ )
					{
						// The edit info is re-read on every pass because a performed action can
						// end edit mode and clear it partway through the loop.
						if ( this.EditInfo != null ) 
							this.EditInfo.PerformAction( (FormattedLinkEditorAction)kamappings[i].ActionCode, e.Shift, e.Control );
					}
					e.Handled = true;
				}
			}
		}

		protected override void OnOwnerKeyPress( KeyPressEventArgs e )
		{
			FormattedLinkEmbeddableUIElement editorElem = this.ElementBeingEdited;
			if ( editorElem == null || this.EditInfo == null )
				return;

			bool cancel = this.EditInfo.ProcessKeyPress ( e );
			e.Handled = cancel;
		}

		protected override void OnOwnerKeyUp( KeyEventArgs e )
		{}

		#endregion

		#endregion

		#endregion

		#region EmbeddableEditorBase Overrides

        /// <summary>
        /// Returns true if editor may be used to edit the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanEditType( Type type )
        {
            // Without editing support the editor still renders every type but claims to edit none.
            if ( !this.supportsEditing )
                return false;

            return this.CanRenderType ( type );
        }

        /// <summary>
        /// Returns true if editor may be used to render the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanRenderType( Type type )
        {
            return true;
        }

		public override bool CanFocus
		{ 
			get
			{	return false;	} 
		}

        /// <summary>
        /// Clones the editor
        /// </summary>
        /// <param name="defaultOwner">The default owner for the cloned editor</param>
        /// <returns></returns>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
            // supportsEditing is passed to the constructor and copied again in InitializeFrom, so
            // a clone keeps the editing behavior of its source.
            FormattedLinkEditor newEditor = new FormattedLinkEditor( this.supportsEditing, defaultOwner );
			newEditor.InitializeFrom( this );
			return newEditor; 
		}

        /// <summary>
        /// Returns current text in the text editing element, only available after EnterEditMode
        /// </summary>
		public override string CurrentEditText
		{
			get
			{
                this.EnsureInEditMode();

                return this.GetText( true ); 
			}
		}

		public override object Value
		{
			get { return base.Value; }
			set 
            {
                this.EnsureInEditMode();

                // Owner-side data filters run before parsing, so the parser sees the editor-side
                // form of the value, not the raw owner value.
                value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
                
                System.Exception parseErrorInfo;
                ParsedFormattedTextValue parsedValue = this.ParseValue( value, this.EditInfo.Owner, this.EditInfo.OwnerContext, true, out parseErrorInfo );
                // The second argument is true only when the incoming value was already this exact
                // ParsedFormattedTextValue instance, which lets the edit info tell a handed-back
                // parsed value apart from freshly parsed input.
                this.EditInfo.SetValue( parsedValue, (object)parsedValue == value );
            }
		}

        /// <summary>
        /// Always returns false
        /// </summary>
        /// <returns></returns>
        public override bool Focus()
        {
            return false;
        }

        /// <summary>
        /// Always returns false
        /// </summary>
		public override bool Focused
		{
			get { return false; }
		}

        /// <summary>
        /// Returns the embeddable element implementation used for rendering
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="includeEditElements"></param>
        /// <param name="reserveSpaceForEditElements"></param>
        /// <param name="drawOuterBorders"></param>
        /// <param name="isToolTip"></param>
        /// <param name="previousElement"></param>
        /// <returns></returns>
        public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement )
        {
            FormattedLinkEmbeddableUIElement re = null;
			// Only an exact FormattedLinkEmbeddableUIElement is reused for a new parent; derived
			// types get a fresh element.
			if ( previousElement != null && previousElement.GetType() == typeof( FormattedLinkEmbeddableUIElement ) )
				re = previousElement as FormattedLinkEmbeddableUIElement;
			
			// The element being edited is always reinitialized and returned as is, so the edit
			// session keeps its element even if the parent has changed.
			if ( previousElement != null && this.ElementBeingEdited == previousElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}
			
			// An element is reused only under the same parent; otherwise a new one is created.
			if ( re != null && parentElement == re.Parent )
			{
				re.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return re;
			}
			
			re = new FormattedLinkEmbeddableUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
			
			return re;
        }

        /// <summary>
        /// Returns the embeddable element type used for rendering
        /// </summary>
        /// <returns></returns>
        public override Type GetEmbeddableElementType()
		{
			return typeof( FormattedLinkEmbeddableUIElement );
		}

        /// <summary>
        /// Returns the size of the editor element given available space and other criteria
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="valueOnly"></param>
        /// <param name="full"></param>
        /// <param name="borders"></param>
        /// <param name="maxTextWidth"></param>
        /// <returns></returns>
		public override System.Drawing.Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool borders, int maxTextWidth )
		{
			System.Drawing.Size result = new Size ( 0, 0 ) ;
			LinkEditorInfo info = new LinkEditorInfo( this, owner, ownerContext );
            
            ParsedFormattedTextValue parsedValue = this.ParseValue( owner.GetValue( ownerContext ), owner, ownerContext );
			
			if ( parsedValue != null )
			{
				Control ctrl = owner.GetControl( ownerContext );
				Graphics g = owner.GetCachedGraphics( ownerContext );
                System.Drawing.Size bap = new Size( 0, 0 );
                // The border and padding total starts at 0 by 0, so it ends up holding just the
                // space they use. That amount is taken off the text width before measuring and
                // added back to the result. For example, a maxTextWidth of 200 with 6 pixels of
                // border and padding measures text at 194 and returns a width of text plus 6.
                this.AdjustForBorderAndPadding( owner, ownerContext, ref bap );

                maxTextWidth -= bap.Width;

                // Without cached graphics, only border and padding are counted and the text
                // contributes no size.
                if( g != null )
				{
					try
					{
                        System.Drawing.Size nodeSize = parsedValue.RootNode.CalcSize( info, g, maxTextWidth );
						result.Width += nodeSize.Width;
						result.Height += nodeSize.Height;
					}
					finally 
					{
						owner.ReleaseCachedGraphics( g );
						g = null;
					}
				}
                result.Width += bap.Width;
                result.Height += bap.Height;
			}

			return result;
		}

        /// <summary>
        /// Reduces the available max width / height to account for space used by borders / padding
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="size"></param>
		internal void AdjustForBorderAndPadding ( EmbeddableEditorOwnerBase owner, object ownerContext, ref System.Drawing.Size size )
		{
			this.AdjustSizeForOwnerBorders ( owner, ownerContext, ref size );
			this.AdjustSizeForOwnerPadding ( owner, ownerContext, ref size, new Size( 0, 0 ) );
		}

		/// <summary>
		/// Determines if the specified keyData is recognized by the FormattedLinkEditor as an appropriate input
		/// key, so that it will return true from the IsInputKey method. 
		/// </summary>
		/// <param name="keyDataArg">The key from IsInputKey needed to determine whether pre-processing is necessary.</param>
		/// <returns>true if app key.</returns>
		public override bool IsInputKey(System.Windows.Forms.Keys keyDataArg)
		{
			if ( !this.IsInEditMode )
				return false;

			FormattedTextEditInfo fteinfo = this.EditInfo;
			if ( fteinfo == null )
				return false;

			if ( ( keyDataArg & System.Windows.Forms.Keys.Control ) == System.Windows.Forms.Keys.Control )
				return false;

			System.Windows.Forms.Keys key = (System.Windows.Forms.Keys) ( keyDataArg & System.Windows.Forms.Keys.KeyCode );
			
            FormattedLinkEditorState state = this.CurrentState;
			// Arrows and editing keys are claimed as input keys so the host does not use them for
			// navigation while editing. Keys with Ctrl held are never claimed here, whatever their
			// mapping.
			if ( Keys.Left == key )																				// arrows
                return true;
			
			if ( Keys.Right == key )
				return true;

			if ( Keys.Up == key || Keys.Down == key || Keys.Home == key || Keys.End == key || Keys.Back == key || Keys.Delete == key || Keys.Insert == key )
				return true;
			
			// Other keys count as input only when a key action mapping exists for the full key
			// data in the current edit state.
			if ( this.KeyActionMappings != null && this.KeyActionMappings.IsKeyMapped( keyDataArg, (int)state ) )
				return true;
			
			return false;
        }

        /// <summary>
        /// Initializes the editor from another instance
        /// </summary>
        /// <param name="source"></param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
        {
            base.InitializeFrom( source );

            FormattedLinkEditor sourceEditor = source as FormattedLinkEditor;
            if ( sourceEditor != null )
            {
                this.showTitleToolTips = sourceEditor.showTitleToolTips;
                this.treatValueAs = sourceEditor.treatValueAs;
                this.underlineLinks = sourceEditor.underlineLinks;
                // The custom visited-links manager reference is shared with the clone, not
                // duplicated.
                this.visitedLinksManager = sourceEditor.visitedLinksManager;
                this.textSmoothingMode = sourceEditor.textSmoothingMode;
                this.supportsEditing = sourceEditor.supportsEditing;
                this.scrollbarDisplayStyle = sourceEditor.scrollbarDisplayStyle;
                this.contextMenuItems = sourceEditor.contextMenuItems;
                this.baseURL = sourceEditor.baseURL;
                this.hideSelection = sourceEditor.hideSelection;

                this.showInkButton = sourceEditor.showInkButton;
            }
        }

        /// <summary>
        /// Gets whether the editor content is valid. Used in data validation scenarios like in-row-in-cell editing.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                string errDummy;
                return this.IsValidValue( out errDummy );
            }
        }

        /// <summary>
        /// Always returns false
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override bool ComparesByValue( EmbeddableEditorOwnerBase owner, object ownerContext )
        {
            return false;
        }

        /// <summary>
        /// returns the disply value for the specified data value
        /// </summary>
        /// <param name="valueToConvert"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="applyFormatString"></param>
        /// <returns></returns>
        public override string DataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString )
        {
            object convertedVal = valueToConvert;
            bool acceptAsValid;
            string msg;
            // If the data filter rejects the value, null is returned instead of text. Parsing here
            // does not raise ParseError.
            convertedVal = this.GetDataFilteredDestinationValue( convertedVal, ConversionDirection.OwnerToEditor, out acceptAsValid, owner, ownerContext, out msg, true, false );
            if ( !acceptAsValid )
                return null;
                        
            System.Exception error;
            ParsedFormattedTextValue parsedValue = this.ParseValue( convertedVal, owner, ownerContext, false, out error );

            // Returned text is unformatted. ParseValue falls back to a Raw parse, so null comes
            // back only if that fallback also yields nothing.
            return parsedValue == null ? null : parsedValue.GetText( true );
        }
		
		protected override object GetEditorValue()
		{
			this.EnsureInEditMode();
			if( null != this.editInfo )
			{
                this.editInfo.MinimizeParseTree();
				// The tree is minimized before converting to a string, so the owner receives the
				// compacted form of the edited text.
				return this.editInfo.Value.ToString();
			}
			return null;
		}

        protected override string GetDisplayValue()
        {
            return this.GetText( true );
        }

        /// <summary>
        /// Called after edit mode has been entered
        /// </summary>
		protected override void OnAfterEnterEditMode()
		{
			// The edit info is cleared first so that a failed or skipped entry never leaves the
			// info from an earlier edit session behind.
			this.editInfo = null;
			if( this.IsInEditMode && this.ElementBeingEdited != null )
			{
				FormattedLinkEmbeddableUIElement editorElem = this.ElementBeingEdited;

                // Owner info is synced before the edit info is built, because the edit info is
                // constructed from this element's state.
                editorElem.SyncOwnerInfo( true );
				this.editInfo = new FormattedTextEditInfo ( editorElem );
				// Edit mode is checked again because syncing and constructing the edit info can
				// run owner code that may already have left edit mode. Control events are hooked
				// only while editing is still active.
				if( this.IsInEditMode )
				{
					this.HookIntoControl();

					// When editing began from a mouse press on this same element, the caret is
					// placed at the press point, so one click both enters edit mode and positions
					// the caret.
					if( editorElem == this.processingMouseDownOnFormattedTextElem )
						this.editInfo.SetNearestCaretPos( this.processingMouseDownOnFormattedTextElem_MousePoint, true /*forceWordBoundaryIfPossible*/, true /*extendToGrapheme*/ );

					if( this.editInfo.IsFocused )
						this.editInfo.StartCaret();
				}
			}
			// The base call comes last, so anything it triggers already sees the new edit info and
			// hooked control.
			base.OnAfterEnterEditMode();
		}

        /// <summary>
        /// Called after edit mode has been exited
        /// </summary>
		protected override void OnAfterExitEditMode()
		{
			// Unhooking happens before the edit info is disposed, so focus or wheel events cannot
			// reach an edit info that is being torn down.
			this.UnHookFromControl();

			if ( null != this.editInfo )
			{
				try
				{
					this.editInfo.Dispose();
				}
					// Guard
				finally
				{
					this.editInfo = null;
				}
			}
			base.OnAfterExitEditMode();
		}

        #region Text Selection

        protected override int SelectionLengthInternal
		{
			get
			{ return this.EditInfo.SelectionLength; }
			set	{ this.EditInfo.SelectionLength = value; }
		}

        protected override int SelectionStartInternal
		{
			get { return this.EditInfo.SelectionStart; }
			set
			{
				this.EditInfo.SelectionStart = value;
			}
		}

        protected override string SelectedTextInternal
        {
            get { return this.EditInfo.GetSelectedValueAsString( true ); }
            set
            {
                this.EditInfo.ReplaceSelectionWith( value ); 
            }
        }


        protected override int TextLengthInternal
		{
			get { return this.EditInfo.MaxCaretPosition; }
		}

        public override bool SupportsSelectableText
		{
			get { return true; }
        }

        #endregion // Text Selection

        #region Spell Checking

        public override bool SupportsSpellChecking
		{
			get { return true; }
		}

		public override object GetSpellCheckTarget()
		{
			FormattedTextEditInfo fteinfo = this.EditInfo;
			return fteinfo == null ? null : fteinfo.SpellCheckerTarget;
		}

		#endregion

        #endregion

        #region Owner control event handlers

        private void HookIntoControl()
		{
			// The previous control is always unhooked first, so entering edit mode twice never
			// stacks duplicate handlers, and the handlers removed later belong to the control they
			// were added to.
			this.UnHookFromControl();
			
            // The control is remembered so unhooking targets that same instance, even if the owner
            // would return a different control by then.
            this.lastHookedControl = this.editInfo == null ? null : this.editInfo.Owner.GetControl( this.editInfo.OwnerContext );
			if ( this.lastHookedControl != null )
			{
				this.lastHookedControl.GotFocus += new EventHandler( this.OnControlGotFocus );
				this.lastHookedControl.LostFocus += new EventHandler( this.OnControlLostFocus );
				this.lastHookedControl.MouseWheel += new MouseEventHandler( OnControlMouseWheel );
			}
		}

		private void UnHookFromControl()
		{
			if( this.lastHookedControl != null )
			{
				this.lastHookedControl.GotFocus -= new EventHandler( this.OnControlGotFocus );
				this.lastHookedControl.LostFocus -= new EventHandler( this.OnControlLostFocus );
				this.lastHookedControl.MouseWheel -= new MouseEventHandler( this.OnControlMouseWheel );
				this.lastHookedControl = null;
			}
		}

		private void OnControlGotFocus ( object sender, EventArgs e )
		{
			this.OnControlFoucsStateChanged( true );
		}

		private void OnControlLostFocus ( object sender, EventArgs e )
		{
			this.OnControlFoucsStateChanged( false );
		}

		private void OnControlFoucsStateChanged( bool focusReceived )
		{
			FormattedTextEditInfo fteinfo = this.EditInfo;
			if ( fteinfo != null )
			{
				EmbeddableEditorOwnerBase owner = fteinfo.Owner;
				object ownerContext = fteinfo.OwnerContext;
				bool repaint = false;
				// Focus changes need a repaint when a selection is hidden on focus loss, or when
				// the owner's display style is not Standard, because both draw differently with
				// and without focus.
				if ( fteinfo.HasSelection && this.HideSelection )
					repaint = true;
				else
				{
					EmbeddableElementDisplayStyle eeds = owner.GetDisplayStyle( ownerContext );
					if ( EmbeddableElementDisplayStyle.Standard != eeds )
						repaint = true;
				}
				if ( repaint )
					fteinfo.DirtyElem();


				if( focusReceived )
					fteinfo.StartCaret();
				else
					fteinfo.StopCaret();
			}
		}

		private void OnControlMouseWheel(object sender, MouseEventArgs e)
		{
			FormattedTextEditInfo fteinfo = this.EditInfo;
			if ( fteinfo != null )
				fteinfo.OnMouseWheel( e );
		}

        #endregion Owner control event handlers
	
        /// <summary>
        /// Processes the provided image and returns UTf8 encoded string representing whole image information
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
	    public static string EncodeImage ( Image img )
	    {
	        return Parser.EncodeImage( img );
	    }

        /// <summary>
        /// Processes the provided UTF8 encoded string into a displayable image
        /// </summary>
        /// <param name="imageData"></param>
        /// <returns></returns>
	    public static Image DecodeImage( string imageData )
	    {
	        return Parser.DecodeImage( imageData );
	    }

        #region ShowInkButton - Added in 12.1

        /// <summary>
        /// <para>Returns whether the display of the ink button is enabled.</para>
        /// </summary>
        /// <param name="inkProvider">The ink provider.</param>
        /// <param name="owner">The owner of the editor.</param>
        /// <param name="ownerContext">The owner context.</param>
        /// <returns>Returns whether the editor supports editing and the ink button should be shown.</returns>
        public override bool ResolveShowInkButton( IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // The ink button is never offered when editing is not supported, whatever the
            // ShowInkButton setting is.
            return (this.supportsEditing &&
                Infragistics.Win.UltraWinEditors.Utilities.ResolveShowInkButton( this.showInkButton, inkProvider, owner, ownerContext ));
        }

        #endregion ShowInkButton
    }
}
