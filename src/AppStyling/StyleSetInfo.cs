using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Runtime;

 namespace Infragistics.Win.AppStyling
{
	// SSP 2/16/06 BR09624
	// Moved SharedObjectStyleInfo to its own file.
	//
	/// <summary>
	/// StyleSet contains named StyleSheets.
	/// </summary>
	internal class StyleSetInfo : StyleInfoBase
	{
		#region Private Vars

		private string name;
		private ViewStyle viewStyle;
		private ResolutionOrder resolutionOrder;
		private DefaultableBoolean useOsThemes;
		private DefaultableBoolean useFlatMode;
		private HeaderStyle headerStyle;
		private UIElementButtonStyle buttonStyle;
		private string basedOn;
		private Hashtable styleTable;
		private Hashtable componentStyleTable;

		// MRS NAS v5.3 - Named Styles and Shared Objects
		private Hashtable sharedObjectTable;

		// StyleSheet might not parsed yet. If not parsed yet, this will be
		// non-null. Otherwise this will will be set to null.
		//
		//
		private string unparsedValue;

		// This is needed because when name of a style sheet changes, we need
		// to propagate this change to the editor containers that have this
		// style sheet as their target.
		//
		private StyleLibraryInfo owner;

		// SSP 10/20/05 BR07201
		// Keep track of target components.
		//
		private IGStringCollection targetComponents = null;

		#endregion // Private Vars

		#region Static/Const Vars

		/// <summary>
		/// Sentinel returned for a styleSet element that has no name. IsEmpty compares by reference
		/// against this instance, so a copy is never treated as empty.
		/// </summary>
		internal static readonly StyleSetInfo Empty = new StyleSetInfo( null );

		#endregion // Static/Const Vars

		#region Constructor



		internal StyleSetInfo( StyleLibraryInfo owner ) : this( owner, null ) { }

		internal StyleSetInfo( StyleLibraryInfo owner, string name )
		{
			this.owner = owner;
			this.name  = name;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		///		This extends the style set to named styles.
		/// </summary>
		public string BasedOn
		{
			get { return this.basedOn; }
			set
			{
				// The owner may reject the new base before it is stored.
				if ( null != this.owner )
					this.owner.ValidateBasedOnChange( this, value );

				this.basedOn = value;
			}
		}

		public bool IsEmpty
		{
			get { return Empty == this; }
		}

		internal string Name
		{
			get { return this.name; }
			set
			{
				// The owner may reject the new name before anything is changed.
				if ( null != this.owner )
					this.owner.ValidateNameChange( this, value );

				this.name = value;

				// SSP 2/16/06 BR09624
				// Also keep track of target components on the style library since it's useful
				// for lookups and resolution.
				//
				if ( null != this.targetComponents && null != this.owner )
				{
					for ( int i = 0; i < this.targetComponents.Count; i++ )
					{
						this.owner.RemoveTargetComponent( this.targetComponents[ i ] );
						this.owner.AddTargetComponent( value, this.targetComponents[ i ] );
					}
				}
			}
		}

		internal StyleLibraryInfo Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		///		Desribes the Resolution order onject
		/// </summary>
		public ResolutionOrder ResolutionOrder
		{
			get { return this.resolutionOrder; }
			set { this.resolutionOrder = value; }
		}

		/// <summary>
		///		Describes UIElement button styles if any.
		/// </summary>
		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set	{ this.buttonStyle = value; }
		}
		
		/// <summary>
		///		Describes the header Style
		/// </summary>
		public HeaderStyle HeaderStyle
		{
			get { return this.headerStyle; }
			set { this.headerStyle = value; }
		}

		/// <summary>
		///		Describes whether to use a flate UI element mode or not
		/// </summary>
		public DefaultableBoolean UseFlatMode
		{
			get { return this.useFlatMode;	}
			set	{ this.useFlatMode = value; }
		}

		/// <summary>
		///		Describes whether to use OS Themes or not
		/// </summary>
		public DefaultableBoolean UseOsThemes
		{
			get { return this.useOsThemes; }
			set { this.useOsThemes = value;	}
		}
        
		/// <summary>
		///		Describes the View Style
		/// </summary>
		public ViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set { this.viewStyle = value; }
		}

		#endregion Properties
        
		#region Internal Methods
		#region AddTargetComponent

		internal void AddTargetComponent( string component )
		{
			// SSP 2/16/06 BR09624
			// Also keep track of target components on the style library since it's useful
			// for lookups and resolution. Call AddTargetComponent on the owner style library.
			//
			if ( ! this.TargetComponents.Contains( component ) )
			{
				// The library entry is added first, so the library map and the local list hold the
				// same components.
				this.Owner.AddTargetComponent( this.name, component );
				this.TargetComponents.Add( component );
			}
		}

		#endregion // AddTargetComponent
		#region Clone

