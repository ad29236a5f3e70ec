using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A named appearance of a style library that states use:
	/// <c>&lt;resource name="…" backColor="…"/&gt;</c>. A lazily loaded resource keeps its XML and
	/// is parsed when first used.
	/// </summary>
	internal class ResourceInfo : AppearanceInfo
	{
		#region Member Variables

		private StyleLibraryInfo library;
		private string unparsedValue = null;

		#endregion //Member Variables

		#region Constructor

		internal ResourceInfo( StyleLibraryInfo library )
		{
			this.library = library;
		}

		#endregion //Constructor

		#region Methods

		/// <summary>
		/// Reads a resource element and sets the parse info's ResourceName; the reader ends after
		/// the element.
		/// </summary>
		internal static ResourceInfo Create( XmlReader reader, StyleParseInfo parseInfo )
		{
			parseInfo.ResourceName = reader.MoveToAttribute( "name" ) ? reader.Value : null;
			reader.MoveToElement();

			ResourceInfo result = new ResourceInfo( parseInfo.Library );

			if ( StyleLoadOption.None == parseInfo.LoadOption )
			{
				result.unparsedValue = reader.ReadOuterXml();
			}
			else
			{
				result.LoadAttributes( reader, parseInfo );
				reader.Skip();
			}

			return result;
		}

		/// <summary>
		/// Parses the resource if it was loaded lazily.
		/// </summary>
		internal void EnsureParsed( string name )
		{
			if ( null == this.unparsedValue )
				return;

			XmlTextReader reader = new XmlTextReader( new StringReader( this.unparsedValue ) );
			reader.XmlResolver = null;
			this.unparsedValue = null;

			while ( reader.Read() )
			{
				if ( XmlNodeType.Element == reader.NodeType )
				{
					this.LoadAttributes( reader, new StyleParseInfo( StyleLoadOption.None, this.library ) );
					break;
				}
			}
		}

		/// <summary>
		/// Returns a copy of the resource for the given library.
		/// </summary>
		internal ResourceInfo Clone( StyleLibraryInfo library )
		{
			ResourceInfo clone = new ResourceInfo( library );
			clone.data = this.data.Copy();
			clone.unparsedValue = this.unparsedValue;
			return clone;
		}

		/// <summary>
		/// Replaces the values named by the flags with those of another resource.
		/// </summary>
		internal void InitializeFrom( ResourceInfo source, AppearancePropFlags flags )
		{
			source.EnsureParsed( null );
			this.EnsureParsed( null );
			this.CopyFrom( source, flags );
		}

		/// <summary>
		/// Puts the resource on the clipboard in the "AppStyling Resource" format, as XML.
		/// </summary>
		internal void CopyToClipboard()
		{
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter( text );
			this.Save( new StyleSaveInfo( writer, false, StyleLibraryCategories.Resources ), this.library.GetResourceName( this ) );
			writer.Flush();

			DataFormats.Format format = DataFormats.GetFormat( "AppStyling Resource" );
			DataObject dataObject = new DataObject();
			dataObject.SetData( format.Name, text.ToString() );
			Clipboard.SetDataObject( dataObject, true );
		}

		/// <summary>
		/// Writes the resource element.
		/// </summary>
		protected internal override void Save( StyleSaveInfo saveInfo, string name )
		{
			this.EnsureParsed( name );

			XmlWriter writer = saveInfo.Writer;
			writer.WriteStartElement( "resource" );
			writer.WriteAttributeString( "name", name );
			this.SaveAttributes( writer );
			writer.WriteEndElement();
		}

		#endregion //Methods
	}
}
