using System;
using System.Text;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Applies a color, font face or size to a range on text 
	/// </summary>
	internal class NodeFont : NodeInline
	{
		#region Private data members


		/// <summary>
		/// A null face name writes no face attribute and leaves the font name to be inherited.
		/// </summary>
		private string faceName = null;
		/// <summary>
		/// Color.Empty means no color was given, so the fore color stays inherited.
		/// </summary>
		private Color color = Color.Empty;
		/// <summary>
		/// Stays null until a size is parsed or the FontSize getter allocates a default one.
		/// </summary>
		private StyleInfo.FontSizeInfo fontSize = null;

		#endregion Private data members
		
		#region Base class overrides

			#region FormattingNode
		/// <summary>
		/// Returns true (this node is an element of the text that will be added to the text in the form of a "font" tag)
		/// </summary>
		public override bool IsFormattingNode
		{
			get
			{
				return true;
			}
		}
			#endregion //FormattingNode

			#region GetAttributes
		/// <summary>
		/// Adds the attributes (serialized to strings) for this node to the passed in StringBuilder.
		/// </summary>
		/// <param name="sb">StringBuilder instance that attributes (serialized to strings) will be added to</param>
		public override void GetAttributes(StringBuilder sb)
		{
			base.GetAttributes(sb);

			Parser.AppendAttribute(sb, ATTRIBUTE_FACE, faceName);

			// Should not append if empty.
			//
			if (null != fontSize && !fontSize.IsDefault)
				Parser.AppendAttribute(sb, ATTRIBUTE_SIZE, fontSize.GetAttributeValueAsString());

			// ConvertToString is used because Parser.ToString does not respect empty Color
			// instances.
			// 
			Parser.AppendAttribute( sb, ATTRIBUTE_COLOR, ConvertToString( this.Color ) );
		}

		/// <summary>
		/// Named colors are written by name, translucent colors go through ColorConverter so the
		/// alpha survives, and opaque colors become six hex digits. For example, opaque ARGB
		/// FF102030 is written as "#102030". An empty color gives null, so no attribute is written.
		/// </summary>
		internal static string ConvertToString( Color color )
		{
			string str = null;

			if ( !color.IsEmpty )
			{
				if ( color.IsNamedColor )
					str = color.Name;
				else if ( color.A < 255 )
					str = new ColorConverter( ).ConvertToString( null, Parser.CultureInfo, color );
				else
				{
					// ToArgb packs alpha in the top byte. Masking with 0xffffff keeps only red,
					// green and blue, so "x6" always yields exactly six digits.
					int argb = color.ToArgb( );

					// Remove the alpha byte.
					// 
					argb &= 0xffffff;
					
					str = "#" + argb.ToString( "x6", Parser.CultureInfo );
				}
			}

			return str;
		}

			#endregion //GetAttributes

			#region ResolveSelfAppearance
		/// <summary>
		/// Fills in the appearance properties specified for the node that are currently not set and are still
		/// relevant to what the inheritance effects.
		/// </summary>
		/// <param name="appData">This gets all the appearance data filled in.</param>
		/// <param name="info">Information on the appearance properties needed, the default appearances and infra-structure for loop elimination</param>
		protected override void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
		{
			// Each property is filled only while its flag is still set in info.flags. Clearing the
			// flag with XOR stops outer nodes from overriding the value this nearer node supplied.
			if (null != this.FaceName && this.FaceName.Length > 0
				&& 0 != ( AppearancePropFlags.FontName & info.flags ) )
			{
				appData.FontData.Name = this.FaceName;

				// XOR clears the flag here only because the enclosing test has just proved the bit
				// is set.
				info.flags = info.flags ^ AppearancePropFlags.FontName;
			}

			// Color
			//
			if ( Color.Empty != this.color 
				&& 0 != ( AppearancePropFlags.ForeColor & info.flags ) )
			{
				appData.ForeColor = this.color;

				info.flags = info.flags ^ AppearancePropFlags.ForeColor;
			}

			// Font Size
			//
			if ( null != this.fontSize )
				this.fontSize.ResolveAppearance( ref appData, ref info );
			
			// Runs last, so the base class fills only the properties this node left unset.
			base.ResolveSelfAppearance( ref appData, ref info );
		}
			#endregion //ResolveSelfAppearance

		#endregion Base class overrides

		#region Constructor(s)
		/// <summary>
		/// Initializes a new Node_Font instance.
		/// </summary>
		public NodeFont()
		{
		}


			#endregion Constructor(s)
			
			#region Properties

				#region Public properties

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "font";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_COLOR = "color";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_FACE = "face";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_SIZE = "size";

				#endregion Public properties

				#region Internal properties

		/// <summary>
		/// Returns xmlElementName
		/// </summary>
		public override string XmlElementName
		{
			get
			{
				return XML_ELEMENT_NAME;
			}
		}

				#endregion Internal properties
				
			#endregion Properties

			#region Methods
				
				#region ParseColor
		/// <summary>
		/// Null or empty input gives Color.Empty and returns true, so an empty color attribute
		/// counts as read. Any conversion exception gives Color.Empty and returns false.
		/// </summary>
		internal static bool ParseColor( string attributeValue, out Color color )
		{
			try
			{
				if ( null != attributeValue && attributeValue.Length > 0 )
					color = (Color)new ColorConverter( ).ConvertFromString( null, Parser.CultureInfo, attributeValue );
				else
					color = Color.Empty;

				return true;
			}
			catch
			{
				color = Color.Empty;
				return false;
			}
		}
				#endregion //ParseColor

				#region Miscellaneous Methods

		/// <summary>
		/// Parses and sets the attribute
		/// </summary>
		/// <param name="nv">nv.Name indicates the attribute name and nv.Value indicates the value.</param>
		/// <returns>Returns true to indicate that it was able to interpret and set the attribute and false if not.</returns>
		public override bool ReadAttribute( ref AttributeNameValue nv )
		{
			// A missing or blank value skips the font attributes and falls through to the base
			// class.
			if ( nv.HasValue )
			{
				switch ( nv.NameLower )
				{
					case ATTRIBUTE_FACE :
						this.FaceName = nv.Value;
						return true;
					case ATTRIBUTE_COLOR :
						// The field is written directly, so a failed parse leaves the color Empty
						// rather than the previous value.
						return ParseColor( nv.Value, out this.color );
					case NodeFont.ATTRIBUTE_SIZE:
						// An unparsable size leaves fontSize null and reports the attribute as not
						// read.
						this.fontSize = StyleInfo.FontSizeInfo.ParseNoException( nv.Value );
						return null != this.fontSize;
				}
			}

			return base.ReadAttribute( ref nv );
		}

				#endregion Miscellaneous Methods
			
			#region GetNodeSpanEquivalent
		/// <summary>
		/// Maps this font element onto an equivalent style: font-family from the face, the fore
		/// color, and a cloned size. Cloning keeps a later change to this node's size from reaching
		/// the style.
		/// </summary>
		protected override StyleInfo GetNodeSpanEquivalent()
		{
			StyleInfo s = new StyleInfo();
			s.Appearance.ForeColor = this.Color;
			s.SetAttribute("font-family", this.faceName);
			s.FontSize = this.fontSize != null ? this.fontSize.Clone() : null;

			return s;
		}
			#endregion //GetNodeSpanEquivalent

			#region GetEquivalentNodeAfterClearingAttributes
		/// <summary>
		/// Will return this node if it has other attributes (other than those specified for clearing). Otherwise, returns child nodes without it.
		/// </summary>
		/// <param name="attributesToClear">Attribute names to clear.</param>
		/// <returns>This node if it has other attributes (other than those specified for clearing), otherwise child nodes without it.</returns>
		public override NodeBase GetEquivalentNodeAfterClearingAttributes( string[] attributesToClear )
		{
			// Clear attributes.
			//
			if ( Array.IndexOf( attributesToClear, "font-family" ) >= 0 )
				this.FaceName = null;

			// The color is cleared under the "color" tag attribute name, while face and size are
			// cleared under their style names "font-family" and "font-size".
			if ( Array.IndexOf( attributesToClear, NodeFont.ATTRIBUTE_COLOR ) >= 0 )
				this.Color = Color.Empty;

			if ( Array.IndexOf( attributesToClear, "font-size" ) >= 0 )
				this.fontSize = null;

			return base.GetEquivalentNodeAfterClearingAttributes( attributesToClear );	    
		}
			#endregion //GetEquivalentNodeAfterClearingAttributes

		#endregion Methods
		
		#region Properties
		
			#region Color
		/// <summary>
		/// Color this element will be displayed in.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}
			#endregion //Color

			#region FaceName
		/// <summary>
		/// Typeface name of the element.
		/// </summary>
		public string FaceName
		{
			get
			{
				return this.faceName;
			}
			set
			{
				this.faceName = value;
			}
		}
			#endregion //FaceName

			#region FontSize
		/// <summary>
		/// The font size of the element.
		/// </summary>
		public StyleInfo.FontSizeInfo FontSize
		{
			// This getter never returns null: it allocates a default size on first read.
			// GetAttributes skips a size that is still default, so a size allocated here adds
			// nothing to the output.
			get 
			{
				if ( null == fontSize )
					this.fontSize = new StyleInfo.FontSizeInfo( );

				return this.fontSize;
			}
		}
			#endregion //FontSize
		
		#endregion Properties
	}
}
