using System;
using System.Collections;
using System.IO;
using System.ComponentModel;


namespace Infragistics.Win.AppStyling.Runtime
{

	/// <summary>
	/// Represents a collection of style settings.
	/// </summary>
	public class ApplicationStyleLibrary
	{
		#region Constants

		/// <summary>
		/// Plain Load overloads pass this as the validate flag, so loading without an explicit flag
		/// never validates.
		/// </summary>
		private const bool ValidateOnLoad = false;

		#endregion //Constants

		#region Member Variables

		/// <summary>
		/// Backing store for all style data; the settings collections below are wrappers that read
		/// from and write to it.
		/// </summary>
		private StyleLibraryInfo info;
		private StyleSetSettingsCollection styleSets;
		private ResourceSettingsCollection resources;

		/// <summary>
		/// Built lazily and rebuilt whenever the style manager reports a different loaded assembly
		/// version.
		/// </summary>
		private RegisteredStyleInfo registeredInfo;

		/// <summary>
		/// Assembly version the registered info was built for; compared in VerifyRoleTreeInfo.
		/// </summary>
		private int loadedAssemblyVersion;
		
		#endregion //Member Variables

		#region Public

		/// <summary>
		/// Gets a collection of layout roles.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ComponentRoleInfoCollection ComponentRoles
			{
			get 
			{
				this.VerifyRoleTreeInfo( );

				return this.registeredInfo.ComponentRoles; 
			}
		}

		#endregion //Public

		#region Internal

		internal StyleLibraryInfo Info
		{
			get { return this.info; }
		}

		#endregion //Internal

		#region Private

		/// <summary>
		/// Wraps each named resource already held in the info as a ResourceSettings, in input
		/// order; an empty array gives an empty result.
		/// </summary>
		private ResourceSettings[] AddResources( string[] resourceNames )
		{
			ResourceSettings[] results = new ResourceSettings[resourceNames.Length];

			for ( int i = 0; i < resourceNames.Length; i++ )
			{
				string resourceName = resourceNames[i];
				ResourceInfo ri = this.info.GetResource( resourceName );
				results[i] = this.Resources.AddResource( resourceName, ri );
			}

			return results;
		}

		#endregion //Private

		/// <summary>
		/// Initializes a new, empty style library.
		/// </summary>
		public ApplicationStyleLibrary()
		{
			this.info = new StyleLibraryInfo();
			
            // Tells the style manager that style info is in use as soon as a library exists.
            StyleManager.NotifyStyleInfoUsed();
		}

		#region class DefaultStyleSetNameConverter
		/// <summary>
		/// Offers existing style set keys as designer choices for DefaultStyleSet, sorted, with a
		/// leading null so the property can be cleared.
		/// </summary>
		private class DefaultStyleSetNameConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
			{
				return context != null && context.Instance is ApplicationStyleLibrary;
			}

			public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				ArrayList list = new ArrayList( );

				ApplicationStyleLibrary styleLib = null == context ? null : context.Instance as ApplicationStyleLibrary;
				if ( null != styleLib )
				{
					for (int i = 0; i < styleLib.StyleSets.Count; i++)
					{
						StyleSetSettings styleSet = styleLib.StyleSets[i];
						list.Add( styleSet.Key );
					}
					list.Sort( StyleUtilities.StringComparer );
				}

