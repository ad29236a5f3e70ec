using System;
using System.Xml;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Base for style items that carry a named string property bag, with lazy storage, XML load and
	/// save, and merging.
	/// </summary>
	internal abstract class CustomPropertyInfo : StyleInfoBase
	{
		#region Private Vars

		private Hashtable customProperties;

		#endregion // Private Vars

		#region Constructor

		internal CustomPropertyInfo( ) : base( )
		{
		}

		#endregion // Constructor

		#region Properties

		#region CustomProperties

		private Hashtable CustomProperties
		{
			get
			{
				if ( null == this.customProperties )
					this.customProperties = StyleUtilities.CreateHashtable();

				return this.customProperties;
			}
		}

		#endregion // CustomProperties

		#region HasCustomProperties

		internal bool HasCustomProperties
		{
			get	{ return null != this.customProperties && this.customProperties.Count > 0; }
		}
		#endregion // HasCustomProperties

		// SSP 2/16/06 BR09624
		//
		public abstract bool IsEmpty { get; }

		#endregion // Properties

		#region Internal Methods

		#region LoadContents
		/// <summary>
		/// Reads property child elements until the endTag end element. Unknown elements are
		/// skipped. A property written as an empty element gets a null value.
		/// </summary>
		protected void LoadContents( XmlReader reader, StyleParseInfo parseInfo, string endTag )
		{
			reader.MoveToElement();
			if ( !reader.IsEmptyElement )
			{
				// See if we are at the end of the element. We parse any non-element
				// stuff in here ( end element, comments, end element, attrs, etc... ).
				// When we find the end of the element we're done.
				//
				while ( reader.Read( ) )
				{
					// If it's an element, figure out what it is and handle appropriately.
					//
					if ( XmlNodeType.Element == reader.NodeType )
					{
						// Look for any of the possible elements we may encounter.
						// Then load the data and store it in the appropriate cache.
						//
						if ( "property" == reader.LocalName )
						{
							string name = (reader.MoveToAttribute( "name" )) ? reader.Value : null;
							string value = null;
							reader.MoveToElement();
							if ( !reader.IsEmptyElement )
							{
								value = reader.ReadString();
							}

							// A missing name or a repeated name is dropped without a message
							// unless CanThrowExceptions is set. In that case the matching error is
							// thrown.
							if ( name != null && 
								!this.CustomProperties.ContainsKey( name ) )
								this.CustomProperties.Add( name, value );
							else if ( parseInfo.CanThrowExceptions )
							{
								if ( name == null )
									throw new InvalidOperationException( SR.GetString( "EmptyCustomPropertyNameNotAllowed" ) );
								if ( this.CustomProperties.ContainsKey( name ) )
									throw new InvalidOperationException( SR.GetString( "DuplicateCustomPropertyName", name ) );
							}

							reader.MoveToElement();
						}
					}
					else if ( XmlNodeType.EndElement == reader.NodeType
						&& endTag == reader.LocalName )
					{
						return; // we are done
					}
				}
			}
		}
		#endregion // LoadContents

		#region HasProperty
		internal bool HasProperty( string propertyName )
		{
			return null != this.customProperties && this.customProperties.ContainsKey( propertyName );
		}
		#endregion // HasProperty

		#region Merge
		internal virtual void Merge( CustomPropertyInfo source )
		{
			if ( null != source )
			{
				
				// When this object has no properties it takes a shallow copy of the source table.
				// Otherwise it adds only the keys it lacks, so its own values win over the source.
				if ( !HasCustomProperties && source.HasCustomProperties )
					this.customProperties = (Hashtable)source.customProperties.Clone();
				else if ( source.HasCustomProperties )
				{
					IDictionaryEnumerator ide = source.CustomProperties.GetEnumerator();
					while( ide.MoveNext() )
					{
						if ( !this.customProperties.ContainsKey( ide.Key ) )
							this.customProperties[ide.Key] = ide.Value;
					}
				}
			}
		}
		#endregion // Merge

		#region RemoveProperty
		internal void RemoveProperty( string propertyName )
		{
			if ( this.HasCustomProperties )
				this.customProperties.Remove( propertyName );
		}
		#endregion // RemoveProperty
		#region SaveProperties
		internal virtual void SaveProperties( StyleSaveInfo saveInfo )
		{
			XmlWriter writer = saveInfo.Writer;

			if ( null != this.customProperties && this.customProperties.Count > 0 )
			{
				writer.WriteStartElement( "properties" );

				// SSP 1/12/06 BR09110
				// Sort the component styles alphabetically when serializing so they are
				// ordered and the serialized output is consistent between runs.
				//
				ICollection keys = this.customProperties.Keys;
				ArrayList sortedKeys = new ArrayList( keys );
				sortedKeys.Sort( );
				
				foreach ( object key in sortedKeys )
				{
					string name  = (string)key;
					string value = (string)this.customProperties[key];

					writer.WriteStartElement( "property" );
					writer.WriteAttributeString( "name", name );
					writer.WriteString( value);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}
		#endregion // SaveProperties

		#region SetProperty
		internal void SetProperty( string propertyName, string propertyValue )
		{
			this.CustomProperties[propertyName] = propertyValue;
		}
		#endregion // SetProperty

		#region ShouldSerialize method

		// MRS NAS v5.3 - Named Styles and Shared Objects
		//
		/// <summary>
		/// Called to determine if this object should be saved.
		/// </summary>
		/// <returns>True if it should be saved otherwise false.</returns>
		protected internal override bool ShouldSerialize( StyleLibraryCategories categories )
		{
			// Returns true only when at least one property exists. The categories argument is
			// ignored.
			if ( HasCustomProperties )
				return true;

			return false;
		}

		#endregion // ShouldSerialize method

		#region TryGetProperty
		internal bool TryGetProperty( string propertyName, out string propertyValue )
		{
			if ( this.HasCustomProperties )
			{
				propertyValue = (string) this.customProperties[propertyName];	
				// A key that is present with a null value still counts as found. ContainsKey tells
				// that case apart from a missing key.
				return propertyValue != null || this.customProperties.ContainsKey( propertyName );
			}
			else
			{
				propertyValue = null;
				return false;
			}
		}
		#endregion // TryGetProperty

		#endregion // Internal Methods

		#region Protected/Internal Methods
		#region OnDispose

		/// <summary>
		/// Invoked when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
		}

		#endregion // OnDispose
		#endregion // Protected/Internal Methods
	}
}