		internal StyleSetInfo Clone( StyleLibraryInfo owner )
		{
			// The clone keeps unparsedValue and target components, so its contents come from the
			// XML text. Contents already parsed, or added in code, are written out as that text.
			StyleSetInfo result = new StyleSetInfo( owner );

			result.basedOn			= this.basedOn;
			result.name				= this.name;
			result.headerStyle		= this.headerStyle;
			result.resolutionOrder	= this.resolutionOrder;
			result.unparsedValue	= this.unparsedValue;
			result.viewStyle		= this.viewStyle;
			result.useOsThemes		= this.useOsThemes;
			result.useFlatMode		= this.useFlatMode;
			result.buttonStyle		= this.buttonStyle;

			// SSP 10/20/05 BR07201
			// Need to also clone target components.
			//
			if ( null != this.targetComponents )
				result.targetComponents = (IGStringCollection)this.targetComponents.Clone( );

			if ( null == this.unparsedValue )
			{
				StringWriter text = new StringWriter( );
				XmlTextWriter writer = new XmlTextWriter( text );
				this.Save( new StyleSaveInfo( writer, true, StyleLibraryCategories.StyleSets ), this.name );
				writer.Flush( );

				XmlTextReader reader = new XmlTextReader( new StringReader( text.ToString( ) ) );
				reader.MoveToContent( );
				string contents = reader.ReadInnerXml( );
				if ( contents.Length > 0 )
					result.unparsedValue = contents;
			}

			return result;
		}

		#endregion // Clone
		#region Create

		internal static StyleSetInfo Create( XmlReader reader, StyleParseInfo parseInfo )
		{
			if ( ! reader.MoveToAttribute( "name" ) )
			{
				// A styleSet element without a name attribute is skipped whole, and the shared
				// Empty instance is returned. Callers detect this through IsEmpty.
				reader.Skip( );
				return Empty;
			}

			string name = reader.Value;
			string tmp_basedOn = null;

			StyleSetInfo result = new StyleSetInfo( parseInfo.Library, name );


			reader.MoveToFirstAttribute();
			do
			{
				if ( "viewStyle" == reader.LocalName )
				{
					object styleValue = parseInfo.ParseEnum( typeof( ViewStyle ), reader.Value );

					if ( null != styleValue )
						result.viewStyle = (ViewStyle)styleValue;
				}
				else if ( "resolutionOrder" == reader.LocalName )
				{
					object styleValue = parseInfo.ParseEnum( typeof( ResolutionOrder ), reader.Value );

					if ( null != styleValue )
						result.resolutionOrder = (ResolutionOrder)styleValue;
				}
				else if ( "headerStyle" == reader.LocalName )
				{
					object styleValue = parseInfo.ParseEnum( typeof( HeaderStyle ), reader.Value );

					if ( null != styleValue )
						result.headerStyle = (HeaderStyle)styleValue;
				}
				else if ( "buttonStyle" == reader.LocalName )
				{
					object styleValue = parseInfo.ParseEnum( typeof( UIElementButtonStyle ), reader.Value );

					if ( null != styleValue )
						result.buttonStyle = (UIElementButtonStyle)styleValue;
				}
				else if ( "name" == reader.LocalName )
				{
					// SSP 10/22/05 BR07349
					// We also need to keep track of parsed names. Do that below.
					//
					name = reader.Value;
				}
				else if ( "basedOn" == reader.LocalName )
				{	
					tmp_basedOn = reader.Value;
				}
				else if ( "useOsThemes" == reader.LocalName )
				{
					result.useOsThemes = parseInfo.ParseDefaultableBool( reader.Value );
				}
				else if ( "useFlatMode" == reader.LocalName )
				{
					result.useFlatMode = parseInfo.ParseDefaultableBool( reader.Value );
				}
			} while ( reader.MoveToNextAttribute() );

			// The basedOn value is applied only after every attribute has been read, so it is
			// compared with the final name. A style set whose basedOn names itself is loaded with
			// basedOn left null, which keeps it from extending itself.
			if ( ! StyleUtilities.AreEqual( name, tmp_basedOn ) )
				result.basedOn = tmp_basedOn;

			// The parse context points at this set while its contents load and is cleared once
			// loading finishes, so nested parsers see the current set only during this call.
			parseInfo.StyleSet = result;

			reader.MoveToElement();
			if ( ! reader.IsEmptyElement )
			{
				// MRS NAS v5.3 - Named Styles and Shared Objects
				// See if we want to skip over this element.
				switch ( parseInfo.LoadOption )
				{
					case StyleLoadOption.None:
					{
						// ReadInnerXml moves the reader past the end of this styleSet element, so
						// the element's contents must not be read again after this call.
						result.unparsedValue = reader.ReadInnerXml();
						
						// An element whose inner XML is empty is treated as having no contents.
						// Keeping unparsedValue null means EnsureParsed never has to reparse it.
						if ( result.unparsedValue != null && result.unparsedValue.Length == 0 )
						{
							result.unparsedValue = null;
						}
						else
						{
							// With no load option only the targetComponent entries are parsed now,
							// so the library learns which controls this set targets. Styles,
							// component styles and shared objects stay in unparsedValue until
							// EnsureParsed is first called.
							LoadContents( result, parseInfo, true );
						}
						break;
					}
					case StyleLoadOption.ValidateAndDiscard:
					{
						result.unparsedValue = reader.ReadInnerXml();
						if ( result.unparsedValue != null && result.unparsedValue.Length == 0 )
						{
							result.unparsedValue = null;
						}
						else
						{
							// Validation parses the whole contents, but because the load option is
							// ValidateAndDiscard, LoadContents disposes the parsed tables
							// afterwards. Only the attributes are kept.
							LoadContents( result, parseInfo, false );
						}
						break;
					}
					case StyleLoadOption.ValidateAndStore:
					{
						// This works on the live reader instead of a copied string, so the reader
						// stays inside the element and has to be moved past the closing styleSet
						// tag here.
						LoadContents( result, reader, parseInfo, false );

						// SSP 3/9/06 
						// When there is error due to an extra element in xml setting, some
						// reader Read APIs return false, breaking out of the while loop in 
						// above method LoadContents. In that case don't continue advancing
						// through reader because there may not be more configuration stuff
						// after the erroneous element.
						//
						if ( XmlNodeType.EndElement == reader.NodeType && "styleSet" == reader.LocalName )
							reader.Read( );
						break;
					}
					default:
					{
						result.unparsedValue = reader.ReadInnerXml();
						
						if ( result.unparsedValue != null && result.unparsedValue.Length == 0 )
						{
							result.unparsedValue = null;
						}
						break;
					}
				}
			}
			else
				reader.Read( );

			parseInfo.StyleSet = null; 

			return result;
		}

