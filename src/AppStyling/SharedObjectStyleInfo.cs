/*
 * Reads and writes a sharedObject XML element, which is a named set of string custom properties
 * held by the base class. Create stores the element's name on the parse info, where the caller
 * reads it as the table key, and then loads the nested property elements. Save writes the element
 * back with its name and its properties in sorted order.
 */
using System.Xml;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A named shared object holding custom properties.
	/// </summary>
	internal class SharedObjectStyleInfo : CustomPropertyInfo
	{
		#region Constructor

		internal SharedObjectStyleInfo( )
		{
		}

		#endregion // Constructor

		#region Properties



		public override bool IsEmpty
		{
			// Emptiness is reference identity with the shared singleton, so a new instance with no
			// properties still counts as non-empty.
			get { return SharedObjectStyleInfo.Empty == this; }
		}

		#endregion Properties
        
		#region Static/Const Vars

		internal static readonly SharedObjectStyleInfo Empty = new SharedObjectStyleInfo( );

		#endregion // Static/Const Vars
        
		#region Internal Methods
		#region Create

		internal static SharedObjectStyleInfo Create( XmlReader reader, StyleParseInfo parseInfo )
		{
			// Clearing the name first means a nameless element leaves no name from an earlier item
			// for the caller to pick up.
			parseInfo.SharedObjectName = null;
			if ( ! reader.MoveToAttribute( "name" ) )
			{
				return SharedObjectStyleInfo.Empty;
			}

			parseInfo.SharedObjectName = reader.Value;
			SharedObjectStyleInfo result = new SharedObjectStyleInfo( );

			reader.MoveToFirstAttribute();
			do
			{
				if ( "name" == reader.LocalName )
				{
					parseInfo.SharedObjectName = reader.Value;
				}
			} while ( reader.MoveToNextAttribute() );

			// Reading stops at the matching sharedObject end tag; a missing or duplicate property
			// name throws only when parseInfo allows exceptions.
			result.LoadContents( reader, parseInfo, "sharedObject" );

			return result;
		}

		#endregion // Create
		#endregion // Internal Methods

		#region Protected/Internal Methods
		#region Save method

		protected internal override void Save( StyleSaveInfo saveInfo, string name )
		{
			XmlWriter writer = saveInfo.Writer;
			writer.WriteStartElement("sharedObject");

			if ( null != name )
				writer.WriteAttributeString( "name", name );

			this.SaveProperties( saveInfo );
			writer.WriteEndElement( );
		}

		#endregion Save method
		#endregion // Protected/Internal Methods
	}
}
