using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;

using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Helpers of the application styling engine: name comparison, value resolution, bit sets,
	/// image encoding, and the discovery and registration of the roles, component roles and
	/// shared objects that assemblies declare.
	/// </summary>
	internal sealed class StyleUtilities
	{
		#region StyleHashtable

		/// <summary>
		/// The hashtable the styling engine keeps its values in.
		/// </summary>
		internal class StyleHashtable : Hashtable
		{
			internal StyleHashtable( int capacity, float loadFactor ) : base( capacity, loadFactor )
			{
			}
		}

		#endregion //StyleHashtable

		#region Member Variables

		/// <summary>
		/// Every AssemblyStyleInfo created so far, in the order the assemblies were found.
		/// </summary>
		private static readonly ArrayList registeredStyleInfos = new ArrayList();

		#endregion //Member Variables

		private StyleUtilities()
		{
		}

		#region Names and values

		/// <summary>
		/// The culture style libraries are read and written in.
		/// </summary>
		internal static CultureInfo CultureInfo
		{
			get { return CultureInfo.InvariantCulture; }
		}

		/// <summary>
		/// Orders names as the styling engine compares them: by ordinal.
		/// </summary>
		internal static IComparer StringComparer
		{
			get { return System.StringComparer.Ordinal; }
		}

		/// <summary>
		/// Returns true if the two names are equal (ordinal comparison; two nulls are equal).
		/// </summary>
		internal static bool AreEqual( string x, string y )
		{
			return string.Equals( x, y, StringComparison.Ordinal );
		}

		/// <summary>
		/// Creates a table keyed by name.
		/// </summary>
		internal static Hashtable CreateHashtable()
		{
			return new Hashtable();
		}

		/// <summary>
		/// Creates a table keyed by name with the given capacity and load factor.
		/// </summary>
		internal static Hashtable CreateHashtable( int capacity, float loadFactor )
		{
			return new Hashtable( capacity, loadFactor );
		}

		/// <summary>
		/// Disposes the disposable values of the table and empties it.
		/// </summary>
		internal static void DisposeHashtable( Hashtable table )
		{
			if ( null == table )
				return;

			foreach ( object value in table.Values )
			{
				IDisposable disposable = value as IDisposable;

				if ( null != disposable )
					disposable.Dispose();
			}

			table.Clear();
		}

		/// <summary>
		/// Returns the value a role property has when a style does not set it.
		/// </summary>
		internal static object GetDefaultValue( StyleProperty property )
		{
			switch ( property )
			{
				case StyleProperty.BorderStyle:
					return UIElementBorderStyle.Default;
				case StyleProperty.ButtonStyle:
					return UIElementButtonStyle.Default;
			}

			return null;
		}

		/// <summary>
		/// Chooses between the application style's value and the control's by the resolution
		/// order. A value equal to the default value counts as not set; if the chosen values are
		/// not set, the final default is returned.
		/// </summary>
		internal static object CalculateResolvedValue( ResolutionOrder order, object styleValue, object controlValue, object defaultValue, object finalDefaultValue )
		{
			ResolutionOrderInfo orderInfo = new ResolutionOrderInfo( order );

			if ( orderInfo.UseStyleBefore && null != styleValue && ! object.Equals( styleValue, defaultValue ) )
				return styleValue;

			if ( orderInfo.UseControlInfo && null != controlValue && ! object.Equals( controlValue, defaultValue ) )
				return controlValue;

			if ( orderInfo.UseStyleAfter && null != styleValue && ! object.Equals( styleValue, defaultValue ) )
				return styleValue;

			return finalDefaultValue;
		}

		/// <summary>
		/// Returns the button style of an element: the component role of its control weighed
		/// against the control's value by the role's resolution order; the final default if
		/// neither sets one.
		/// </summary>
		internal static UIElementButtonStyle GetResolvedButtonStyle( UIElement element, UIElementButtonStyle controlValue, UIElementButtonStyle finalDefaultValue )
		{
			IUltraControl control = element.Control as IUltraControl;
			ComponentRole role = null != control ? control.ComponentRole : null;

			return (UIElementButtonStyle)CalculateResolvedValue( null != role ? role.ResolutionOrder : ResolutionOrder.ControlOnly,
				null != role ? (object)role.ButtonStyle : null, controlValue, UIElementButtonStyle.Default, finalDefaultValue );
		}

		/// <summary>
		/// Returns the registered property with the given name, or null.
		/// </summary>
		internal static AppStyleProperty FindProperty( string propertyName, AppStyleProperty[] properties )
		{
			if ( null != properties )
			{
				foreach ( AppStyleProperty property in properties )
				{
					if ( null != property && AreEqual( property.PropertyName, propertyName ) )
						return property;
				}
			}

			return null;
		}

		#endregion //Names and values

		#region Bits

		/// <summary>
		/// Returns how many bits of the set lie below the given bit: the index of the bit's item
		/// in a list kept in bit order.
		/// </summary>
		internal static int IndexOfBit( long bit, long bits )
		{
			long below = bits & ( bit - 1 );
			int count = 0;

			for ( ; 0 != below; below &= below - 1 )
				count++;

			return count;
		}

		/// <summary>
		/// Calls the callback for each set bit, from the lowest.
		/// </summary>
		internal static void IterateBitArrayHelper( long bits, object context, BitArrayIteratorCallback callback )
		{
			for ( int i = 0; i < 63; i++ )
			{
				long bit = 1L << i;

				if ( 0 != ( bits & bit ) )
					callback( bit, context );
			}
		}

		#endregion //Bits

		#region Images

		/// <summary>
		/// Encodes an image as base 64 PNG.
		/// </summary>
		internal static string ValueToXmlString( Image image )
		{
			using ( MemoryStream stream = new MemoryStream() )
			{
				image.Save( stream, ImageFormat.Png );
				return Convert.ToBase64String( stream.ToArray() );
			}
		}

		/// <summary>
		/// Decodes a base 64 image.
		/// </summary>
		internal static Image ParseImage( string value )
		{
			using ( MemoryStream stream = new MemoryStream( Convert.FromBase64String( value.Trim() ) ) )
			using ( Image image = Image.FromStream( stream ) )
				return new Bitmap( image );
		}

		#endregion //Images

		#region Registration

		/// <summary>
		/// Adds to the list the non-abstract AssemblyStyleInfo types of the assembly, if it is
		/// this library or references it.
		/// </summary>
		internal static void GetAssemblyInfoTypes( ArrayList list, Assembly assembly )
		{
			Assembly library = typeof( AssemblyStyleInfo ).Assembly;

			if ( assembly != library )
			{
				bool referencesLibrary = false;
				string libraryName = library.GetName().Name;

				try
				{
					foreach ( AssemblyName name in assembly.GetReferencedAssemblies() )
					{
						if ( AreEqual( name.Name, libraryName ) )
						{
							referencesLibrary = true;
							break;
						}
					}
				}
				catch ( Exception )
				{
				}

				if ( ! referencesLibrary )
					return;
			}

			Type[] types;

			try
			{
				types = assembly.GetTypes();
			}
			catch ( ReflectionTypeLoadException e )
			{
				types = e.Types;
			}

			foreach ( Type type in types )
			{
				if ( null != type && ! type.IsAbstract && type.IsSubclassOf( typeof( AssemblyStyleInfo ) ) &&
					null != type.GetConstructor( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null ) )
					list.Add( type );
			}
		}

		/// <summary>
		/// Creates an instance of each AssemblyStyleInfo type and remembers it.
		/// </summary>
		internal static AssemblyStyleInfo[] CreateAssemblyStyleInfos( Type[] types )
		{
			AssemblyStyleInfo[] infos = new AssemblyStyleInfo[ types.Length ];

			for ( int i = 0; i < types.Length; i++ )
				infos[ i ] = (AssemblyStyleInfo)Activator.CreateInstance( types[ i ], true );

			lock ( registeredStyleInfos )
				registeredStyleInfos.AddRange( infos );

			return infos;
		}

		/// <summary>Creates the table of each role's parent role.</summary>
		internal static object CreateRoleHierarchy( AssemblyStyleInfo[] infos )
		{
			Hashtable table = CreateHashtable();
			UpdateRoleHierarchy( table, infos );
			return table;
		}

		/// <summary>Adds each role's parent role to the table.</summary>
		internal static void UpdateRoleHierarchy( Hashtable table, AssemblyStyleInfo[] infos )
		{
			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( UIRoleDefinition role in GetRoles( info ) )
				{
					if ( null != role.ParentRole )
						table[ role.Name ] = role.ParentRole;
				}
			}
		}

		/// <summary>Creates the table of the role properties each role supports.</summary>
		internal static object CreateSupportedRoleProps( AssemblyStyleInfo[] infos )
		{
			Hashtable table = CreateHashtable();
			UpdateSupportedRoleProps( table, infos );
			return table;
		}

		/// <summary>
		/// Adds the role properties each role supports to the table; a role that names none
		/// supports those of its parent.
		/// </summary>
		internal static void UpdateSupportedRoleProps( Hashtable table, AssemblyStyleInfo[] infos )
		{
			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( UIRoleDefinition role in GetRoles( info ) )
				{
					SupportedRoleProperties properties = role.SupportedProperties;

					if ( ! role.SupportedPropertiesSpecified )
					{
						object parentProperties = null != role.ParentRole ? table[ role.ParentRole ] : null;
						properties = null != parentProperties ? (SupportedRoleProperties)parentProperties : SupportedRoleProperties.None;
					}

					table[ role.Name ] = properties;
				}
			}
		}

		/// <summary>Creates the table of the properties each component role supports.</summary>
		internal static object CreateSupportedComponentProps( AssemblyStyleInfo[] infos )
		{
			Hashtable table = CreateHashtable();
			UpdateSupportedCompProps( table, infos );
			return table;
		}

		/// <summary>Adds the properties each component role supports to the table.</summary>
		internal static void UpdateSupportedCompProps( Hashtable table, AssemblyStyleInfo[] infos )
		{
			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( ComponentRoleDefinition component in GetComponents( info ) )
					table[ component.Name ] = component.SupportedProperties;
			}
		}

		/// <summary>Creates the table of each component role's custom properties.</summary>
		internal static object CreateCustomPropertyTable( AssemblyStyleInfo[] infos )
		{
			Hashtable table = CreateHashtable();
			UpdateCustomPropertyTable( table, infos );
			return table;
		}

		/// <summary>Adds each component role's custom properties to the table.</summary>
		internal static void UpdateCustomPropertyTable( Hashtable table, AssemblyStyleInfo[] infos )
		{
			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( ComponentRoleDefinition component in GetComponents( info ) )
				{
					if ( null != component.CustomProperties )
						table[ component.Name ] = component.CustomProperties;
				}
			}
		}

		/// <summary>Creates the table of each shared object's custom properties.</summary>
		internal static object CreateSharedCustomPropertyTable( AssemblyStyleInfo[] infos )
		{
			Hashtable table = CreateHashtable();
			UpdateSharedCustomPropertyTable( table, infos );
			return table;
		}

		/// <summary>Adds each shared object's custom properties to the table.</summary>
		internal static void UpdateSharedCustomPropertyTable( Hashtable table, AssemblyStyleInfo[] infos )
		{
			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( SharedObjectDefinition sharedObject in GetSharedObjects( info ) )
				{
					if ( null != sharedObject.CustomProperties )
						table[ sharedObject.Name ] = sharedObject.CustomProperties;
				}
			}
		}

		/// <summary>
		/// Builds the tree of the registered roles, and the registered component roles and shared
		/// objects, from the style information of every loaded assembly.
		/// </summary>
		internal static RegisteredStyleInfo CreateRegisteredStyleInfo()
		{
			// Makes the style manager process the assemblies loaded so far.
			StyleManager.GetSharedObjectProperties( null );

			AssemblyStyleInfo[] infos;

			lock ( registeredStyleInfos )
				infos = (AssemblyStyleInfo[])registeredStyleInfos.ToArray( typeof( AssemblyStyleInfo ) );

			RegisteredStyleInfo result = new RegisteredStyleInfo();
			Hashtable nodes = CreateHashtable();
			Hashtable supportedProps = (Hashtable)CreateSupportedRoleProps( infos );

			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( UIRoleDefinition role in GetRoles( info ) )
				{
					if ( nodes.ContainsKey( role.Name ) )
						continue;

					RoleNode parent = null != role.ParentRole ? (RoleNode)nodes[ role.ParentRole ] : null;
					RoleNode node = new RoleNode( role.Name, null, parent, role.States, (SupportedRoleProperties)supportedProps[ role.Name ] );
					nodes[ role.Name ] = node;

					if ( null != parent )
						parent.Nodes.Add( node );
					else
						result.RootRoles.Add( node );
				}
			}

			Hashtable sharedObjects = CreateHashtable();

			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( SharedObjectDefinition sharedObject in GetSharedObjects( info ) )
				{
					sharedObjects[ sharedObject.Name ] = sharedObject;
					result.SharedObjects.Add( sharedObject );
				}
			}

			foreach ( AssemblyStyleInfo info in infos )
			{
				foreach ( ComponentRoleDefinition component in GetComponents( info ) )
				{
					ComponentRoleInfo componentInfo = new ComponentRoleInfo( component );

					if ( null != component.RelatedRoles )
					{
						foreach ( string roleName in component.RelatedRoles )
						{
							RoleNode node = nodes[ roleName ] as RoleNode;

							if ( null != node )
								componentInfo.RelatedRoles.Add( node );
						}
					}

					foreach ( SharedObjectDefinition sharedObject in sharedObjects.Values )
					{
						if ( null != component.EditorType && component.EditorType == sharedObject.Type )
							componentInfo.SharedObjects.Add( sharedObject );
					}

					result.ComponentRoles.Add( componentInfo );
				}
			}

			result.RootRoles.Sort();
			result.ComponentRoles.Sort();

			return result;
		}

		private static UIRoleDefinition[] GetRoles( AssemblyStyleInfo info )
		{
			UIRoleDefinition[] roles = info.GetRoles();
			return null != roles ? roles : new UIRoleDefinition[ 0 ];
		}

		private static ComponentRoleDefinition[] GetComponents( AssemblyStyleInfo info )
		{
			ComponentRoleDefinition[] components = info.GetComponents();
			return null != components ? components : new ComponentRoleDefinition[ 0 ];
		}

		private static SharedObjectDefinition[] GetSharedObjects( AssemblyStyleInfo info )
		{
			SharedObjectDefinition[] sharedObjects = info.GetSharedObjects();
			return null != sharedObjects ? sharedObjects : new SharedObjectDefinition[ 0 ];
		}

		#endregion //Registration

		#region SynchronizeComponentRoleSettingsOnChildren

		/// <summary>
		/// Gives the child controls that support application styling the settings of their
		/// parent: whether styling is used and the style set. Grandchildren too when recursive.
		/// </summary>
		internal static void SynchronizeComponentRoleSettingsOnChildren( System.Windows.Forms.Control control, bool useAppStyling, string styleSetName, bool recursive )
		{
			foreach ( System.Windows.Forms.Control child in control.Controls )
			{
				ISupportAppStyling stylable = child as ISupportAppStyling;
				ComponentRole role = null != stylable ? stylable.ComponentRole : null;

				if ( null != role )
				{
					role.Enabled = useAppStyling;
					role.StyleSetName = styleSetName;
				}

				if ( recursive )
					StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( child, useAppStyling, styleSetName, true );
			}
		}

		#endregion //SynchronizeComponentRoleSettingsOnChildren
	}
}