		#endregion // Create
		#region GetBasedOnStyleSet

		internal StyleSetInfo GetBasedOnStyleSet( )
		{
			if ( null != this.owner && null != this.basedOn )
				return this.owner.GetStyleSet( this.basedOn );
			return null;
		}

		#endregion // GetBasedOnStyleSet
		#region GetComponentStyle

		// SSP 9/9/05 BR01502
		//
		internal ComponentStyleInfo GetComponentStyle( string name )
		{
			return this.GetComponentStyle( name, true, false );
		}

		// AS 1/8/04
		internal ComponentStyleInfo GetComponentStyle( string name, bool ensureParsed )
		{
			return this.GetComponentStyle( name, ensureParsed, false );
		}

		// AS 1/8/04
		internal ComponentStyleInfo GetComponentStyle( string name, bool ensureParsed, bool createIfNull )
		{
			// Parsing first makes sure that entries still held in unparsedValue are found. Pass
			// false only when a partial view is acceptable.
			if ( ensureParsed )
				this.EnsureParsed( );

			ComponentStyleInfo result = this.ComponentStyleTable[ name ] as ComponentStyleInfo;

			if ( null == result )
			{
				if ( createIfNull )
				{
					result = new ComponentStyleInfo( );
					// The table property above has already created the table, so the raw field is
					// not null here.
					this.componentStyleTable.Add( name, result );
				}
			}

			return result;
		}

		#endregion // GetComponentStyle
		#region GetComponentStyleCount

