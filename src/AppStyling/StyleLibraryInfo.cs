/*
 * Holds a style library in memory: style sets in an ordered list plus a name table, resources in a
 * name table, a map from component to targeting style set name, and a default style set name.
 * Loading walks a "styleLibrary" XML document once, adding style sets and resources. It then
 * breaks circular BasedOn chains and drops a default that names no loaded set. Save writes the
 * same element layout back. Renames and removals are passed on to the style sets so their
 * references stay consistent, and copied, imported or pasted resources get a unique name from
 * GetClipboardName.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared;
namespace Infragistics.Win.AppStyling
{
	#region StyleLibraryInfo
	internal class StyleLibraryInfo : IDisposable
	{
		/// <summary>
		/// The list keeps insertion order for index access and for saving; the table maps each name
		/// to the same object, so adds and removals update both.
		/// </summary>
		ArrayList	styleSets;
		Hashtable	styleSetsTable;

		/// <summary>
		/// Cache used by StoreValue; it is created in the parameterless constructor, which every
		/// other constructor chains to, so it is never null.
		/// </summary>
		Hashtable objectValueTable;
		Hashtable resourceTable;
		/// <summary>
		/// Maps a component role name to the name of the one style set targeting it.
		/// </summary>
		Hashtable styleSetTargetCompTable;
		/// <summary>
		/// Null means no default; the property setter turns an empty string into null.
		/// </summary>
		string defaultStyleSet;

		#region  Constructor

		internal StyleLibraryInfo()
		{
			// Hashtable construction arguments are an initial capacity of 10 and a load factor of
			// 0.8.
			this.objectValueTable = new StyleUtilities.StyleHashtable( 10, .8f );
		}

		internal StyleLibraryInfo( Stream stream, StyleLoadOption loadOption )
			: this( stream, loadOption, StyleLibraryCategories.All )
          {
		}

		/// <summary>
		/// Disposing the BufferedStream at the end of the using also closes the caller's stream.
		/// The categories argument lets ImportResources parse only resources.
		/// </summary>
		private	StyleLibraryInfo( Stream stream, StyleLoadOption loadOption, StyleLibraryCategories categories ) : this()
		{
			using ( BufferedStream bs = new BufferedStream( stream ) )
			{
				XmlTextReader reader	= new XmlTextReader( bs );
				// With no resolver, external entities or DTDs referenced by the document are not
				// fetched.
				reader.XmlResolver		= null;
				this.Import( reader, loadOption, categories );
			}
		}

		#endregion //Constructor
		#region Properties

		#region Private

		/// <summary>
		/// These tables are created on first access, so methods that only query, such as
		/// HasResource, test the field first to avoid creating an empty table.
		/// </summary>
		private ArrayList StyleSets
            {
			get
			{
				if ( null == this.styleSets )
					this.styleSets	= new ArrayList( 3 );

				return this.styleSets;
			}
		}

		private Hashtable StyleSetsTable
           {
			get
			{
				if ( null == this.styleSetsTable )
					this.styleSetsTable = StyleUtilities.CreateHashtable();

				return this.styleSetsTable;
			}
		}

		private Hashtable Resources
           {
			get
			{
				if ( null == this.resourceTable )
					this.resourceTable = StyleUtilities.CreateHashtable();

				return this.resourceTable;
			}
		}

		private Hashtable StyleSetTargetComponents
           {
			get
			{
				if ( null == this.styleSetTargetCompTable )
					this.styleSetTargetCompTable = StyleUtilities.CreateHashtable();

				return this.styleSetTargetCompTable;
			}
		}

		#endregion //Private

		#region Internal

		internal string DefaultStyleSet
            {
			get { return this.defaultStyleSet; }
			// A non-empty name must already be a style set, otherwise InvalidOperationException.
			// Import writes the field directly because sets are not loaded yet, and checks it
			// after parsing.
			set
			{
				if ( value != null )
				{
					if ( value.Length == 0 )
						value	= null;
					else if ( !this.HasStyleSet( value ) )
						throw new InvalidOperationException( SR.GetString("InvalidDefaultStyleSet", value ) );
				}

				this.defaultStyleSet = value;
			}
		}


		internal int StyleSetCount
            {
			get { return this.StyleSets.Count; }
		}

		internal int ResourceCount
           {
			get { return this.Resources.Count; }
		}

		#endregion //Internal

		#endregion //Properties
		#region Methods

        #region Internal
        /// <summary>
        /// A duplicate name throws ArgumentException before the empty check. A null name passes
        /// HasStyleSet, which returns false for null, and then throws InvalidOperationException.
        /// </summary>
        internal StyleSetInfo AddStyleSet(string name)
        {
            if (this.HasStyleSet(name))
                throw new ArgumentException();			// shouldn't get here

            if (name == null || name.Length == 0)
                throw new InvalidOperationException(SR.GetString("EmptyStyleSetNameNotAllowed"));

            StyleSetInfo styleSet = new StyleSetInfo(this, name);
            this.StyleSets.Add(styleSet);
            this.StyleSetsTable[name] = styleSet;

            return styleSet;
        }

        /// <summary>
        /// ValidateResourceName throws for an empty or duplicate name, so the Add below cannot hit
        /// an existing key.
        /// </summary>
        internal ResourceInfo AddResource(string name)
        {
            this.ValidateResourceName(name);

            ResourceInfo resource = new ResourceInfo(this);
            this.Resources.Add(name, resource);

            return resource;
        }

        /// <summary>
        /// A component mapped to a different style set causes InvalidOperationException, so each
        /// component has at most one target.
        /// </summary>
        internal void AddTargetComponent(string styleSet, string component)
        {
            if (this.StyleSetTargetComponents[component] != null
                && (string)this.StyleSetTargetComponents[component] != styleSet)
                throw new InvalidOperationException(SR.GetString("ComponentTargetedByAnotherStyleSet", component, styleSet));

            this.StyleSetTargetComponents.Add(component, styleSet);
        }

        /// <summary>
        /// Any exception from clipboard access is reported as false rather than thrown.
        /// </summary>
        internal bool CanPasteResource()
        {
            try
            {
                IDataObject data = Clipboard.GetDataObject();
                DataFormats.Format format = DataFormats.GetFormat("AppStyling Resource");

                return (data != null && data.GetDataPresent(format.Name));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Follows the BasedOn chain from newBasedOn until a name is null or unknown. Example: B
        /// has no base and A is based on B. Setting B's BasedOn to A visits A, then B, and B is the
        /// set being changed, so it returns false. A null newBasedOn returns true.
        /// </summary>
        internal bool CanUseBasedOn(StyleSetInfo styleSet, string newBasedOn)
        {

            // since our BasedOn is a string - we need to make sure that we don't already 
            // have it in the chain (otherwise we'd have circular references )
            for (string basedOn = newBasedOn; this.TryGetStyleSet(basedOn, out StyleSetInfo basedOnStyleSet); basedOn = basedOnStyleSet.BasedOn)
            {
                if (basedOnStyleSet == styleSet)
                    return false;
            }

            return true;
        }

        internal void ClearCachedObjects()
        {
            if (this.objectValueTable != null)
                this.objectValueTable.Clear();
        }

        internal void ClearResources()
        {
            // The property is only touched when the table exists. Afterwards each style set is
            // notified with a null name.
            if (this.resourceTable != null)
                this.Resources.Clear();

            // call onresourceremoved so we can clean stylesets which 
            // reference a removed resource
            for (int i = 0, count = this.StyleSetCount; i < count; i++)
            {
                this.GetStyleSet(i).OnResourceRemoved(null);
            }
        }

        /// <summary>
        /// Style sets and resources are cloned into the new library, and the target component table
        /// is copied, so later target changes in one do not show in the other.
        /// </summary>
        internal StyleLibraryInfo Clone()
        {
            // The copy's tables fill lazily through its own properties. Style sets keep list order
            // and are registered under their cloned names.
            StyleLibraryInfo copy	= new StyleLibraryInfo();

            if ( this.styleSets != null )
            {
                for ( int i = 0, count = this.styleSets.Count; i < count; i++ )
                {
                    StyleSetInfo styleSet = (StyleSetInfo)this.styleSets[i];
                    StyleSetInfo styleSetCopy = styleSet.Clone( copy );
                    copy.StyleSets.Add( styleSetCopy );
                    copy.StyleSetsTable.Add( styleSetCopy.Name, styleSetCopy );
                }
            }

            if ( this.resourceTable != null )
            {
                IDictionaryEnumerator resourceEnumerator = this.GetResourceEnumerator();
                while ( resourceEnumerator.MoveNext() )
                {
                    string resourceName				= (string)resourceEnumerator.Key;
                    ResourceInfo resource			= (ResourceInfo)resourceEnumerator.Value;
                    // Each resource is cloned with the new library as its owner and stays under
                    // the same name.
                    ResourceInfo resourceCopy	= resource.Clone(copy);

                    copy.Resources.Add( resourceName, resourceCopy );
                }
            }

            if ( this.styleSetTargetCompTable != null )
            {
                // Hashtable.Clone is shallow, but keys and values here are strings.
                copy.styleSetTargetCompTable	= (Hashtable)this.styleSetTargetCompTable.Clone();
            }

            copy.defaultStyleSet	= this.defaultStyleSet;

            return copy;
        }

        // if the destination library has a resource with the same name,
        // we need to change the name of the new resource.  use static function
        // so we can get the destination library hashtable.
        internal string CopyResource(string resourceName)
        {
            // Source and destination are the same library, so the copy always gets a new name from
            // GetClipboardName, and that name is returned.
            return CopyResource(this, this, resourceName);
        }

        internal static string CopyResource(StyleLibraryInfo srcLibrary, StyleLibraryInfo destLibrary, string resourceName)
        {
            // GetResource returns null for an unknown name, and the private overload turns that
            // into InvalidOperationException.
            ResourceInfo resource = srcLibrary.GetResource(resourceName);
            return CopyResource(resource, resourceName, destLibrary);
        }

        /// <summary>
        /// A missing resource throws first, then an empty name throws ArgumentNullException. The
        /// copy takes all render and cursor appearance properties and is added under a name unique
        /// in the destination.
        /// </summary>
        private static string CopyResource(ResourceInfo resource, string resourceName, StyleLibraryInfo destLibrary)
        {
            if (resource == null)
                throw new InvalidOperationException(SR.GetString("ResourceDoesNotExist", resourceName));

            if (resourceName == null || resourceName.Length == 0)
                throw new ArgumentNullException(SR.GetString("EmptyResourceNameNotAllowed"));

            ResourceInfo copy = new ResourceInfo(destLibrary);

            if (resource != null)
                copy.InitializeFrom(resource, AppearancePropFlags.AllRenderAndCursor);

            string name = GetClipboardName(resourceName, destLibrary.Resources);
            destLibrary.Resources.Add(name, copy);

            return name;
        }

        internal bool HasResource(string resourceName)
        {
            // Checks the field first so the query does not create the table.
            return this.resourceTable != null && this.Resources.Contains(resourceName);
        }
        #endregion //Internal
        /// <summary>
        /// Returns the name unchanged if unused. Otherwise it tries the single-copy template, then
        /// the numbered template with count 2, 3 and so on. Example: if the name and its first
        /// template are both taken, count 2 is tried next, then 3, until an unused name is found.
        /// </summary>
        internal static string GetClipboardName(string name, Hashtable nameTable)
		{
			string copyName;

			if ( nameTable.Contains(name) )
			{
				copyName = SR.GetString("DuplicateNameTemplate", name );
				if ( nameTable.Contains(copyName) )
				{
					int count = 2;
					do
					{
						copyName = SR.GetString("DuplicateNameTemplateMultiple", count++, name );
					} while ( nameTable.Contains(copyName ) );
				}
			}
			else
			{
				copyName	= name;
			}

			return copyName;
		}

        internal ResourceInfo GetResource(string name)
        {
            // A missing name returns null. A found resource gets EnsureParsed with its name on
            // every lookup; Clone, Save and the enumerator read the table directly and skip this.
            ResourceInfo resource = (ResourceInfo)this.Resources[name];

            if (resource != null)
                resource.EnsureParsed(name);

            return resource;
        }

        internal string[] GetResourceNames()
        {
            // ArrayList.Sort uses the default comparer, so names come back in sorted order
            // whatever the hashtable order.
            ICollection values = this.Resources.Keys;
            ArrayList sortedValues = new ArrayList(values);
            sortedValues.Sort();

            return (string[])sortedValues.ToArray(typeof(string));
        }

        internal IDictionaryEnumerator GetResourceEnumerator()
        {
            return this.Resources.GetEnumerator();
        }

        /// <summary>
        /// Linear search comparing values by reference; a resource not in this library gives an
        /// empty string, not null.
        /// </summary>
        internal string GetResourceName(ResourceInfo resource)
        {
            IDictionaryEnumerator de = this.GetResourceEnumerator();
            while (de.MoveNext())
            {
                if (de.Value == resource)
                    return de.Key as string;
            }

            return string.Empty;
        }

    internal StyleSetInfo GetStyleSet(string name)
		{
			// Null is handled here because a Hashtable indexer throws on a null key; an unknown
			// name gives null.
			if ( name != null )
				return (StyleSetInfo)this.StyleSetsTable[name];
			else
				return null;
		}

		internal StyleSetInfo GetStyleSet( int index )
		{
			// Index order is insertion order; an out-of-range index throws
			// ArgumentOutOfRangeException.
			return (StyleSetInfo)this.StyleSets[ index ];
		}

		internal string GetTargetStyleSet( string componentRoleName )
		{
			// Returns null for a null or untargeted component.
			if ( null == componentRoleName )
				return null;

			return (string)this.StyleSetTargetComponents[ componentRoleName ];
		}


		internal bool HasStyleSet( string styleSetName )
		{
			return styleSetName != null && this.StyleSetsTable.ContainsKey( styleSetName );
		}


		internal string[] ImportResources(Stream stream, StyleLoadOption loadOption)
		{
			// Parses the stream into a throwaway library holding only resources, then copies each
			// resource into this library. The copies can be renamed, so the returned names may
			// differ from those in the stream.
			StyleLibraryInfo tempLib		= new StyleLibraryInfo(stream, loadOption, StyleLibraryCategories.Resources);
			int count						= tempLib.ResourceCount;
			string[] resourceNames			= new string[count];
			ResourceInfo[] resources		= new ResourceInfo[count];

			int i = 0;
			foreach (DictionaryEntry entry in tempLib.Resources)
			{
				resourceNames[i]	= (string)entry.Key;
				resources[i]		= (ResourceInfo)entry.Value;
				++i;
			}

			string[] newNames		= this.ImportResources(resources, resourceNames);
			tempLib.Dispose();
			return newNames;
		}

		/// <summary>
		/// The arrays are parallel: names[i] is the name under which resources[i] was stored, after
		/// any renaming by CopyResource.
		/// </summary>
		internal string[] ImportResources(ResourceInfo[] resources, string[] resourceNames)
		{
			string[] names	= new string[resources.Length];
			for (int i = 0; i < resources.Length; ++i )
			{
				string name		= StyleLibraryInfo.CopyResource(resources[i], resourceNames[i], this);
				names[i]		= name;
			}

			return names;
		}


		/// <summary>
		/// On success, returns the new resource and sets name to its unique name. Any failure is
		/// swallowed, leaving null returned and name null.
		/// </summary>
		internal	ResourceInfo	PasteResource(out string name)
		{ 
			name	= null;

			if( CanPasteResource() )
			{
				try
				{
					IDataObject data = Clipboard.GetDataObject();
					DataFormats.Format format = DataFormats.GetFormat("AppStyling Resource");
					string xmlText = data.GetData( format.Name ) as string;
					if ( xmlText != null && xmlText.Length > 0 )
					{
						TextReader tReader = new StringReader( xmlText );
						XmlTextReader reader = new XmlTextReader( tReader );
						reader.XmlResolver = null;

						// The format name must match the one CanPasteResource checks. Parsing
						// always uses ValidateAndStore.
						StyleParseInfo parseInfo = new StyleParseInfo(StyleLoadOption.ValidateAndStore, this);
						
						// skip all non element nodes
						//
						while( reader.Read() )
						{
							// ResourceInfo.Create expects the reader on the resource element, so
							// leading declaration, whitespace and comment nodes are skipped.
							if ( reader.NodeType == XmlNodeType.Element )
								break;
						}

						ResourceInfo newResource = ResourceInfo.Create( reader, parseInfo );
						tReader.Close();

						// The resource name is reported through parseInfo during Create and made
						// unique against existing resources.
						name = GetClipboardName(parseInfo.ResourceName, this.Resources);
						this.Resources.Add(name, newResource);
						return newResource;
					}
				}
				catch (Exception)
				{
				}
			}

			return null;
		}


		internal void RenameResource(string oldName, string newName)
		{
			// Validation runs before the lookup, so an empty or taken new name throws even when
			// oldName does not exist. A missing oldName throws ArgumentException.
			this.ValidateResourceName( newName );		// throws exception
			
			ResourceInfo resourceInfo	= this.GetResource(oldName);

			if ( resourceInfo == null )
				throw new ArgumentException();

			// The same object is kept and only its key changes. Each style set is then told the
			// old and new names.
			this.Resources.Remove(oldName);
			this.Resources.Add(newName, resourceInfo);

			// call onresourcerenamed so we can update our appearances
			// that reference the resource
			//
			for (int i = 0, count = this.StyleSetCount; i < count; i++)
			{
				this.GetStyleSet(i).OnResourceRenamed(oldName, newName);
			}


		}

		internal void RemoveResource(string name)
		{
			// Hashtable.Remove ignores an unknown name, but style sets are still notified with
			// that name.
			this.Resources.Remove( name );

			// call onresourceremoved so we can clean appearances
			// that reference a removed resource
			//
			for (int i = 0, count = this.StyleSetCount; i < count; i++)
			{
				this.GetStyleSet(i).OnResourceRemoved(name);
			}
		}


		internal void RemoveStyleSet( int index )
		{
			// Removal happens first. Then sets based on the removed one lose their BasedOn, its
			// targeted components are unmapped, and the default is cleared if it named this set.
			StyleSetInfo styleSet = this.GetStyleSet( index );

			// The fields are used directly; a valid index means the list and table already exist.
			this.styleSets.RemoveAt( index );
			this.styleSetsTable.Remove( styleSet.Name );

			// clear out basedon for any other stylesets that use this
			// one to as basedon
			//
			for ( int i = 0, count = this.styleSets.Count; i < count; i++ )
			{
				StyleSetInfo ssi	= (StyleSetInfo)this.styleSets[i];

				if ( StyleUtilities.AreEqual( ssi.BasedOn, styleSet.Name ) )
					ssi.BasedOn = null;
			}


			// remove any targeted components with this set's name
			//
			string[] components = styleSet.GetTargetComponents();
			if ( components != null )
			{
				for ( int i = 0; i < components.Length; i++ )
					this.StyleSetTargetComponents.Remove( components[ i ] );
			}

			// reset default style set
			if ( StyleUtilities.AreEqual( styleSet.Name, this.defaultStyleSet ) )
				this.defaultStyleSet = null;

		}

		internal void RemoveTargetComponent( string component )
		{
			
			// An unknown component is ignored and does not create the table.
			if ( this.styleSetTargetCompTable != null && this.styleSetTargetCompTable.ContainsKey( component ) )
				this.StyleSetTargetComponents.Remove( component );
		}

		/// <summary>
		/// Writes styleLibrary with optional styleSets and resources children. Each is written only
		/// when it has content and its category is in options. The writer is flushed but not
		/// closed, so the stream is left open.
		/// </summary>
		internal void Save( Stream stream, bool saveEmptyElements, StyleLibraryCategories options )
		{
			XmlTextWriter writer	= new XmlTextWriter( stream, System.Text.Encoding.UTF8 );
			writer.Formatting		= Formatting.Indented;

			writer.WriteStartDocument();
			writer.WriteStartElement( "styleLibrary" );
			
			StyleSaveInfo info = new StyleSaveInfo(writer, saveEmptyElements, options);
			
			// serialize stylesets
			//
			if( this.StyleSetCount > 0 && info.ShouldSave(StyleLibraryCategories.StyleSets) )
			{
				writer.WriteStartElement( "styleSets" );
				
				// save the default style set
				if ( this.DefaultStyleSet != null )
					writer.WriteAttributeString("defaultStyleSet", this.DefaultStyleSet );

				// write the style sets
				//
				foreach( StyleSetInfo ssi in this.styleSets )
				{
					// Style sets are written in list order, each under its own name.
					ssi.Save( info, ssi.Name );
				}

				writer.WriteEndElement();
			}

			// serialize resources
			//
			if( this.ResourceCount > 0 && info.ShouldSave(StyleLibraryCategories.Resources) )
			{
				writer.WriteStartElement( "resources" );

				// sort names so we always get a recognizable output
				ICollection values = this.Resources.Keys;
				ArrayList sortedValues = new ArrayList(values);
				sortedValues.Sort();
				foreach (object value in sortedValues)
				{
					
					string key		= (string)value;
					ResourceInfo ri = (ResourceInfo)this.Resources[value];
					// Resource keys are sorted before writing, so saves of the same content
					// produce the same output.
					ri.Save(info, key);
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
		}

		/// <summary>
		/// If an equal value is already cached, that stored instance is returned, so equal values
		/// share one object; otherwise the value is cached and returned. Null passes through
		/// uncached.
		/// </summary>
		internal object StoreValue( object value )
		{
			if ( value != null )
			{
				if ( this.objectValueTable.ContainsKey( value ) )
					value					= this.objectValueTable[ value ];
				else
					this.objectValueTable[ value ]	= value;
			}

			return value;
		}


		internal void ValidateResourceName( string newName )
		{
			// An empty name throws ArgumentNullException, the same as null.
			if ( newName == null || newName.Length == 0 )
				throw new ArgumentNullException( SR.GetString("EmptyResourceNameNotAllowed") );

			// if there is already a resource with the same name - we can't add this one
			//
			if ( this.HasResource( newName ) )
				throw new InvalidOperationException( SR.GetString("DuplicateResourceName", newName ) );

		}


		/// <summary>
		/// Besides checking the new name, this applies the rename: it moves the table key,
		/// re-points BasedOn references and the default. It reads the old name from styleSet.Name,
		/// so it must run before that name changes. Renaming to the same name passes, because the
		/// existing entry is the set itself.
		/// </summary>
		internal void ValidateNameChange( StyleSetInfo styleSet, string newName )
		{
			if ( newName == null || newName.Length == 0 )
				throw new InvalidOperationException( SR.GetString("EmptyStyleSetNameNotAllowed") );

			string oldName	= styleSet.Name;
			// Only a different set holding newName is a conflict.
			StyleSetInfo existing = this.StyleSetsTable[ newName ] as StyleSetInfo;
			if  ( existing != styleSet && existing != null )
				throw new InvalidOperationException( SR.GetString("DuplicateStyleSetName", newName ) );


			// remove the old name and add the new name
			this.StyleSetsTable.Remove( oldName );
			this.StyleSetsTable.Add( newName, styleSet );

			// go through the style sets and update basedon
			// for any ones that were based on the old name
			//
			for ( int i = 0, count = this.styleSets.Count; i < count; i++ )
			{
				StyleSetInfo ssi	= (StyleSetInfo)this.styleSets[i];

				if ( StyleUtilities.AreEqual( ssi.BasedOn, oldName ) )
					ssi.BasedOn = newName;
			}


			if ( StyleUtilities.AreEqual( oldName, this.defaultStyleSet ) )
				this.defaultStyleSet = newName;
		}

		/// <summary>
		/// Only checks and throws; it does not change BasedOn.
		/// </summary>
		internal void ValidateBasedOnChange( StyleSetInfo styleSet, string newBasedOn )
		{
			// since our BasedOn is a string - we need to make sure that we don't already 
			// have it in the chain (otherwise we'd have circular references )
			//
			if ( !this.CanUseBasedOn( styleSet, newBasedOn ) )
				throw new InvalidOperationException( SR.GetString( "BasedOnChangeCausesCircularReference", styleSet.Name, styleSet.BasedOn, newBasedOn ) );
		}

		private void Import( XmlReader reader, StyleLoadOption loadOption, StyleLibraryCategories categories )
		{
			// A null reader throws ArgumentNullException.
			if ( reader == null )
				throw new ArgumentNullException( "reader" );

			// skip nodes that aren't elements
			while ( reader.NodeType != XmlNodeType.Element && reader.Read() )
			{};			

			// make sure this is the right type of document
			if ( reader.NodeType != XmlNodeType.Element || reader.LocalName != "styleLibrary"  )
				throw new InvalidOperationException( SR.GetString("InvalidStyleLibraryStream" ) );

			
			// The loadOption override below runs after parseInfo is built, so it only affects the
			// cache clear at the end.
			StyleParseInfo parseInfo = new StyleParseInfo( loadOption, this, categories );

			// never discard on first parse pass
			if ( loadOption != StyleLoadOption.ValidateAndStore &&
				 0 != (categories & StyleLibraryCategories.StyleSets ) &&
				 0 == ( categories & StyleLibraryCategories.Resources ) )
				loadOption = StyleLoadOption.ValidateAndStore;

			// After a Create call has consumed an element, stuffToParse makes the next pass look
			// at the reader's current node instead of reading past it.
			bool stuffToParse				= false;
			while ( stuffToParse || reader.Read() )
			{
				stuffToParse				= false;

				// skip nodes that aren't elements
				if ( reader.NodeType != XmlNodeType.Element )
					continue;

				string localName			= reader.LocalName;

				if ( localName == "styleSet" )
				{
					if ( 0 != ( categories & StyleLibraryCategories.StyleSets ) )
					{
                        // The set is parsed before its name is checked. An empty or duplicate name
                        // throws only when parseInfo allows exceptions; otherwise the set is
                        // dropped.
                        StyleSetInfo ssInfo = StyleSetInfo.Create( reader, parseInfo );

                        if (!this.HasStyleSet(ssInfo.Name))
                        {
                            if (ssInfo.Name == null || ssInfo.Name.Length == 0)
                            {
                                if (parseInfo.CanThrowExceptions)
                                    throw new InvalidOperationException(SR.GetString("EmptyStyleSetNameNotAllowed"));
                            }
                            else
                            {
                                this.StyleSets.Add(ssInfo);
                                this.StyleSetsTable.Add(ssInfo.Name, ssInfo);
                            }
                        }
						// Don't add the style set if it was already added by name.
						//
						else if ( parseInfo.CanThrowExceptions )
							throw new InvalidOperationException( SR.GetString( "DuplicateStyleSetName", ssInfo.Name ) );

						stuffToParse = true;
					}
					else
					{
						// Skip passes over the excluded element and all of its children.
						reader.Skip();
					}
				}
				else if ( localName == "resource" )
				{
					if ( 0 != ( categories & StyleLibraryCategories.Resources ) )
					{
						// unlike other ones, we don't put our object in until after 
						// we know we get the name
						//
						ResourceInfo resourceInfo = ResourceInfo.Create( reader, parseInfo );

						// The name arrives through parseInfo.ResourceName. It is reset after each
						// resource so the next one cannot inherit it.
						if ( parseInfo.ResourceName == null || parseInfo.ResourceName.Length == 0 )
						{
							if ( parseInfo.CanThrowExceptions )
								throw new InvalidOperationException( SR.GetString("EmptyResourceNameNotAllowed") );
						}
						else
						{	
							// Don't add the resource if it was already added by name.
							//
							if ( !this.Resources.ContainsKey( parseInfo.ResourceName ) )
								this.Resources.Add( parseInfo.ResourceName, resourceInfo );
							else if ( parseInfo.CanThrowExceptions )
								throw new InvalidOperationException( SR.GetString( "DuplicateResourceName", parseInfo.ResourceName ) );
						}
						
						parseInfo.ResourceName = null;
						stuffToParse = true;
					}
					else
					{
						reader.Skip();
					}
				}
				else if ( localName == "styleSets" )
				{
					// The attribute sits on the styleSets element, before any set is read, so it
					// is checked after the loop.
					if ( 0 != ( categories & StyleLibraryCategories.StyleSets ) &&
						 reader.HasAttributes && reader.MoveToAttribute("defaultStyleSet") && reader.HasValue )
					{
						this.defaultStyleSet =  reader.Value;
					}
				}


			}


			// go through style sets and clean up those which have circular links
			//
			for ( int i = 0, count = this.StyleSetCount; i < count; ++i )
			{
				// Each set's chain is walked at most count steps, so a cycle that excludes this
				// set still ends. Example: with A based on B and B based on A, A's walk reaches A
				// and clears A's BasedOn, and B's chain then ends at A.
				var styleSet	= (StyleSetInfo)this.styleSets[i];
				StyleSetInfo test	= null;
				int steps	= 0;
				// loop checking base on style
				for ( string basedOn = styleSet.BasedOn; this.TryGetStyleSet( basedOn, out test ) && steps++ < count; basedOn = test.BasedOn )
				{
					if ( test == styleSet )
					{
						// must be a circular reference - remove it and move on
						//
						if ( parseInfo.CanThrowExceptions )
							throw new InvalidOperationException( SR.GetString("StyleSetBasedOnHasCircularReference", styleSet.Name ) );
						else
						{
							styleSet.BasedOn	= null;
							break;
						}
					}
				}

			}

			// if somehow we didn't have our style set in the library - clear it out
			//
			if ( null != this.defaultStyleSet && !this.HasStyleSet( this.defaultStyleSet ) )
			{
				// Reached for a default naming a set that was never loaded, including when style
				// sets were excluded by categories.
				if ( parseInfo.CanThrowExceptions )
					throw new InvalidOperationException( SR.GetString("InvalidDefaultStyleSet", this.defaultStyleSet ) );
				else
					this.defaultStyleSet = null;
			}


			// A discarding load clears the shared-value cache once parsing is complete.
			if ( loadOption == StyleLoadOption.ValidateAndDiscard )
				this.objectValueTable.Clear();
		}

		/// <summary>
		/// Linear search by name; returns -1 when no set matches.
		/// </summary>
		private	int	IndexOfStyleSet( string styleSetName )
		{
			if ( this.styleSets != null )
			{
				for ( int i = 0, count = this.styleSets.Count; i < count; i++ )
				{
					string ssName	= ((StyleSetInfo)this.styleSets[i]).Name;

					if ( ssName != null && StyleUtilities.AreEqual( styleSetName, ssName ) )
						return i;
				}
			}

			return -1;
		}


		/// <summary>
		/// True only when a set with that name exists; a null name gives false.
		/// </summary>
		private bool TryGetStyleSet( string name, out StyleSetInfo styleSet )
		{
			styleSet	= this.GetStyleSet(name);
			return null != styleSet;
		}

		#endregion //Methods

		#region IDisposable Members

		/// <summary>
		/// Holds no resources to release; ImportResources still calls it on its temporary library.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
    }

    #endregion //StyleLibraryInfo
}
