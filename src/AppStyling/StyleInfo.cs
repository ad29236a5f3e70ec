using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The style of a role in a style set: its role properties (border and button style) and its
	/// appearance in each state:
	/// <c>&lt;style role="Button" buttonStyle="Flat"&gt;&lt;state name="Normal" …/&gt;&lt;/style&gt;</c>.
	/// </summary>
	internal class StyleInfo : StyleInfoBase
	{
		#region Member Variables

		/// <summary>
		/// The style of no role.
		/// </summary>
		internal static readonly StyleInfo Empty = new StyleInfo( null );

		private RoleState stateFlags = RoleState.None;
		private StyleProperty propertyFlags = StyleProperty.None;
		private List<StateInfo> states = null;
		private Hashtable properties = null;

		#endregion //Member Variables

		#region Constructor

		internal StyleInfo( StyleSetInfo owner )
		{
		}

		#endregion //Constructor

		#region Properties

		/// <summary>True for the style of no role.</summary>
		internal bool IsEmpty
		{
			get { return Empty == this; }
		}

		/// <summary>The states the style sets, one bit each.</summary>
		internal RoleState StateFlags
		{
			get { return this.stateFlags; }
		}

		/// <summary>The role properties the style sets, one bit each.</summary>
		internal StyleProperty PropertyFlags
		{
			get { return this.propertyFlags; }
		}

		/// <summary>
		/// The states' infos, in the order of their bits in <see cref="StateFlags"/>.
		/// </summary>
		internal List<StateInfo> States
		{
			get
			{
				if ( null == this.states )
					this.states = new List<StateInfo>( 2 );

				return this.states;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Adds an empty state and returns its index in <see cref="States"/>.
		/// </summary>
		internal int Add( RoleState state )
		{
			int index = StyleUtilities.IndexOfBit( (long)state, (long)this.stateFlags );
			this.States.Insert( index, new StateInfo() );
			this.stateFlags |= state;
			return index;
		}

		/// <summary>
		/// Sets a role property.
		/// </summary>
		internal void Add( StyleProperty property, object value )
		{
			if ( null == this.properties )
				this.properties = new Hashtable( 2 );

			this.properties[ property ] = value;
			this.propertyFlags |= property;
		}

		/// <summary>
		/// Removes a state.
		/// </summary>
		internal void Remove( RoleState state )
		{
			if ( state != ( this.stateFlags & state ) )
				return;

			this.States.RemoveAt( StyleUtilities.IndexOfBit( (long)state, (long)this.stateFlags ) );
			this.stateFlags &= ~state;
		}

		/// <summary>
		/// Removes a role property.
		/// </summary>
		internal void Remove( StyleProperty property )
		{
			if ( null != this.properties )
				this.properties.Remove( property );

			this.propertyFlags &= ~property;
		}

		/// <summary>
		/// Returns the info of a state, or null if the style does not set it.
		/// </summary>
		internal StateInfo GetState( RoleState state )
		{
			if ( 0 == state || state != ( this.stateFlags & state ) )
				return null;

			return this.States[ StyleUtilities.IndexOfBit( (long)state, (long)this.stateFlags ) ];
		}

		/// <summary>
		/// Returns the value of a role property; if the style does not set it, its default value
		/// when asked for, else null.
		/// </summary>
		internal object GetPropertyValue( StyleProperty property, bool useDefault )
		{
			if ( 0 != ( this.propertyFlags & property ) )
				return this.properties[ property ];

			return useDefault ? StyleUtilities.GetDefaultValue( property ) : null;
		}

		/// <summary>
		/// Removes the resource from the states that use it; a null name removes all resources.
		/// </summary>
		internal void OnResourceRemoved( string resourceName )
		{
			if ( null == this.states )
				return;

			foreach ( StateInfo state in this.states )
			{
				if ( ! state.HasResources )
					continue;

				if ( null == resourceName )
					state.Resources.Clear();
				else
					state.Resources.Remove( resourceName );
			}
		}

		/// <summary>
		/// Renames the resource in the states that use it.
		/// </summary>
		internal void OnResourceRenamed( string oldName, string newName )
		{
			if ( null == this.states )
				return;

			foreach ( StateInfo state in this.states )
			{
				int index = state.HasResources ? state.Resources.IndexOf( oldName ) : -1;

				if ( index >= 0 )
					state.Resources[ index ] = newName;
			}
		}

		/// <summary>
		/// Reads a style element and sets the parse info's StyleRoleName; the reader ends after the
		/// element. A style without a role is skipped and Empty returned.
		/// </summary>
		internal static StyleInfo Create( XmlReader reader, StyleParseInfo parseInfo )
		{
			parseInfo.StyleRoleName = reader.MoveToAttribute( "role" ) ? reader.Value : null;
			reader.MoveToElement();

			if ( null == parseInfo.StyleRoleName )
			{
				reader.Skip();
				return Empty;
			}

			StyleInfo result = new StyleInfo( parseInfo.StyleSet );

			if ( reader.MoveToAttribute( "borderStyle" ) )
			{
				object value = parseInfo.ParseEnum( typeof( UIElementBorderStyle ), reader.Value );

				if ( null != value )
					result.Add( StyleProperty.BorderStyle, value );
			}

			if ( reader.MoveToAttribute( "buttonStyle" ) )
			{
				object value = parseInfo.ParseEnum( typeof( UIElementButtonStyle ), reader.Value );

				if ( null != value )
					result.Add( StyleProperty.ButtonStyle, value );
			}

			reader.MoveToElement();

			if ( reader.IsEmptyElement )
			{
				reader.Read();
				return result;
			}

			bool dontCallRead = false;

			while ( dontCallRead || reader.Read() )
			{
				dontCallRead = false;

				if ( XmlNodeType.Element == reader.NodeType && "state" == reader.LocalName )
				{
					object state = reader.MoveToAttribute( "name" ) ? parseInfo.ParseEnum( typeof( RoleState ), reader.Value ) : null;
					reader.MoveToElement();

					if ( null != state && 0 != (RoleState)state && null == result.GetState( (RoleState)state ) )
					{
						result.Add( (RoleState)state );
						result.GetState( (RoleState)state ).Load( reader, parseInfo );
					}
					else
					{
						reader.Skip();
						dontCallRead = true;
					}
				}
				else if ( XmlNodeType.EndElement == reader.NodeType && "style" == reader.LocalName )
				{
					break;
				}
			}

			reader.Read();
			return result;
		}

		/// <summary>
		/// Returns true if the style sets a role property or a state that has something to save.
		/// </summary>
		protected internal override bool ShouldSerialize( StyleLibraryCategories categories )
		{
			if ( StyleProperty.None != this.propertyFlags )
				return true;

			if ( null != this.states )
			{
				foreach ( StateInfo state in this.states )
				{
					if ( state.ShouldSerialize( categories ) )
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Writes the style element for the given role.
		/// </summary>
		protected internal override void Save( StyleSaveInfo saveInfo, string name )
		{
			XmlWriter writer = saveInfo.Writer;
			writer.WriteStartElement( "style" );
			writer.WriteAttributeString( "role", name );

			if ( 0 != ( this.propertyFlags & StyleProperty.BorderStyle ) )
				writer.WriteAttributeString( "borderStyle", this.properties[ StyleProperty.BorderStyle ].ToString() );

			if ( 0 != ( this.propertyFlags & StyleProperty.ButtonStyle ) )
				writer.WriteAttributeString( "buttonStyle", this.properties[ StyleProperty.ButtonStyle ].ToString() );

			if ( null != this.states )
				StyleUtilities.IterateBitArrayHelper( (long)this.stateFlags, saveInfo, new BitArrayIteratorCallback( this.SaveState ) );

			writer.WriteEndElement();
		}

		private void SaveState( long bit, object context )
		{
			StyleSaveInfo saveInfo = (StyleSaveInfo)context;
			StateInfo state = this.GetState( (RoleState)bit );

			if ( state.ShouldSerialize( saveInfo.Options ) || saveInfo.SaveEmptyElements )
				state.Save( saveInfo, ( (RoleState)bit ).ToString() );
		}

		#endregion //Methods
	}
}