		// SSP 8/12/05 BR04789
		// Added GetComponentStyleCount and GetComponentStyleEnumerator methods.
		//
		internal int GetComponentStyleCount( bool ensureParsed )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			return this.ComponentStyleTable.Count;
		}

		// SSP 8/12/05 BR04789
		//
		internal int GetComponentStyleCount( )
		{
			return this.GetComponentStyleCount( true );
		}

		#endregion // GetComponentStyleCount
		#region GetComponentStyleEnumerator

		// SSP 8/12/05 BR04789
		// Added GetComponentStyleCount and GetComponentStyleEnumerator methods.
		//
		internal IDictionaryEnumerator GetComponentStyleEnumerator( bool ensureParsed )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			return this.ComponentStyleTable.GetEnumerator( );
		}

		internal IDictionaryEnumerator GetComponentStyleEnumerator( )
		{
			return this.GetComponentStyleEnumerator( true );
		}

		#endregion // GetComponentStyleEnumerator
		#region GetStyle

		internal StyleInfo GetStyle( string name )
		{
			return this.GetStyle( name, true, false );
		}

		internal StyleInfo GetStyle( string name, bool ensureParsed )
		{
			return this.GetStyle( name, ensureParsed, false );
		}

		internal StyleInfo GetStyle( string name, bool ensureParsed, bool createIfNull )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			StyleInfo result = this.StyleTable[ name ] as StyleInfo;

			if ( null == result )
			{
				if ( createIfNull )
				{
					result = new StyleInfo( this );
					// The table property above has already created the table, so the raw field is
					// not null here.
					this.styleTable.Add( name, result );
				}
			}

			return result;
		}

		// SSP 1/13/06 BR08724
		// We need a way to re-resolve roles even on components which don't have their
		// styles loaded yet. So provide public APIs for these. In order for that to work,
		// the style set has to be loaded as well. The way we load it below is simply
		// by calling GetStyleCount which needs the style set to be loaded.
		//
		internal int GetStyleCount( )
		{
			return this.GetStyleCount( true );
		}

		internal int GetStyleCount( bool ensureParsed )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			return this.StyleTable.Count;
		}

		internal IDictionaryEnumerator GetStyleEnumerator( )
		{
			return this.GetStyleEnumerator( true );
		}

		internal IDictionaryEnumerator GetStyleEnumerator( bool ensureParsed )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			return this.StyleTable.GetEnumerator( );
		}

		#endregion // GetStyle

		#region GetSharedObject

		// MRS NAS v5.3 - Named Styles and Shared Objects
		internal SharedObjectStyleInfo GetSharedObject( string name )
		{
			return this.GetSharedObject( name, true, false );
		}

		internal SharedObjectStyleInfo GetSharedObject( string name, bool ensureParsed )
		{
			return this.GetSharedObject( name, ensureParsed, false );
		}

		internal SharedObjectStyleInfo GetSharedObject( string name, bool ensureParsed, bool createIfNull )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			SharedObjectStyleInfo result = this.SharedObjectTable[ name ] as SharedObjectStyleInfo;

			if ( null == result )
			{
				if ( createIfNull )
				{
					result = new SharedObjectStyleInfo( );
					// The table property above has already created the table, so the raw field is
					// not null here.
					this.sharedObjectTable.Add( name, result );
				}
			}

			return result;
		}

		#endregion // GetSharedObject

		#region GetSharedObjectCount

		// MRS NAS v5.3 - Named Styles and Shared Objects
		internal int GetSharedObjectCount( )
		{
			return this.GetSharedObjectCount( true );
		}

		internal int GetSharedObjectCount( bool ensureParsed )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			return this.SharedObjectTable.Count;
		}

		#endregion // GetSharedObjectCount

		#region GetSharedObjectEnumerator

		// MRS NAS v5.3 - Named Styles and Shared Objects
		internal IDictionaryEnumerator GetSharedObjectEnumerator( )
		{
			return this.GetSharedObjectEnumerator( true );
		}

		internal IDictionaryEnumerator GetSharedObjectEnumerator( bool ensureParsed )
		{
			if ( ensureParsed )
				this.EnsureParsed( );

			return this.SharedObjectTable.GetEnumerator( );
		}

		#endregion // GetSharedObjectEnumerator

		#region GetTargetComponents

		// SSP 10/20/05 BR07201
		// Added GetTargetComponents method.
		//
		internal string[] GetTargetComponents( )
		{
			return this.TargetComponents.ToArray( );
		}

		#endregion // GetTargetComponents
		#region OnResourceRemoved

		internal void OnResourceRemoved( string resourceName )
		{
			IDictionaryEnumerator ide = this.GetStyleEnumerator( true );
			while ( ide.MoveNext( ) )
			{
				StyleInfo styleInfo = (StyleInfo)ide.Value;

				styleInfo.OnResourceRemoved( resourceName );
			}
		}

		#endregion // OnResourceRemoved
		#region OnResourceRenamed

		internal void OnResourceRenamed( string oldName, string newName )
		{
			IDictionaryEnumerator ide = this.GetStyleEnumerator( true );
			while ( ide.MoveNext( ) )
			{
				StyleInfo styleInfo = (StyleInfo)ide.Value;

				styleInfo.OnResourceRenamed( oldName, newName );
			}
		}

		#endregion // OnResourceRenamed
		#region RemoveAllTargetComponents

		// SSP 12/6/05 BR07201
		// Added RemoveAllTargetComponents method.
		//
		internal void RemoveAllTargetComponents( )
		{
			if ( null != this.targetComponents )
			{
				// Each component is released from the library before the local list is cleared.
				for ( int i = 0; i < this.targetComponents.Count; i++ )
				{
					this.Owner.RemoveTargetComponent( this.targetComponents[ i ] );
				}
				
				this.targetComponents.Clear( );
			}
		}

		#endregion // RemoveAllTargetComponents
		
		#region RemoveComponentStyle

		// MD 7/26/07 - 7.3 Performance
		// Made a wrapper proprety around this. Auto-generated fields are not trimmed if they are never assigned a value.
		private Hashtable ComponentStyleTable
		{
			get
			{
				if ( this.componentStyleTable == null )
					this.componentStyleTable = StyleUtilities.CreateHashtable( 5, .8f );

				return this.componentStyleTable;
			}
		}

		// MD 7/26/07 - 7.3 Performance
		// Made a wrapper proprety around this. Auto-generated fields are not trimmed if they are never assigned a value.
		private Hashtable SharedObjectTable
		{
			get
			{
				if ( this.sharedObjectTable == null )
					this.sharedObjectTable = StyleUtilities.CreateHashtable( );

				return this.sharedObjectTable;
			}
		}

		// MD 7/26/07 - 7.3 Performance
		// Made a wrapper proprety around this. Auto-generated fields are not trimmed if they are never assigned a value.
		private Hashtable StyleTable
		{
			get
			{
				if ( this.styleTable == null )
					this.styleTable = StyleUtilities.CreateHashtable( 5, .8f );

				return this.styleTable;
			}
		}

		// SSP 9/9/05 BR01502
		//
		internal void RemoveComponentStyle( string name )
		{
			this.EnsureParsed( );

			// When the table was never created there is nothing to remove, and the target list is
			// left unchanged.
			if ( null != this.componentStyleTable )
			{
				this.componentStyleTable.Remove( name );

				// SSP 12/6/05 BR07201
				// If removing an existing target component, we need to remove it 
				// from the TargetComponents collection and call RemoveTargetComponent
				// method on the library to remove it from the library.
				//
				if ( this.TargetComponents.Contains( name ) )
					this.RemoveTargetComponent( name );
			}
		}


		#endregion // RemoveComponentStyle
		#region RemoveStyle

		// SSP 9/9/05 BR01502
		//
		internal void RemoveStyle( string name )
		{
			this.EnsureParsed( );

			if ( null != this.styleTable )
				this.styleTable.Remove( name );
		}

		#endregion // RemoveStyle

		#region RemoveSharedObject

		// MRS NAS v5.3 - Named Styles and Shared Objects
		internal void RemoveSharedObject( string name )
		{
			this.EnsureParsed( );

			if ( null != this.sharedObjectTable )
				this.sharedObjectTable.Remove( name );
		}

		#endregion // RemoveSharedObject

		#region RemoveTargetComponent

		// SSP 12/6/05 BR07201
		// Added RemoveTargetComponent method.
		//
		internal void RemoveTargetComponent( string component )
		{
			if ( this.TargetComponents.Contains( component ) )
			{
				this.Owner.RemoveTargetComponent( component );
				this.TargetComponents.Remove( component );
			}
		}

		#endregion // RemoveTargetComponent
		#endregion // Internal Methods

		#region Protected/Internal Methods
		#region Save method
		/// <summary>
		/// Attributes that hold their default values are left out, and the loader treats missing
		/// attributes the same way. Child collections are written in sorted key order, so the
		/// output is the same between runs.
		/// </summary>
		protected internal override void Save( StyleSaveInfo saveInfo, string name )
		{
			XmlWriter writer = saveInfo.Writer;

			writer.WriteStartElement( "styleSet" );

			// SSP 10/21/05
			// Even if the style set name is null, we want to serialize out a unnamed
			// style set.
			//
			if ( null != this.name && this.name.Length > 0 )
				writer.WriteAttributeString( "name", this.name );

			if ( UIElementButtonStyle.Standard != this.buttonStyle )
				writer.WriteAttributeString( "buttonStyle", this.buttonStyle.ToString() );

			if ( HeaderStyle.Standard != this.headerStyle )
				writer.WriteAttributeString( "headerStyle",  this.headerStyle.ToString() );

			if ( ResolutionOrder.AppStyleBeforeControlStyle != this.resolutionOrder )
				writer.WriteAttributeString( "resolutionOrder", this.resolutionOrder.ToString() );

			if ( ViewStyle.Standard != this.viewStyle )
				writer.WriteAttributeString( "viewStyle", this.viewStyle.ToString() );

			// only write out the based on if we have it
			if ( null != this.basedOn && this.basedOn.Length > 0 )
				writer.WriteAttributeString( "basedOn", this.basedOn );

			// only write out the useOSThemes if we have it we'll use system defaults otherwise
			if ( DefaultableBoolean.Default != this.useOsThemes )
				writer.WriteAttributeString( "useOsThemes", this.useOsThemes.ToString() );

			// only write out the useFlatMode if we have it we'll use system defaults otherwise
			if ( DefaultableBoolean.Default != this.useFlatMode )
				writer.WriteAttributeString( "useFlatMode", this.useFlatMode.ToString() );

			#region ComponentStyles

			StyleLibraryCategories options = saveInfo.Options;
			// This call also parses pending contents, so the table reads below see the complete
			// data.
			if ( this.ShouldSerializeComponentStyles( options ) )
			{
				writer.WriteStartElement("componentStyles");
					
				// SSP 8/12/05 BR04789
				// Sort the component styles alphabetically.
				//
				ICollection keys = this.componentStyleTable.Keys;
				// Hashtable order is not defined, so sorting gives stable output.
				ArrayList sortedKeys = new ArrayList( keys );
				sortedKeys.Sort( );

				foreach ( object nameAsObject in sortedKeys )
				{
					ComponentStyleInfo compStyle = this.componentStyleTable[ nameAsObject ] as ComponentStyleInfo;

					if ( compStyle.ShouldSerialize( options ) || saveInfo.SaveEmptyElements )
						compStyle.Save( saveInfo, nameAsObject.ToString( ) );
				}

				writer.WriteEndElement();
			}

			#endregion ComponentStyles
			#region Styles

			if ( this.ShouldSerializeStyles( options ) )
			{
				writer.WriteStartElement("styles");

				// SSP 8/12/05 BR04789
				// Sort the component styles alphabetically.
				//
				ICollection keys = this.styleTable.Keys;
				ArrayList sortedKeys = new ArrayList( keys );
				sortedKeys.Sort( );
					
				foreach ( object nameAsObject in sortedKeys )
				{
					StyleInfo styleInfo = styleTable[ nameAsObject ] as StyleInfo;

					if ( styleInfo.ShouldSerialize( options ) || saveInfo.SaveEmptyElements )
						styleInfo.Save( saveInfo, nameAsObject.ToString( ) );
				}

				writer.WriteEndElement();
			}

			#endregion Styles
			#region SharedObjects

			// MRS NAS v5.3 - Named Styles and Shared Objects
			//
			if ( this.ShouldSerializeSharedObjects( options ) )
			{
				writer.WriteStartElement( "sharedObjects" );
					
				ICollection keys = this.sharedObjectTable.Keys;
				ArrayList sortedKeys = new ArrayList( keys );
				sortedKeys.Sort( );

				foreach ( object nameAsObject in sortedKeys )
				{
					SharedObjectStyleInfo sharedObjInfo = sharedObjectTable[ nameAsObject ] as SharedObjectStyleInfo;

					if ( sharedObjInfo.ShouldSerialize( options ) || saveInfo.SaveEmptyElements )
						sharedObjInfo.Save( saveInfo, nameAsObject.ToString( ) );
				}

				writer.WriteEndElement( );
			}

			#endregion SharedObjects
			#region Target Components

			// SSP 10/20/05 BR07201
			// Write out target components if any.
			//
			if ( null != this.targetComponents && this.targetComponents.Count > 0 )
			{
                                writer.WriteStartElement("targetComponents");
                                for (var i = 0; i < this.targetComponents.Count; i++)
                                {
                                    writer.WriteStartElement("targetComponent");
                                    writer.WriteAttributeString("name", this.targetComponents[i]);
                                    writer.WriteEndElement();
                                }
                                writer.WriteEndElement();
			}

			#endregion // Target Components
			writer.WriteEndElement( );
		}

		#endregion Save method

		#region ShouldSerialize method

		// MRS NAS v5.3 - Named Styles and Shared Objects
		//
		/// <summary>
		/// Called to determine if this object should be saved.
		/// </summary>
		/// <returns>True if it should be saved otherwise false.</returns>
		protected internal override bool ShouldSerialize( StyleLibraryCategories categories )
		{
			return ViewStyle.Standard != this.viewStyle ||
				UIElementButtonStyle.Standard != this.buttonStyle ||
				HeaderStyle.Standard != this.headerStyle ||
				ResolutionOrder.AppStyleBeforeControlStyle != this.resolutionOrder ||
				DefaultableBoolean.Default != this.useFlatMode ||
				DefaultableBoolean.Default != this.useOsThemes ||
				null != this.basedOn ||
				this.ShouldSerializeComponentStyles( categories ) ||
				this.ShouldSerializeSharedObjects( categories ) ||
				this.ShouldSerializeTargetComponents( categories ) ||
				this.ShouldSerializeStyles( categories );
		}

		internal bool ShouldSerializeComponentStyles( StyleLibraryCategories options )
		{
			// SSP 8/12/05 BR04789
			// Use the GetComponentStyleCount method.
			//
			if ( this.GetComponentStyleCount( true ) > 0 )
			{
				if ( 0 != ( options & StyleLibraryCategories.StyleSets ) )
				{
					IDictionaryEnumerator ide = this.GetComponentStyleEnumerator( false );
					while( ide.MoveNext() )
					{
						ComponentStyleInfo newStyleInfo = (ComponentStyleInfo)ide.Value;

						if ( newStyleInfo.ShouldSerialize( options ) )
							return true;
					}
				}
			}

			return false;
		}

		internal bool ShouldSerializeStyles( StyleLibraryCategories options )
		{				
			// SSP 8/12/05 BR04789
			// Use the GetStyleCount method.
			//
			if ( this.GetStyleCount( true ) > 0 )
			{
				if ( 0 != ( options & StyleLibraryCategories.StyleSets ) )
				{
					IDictionaryEnumerator ide = this.GetStyleEnumerator( false );
					while( ide.MoveNext() )
					{
						StyleInfo styleInfo = (StyleInfo)ide.Value;

						if ( styleInfo.ShouldSerialize( options ) )
							return true;
					}

				}
			}

			return false;
		}

		// MRS NAS v5.3 - Named Styles and Shared Objects
		internal bool ShouldSerializeSharedObjects( StyleLibraryCategories options )
		{
			// SSP 8/12/05 BR04789
			// Changed from sharedObjectTable.Count to GetSharedObjectCount.
			//
			if ( this.GetSharedObjectCount( true ) > 0 )
			{
				if ( 0 != ( options & StyleLibraryCategories.StyleSets ) )
				{
					IDictionaryEnumerator ide = this.GetSharedObjectEnumerator( false );
					while( ide.MoveNext() )
					{
						SharedObjectStyleInfo newSharedObjInfo = (SharedObjectStyleInfo)ide.Value;

						if ( newSharedObjInfo.ShouldSerialize( options ) )
							return true;
					}
				}
			}

			return false;
		}

		// SSP 10/20/05 BR07201
		// For sorting purposes.
		//
		internal bool ShouldSerializeTargetComponents( StyleLibraryCategories options )
		{
			// Returns true only when at least one target exists and style sets are part of the
			// categories being saved.
			return null != this.targetComponents && this.targetComponents.Count > 0
				// SSP 8/12/05 BR04789
				// 
				&& ( 0 != ( options & StyleLibraryCategories.StyleSets ) );
		}

		[ Conditional("DEBUG") ]
		private void VerifyCanChange()
		{
		}

		#endregion // ShouldSerialize method

		#endregion // Protected/Internal Methods
        
		#region Private Methods

		private void EnsureParsed( )
		{
			// Only need to reparse if we have an
			// unparsed value.
			//
			if ( null != this.unparsedValue )
			{
				StyleParseInfo parseInfo = new StyleParseInfo( StyleLoadOption.None, this.Owner );
				parseInfo.StyleSet = this;
				StyleSetInfo.LoadContents( this, parseInfo, false );
			}
		}

		// MRS NAS v5.3 - Named Styles and Shared Objects
		private static void LoadContents( StyleSetInfo styleSet, StyleParseInfo parseInfo, bool parseOnlyTargets )
		{
			// The contents are a fragment that may hold several sibling elements, so they are read
			// in Element fragment mode under a parser context.
			XmlParserContext ctx = new XmlParserContext( null, null, "styles", null, null, null, null, null, XmlSpace.None );

			XmlTextReader tr = new XmlTextReader( styleSet.unparsedValue, XmlNodeType.Element, ctx );
			
			// When parseOnlyTargets is true, unparsedValue is kept so that a later full parse can
			// still read the styles that were skipped now.
			StyleSetInfo.LoadContents( styleSet, tr, parseInfo, parseOnlyTargets );
			// If we only want to parse the connected components, let's not get rid of the
			// unparsed value because the unnamed items may need that when they are actually
			// parsed.
			//
			if ( parseInfo.LoadOption == StyleLoadOption.ValidateAndDiscard )
				styleSet.DisposeContents();
			else if ( !parseOnlyTargets )
				styleSet.unparsedValue = null;
		}

		// MRS NAS v5.3 - Named Styles and Shared Objects
		private static void LoadContents( StyleSetInfo styleSet, XmlReader reader, StyleParseInfo parseInfo, bool parseOnlyTargets )
		{
			// If it is an empty element, there's nothing to load.
			//
			if ( !reader.IsEmptyElement )
			{
				reader.MoveToElement();

				// SSP 3/9/06 
				// When there is error due to an extra element in xml setting, some
				// reader APIs such as MoveToAttribute( int i ) return false. This in
				// turn breaks out of the following while loop and hence it doesn't
				// read to the end of styleSet element. Following call to 
				// StyleSetInfo.Create may throw exception because it might be reading
				// the elements within a styleSet element generically.
				//
				bool dontCallRead = false;

				// See if we are at the end of the element. We parse any non-element
				// stuff in here ( end element, comments, end element, attrs, etc... ).
				// When we find the end of the element we're done.
				//
				while ( dontCallRead || reader.Read( ) )
				{
					// SSP 3/9/06 
					// Sometimes the xml can be invalid and other errors can cause some Read
					// methods in reader to not advance, for example.
					//
					dontCallRead = false;

					// If it's an element, figure out what it is and handle appropriately.
					//
					if ( XmlNodeType.Element == reader.NodeType )
					{
						// Look for any of the possible elements we may encounter.
						// Then load the data and store it in the appropriate cache.
						//
						if ( "targetComponents" == reader.LocalName )
						{
							// No processing needed.
							// 
						}
							// SSP 10/20/05 BR07201
							// Added support for TargetComponents.
							//
						else if ( "targetComponent" == reader.LocalName )
						{
							string componentName = reader.MoveToAttribute( "name" ) ? reader.Value : null;
							if ( null != componentName )
							{
								// A component may be targeted by only one style set in the
								// library. A second claim either throws or is ignored without a
								// message, depending on CanThrowExceptions.
								if ( null != parseInfo.Library.GetTargetStyleSet( componentName ) )
								{
									if ( parseInfo.CanThrowExceptions )
										throw new InvalidOperationException( SR.GetString( "ComponentTargetedMultipleStyleSet", componentName, parseInfo.Library.GetTargetStyleSet( componentName ), styleSet.Name ) );
								}
								else
								{
									// The library's target map and this set's own list are updated
									// together, so later renames and removals can keep them in
									// step.
									parseInfo.Library.AddTargetComponent( styleSet.Name, componentName );
									styleSet.TargetComponents.Add( componentName );
								}
							}
						}
						else if ( !parseOnlyTargets )
						{
							if ( "style" == reader.LocalName )
							{
								StyleInfo style = StyleInfo.Create( reader, parseInfo );

								string styleName = parseInfo.StyleRoleName;
								if ( null != style && !style.IsEmpty )
								{
									if ( null == styleName || styleName.Length == 0 )
									{
										if ( parseInfo.CanThrowExceptions )
											throw new InvalidOperationException( SR.GetString( "EmptyStyleSetItemNameNotAllowed", "style", styleSet.Name ) );
									}
									else if ( ! styleSet.StyleTable.ContainsKey( styleName ) )
										styleSet.StyleTable[ styleName ] = style;
									else if ( parseInfo.CanThrowExceptions )
										throw new InvalidOperationException( SR.GetString( "DuplicateStyleSetItemName", "style", styleName, styleSet.Name ) );
								}

								// The role name is cleared so that the next style element does not
								// inherit this one's name.
								parseInfo.StyleRoleName = null;
								dontCallRead			= true;
							}
							else if ( "componentStyle" == reader.LocalName )
							{
								ComponentStyleInfo compstyleinfo = ComponentStyleInfo.Create( reader, parseInfo );

								string componentName = parseInfo.ComponentName;

								if ( null != compstyleinfo && !compstyleinfo.IsEmpty )
								{
									if ( null == componentName || componentName.Length == 0 )
									{
										if ( parseInfo.CanThrowExceptions )
											throw new InvalidOperationException( SR.GetString( "EmptyStyleSetItemNameNotAllowed", "componentStyle", styleSet.Name ) );
									}
									else if ( ! styleSet.ComponentStyleTable.ContainsKey( componentName ) )
										styleSet.ComponentStyleTable[ componentName ] = compstyleinfo;
									else if ( parseInfo.CanThrowExceptions )
										throw new InvalidOperationException( SR.GetString( "DuplicateStyleSetItemName", "componentStyle", componentName, styleSet.Name ) );
								}

								// The component name is cleared so that the next componentStyle
								// element does not inherit this one's name.
								parseInfo.ComponentName = null;
							}
							else if ( "sharedObject" == reader.LocalName )
							{
								SharedObjectStyleInfo sharedObj = SharedObjectStyleInfo.Create( reader, parseInfo );

								string sharedObjName = parseInfo.SharedObjectName;
								if ( null != sharedObj && !sharedObj.IsEmpty )
								{
									if ( null == sharedObjName || sharedObjName.Length == 0 )
									{
										if ( parseInfo.CanThrowExceptions )
											throw new InvalidOperationException( SR.GetString( "EmptyStyleSetItemNameNotAllowed", "sharedObject", styleSet.Name ) );
									}
									else if ( ! styleSet.SharedObjectTable.ContainsKey( sharedObjName ) )
										styleSet.SharedObjectTable[ sharedObjName ] = sharedObj;
									else if ( parseInfo.CanThrowExceptions )
										throw new InvalidOperationException( SR.GetString( "DuplicateStyleSetItemName", "sharedObject", sharedObjName, styleSet.Name ) );
								}

								// The shared object name is cleared so that the next sharedObject
								// element does not inherit this one's name.
								parseInfo.SharedObjectName = null;
							}
						}
					}
					else if ( XmlNodeType.EndElement == reader.NodeType
						&& "styleSet" == reader.LocalName )
					{
						return; // we are done
					}
				}
			}
		}

		private void DisposeContents( )
		{
			// Disposes all three tables, including any that were never created.
			StyleUtilities.DisposeHashtable( this.componentStyleTable );
			StyleUtilities.DisposeHashtable( this.styleTable );
			StyleUtilities.DisposeHashtable( this.sharedObjectTable );
		}
		
		#endregion // Private Methods

		#region TargetComponents

		/// <summary>
		/// Created on first access, so a set that has never targeted anything has no collection.
		/// </summary>
		private IGStringCollection TargetComponents
		{
			get
			{
				if ( null == this.targetComponents )
					this.targetComponents = new IGStringCollection( );

				return this.targetComponents;
			}
		}

		#endregion // TargetComponents

		/// <summary>
		/// Invoked when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			this.DisposeContents();
		}
	}
}
