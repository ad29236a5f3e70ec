using System.Collections.Generic;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The appearance of a role in one state, and the names of the resources it uses:
	/// <c>&lt;state name="Hot" backColor="…"&gt;&lt;resource name="…"/&gt;&lt;/state&gt;</c>.
	/// </summary>
	internal class StateInfo : AppearanceInfo
	{
		#region Member Variables

		private List<string> resources = null;

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// The names of the resources the state uses, in order of precedence.
		/// </summary>
		internal List<string> Resources
		{
			get
			{
				if ( null == this.resources )
					this.resources = new List<string>( 2 );

				return this.resources;
			}
		}

		internal bool HasResources
		{
			get { return null != this.resources && this.resources.Count > 0; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Reads the state's appearance attributes and resource names; the reader ends on the
		/// state's end tag, or on the state if it is empty.
		/// </summary>
		internal void Load( XmlReader reader, StyleParseInfo parseInfo )
		{
			this.LoadAttributes( reader, parseInfo );

			if ( reader.IsEmptyElement )
				return;

			while ( reader.Read() )
			{
				if ( XmlNodeType.Element == reader.NodeType && "resource" == reader.LocalName )
				{
					if ( reader.MoveToAttribute( "name" ) && ! this.Resources.Contains( reader.Value ) )
						this.Resources.Add( reader.Value );

					reader.MoveToElement();
				}
				else if ( XmlNodeType.EndElement == reader.NodeType && "state" == reader.LocalName )
				{
					return;
				}
			}
		}

		/// <summary>
		/// Merges another state into this one: the values this state lacks are taken from the
		/// other state, then, if a library is given, from the resources it uses.
		/// </summary>
		internal void Merge( StateInfo source, StyleLibraryInfo library )
		{
			AppearancePropFlags requested = AppearancePropFlags.AllRenderAndCursor;
			source.MergeInto( ref this.data, ref requested );

			if ( null == library || ! source.HasResources )
				return;

			foreach ( string name in source.resources )
			{
				ResourceInfo resource = library.GetResource( name );

				if ( null != resource )
				{
					requested = AppearancePropFlags.AllRenderAndCursor;
					resource.MergeInto( ref this.data, ref requested );
				}
			}
		}

		/// <summary>
		/// Creates a resource in the library from the state's values named by the flags. When
		/// the state is to use it, those values move to the resource and the state refers to it.
		/// </summary>
		internal ResourceInfo CreateResource( StyleLibraryInfo library, string name, AppearancePropFlags properties, bool useResource )
		{
			ResourceInfo resource = library.AddResource( name );
			resource.CopyFrom( this, properties );

			if ( useResource )
			{
				this.RemoveValues( properties );
				this.Resources.Add( name );
			}

			return resource;
		}

		/// <summary>
		/// Returns true if the state sets a value or uses a resource.
		/// </summary>
		protected internal override bool ShouldSerialize( StyleLibraryCategories categories )
		{
			return base.ShouldSerialize( categories ) || this.HasResources;
		}

		/// <summary>
		/// Writes the state; the name is the state's RoleState name.
		/// </summary>
		protected internal override void Save( StyleSaveInfo saveInfo, string name )
		{
			XmlWriter writer = saveInfo.Writer;
			writer.WriteStartElement( "state" );
			writer.WriteAttributeString( "name", name );
			this.SaveAttributes( writer );

			if ( this.HasResources )
			{
				foreach ( string resource in this.resources )
				{
					writer.WriteStartElement( "resource" );
					writer.WriteAttributeString( "name", resource );
					writer.WriteEndElement();
				}
			}

			writer.WriteEndElement();
		}

		#endregion //Methods
	}
}