				// Null goes first after sorting so the "no default" choice always heads the list.
				list.Insert(0, null);
				return new StandardValuesCollection( list );
			}
		}
		#endregion //DefaultStyleSetNameConverter

		#region Methods
		
		#region CanPasteResource

		/// <summary>
		/// Returns a value indicating whether it is possible to paste a resource.
		/// </summary>
		/// <returns></returns>
		public bool CanPasteResource( )
		{
			return this.info.CanPasteResource( );
		}
		#endregion //CanPasteResource

		#region CopyResource

		/// <summary>
		/// Copies the specified resource to the clipboard and returns a copy of it.
		/// </summary>
		/// <param name="resourceName"></param>
		/// <returns></returns>
		public ResourceSettings CopyResource( string resourceName )
		{
			string copiedResourceName = this.info.CopyResource( resourceName );
			// The info makes the copy and returns its name; the settings wrapper is created
			// afterwards so both stay in step.
			return this.AddResources( new string[] { copiedResourceName } )[0];
		}
		#endregion //CopyResource

		#region GetTargetStyleSet

		/// <summary>
		/// Given a layout role this method resolves it to a StyleSetSettings object that represents the target style set that would
		/// be used for the specified layout role.
		/// </summary>
		/// <param name="componentRoleName"></param>
		/// <returns></returns>
		public StyleSetSettings GetTargetStyleSet( string componentRoleName )
		{
			string styleSetKey = this.Info.GetTargetStyleSet( componentRoleName );
			// A null key means no style set targets the role; a key the collection lacks also
			// yields null from the indexer.
			return styleSetKey != null ? this.StyleSets[styleSetKey] : null;
		}
		#endregion //GetTargetStyleSet
		
		#region ImportResources
		/// <summary>
		/// Loads resources from the specified file into this layout.
		/// </summary>
		/// <param name="fileName">Fully qualified file name.</param>
		/// <param name="validate">If <b>true</b> validates the style definitions.</param>
		/// <returns>List of resources.</returns>
		public ResourceSettings[] ImportResources( string fileName, bool validate )
		{
			using ( Stream stream = File.OpenRead( fileName ) )
			{
				return this.ImportResources( stream, validate );
			}
		}

		/// <summary>
		/// Loads resources from the specified file into this layout.
		/// </summary>
		/// <param name="stream">Stream to load the resources from.</param>
		/// <param name="validate">If <b>true</b> validates the style definitions.</param>
		/// <returns>List of resource settings.</returns>
		public ResourceSettings[] ImportResources( Stream stream, bool validate )
		{
			StyleLoadOption options = validate 
				? StyleLoadOption.ValidateAndStore 
				: StyleLoadOption.None;

			string[] resourceNames = this.info.ImportResources( stream, options );

			return this.AddResources( resourceNames );
		}

		/// <summary>
		/// Imports the specified list of resource settings.
		/// </summary>
		/// <param name="resources">List of resources to copy over.</param>
		/// <returns>Copy of the list of resource settings.</returns>
		public ResourceSettings[] ImportResources( ResourceSettings[] resources )
		{
			// Each source's Info and Name are passed to the info import, which returns the names
			// actually created, and those are wrapped.
			if ( null == resources )
				throw new ArgumentNullException( "resources" );

			ResourceInfo[] cloneInfo = new ResourceInfo[resources.Length];
			string[] names = new string[resources.Length];

			for ( int i = 0; i < resources.Length; i++ )
			{
				cloneInfo[i] = resources[i].Info;
				names[i] = resources[i].Name;
			}

			string[] newResources = this.info.ImportResources( cloneInfo, names );

			return this.AddResources( newResources );
		}
		#endregion //ImportResources

		#region Load
		/// <summary>
		/// Loads style information from the specified file.
		/// </summary>
		/// <param name="fileName">Fully qualified file name.</param>
		public void Load( string fileName )
		{
			this.Load( fileName, ValidateOnLoad );
		}

		/// <summary>
		/// Loads style information from the specified file.
		/// </summary>
		/// <param name="fileName">Fully qualified file name.</param>
		/// <param name="validate">If <b>true</b> validates the style definitions.</param>
		public void Load( string fileName, bool validate )
		{
			using ( Stream stream = File.OpenRead( fileName ) )
			{
				this.Load( stream, validate );
			}
		}

		/// <summary>
		/// Loads style information from the specified stream.
		/// </summary>
		/// <param name="stream">Stream to load the style information from.</param>
		public void Load( Stream stream )
		{
			this.Load( stream, ValidateOnLoad );
		}

		/// <summary>
		/// Loads style information from the specified stream.
		/// </summary>
		/// <param name="stream">Stream to load the style information from.</param>
		/// <param name="validate">If <b>true</b> validates the style definitions.</param>
		public void Load( Stream stream, bool validate )
		{
			StyleLibraryInfo newInfo = new StyleLibraryInfo( stream, 
				validate ? StyleLoadOption.ValidateAndStore : StyleLoadOption.None );

			this.Load( newInfo );
		}

		/// <summary>
		/// The new info is swapped in before the collections reinitialise, since Initialize reads
		/// from this.info; the old info is disposed last so the reinitialisation never touches a
		/// disposed object.
		/// </summary>
		private void Load( StyleLibraryInfo newInfo )
		{
			StyleLibraryInfo oldInfo = this.info;
			this.info = newInfo;

			// Collections that were never created are skipped; they will build from the new info
			// on first access.
			if ( null != this.styleSets )
				this.styleSets.Initialize( );

			if ( null != this.resources )
				this.resources.Initialize( );

			if ( null != oldInfo )
				oldInfo.Dispose( );
		}
		#endregion //Load

		#region LoadFromStyleManager
		/// <summary>
		/// Creates a copy of the StyleManager's style information and loads the layout with it.
		/// </summary>
		public void LoadFromStyleManager( )
		{
			StyleLibraryInfo cloneInfo = StyleManager.CloneGlobalStyleLibraryInfo( );
			this.Load( cloneInfo );
		}
		#endregion //LoadFromStyleManager

		#region OnResourceRemoving
		internal void OnResourceRemoving( ResourceSettings resource )
		{
			// Removing a resource also reinitialises every state's resource list so no state still
			// lists it.
			this.Info.RemoveResource( resource.Name );

			this.RefreshStateResources( );
		}

		#region OnResourceRenaming

		internal void OnResourceRenaming( ResourceSettings resource, string newName )
		{
			// The info is renamed before the settings object so both hold the new name before
			// state lists are rebuilt.
			this.info.RenameResource( resource.Name, newName );
			resource.SetName( newName );

			this.RefreshStateResources( );
		}

		#endregion //OnResourceRenaming

		#region RefreshStateResources
		/// <summary>
		/// Only role styles are walked; each state rebuilds its resource list from current info.
		/// </summary>
		private void RefreshStateResources( )
		{
			// Reads the field, not StyleSets; a collection never created has nothing to refresh and
			// will build from the current info on first access.
			if ( null == this.styleSets )
				return;

			for ( int i = 0; i < this.styleSets.Count; i++ )
			{
				StyleSetSettings settings = this.styleSets[i];

				for ( int j = 0; j < settings.RoleStyles.Count; j++ )
				{
					StyleSettings rolestyle = settings.RoleStyles[j];

					for ( int k = 0; k < rolestyle.States.Count; k++ )
					{
						rolestyle.States[k].Resources.Initialize( );
					}
				}
			}
		}
		#endregion //RefreshStateResources
		#endregion //OnResourceRemoving

		#region ...

		#region PasteResource

		/// <summary>
		/// Pastes the resource from the clipboard.
		/// </summary>
		/// <returns></returns>
		public ResourceSettings PasteResource( )
		{
			string clipboardResourceName;
			ResourceInfo clipboardInfo = this.info.PasteResource( out clipboardResourceName );
			// Returns null when the clipboard holds no resource.
			return null != clipboardInfo 
				? this.Resources.AddResource( clipboardResourceName, clipboardInfo ) 
				: null;
		}
		#endregion //PasteResource


		#endregion //...
		
		#region Save

		/// <summary>
		/// Saves the style information to the specified file.
		/// </summary>
		/// <param name="fileName">Fully qualified file name.</param>
		public void Save( string fileName )
		{
			this.Save( fileName, StyleLibraryCategories.All );
		}

		/// <summary>
		/// Saves the style information to the specified file.
		/// </summary>
		/// <param name="fileName">Fully qualified file name.</param>
		/// <param name="categories">The categories of information to save.</param>
		public void Save( string fileName, StyleLibraryCategories categories )
		{
			using ( Stream stream = File.Open( fileName, FileMode.Create, FileAccess.Write, FileShare.Read ) )
			{
				this.Save( stream, categories );
			}
		}

		/// <summary>
		/// Saves the style information to the specified stream.
		/// </summary>
		/// <param name="stream">Stream to save the style information to.</param>
		public void Save( Stream stream )
		{
			this.Save( stream, StyleLibraryCategories.All );
		}

		/// <summary>
		/// Saves the style information to the specified stream.
		/// </summary>
		/// <param name="stream">Stream to save the style information to.</param>
		/// <param name="categories">The categories of information to save.</param>
		public void Save( Stream stream, StyleLibraryCategories categories )
		{
			// Wrappers hold edits such as custom property values that must be written into the
			// info before it is saved.
			this.StyleSets.Flush( );
			this.Resources.Flush( );

			// The false argument is passed through to the info save unchanged for every save
			// overload.
			this.info.Save( stream, false, categories );
		}
		#endregion //Save

		#region HasStyleInfo

		/// <summary>
		/// Gets a value indicating whether the layout has style information.
		/// </summary>
		public bool HasStyleInfo
		{
			get
			{
				// True only if at least one style set or resource exists.
				return null != this.info && (this.info.StyleSetCount > 0 || this.info.ResourceCount > 0 );
			}
		}
		#endregion //HasStyleInfo

		#region DefaultStyleSet

		/// <summary>
		/// Specifies the name of the style set that will be used when styles from multiple sets
		/// could apply to a specific role and this setting specifies which style set to default
		/// to when ResolutionOrder is set to UsesDefaultStyleSet.
		/// </summary>
		[DefaultValue( (string)null )]
		[TypeConverter( typeof( DefaultStyleSetNameConverter ) )]
		public string DefaultStyleSet
		{
			get { return info.DefaultStyleSet; }
			set { info.DefaultStyleSet = value; }
		}
		#endregion //DefaultStyleSet

		#region RootRoles

		/// <summary>
		/// Gets a collection of root role nodes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public RoleNodeCollection RootRoles
		{
			get 
			{
				this.VerifyRoleTreeInfo( );

				return this.registeredInfo.RootRoles; 
			}
		}
		#endregion //RootRoles

		#region SharedObjects

		/// <summary>
		/// Gets a collection of shared objects.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public SharedObjectInfoCollection SharedObjects
		{
			get 
			{ 
				this.VerifyRoleTreeInfo( );

				return this.registeredInfo.SharedObjects;
			}
		}
		#endregion //SharedObjects

		#region StyleSets

		/// <summary>
		/// Gets a collection of styles grouped into style sets.
		/// </summary>
		public StyleSetSettingsCollection StyleSets
		{
			get
			{
				if ( null == this.styleSets )
				{
					this.styleSets = new StyleSetSettingsCollection( this );
					this.styleSets.Initialize( );
				}
				return this.styleSets;
			}
		}
		#endregion //StyleSets

		#region Resources

		/// <summary>
		/// Gets a collection of named styles that can be applied to instances of roles.
		/// </summary>
		public ResourceSettingsCollection Resources
		{
			get
			{
				if ( null == this.resources )
				{
					this.resources = new ResourceSettingsCollection( this );
					this.resources.Initialize( );
				}
				return this.resources;
			}
		}
		#endregion //Resources

		#region UpdateStyleManager
		/// <summary>
		/// Copies the current style information into the StyleManager.
		/// </summary>
		public void UpdateStyleManager( )
		{
            using (MemoryStream stream = new MemoryStream())
            {
                this.Save(stream);

                // Rewind so the style manager reads from the start of what was just written.
                stream.Position = 0;

                StyleManager.Load(stream, false);
            }
		}
		#endregion //UpdateStyleManager

		#endregion //Methods

		#region VerifyRoleTreeInfo

		private void VerifyRoleTreeInfo( )
		{
			// Rebuilt when absent or when the style manager has loaded a different assembly
			// version, so role and shared object lists match the loaded definitions.
			if ( null == this.registeredInfo || this.loadedAssemblyVersion != StyleManager.LoadedAssemblyVersion )
			{
				this.registeredInfo = StyleUtilities.CreateRegisteredStyleInfo( );
				this.loadedAssemblyVersion = StyleManager.LoadedAssemblyVersion;
			}
		}

		#endregion // VerifyRoleTreeInfo
	}
}
