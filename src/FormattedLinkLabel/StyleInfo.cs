/*
 * Holds the CSS-like style of one node in a formatted label: colors, font settings, font size,
 * sizes, margins, padding, borders, floating and alignment. It parses an inline "name: value;
 * name: value" string into typed fields, with colors and font flags stored on a lazily created
 * Appearance, and GetStyleString writes the same fields back out in that syntax. Each attribute
 * counts as set only while its field holds something other than its default, and the merge, copy,
 * compare and removal helpers all go through the two attribute-name arrays and the name-keyed
 * switch helpers. ResolveStyle walks a node's parent chain and combines inheritable attributes,
 * and the static Adjust helpers grow or shrink sizes by a node's margins, padding and borders. The
 * nested MarginsInfo, DimensionInfo and FontSizeInfo types parse, print, compare and apply the
 * compound values.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Collections;
using System.Text;


using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;


namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A style keeps no list of which attributes were given: null references, Default enum values,
	/// an unset appearance flag or a non-positive border width all mean unset. So setting an
	/// attribute to its default value reads the same as never setting it, and IsAttributeSet,
	/// GetStyleString and the merge helpers all rely on that.
	/// </summary>
	public class StyleInfo 
	{ 
		#region Instance Fields

		// Style/value separator.
		internal const char STYLE_ELEMS_SEPARATOR = ';';
		/// <summary>
		/// ParseHelper splits each ';' element on this character and keeps the element only when it
		/// yields exactly two parts, so a value that itself contains ':' drops the whole element.
		/// </summary>
		internal const char STYLE_NAME_VALUE_SEPARATOR = ':';
		
		// Names of attributes as they would appear in the inline Style attribute
		// of a block element, or within the CSS file as an exteded-element style specification.
		internal const String ATTRIBUTE_COLOR = "color";
		internal const String ATTRIBUTE_BACK_COLOR = "background-color";
		internal const String ATTRIBUTE_FONT_FAMILY = "font-family";
		internal const String ATTRIBUTE_FONT_STYLE = "font-style";
		internal const String ATTRIBUTE_FONT_WEIGHT = "font-weight";
		internal const String ATTRIBUTE_FONT_SIZE = "font-size";
		internal const String ATTRIBUTE_TEXT_DECORATION = "text-decoration";
		internal const String ATTRIBUTE_MIN_WIDTH = "min-width";
		internal const String ATTRIBUTE_BACK_COLOR2 = "background-color2";
		internal const String ATTRIBUTE_BORDER_COLOR = "border-color";
		internal const String ATTRIBUTE_BORDER_COLOR_3D_BASE = "border-color-3d-base";
		internal const String ATTRIBUTE_BACK_GRADIENT_STYLE = "background-gradient-style";
		internal const String ATTRIBUTE_TEXT_SMOOTHING_MODE = "text-smoothing-mode";
		internal const String ATTRIBUTE_BORDER_STYLE = "border-style";
		internal const String ATTRIBUTE_BORDER_SIDES = "border-sides";
		internal const String ATTRIBUTE_SOLID_BORDER_WIDTH = "solid-border-width";
		internal const String ATTRIBUTE_MARGIN = "margin";
		internal const String ATTRIBUTE_MARGIN_LEFT = "margin-left";
		internal const String ATTRIBUTE_MARGIN_RIGHT = "margin-right";
		internal const String ATTRIBUTE_MARGIN_TOP = "margin-top";
		internal const String ATTRIBUTE_MARGIN_BOTTOM = "margin-bottom";
		internal const String ATTRIBUTE_PADDING = "padding";
		internal const String ATTRIBUTE_PADDING_LEFT = "padding-left";
		internal const String ATTRIBUTE_PADDING_RIGHT = "padding-right";
		internal const String ATTRIBUTE_PADDING_TOP = "padding-top";
		internal const String ATTRIBUTE_PADDING_BOTTOM = "padding-bottom";
		internal const String ATTRIBUTE_WIDTH = "width";
		internal const String ATTRIBUTE_HEIGHT = "height";
		internal const String ATTRIBUTE_FLOAT = "float";
		internal const String ATTRIBUTE_CLEAR_FLOAT = "clear";
		internal const String ATTRIBUTE_VERTICAL_ALIGNMENT = "vertical-align";
		internal const String ATTRIBUTE_LINE_ALIGNMENT = "text-align";

		/// <summary>
		/// IsSolidBorderWidthSet requires a width above zero, so this default and any negative
		/// width both count as unset.
		/// </summary>
		internal const int DEFAULT_SOLID_BORDER_WIDTH = 0;

		// Some of the attribute values that may be specified.
		internal const String VALUE_BOLD = "bold";
		internal const String VALUE_UNDERLINE = "underline";
		internal const String VALUE_ITALIC = "italic";
		internal const String VALUE_NORMAL = "normal";
		internal const String VALUE_TOP = "top";
		internal const String VALUE_RIGHT = "right";
		internal const String VALUE_BOTTOM = "bottom";
		internal const String VALUE_LEFT = "left";
		internal const String VALUE_CENTER = "center";
		internal const String VALUE_MIDDLE = "middle";
		internal const String VALUE_JUSTIFY = "justify";
		internal const String VALUE_TRUE = "true";
		internal const string VALUE_FALSE = "false";
		internal const string VALUE_ALL = "all";
		internal const string VALUE_NONE = "none";
		internal const string VALUE_AUTO = "auto";
		internal const string VALUE_BOTH = "both";
		internal const string VALUE_BASELINE = "baseline";

		/// <summary>
		/// Created on first read of the Appearance property; code that must not allocate checks
		/// HasAppearance first and then reads the field directly.
		/// </summary>
		private AppearanceBase	appearance = null;	
		/// <summary>
		/// Null means no font size; the FontSize getter may also store a default FontSizeInfo,
		/// which IsFontSizeSet still reports as unset.
		/// </summary>
		private FontSizeInfo fontSize = null;
		private DimensionInfo minWidth = null;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private BorderSides borderSides = BorderSides.Default;
		private int solidBorderWidth = DEFAULT_SOLID_BORDER_WIDTH;
		/// <summary>
		/// Null, or an instance whose four sides are all Auto, both count as unset for margins and
		/// padding alike.
		/// </summary>
		private MarginsInfo margins = null;
		private MarginsInfo padding = null;
		/// <summary>
		/// Null means unset; the Width, Height and MinWidth getters return the shared Auto instance
		/// for null without storing it.
		/// </summary>
		private DimensionInfo width = null;
		private DimensionInfo height = null;
		/// <summary>
		/// Every enum field uses its Default member as the unset marker, tested by the matching
		/// Is...Set property.
		/// </summary>
		private FloatType floatType = FloatType.Default;
		private ClearFloatingElements clearFloatingElements = ClearFloatingElements.Default;
		private VerticalAlignment verticalAlignment = VerticalAlignment.Default;
		private LineAlignment lineAlignment = LineAlignment.Default;
		private TextSmoothingMode textSmoothingMode = TextSmoothingMode.Default;

		#endregion // Instance Fields

		#region Constructors

		public StyleInfo()
		{ 		
		}

		/// <summary>
		/// Parses into this instance through the reuse parameter, so a null string leaves every
		/// attribute unset instead of failing.
		/// </summary>
		public StyleInfo( string styleString )
		{ 
			Parse( styleString, this );
		}

		#endregion // Constructors

		#region Internal Properties

		// The names of the attributes that are inherited.
		private static String[] INHERITED_ATTRIBUTES = null	;
		/// <summary>
		/// Lists the 14 attributes that pass from a node to its descendants; ResolveStyle,
		/// ClearInheritedAttributes and the merge and compare helpers iterate it when asked for
		/// inheritable attributes only.
		/// </summary>
		internal static String[] InheritedAttributes
		{
			get
			{
				// Built on first access and then cached; every caller gets the same array
				// instance, so callers must not change its elements.
				if ( INHERITED_ATTRIBUTES == null )
				{
                    INHERITED_ATTRIBUTES = new String[]
					{ ATTRIBUTE_COLOR, ATTRIBUTE_BACK_COLOR, ATTRIBUTE_BACK_COLOR2,
					ATTRIBUTE_FONT_FAMILY, ATTRIBUTE_FONT_STYLE, ATTRIBUTE_FONT_WEIGHT,
					ATTRIBUTE_FONT_SIZE, ATTRIBUTE_TEXT_DECORATION,ATTRIBUTE_BORDER_COLOR, 
					ATTRIBUTE_BORDER_COLOR_3D_BASE, ATTRIBUTE_BACK_GRADIENT_STYLE, 
					ATTRIBUTE_TEXT_SMOOTHING_MODE, ATTRIBUTE_VERTICAL_ALIGNMENT, 
					ATTRIBUTE_LINE_ALIGNMENT };
				}
				return INHERITED_ATTRIBUTES;				
			}
		}

		// The names of all attributes.
		private static String[] ALL_ATTRIBUTES = null ;
		/// <summary>
		/// Lists the 24 attributes that the merge, copy, compare, subset and listing helpers visit;
		/// individual sides such as margin-left are absent because they are covered by the whole
		/// margin and padding entries.
		/// </summary>
		internal static String[] AllAttributes
		{
			get
			{
				if ( ALL_ATTRIBUTES == null )
				{
                    ALL_ATTRIBUTES = new String[]
					{ ATTRIBUTE_COLOR, ATTRIBUTE_BACK_COLOR, ATTRIBUTE_FONT_FAMILY,
					ATTRIBUTE_FONT_STYLE, ATTRIBUTE_FONT_WEIGHT, ATTRIBUTE_FONT_SIZE,
					ATTRIBUTE_TEXT_DECORATION, ATTRIBUTE_MIN_WIDTH, ATTRIBUTE_BACK_COLOR2,
					ATTRIBUTE_BORDER_COLOR, ATTRIBUTE_BORDER_COLOR_3D_BASE, ATTRIBUTE_BACK_GRADIENT_STYLE,
					ATTRIBUTE_TEXT_SMOOTHING_MODE, ATTRIBUTE_BORDER_STYLE, ATTRIBUTE_BORDER_SIDES,
					ATTRIBUTE_SOLID_BORDER_WIDTH, ATTRIBUTE_MARGIN, ATTRIBUTE_PADDING,
					ATTRIBUTE_WIDTH, ATTRIBUTE_HEIGHT, ATTRIBUTE_FLOAT, ATTRIBUTE_CLEAR_FLOAT,
					ATTRIBUTE_VERTICAL_ALIGNMENT, ATTRIBUTE_LINE_ALIGNMENT };
				}
				return ALL_ATTRIBUTES;				
			}
		}

		/// <summary>
		/// Answers per attribute name from the backing field, without creating Appearance, margins
		/// or any other lazily allocated object. Names that match no case, including names with
		/// other letter case, return false.
		/// </summary>
		internal bool IsAttributeSet( String attributeNameLowered )
		{	
			switch ( attributeNameLowered )
			{	
				case ATTRIBUTE_COLOR:
					// HasAppearance is tested first because reading Appearance would allocate one
					// and make the answer depend on the query.
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor);

				case ATTRIBUTE_BACK_COLOR:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor);

				case ATTRIBUTE_BACK_COLOR2:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2);

				case ATTRIBUTE_BACK_GRADIENT_STYLE:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle);

				case ATTRIBUTE_BORDER_COLOR:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor);

				case ATTRIBUTE_BORDER_COLOR_3D_BASE:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase);

				case ATTRIBUTE_FONT_FAMILY:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.FontName);

				case ATTRIBUTE_FONT_STYLE:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.FontItalic);

				case ATTRIBUTE_FONT_WEIGHT:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold);

				case ATTRIBUTE_TEXT_DECORATION:
					return HasAppearance && appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline);
					
				case ATTRIBUTE_FONT_SIZE:
					return IsFontSizeSet;
				
				case ATTRIBUTE_MIN_WIDTH:
					return IsMinWidthSet;

				case ATTRIBUTE_WIDTH:
					return IsWidthSet;

				case ATTRIBUTE_HEIGHT:
					return IsHeightSet;

				case ATTRIBUTE_TEXT_SMOOTHING_MODE:
					return IsTextSmoothingModeSet;

				case ATTRIBUTE_BORDER_STYLE:
					return IsBorderStyleSet;

				case ATTRIBUTE_BORDER_SIDES:
					return IsBorderSidesSet;

				case ATTRIBUTE_SOLID_BORDER_WIDTH:
					return IsSolidBorderWidthSet;

				// Any side name maps to the whole margins object, so margin-top reports set when
				// any of the four sides is not Auto.
				case ATTRIBUTE_MARGIN_LEFT:
				case ATTRIBUTE_MARGIN_TOP:
				case ATTRIBUTE_MARGIN_RIGHT:
				case ATTRIBUTE_MARGIN_BOTTOM:
				case ATTRIBUTE_MARGIN:
					return IsMarginsSet;

				case ATTRIBUTE_PADDING_LEFT:
				case ATTRIBUTE_PADDING_TOP:
				case ATTRIBUTE_PADDING_RIGHT:
				case ATTRIBUTE_PADDING_BOTTOM:
				case ATTRIBUTE_PADDING:
					return IsPaddingSet;

				case ATTRIBUTE_FLOAT:
					return IsFloatTypeSet;

				case ATTRIBUTE_CLEAR_FLOAT:
					return IsClearFloatingElementsSet;

				case ATTRIBUTE_VERTICAL_ALIGNMENT:
					return IsVerticalAlignmentSet;

				case ATTRIBUTE_LINE_ALIGNMENT:
					return IsLineAlignmentSet;
			}

			return false;
		}

		/// <summary>
		/// Removes from this style each inheritable attribute that the ancestor style sets,
		/// whatever the two values are; attributes the ancestor leaves unset stay. A null ancestor
		/// leaves the style unchanged.
		/// </summary>
		internal void ClearInheritedAttributes(StyleInfo ancestorStyle)
		{
			if (ancestorStyle == null)
				return;
			foreach (string attrName in InheritedAttributes)
			{
				if (ancestorStyle.IsAttributeSet(attrName))
				{
					RemoveAttribute(attrName);
				}
			}
		}

		/// <summary>
		/// Walks from the given node up through Parent, merging only inheritable attributes, and
		/// because merges keep values already on the result the nearest node wins. The node's own
		/// non-inheritable attributes, such as width or margin, are skipped too. A null node yields
		/// an empty style.
		/// </summary>
		internal static StyleInfo ResolveStyle(NodeBase n)
		{
			StyleInfo result = new StyleInfo();
			while (n != null)
			{
				// StyleIfAllocated is read so that nodes without a style are skipped rather than
				// given one.
				StyleInfo s = n.StyleIfAllocated;
				if (s != null)
				{
					MergeStyles(result, s, true);
				}
				n = n.Parent;
			}
			return result;
		}

		
		/// <summary>
		/// Compares one attribute of two styles by the same field that IsAttributeSet consults;
		/// unknown names compare as different.
		/// </summary>
		private static bool HasSameValueHelper(StyleInfo dest, StyleInfo src, String attributeNameLowered)
		{
			switch (attributeNameLowered)
			{
				case ATTRIBUTE_COLOR:
					// Reading the Appearance property on both styles creates an Appearance on
					// either one that lacks it, so this compare has that allocation as a side
					// effect.
					return Parser.AreColorsSame(dest.Appearance.ForeColor, src.Appearance.ForeColor);

				case ATTRIBUTE_BACK_COLOR:
					return Parser.AreColorsSame(dest.Appearance.BackColor, src.Appearance.BackColor);

				case ATTRIBUTE_BACK_COLOR2:
					return Parser.AreColorsSame(dest.Appearance.BackColor2, src.Appearance.BackColor2);

				case ATTRIBUTE_BACK_GRADIENT_STYLE:
					return dest.Appearance.BackGradientStyle == src.Appearance.BackGradientStyle;

				case ATTRIBUTE_BORDER_COLOR:
					return Parser.AreColorsSame(dest.Appearance.BorderColor, src.Appearance.BorderColor);

				case ATTRIBUTE_BORDER_COLOR_3D_BASE:
					return Parser.AreColorsSame(dest.Appearance.BorderColor3DBase, src.Appearance.BorderColor3DBase);

				case ATTRIBUTE_FONT_FAMILY:
					return Parser.StringEquals(dest.Appearance.FontData.Name, src.Appearance.FontData.Name);

				case ATTRIBUTE_FONT_STYLE:
					return dest.Appearance.FontData.Italic == src.Appearance.FontData.Italic;

				case ATTRIBUTE_FONT_WEIGHT:
					return dest.Appearance.FontData.Bold == src.Appearance.FontData.Bold;
					
				case ATTRIBUTE_TEXT_DECORATION: 
					return dest.Appearance.FontData.Underline == src.Appearance.FontData.Underline;
							   
				case ATTRIBUTE_FONT_SIZE:
					return FontSizeInfo.Equals(dest.fontSize, src.fontSize);

				case ATTRIBUTE_MIN_WIDTH:
					return DimensionInfo.Equals(dest.minWidth, src.minWidth);

				case ATTRIBUTE_WIDTH:
					return DimensionInfo.Equals(dest.width, src.width);

				case ATTRIBUTE_HEIGHT:
					return DimensionInfo.Equals(dest.height, src.height);

				case ATTRIBUTE_TEXT_SMOOTHING_MODE:
					return dest.textSmoothingMode == src.textSmoothingMode;

				case ATTRIBUTE_BORDER_STYLE:
					return dest.borderStyle == src.borderStyle;

				case ATTRIBUTE_BORDER_SIDES:
					return dest.borderSides == src.borderSides;

				case ATTRIBUTE_SOLID_BORDER_WIDTH:
					return dest.solidBorderWidth == src.solidBorderWidth;

				case ATTRIBUTE_MARGIN_LEFT:
				case ATTRIBUTE_MARGIN_TOP:
				case ATTRIBUTE_MARGIN_RIGHT:
				case ATTRIBUTE_MARGIN_BOTTOM:
				case ATTRIBUTE_MARGIN:
					// Object.Equals treats two nulls as equal, but a null margins object and an
					// allocated all-Auto one as different even though neither counts as set.
					return Object.Equals(dest.margins, src.margins);

				case ATTRIBUTE_PADDING_LEFT:
				case ATTRIBUTE_PADDING_TOP:
				case ATTRIBUTE_PADDING_RIGHT:
				case ATTRIBUTE_PADDING_BOTTOM:
				case ATTRIBUTE_PADDING:
					return Object.Equals(dest.padding, src.padding);
				case ATTRIBUTE_FLOAT:
					return dest.floatType == src.floatType;

				case ATTRIBUTE_CLEAR_FLOAT:
					return dest.clearFloatingElements == src.clearFloatingElements;

				case ATTRIBUTE_VERTICAL_ALIGNMENT:
					return dest.verticalAlignment == src.verticalAlignment;

				case ATTRIBUTE_LINE_ALIGNMENT:
					return dest.lineAlignment == src.lineAlignment;
					
			}

			return false;
		}


		/// <summary>
		/// Copies one attribute from src to dest, replacing whatever dest held; a null reference on
		/// src is copied as null, and unknown names do nothing.
		/// </summary>
		private static void CopyValueHelper(StyleInfo dest, StyleInfo src, String attributeNameLowered)
		{
			switch (attributeNameLowered)
			{
				case ATTRIBUTE_COLOR:
					dest.Appearance.ForeColor = src.Appearance.ForeColor;
					break;

				case ATTRIBUTE_BACK_COLOR:
					dest.Appearance.BackColor = src.Appearance.BackColor;
					break;

				case ATTRIBUTE_BACK_COLOR2:
					dest.Appearance.BackColor2 = src.Appearance.BackColor2;
					break;

				case ATTRIBUTE_BACK_GRADIENT_STYLE:
					dest.Appearance.BackGradientStyle = src.Appearance.BackGradientStyle;
					break;

				case ATTRIBUTE_BORDER_COLOR:
					dest.Appearance.BorderColor = src.Appearance.BorderColor;
					break;

				case ATTRIBUTE_BORDER_COLOR_3D_BASE:
					dest.Appearance.BorderColor3DBase = src.Appearance.BorderColor3DBase;
					break;

				case ATTRIBUTE_FONT_FAMILY:
					dest.Appearance.FontData.Name = src.Appearance.FontData.Name;
					break;

				case ATTRIBUTE_FONT_STYLE:
					dest.Appearance.FontData.Italic = src.Appearance.FontData.Italic;
					break;

				case ATTRIBUTE_FONT_WEIGHT:
					dest.Appearance.FontData.Bold = src.Appearance.FontData.Bold;
					break;
					
				case ATTRIBUTE_TEXT_DECORATION:
					dest.Appearance.FontData.Underline = src.Appearance.FontData.Underline;
					break;

				case ATTRIBUTE_FONT_SIZE:
					// Font size, min-width, margins and padding are cloned so that later edits to
					// dest's objects do not show through on src.
					dest.fontSize = (src.fontSize != null)? src.fontSize.Clone() : null;
					break;

				case ATTRIBUTE_MIN_WIDTH:
					dest.minWidth = (src.minWidth != null)? src.minWidth.Clone() : null;
					break;

				case ATTRIBUTE_WIDTH:
					// Width and height keep the same DimensionInfo instance; DimensionInfo has no
					// setters, so sharing it cannot carry a change between styles.
					dest.width = (src.width != null)? src.width : null;
					break;

				case ATTRIBUTE_HEIGHT:
					dest.height = (src.height != null)? src.height : null;
					break;

				case ATTRIBUTE_TEXT_SMOOTHING_MODE:
					dest.textSmoothingMode = src.textSmoothingMode;
					break;

				case ATTRIBUTE_BORDER_STYLE:
					dest.borderStyle = src.borderStyle;
					break;

				case ATTRIBUTE_BORDER_SIDES:
					dest.borderSides = src.borderSides;
					break;

				case ATTRIBUTE_SOLID_BORDER_WIDTH:
					dest.solidBorderWidth = src.solidBorderWidth;
					break;

				case ATTRIBUTE_MARGIN_LEFT:
				case ATTRIBUTE_MARGIN_TOP:
				case ATTRIBUTE_MARGIN_RIGHT:
				case ATTRIBUTE_MARGIN_BOTTOM:
				case ATTRIBUTE_MARGIN:
					dest.margins = (src.margins != null) ? src.margins.Clone() : null;
					break;

				case ATTRIBUTE_PADDING_LEFT:
				case ATTRIBUTE_PADDING_TOP:
				case ATTRIBUTE_PADDING_RIGHT:
				case ATTRIBUTE_PADDING_BOTTOM:
				case ATTRIBUTE_PADDING:
					dest.padding = (src.padding != null) ? src.padding.Clone() : null;
					break;

				case ATTRIBUTE_FLOAT:
					dest.floatType = src.floatType;
					break;

				case ATTRIBUTE_CLEAR_FLOAT:
					dest.clearFloatingElements = src.clearFloatingElements;
					break;

				case ATTRIBUTE_VERTICAL_ALIGNMENT:
					dest.verticalAlignment = src.verticalAlignment;
					break;

				case ATTRIBUTE_LINE_ALIGNMENT:
					dest.lineAlignment = src.lineAlignment;
					break;
			}
		}

		/// <summary>
		/// Merge fills gaps: an attribute set on src is copied only when dest does not already set
		/// it. Attributes unset on src never clear dest.
		/// </summary>
		internal static void MergeStyles( StyleInfo dest, StyleInfo src )
		{
			MergeStyles(dest,src,false);
		}

		internal static void MergeStyles( StyleInfo dest, StyleInfo src, bool onlyInheritableAttributes )
		{
			MergeStyles( dest, src, onlyInheritableAttributes, null );
		}
		
		/// <summary>
		/// Names present as keys in excludeProps are skipped entirely; their values are ignored.
		/// </summary>
		internal static void MergeStyles( StyleInfo dest, StyleInfo src, bool onlyInheritableAttributes, Hashtable excludeProps)
		{
			MergeStylesHelper( dest, src, onlyInheritableAttributes, true, excludeProps );		
		}

		
		/// <summary>
		/// Copy overwrites: each attribute set on src replaces dest's value, even when dest already
		/// sets it, while attributes unset on src stay as they are on dest.
		/// </summary>
		internal static void CopyStyle( StyleInfo dest, StyleInfo src )
		{
			CopyStyle(dest,src,false);
		}

		internal static void CopyStyle( StyleInfo dest, StyleInfo src, bool onlyInheritableAttributes )
		{
			MergeStylesHelper( dest, src, onlyInheritableAttributes, false, null );		
		}
		
		/// <summary>
		/// Adds as a key, with a null value, the name of each attribute whose value differs between
		/// the two styles, skipping names already present so the same table can be filled across
		/// several calls. Set and unset attributes are not distinguished; only the stored values
		/// are compared.
		/// </summary>
		internal static void GetPropsWithDifferentValues( StyleInfo xx, StyleInfo yy, Hashtable differentValues, bool onlyInheritableAttributes)
		{
			foreach( String attributeName in onlyInheritableAttributes? InheritedAttributes : AllAttributes )
			{
				if ( differentValues.ContainsKey( attributeName ) == false && 
					HasSameValueHelper( xx, yy, attributeName ) == false )
				{
					differentValues.Add( attributeName, null );
				}
			}
		}
		
		private static void MergeStylesHelper( StyleInfo dest, StyleInfo src, bool onlyInheritableAttributes, bool keepSetAttributesOnDest, Hashtable excludeProps)		
		{
			MergeStylesHelper( dest, src, onlyInheritableAttributes ? InheritedAttributes : AllAttributes, keepSetAttributesOnDest, excludeProps );
		}

		/// <summary>
		/// The shared loop behind merge and copy: for each listed name not excluded and set on src,
		/// the value is copied when keepSetAttributesOnDest is false or dest lacks that attribute.
		/// For example, merging src color red into dest color blue keeps blue, while copying gives
		/// red.
		/// </summary>
		internal static void MergeStylesHelper( StyleInfo dest, StyleInfo src, String[] attributes, bool keepSetAttributesOnDest, Hashtable excludeProps)
		{			
			foreach( String attributeName in attributes )
			{
				if ( excludeProps != null && excludeProps.ContainsKey( attributeName ) )
					continue;

				if ( src.IsAttributeSet( attributeName ) )
				{
					if ( keepSetAttributesOnDest == false || dest.IsAttributeSet( attributeName ) == false )
						CopyValueHelper(dest, src, attributeName);
				}
			}		
		}

		/// <summary>
		/// True when every attribute set on this style is also set on the other with the same
		/// value; an empty style is a subset of any style. The argument must not be null once this
		/// style sets anything.
		/// </summary>
		internal bool IsSubsetOf( StyleInfo style )
		{
			foreach ( String attributeName in StyleInfo.AllAttributes )
			{
				if ( IsAttributeSet( attributeName ) )
				{
					if ( style.IsAttributeSet( attributeName ) == false )
						return false;
					if ( HasSameValueHelper( this, style, attributeName ) == false )
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reading creates and stores a default FontSizeInfo when none exists, so code that only
		/// inspects the size should use FontSizeNonAlloc or IsFontSizeSet.
		/// </summary>
		public FontSizeInfo FontSize
		{
			get
			{
				if ( fontSize == null )
				{
					fontSize = new FontSizeInfo();
				}
				return fontSize;
			}
			set
			{
				if ( fontSize != value )
				{
					fontSize = value;
				}
			}
		}

		internal bool IsFontSizeSet
		{
			get
			{
				// An allocated size counts only when its value differs from the default marker, so
				// reading FontSize alone never makes the attribute set.
				return fontSize != null && fontSize.IsDefault == false;
			}
		}

		internal FontSizeInfo FontSizeNonAlloc
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
			}
		}

		public TextSmoothingMode TextSmoothingMode
		{
			get
			{
				return textSmoothingMode;
			}
			set
			{
				textSmoothingMode = value;
			}
		}

		internal bool IsTextSmoothingModeSet
		{
			get
			{
				return TextSmoothingMode.Default != textSmoothingMode;
			}
		}

		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return borderStyle;
			}
			set
			{
				if ( borderStyle != value )
				{
					borderStyle = value;
				}
			}
		}

		internal bool IsBorderStyleSet
		{
			get
			{
				return UIElementBorderStyle.Default != borderStyle;
			}
		}

		public BorderSides BorderSides
		{
			get
			{
				return borderSides;
			}
			set
			{
				borderSides = value;
			}
		}

		internal bool IsBorderSidesSet
		{
			get
			{
				return BorderSides.Default != borderSides;
			}
		}

		internal int SolidBorderWidth
		{
			get
			{
				return solidBorderWidth;
			}
			set
			{
				solidBorderWidth = value;
			}
		}

		internal bool IsSolidBorderWidthSet
		{
			get
			{
				// Zero and negative widths, including any negative value the parser produces,
				// count as unset.
				return SolidBorderWidth > 0;
			}
		}

		/// <summary>
		/// Creates an Appearance on first read, so even a read turns HasAppearance true; later
		/// IsAttributeSet calls still go by the per-property flags.
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				if ( appearance == null )
				{ 
					appearance = new Appearance() ;
				}
				return appearance;
			}

			set
			{
				appearance = value;
			}
		}

		internal bool HasAppearance
		{
			get
			{
				return ( null != appearance );
			}
		}

		internal MarginsInfo MarginsNonAlloc
		{
			get { return margins; }
			set { margins = value; }
		}

		/// <summary>
		/// Reading allocates an all-Auto MarginsInfo, which stays unset until a side is given a
		/// value; the setter accepts null.
		/// </summary>
		public MarginsInfo Margins
		{
			get 
			{
				if (margins == null)
					margins = new MarginsInfo();
				return margins;
			}
			set { margins = value; }
		}

		internal bool HasMargins
		{
			get { return null != margins; }
		}

		internal bool IsMarginsSet
		{
			// Set when at least one side is not the shared Auto instance.
			get { return ( ( margins != null ) && margins.ShouldSerialize() ); } 
		}

		internal MarginsInfo PaddingNonAlloc
		{
			get { return padding; }
			set { padding = value; }
		}

		public MarginsInfo Padding
		{
			get 
			{ 
				if (padding == null)
					padding = new MarginsInfo();
				return padding;
			}
			set { padding = value; }
		}

		internal bool HasPadding
		{
			get { return null != padding; }
		}

		internal bool IsPaddingSet
		{
			get { return ( ( padding != null ) && padding.ShouldSerialize() ); } 
		}

		internal DimensionInfo WidthNonAlloc
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Returns the shared Auto for a null field without storing it, so callers never see null
		/// here but the style stays unset.
		/// </summary>
		public DimensionInfo Width
		{
			get 
			{ 
				if (width == null)
					return DimensionInfo.Auto;
				return width;
			}
			set { width = value; }
		}

		internal bool IsWidthSet
		{
			get { return ( ( width != null ) && width.ShouldSerialize() ); } 
		}

		internal DimensionInfo MinWidthNonAlloc
		{
			get { return minWidth; }
		}

		/// <summary>
		/// MinWidth has a setter but MinWidthNonAlloc does not; writes from parsing go straight to
		/// the field.
		/// </summary>
		internal DimensionInfo MinWidth
		{
			get
			{
				if (minWidth == null)
					return DimensionInfo.Auto;
				return minWidth;
			}
			set { minWidth = value; }
		}

		internal bool IsMinWidthSet
		{
			get { return ( ( minWidth != null ) && minWidth.ShouldSerialize() ); } 
		}

		internal DimensionInfo HeightNonAlloc
		{
			get { return height; }
		}

		public DimensionInfo Height
		{
			get 
			{ 
				if (height == null)
					return DimensionInfo.Auto;
				return height;
			}
			set { height = value; }
		}

		internal bool IsHeightSet
		{
			get { return ( ( height != null ) && height.ShouldSerialize() ); } 
		}

		public FloatType FloatType
		{
			get { return floatType; }
			set { floatType = value; }
		}

		internal bool IsFloatTypeSet
		{
			get { return FloatType.Default != floatType; }
		}

		public ClearFloatingElements ClearFloatingElements
		{
			get { return clearFloatingElements; }
			set { clearFloatingElements = value; }
		}

		internal bool IsClearFloatingElementsSet
		{
			get { return ClearFloatingElements.Default != clearFloatingElements; }
		}

		public VerticalAlignment VerticalAlignment
		{
			get { return verticalAlignment; }
			set { verticalAlignment = value; }
		}

		internal bool IsVerticalAlignmentSet
		{
			get { return VerticalAlignment.Default != verticalAlignment; }
		}

		public LineAlignment LineAlignment
		{
			get { return lineAlignment; }
			set { lineAlignment = value; }
		}

		internal bool IsLineAlignmentSet
		{
			get { return LineAlignment.Default != lineAlignment; }
		}

		#endregion // Internal Properties

		#region Internal Methods

		/// <summary>
		/// Returns null for a null string; otherwise a new style holding every recognized "name:
		/// value" pair.
		/// </summary>
		internal static StyleInfo Parse( String inlineStyleString )
		{						
			return Parse( inlineStyleString, null );			
		}

		internal static StyleInfo Parse( String inlineStyleString, StyleInfo reuseStyleInfo )
		{			
			return ParseHelper( inlineStyleString, reuseStyleInfo, null );
		}
		
		/// <summary>
		/// With a reuse style, the parsed attributes are written onto it and it is returned;
		/// without one a new style is created once the string is non-null. An empty string still
		/// yields a new, empty style. Each encountered name is appended to encounteredAttributes
		/// when that list is given.
		/// </summary>
		private static StyleInfo ParseHelper( String inlineStyleString, StyleInfo reuseStyleInfo, System.Collections.ArrayList encounteredAttributes )
		{
			StyleInfo info = reuseStyleInfo;
			if ( inlineStyleString != null )
			{
				String[] styleElems = inlineStyleString.Split( STYLE_ELEMS_SEPARATOR );				
				if ( styleElems != null && styleElems.Length > 0 )
				{
					if ( info == null )
					{
						info = new StyleInfo();
					}
					for ( int i = 0; i < styleElems.Length; i++ )
					{							
						// For "color: red; font-weight: bold", the elements are "color: red" and "
						// font-weight: bold"; splitting each on ':' gives two parts, so both are
						// applied. A trailing ';' yields an empty element with one part, which is
						// skipped.
						string[] nv = styleElems[i].Split( STYLE_NAME_VALUE_SEPARATOR );
						if ( nv.Length == 2 )
						{
							String nvName = nv[0].Trim();
							// Names and values are trimmed and quotes are stripped from the value
							// before it reaches SetAttribute.
							String nvValue = Parser.TrimQuotes( nv[1].Trim() );
							info.SetAttribute( nvName, nvValue );
							if (encounteredAttributes != null)
								encounteredAttributes.Add(nvName);							
						}						
					}			
				}
			}
			return info;
		}
		
		/// <summary>
		/// Only the values "true" and "false" are recognized; anything else, including null or
		/// empty, maps to Default.
		/// </summary>
		internal static DefaultableBoolean ParseTrueFalse( ref AttributeNameValue nv )
		{
			if ( Parser.StringEquals( VALUE_TRUE, nv.ValueLower ) )
				return DefaultableBoolean.True;
			else if ( Parser.StringEquals( VALUE_FALSE, nv.ValueLower ) )
				return DefaultableBoolean.False;
			return DefaultableBoolean.Default;
		}
		
		/// <summary>
		/// Returns whatever color NodeFont.ParseColor writes to its out parameter.
		/// </summary>
		private Color ParseColorHelper( String value )
		{
			Color temp;
			NodeFont.ParseColor( value, out temp );
			return temp;
		}

		/// <summary>
		/// Wraps the pair in an AttributeNameValue so the switch can use its lowered name and
		/// value; a null value is how RemoveAttribute clears an attribute.
		/// </summary>
		internal void SetAttribute( String name, String value )
		{
			AttributeNameValue nv = new AttributeNameValue( name, value );
			SetAttribute( ref nv );
		}

		internal void SetAttribute( ref AttributeNameValue nv )
		{					
			String value = nv.Value;

			// Names that match no case are ignored silently, so unknown or misspelled attributes
			// leave the style unchanged.
			switch ( nv.NameLower )
			{
				// 'color' attribute
				case ATTRIBUTE_COLOR:
					Appearance.ForeColor = ParseColorHelper( value );
					break;

				// 'background-color' attribute
				case ATTRIBUTE_BACK_COLOR:
					Appearance.BackColor = ParseColorHelper( value );
					break;

				// 'font-family' attribute
				case ATTRIBUTE_FONT_FAMILY:					
					// An empty or null family clears the name only when font data already exists,
					// so removing the attribute from a style with no appearance does not create
					// one.
					if ( value != null && value.Length > 0 )
					{
						Appearance.FontData.Name = value;
					}
					else if ( HasAppearance && Appearance.HasFontData )
					{
						Appearance.FontData.Name = null;
					}
					break;
                
				// 'font-style' attribute
				case ATTRIBUTE_FONT_STYLE:
					// "italic" and "oblique" both set Italic; "normal" turns it off explicitly;
					// any other value, including null, resets it to Default only where font data
					// already exists.
					if (Parser.StringEquals(VALUE_ITALIC, nv.ValueLower) || Parser.StringEquals("oblique", nv.ValueLower ) )
					{
						Appearance.FontData.Italic = DefaultableBoolean.True;
					}
					else if (Parser.StringEquals(VALUE_NORMAL, nv.ValueLower))
					{
						Appearance.FontData.Italic = DefaultableBoolean.False;
					}
					else if ( HasAppearance && Appearance.HasFontData )
					{
						Appearance.FontData.Italic = DefaultableBoolean.Default;	
					}
					break;

				// 'font-weight' attribute
				case ATTRIBUTE_FONT_WEIGHT:
					if (Parser.StringEquals(VALUE_BOLD, nv.ValueLower))
					{
						Appearance.FontData.Bold = DefaultableBoolean.True;
					}
					else if (Parser.StringEquals(VALUE_NORMAL, nv.ValueLower))
					{
						Appearance.FontData.Bold = DefaultableBoolean.False;
					}
					else if ( HasAppearance && Appearance.HasFontData )
					{
						Appearance.FontData.Bold = DefaultableBoolean.Default;	
					}
					break;
				
				// 'text-decoration' attribute
				case ATTRIBUTE_TEXT_DECORATION:
					if ( Parser.StringEquals(VALUE_UNDERLINE, nv.ValueLower ) )
					{
						Appearance.FontData.Underline = DefaultableBoolean.True;
					}
					else if ( Parser.StringEquals(VALUE_NONE, nv.ValueLower) )
					{
						Appearance.FontData.Underline = DefaultableBoolean.False;
					}
					else if ( HasAppearance && Appearance.HasFontData )
					{
						Appearance.FontData.Underline = DefaultableBoolean.Default;	
					}
					break;

				// 'font-size' attribute
				case ATTRIBUTE_FONT_SIZE:
					// Failed parses and null values yield null here, so an unreadable font size
					// simply unsets the attribute rather than throwing.
					fontSize = FontSizeInfo.ParseNoException( value );
					break;
				
				// 'min-width' attribute
				case ATTRIBUTE_MIN_WIDTH:
					// Dimension parses return null for null, empty or "auto" input and for
					// anything that throws, which unsets the attribute.
					minWidth = DimensionInfo.ParseNoException( value );
					break;

				// 'width' attribute
				case ATTRIBUTE_WIDTH:
					width = DimensionInfo.ParseNoException( value );
					break;

				// 'height' attribute
				case ATTRIBUTE_HEIGHT:
					height = DimensionInfo.ParseNoException( value );
					break;
				
				// 'background-color2' attribute
				case ATTRIBUTE_BACK_COLOR2:
					Appearance.BackColor2 = ParseColorHelper( value );
					break;
				
				// 'background-gradient-style' attribute
				case ATTRIBUTE_BACK_GRADIENT_STYLE:
					// Enum parsing falls back to the Default member given here, which also counts
					// as unset.
					Appearance.BackGradientStyle = (GradientStyle)Parser.ParseEnumHelper( typeof( GradientStyle ), value, GradientStyle.Default );
					break;
				
				// 'text-smoothing-mode' attribute
				case ATTRIBUTE_TEXT_SMOOTHING_MODE:
					textSmoothingMode = (TextSmoothingMode)Parser.ParseEnumHelper( typeof( TextSmoothingMode ), value, TextSmoothingMode.Default );
					break;
				
				// 'border-style' attribute
				case ATTRIBUTE_BORDER_STYLE:
					borderStyle = (UIElementBorderStyle) Parser.ParseEnumHelper( typeof( UIElementBorderStyle ), value, UIElementBorderStyle.Default );
					break;
				
				case ATTRIBUTE_BORDER_SIDES:
					{ 
						String[] s = Parser.SplitString( value );
						// A null value clears the sides. An empty list of sides yields All.
						// Otherwise flags accumulate from nothing.
						BorderSides f = ( value == null ) ? BorderSides.Default : BorderSides.All;
						// For "top left", the loop starts from Default and ORs in Top and then
						// Left. "all" and "none" replace the accumulated value rather than adding
						// to it, so "left none" ends as None. Words are lowered before matching
						// and unknown words are ignored.
						if ( s != null && s.Length > 0 )
						{ 
							f = BorderSides.Default;
							for ( int i = 0; i < s.Length; i++ )
							{
								switch ( s[i].ToLower() )
								{
									case VALUE_LEFT:   f |= BorderSides.Left; break;
									case VALUE_RIGHT:  f |= BorderSides.Right; break;
									case VALUE_TOP:    f |= BorderSides.Top; break;
									case VALUE_BOTTOM: f |= BorderSides.Bottom; break;
									case VALUE_ALL:    f = BorderSides.All; break;
									case VALUE_NONE:   f = BorderSides.None; break;
								}
							}
						}
						borderSides = f;
					}
					break;

				// 'solid-border-width' attribute
				case ATTRIBUTE_SOLID_BORDER_WIDTH:
					// The result feeds IsSolidBorderWidthSet, which only counts values above zero.
					solidBorderWidth = Parser.ParseInt( value, -1 );
					break;
				
				// 'border-color' attribute
				case ATTRIBUTE_BORDER_COLOR:
					Appearance.BorderColor = ParseColorHelper( value );
					break;
				
				// 'border-color-3d-base' attribute
				case ATTRIBUTE_BORDER_COLOR_3D_BASE:
					Appearance.BorderColor3DBase = ParseColorHelper( value );
					break;

				// 'margin' attribute
				case ATTRIBUTE_MARGIN:
					// The shorthand replaces the whole margins object, discarding earlier per-side
					// values; an unparsable value leaves margins null.
					margins = MarginsInfo.ParseNoException( value );
					break;
				
				// 'margin-left' attribute
				case ATTRIBUTE_MARGIN_LEFT:
					// Per-side attributes go through the allocating Margins getter, and a null
					// parse result becomes Auto in the setter, so removing margin-left resets only
					// that side.
					Margins.Left = DimensionInfo.ParseNoException( value );
					break;
				
				// 'margin-top' attribute
				case ATTRIBUTE_MARGIN_TOP:
					Margins.Top = DimensionInfo.ParseNoException( value );
					break;

				// 'margin-right' attribute
				case ATTRIBUTE_MARGIN_RIGHT:
					Margins.Right = DimensionInfo.ParseNoException( value );
					break;

				// 'margin-bottom' attribute
				case ATTRIBUTE_MARGIN_BOTTOM:
					Margins.Bottom = DimensionInfo.ParseNoException( value );
					break;

				// 'padding' attribute
				case ATTRIBUTE_PADDING:
					// Same replacement rules as margin, applied to the padding object.
					padding = MarginsInfo.ParseNoException( value );
					break;
				
				// 'padding-left' attribute
				case ATTRIBUTE_PADDING_LEFT:
					Padding.Left = DimensionInfo.ParseNoException( value );
					break;
				
				// 'padding-top' attribute
				case ATTRIBUTE_PADDING_TOP:
					Padding.Top = DimensionInfo.ParseNoException( value );
					break;

				// 'padding-right' attribute
				case ATTRIBUTE_PADDING_RIGHT:
					Padding.Right = DimensionInfo.ParseNoException( value );
					break;

				// 'padding-bottom' attribute
				case ATTRIBUTE_PADDING_BOTTOM:
					Padding.Bottom = DimensionInfo.ParseNoException( value );
					break;

				// 'float' attribute
				case ATTRIBUTE_FLOAT:
					floatType = (FloatType) Parser.ParseEnumHelper( typeof( FloatType ), value, FloatType.Default );
					break;
				
				// 'clear' attribute
				case ATTRIBUTE_CLEAR_FLOAT:
					// 
					// Special case for 'both' because Enum is called 'All' for
					// this corresponding enum value.
					// 
					if ( VALUE_BOTH == nv.ValueLower )
					{
						// The check compares ValueLower against the lowercase constant, so the
						// special case applies to "both" in any letter case that ValueLower
						// normalizes.
						clearFloatingElements = ClearFloatingElements.All;
					}
					else
					{
						clearFloatingElements = (ClearFloatingElements) Parser.ParseEnumHelper( typeof( ClearFloatingElements ), value, ClearFloatingElements.Default );
					}
					break;
				
				// 'vertical-align' attribute
				case ATTRIBUTE_VERTICAL_ALIGNMENT:
					verticalAlignment = (VerticalAlignment) Parser.ParseEnumHelper( typeof( VerticalAlignment), value, VerticalAlignment.Default );
					break;

				// 'text-align' attribute
				case ATTRIBUTE_LINE_ALIGNMENT:
					lineAlignment = (LineAlignment) Parser.ParseEnumHelper( typeof( LineAlignment), value, LineAlignment.Default );
					break;
			}						
		}
				
		/// <summary>
		/// Each name is removed through SetAttribute with a null value, so names that match no case
		/// are ignored.
		/// </summary>
		internal void RemoveAttributes( IEnumerable attributeNames )
		{
			foreach ( String attrName in attributeNames )
			{
				RemoveAttribute( attrName );
			}
		}

		internal void RemoveAttribute( String name )
		{
			SetAttribute( name, null );
		}
		
		/// <summary>
		/// MemberwiseClone copies the value fields and references; appearance, margins, padding and
		/// font size are then cloned so later edits on either style do not leak into the other.
		/// Width, height and min-width stay shared since DimensionInfo cannot be changed after
		/// creation.
		/// </summary>
		internal StyleInfo Clone()
		{			
			StyleInfo s = (StyleInfo) this.MemberwiseClone();
			if ( appearance != null )
			{				
				s.appearance = (AppearanceBase) appearance.Clone();
			}
			if ( margins != null )
			{
				s.margins = margins.Clone();
			}
			if ( padding != null )
			{
				s.padding = padding.Clone();
			}
			if ( fontSize != null )
			{
				s.fontSize = fontSize.Clone();
			}
			return s;
		}

		/// <summary>
		/// Writes the sides in the fixed order top, right, bottom, left, separated by spaces, so
		/// Left|Top gives "top left". None and All become their keywords; a value with none of the
		/// four bits gives an empty string.
		/// </summary>
		internal static String GetAttributeValueAsString(  BorderSides sides  )
		{
			String result = null;
			if ( BorderSides.None == sides )
			{
				result = VALUE_NONE;
			}
			else if ( BorderSides.All == sides )
			{
				result = VALUE_ALL;
			}
			else
			{
				result = string.Empty;
				if( 0 != ( BorderSides.Top & sides ) )
				{
					result += ( result.Length > 0 ? " " : string.Empty ) + VALUE_TOP;
				}
				if( 0 != ( BorderSides.Right & sides ) )
				{
					result += ( result.Length > 0 ? " " : string.Empty ) + VALUE_RIGHT;
				}
				if( 0 != ( BorderSides.Bottom & sides ) )
				{
					result += ( result.Length > 0 ? " " : string.Empty ) + VALUE_BOTTOM;
				}
				if( 0 != ( BorderSides.Left & sides ) )
				{
					result += ( result.Length > 0 ? " " : string.Empty ) + VALUE_LEFT;
				}				
			}
			return result;
		}
		
		/// <summary>
		/// Emits only attributes that count as set, in a fixed order, so two styles with equal
		/// values produce equal strings; Equals and GetHashCode depend on this. Font family, style,
		/// weight and decoration are passed whenever font data exists, with a null value where the
		/// setting is Default.
		/// </summary>
		internal String GetStyleString()
		{
			StringBuilder sb = new StringBuilder();			
			if ( HasAppearance )
			{
				String s;
				DefaultableBoolean d;
				AppearanceBase appearance = this.appearance;
				
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_COLOR, appearance.ForeColor );
				}
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_BACK_COLOR, appearance.BackColor );
				}
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_BACK_COLOR2, appearance.BackColor2 );
				}
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_BORDER_COLOR, appearance.BorderColor );
				}
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
				{
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_BORDER_COLOR_3D_BASE, appearance.BorderColor3DBase );
				}
				if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_BACK_GRADIENT_STYLE, Parser.ToString( appearance.BackGradientStyle ) );
				}
				
				// The three DefaultableBoolean flags are mapped back to the same keywords
				// SetAttribute accepts, so the output can be parsed again into the same settings.
				if ( appearance.HasFontData )
				{
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_FONT_FAMILY, appearance.FontData.Name );
					
					d = appearance.FontData.Italic;
					if ( DefaultableBoolean.True == d )
						s = VALUE_ITALIC;
					else if ( DefaultableBoolean.False == d )
						s = VALUE_NORMAL;						
					else 
						s = null;
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_FONT_STYLE, s );
					
					
					d = appearance.FontData.Bold;
					if ( DefaultableBoolean.True == d )
						s = VALUE_BOLD;
					else if ( DefaultableBoolean.False == d )
						s = VALUE_NORMAL;						
					else 
						s = null;
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_FONT_WEIGHT, s );
					
					
					d = appearance.FontData.Underline;
					if ( DefaultableBoolean.True == d )
						s = VALUE_UNDERLINE;
					else if ( DefaultableBoolean.False == d )
						s = VALUE_NONE;
					else 
						s = null;
					Parser.AppendStyleAttribute( sb, ATTRIBUTE_TEXT_DECORATION, s );
				}
			}

			if ( IsTextSmoothingModeSet )
			{
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_TEXT_SMOOTHING_MODE, Parser.ToString(textSmoothingMode) );
			}

			if ( IsBorderStyleSet )
			{
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_BORDER_STYLE, Parser.ToString( borderStyle ) );
			}

			if ( IsBorderSidesSet )
			{
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_BORDER_SIDES, GetAttributeValueAsString( borderSides ) );
			}
			
			// These helpers take the raw fields and do nothing for null ones; the Auto and default
			// cases produce empty values through their GetAttributeValueAsString methods.
			FontSizeInfo.AppendStyleAtribute( this.fontSize, ATTRIBUTE_FONT_SIZE, sb );
			DimensionInfo.AppendStyleAtribute( this.minWidth, ATTRIBUTE_MIN_WIDTH, sb );
			DimensionInfo.AppendStyleAtribute( this.width, ATTRIBUTE_WIDTH, sb );
			DimensionInfo.AppendStyleAtribute( this.height, ATTRIBUTE_HEIGHT, sb );
			MarginsInfo.AppendStyleAtribute( this.margins, ATTRIBUTE_MARGIN, sb );
			MarginsInfo.AppendStyleAtribute( this.padding, ATTRIBUTE_PADDING, sb );

			if ( IsSolidBorderWidthSet )
			{
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_SOLID_BORDER_WIDTH, XmlConvert.ToString(solidBorderWidth) );
			}

			if ( IsClearFloatingElementsSet )
			{
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_CLEAR_FLOAT, Parser.ToString( clearFloatingElements ) );
			}

			if ( IsFloatTypeSet )
			{
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_FLOAT, Parser.ToString( floatType ) );
			}

			if ( IsVerticalAlignmentSet )
			{ 
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_VERTICAL_ALIGNMENT, Parser.ToString( verticalAlignment ) );
			}
			if ( IsLineAlignmentSet )
			{ 
				Parser.AppendStyleAttribute( sb, ATTRIBUTE_LINE_ALIGNMENT, Parser.ToString( lineAlignment ) );
			}

			return sb.ToString();			
		}

		/// <summary>
		/// Writes the whole style as a single "style" attribute for markup output.
		/// </summary>
		internal void GetAttributes( StringBuilder sb )
		{
			Parser.AppendAttribute( sb, "style", GetStyleString() );
		}

		/// <summary>
		/// Font size is applied first; when it resolves a size it clears the FontSize bit in
		/// info.flags, and those same flags are then passed to the appearance merge.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
		{
			if ( fontSize != null )
			{
				fontSize.ResolveAppearance( ref appData, ref info );
			}
			if ( appearance != null )
			{
				appearance.MergeData( ref appData, ref info.flags );
			}
		}
	
		/// <summary>
		/// Compares the generated style strings, so two null styles, a null and an empty style, or
		/// two separately built styles with the same set values are all equal.
		/// </summary>
		internal static bool Equals( StyleInfo i1, StyleInfo i2 )
		{			
			String strOne = (i1 != null) ? i1.ToString() : String.Empty;
			String strTwo = (i2 != null) ? i2.ToString() : String.Empty;
			return strOne == strTwo;
		}
		
		public override bool Equals( object o )
		{
			return StyleInfo.Equals( this as StyleInfo, o as StyleInfo );
		}

		/// <summary>
		/// Hashes the same string Equals compares, keeping equal styles at equal hash codes.
		/// </summary>
		public override int GetHashCode()
		{
			return GetStyleString().GetHashCode();
		}
		
		internal Size CalcSizeHelper( Size defaultSize, ref PositionElementsInfo info )
		{
			bool b, c;
			return CalcSizeHelper( defaultSize, ref info, out b, out c );
		}

		/// <summary>
		/// Starts from defaultSize and replaces each dimension that is set and not Auto. Pixel
		/// values are used as given; percentages scale the layout rectangle's size and are applied
		/// only when that size is zero or more, otherwise the default stays and the flag remains
		/// false.
		/// </summary>
		internal Size CalcSizeHelper( Size defaultSize, ref PositionElementsInfo info, out bool widthSpecified, out bool heightSpecified )
		{
			widthSpecified = false;
			heightSpecified = false;
			Size result = defaultSize;
			if ( width != null && width.IsAuto == false )
			{
				if ( width.IsPercentage )
				{
					if ( info.layoutRect.Width >= 0 )
					{
						// For width 50% and a layout width of 200, this gives (int)(200 * 0.5) =
						// 100; the cast truncates any fraction.
						result.Width = (int) ( info.layoutRect.Width * ( width.Value / 100f ));
						widthSpecified = true;
					}
				}
				else
				{
					result.Width = width.Value;
					widthSpecified = true;
				}
			}
			if ( height != null && height.IsAuto == false )
			{
				if ( height.IsPercentage )
				{
					if ( info.layoutRect.Height >= 0 )
					{
						result.Height = (int) ( info.layoutRect.Height * ( height.Value / 100f ));
						heightSpecified = true;
					}
				}
				else
				{
					result.Height = height.Value;
					heightSpecified = true;
				}
			}
			return result;
		}

		#region StyleInfo - Private helper methods.

		/// <summary>
		/// Justify maps to Left, so converting to HAlign and back does not restore Justify; unknown
		/// values map to Default.
		/// </summary>
		internal static HAlign LineAlignmentToHAlign( LineAlignment lineAlignment )
		{
			switch ( lineAlignment )
			{
				case LineAlignment.Left:
				case LineAlignment.Justify:
					return HAlign.Left;

				case LineAlignment.Center:
					return HAlign.Center;

				case LineAlignment.Right:
					return HAlign.Right;

				default:
					return HAlign.Default;
			}
		}

		internal static LineAlignment HAlignToLineAlignment( HAlign hAlign )
		{ 
			switch ( hAlign )
			{
				case HAlign.Left:
					return LineAlignment.Left;

				case HAlign.Center:
					return LineAlignment.Center;

				case HAlign.Right:
					return LineAlignment.Right;

				default:
					return LineAlignment.Default;
			}
		}

		/// <summary>
		/// Copies each of the four side flags into the matching Border3DSide flag; a zero value
		/// returns zero without testing the flags.
		/// </summary>
		internal static Border3DSide ToBorder3DSide( BorderSides sides )
		{
			Border3DSide result = (Border3DSide)0;
			if ( ( (int) sides ) != 0 )
			{
				if ( 0 != ( sides & BorderSides.Left ) )
					result |= Border3DSide.Left;
				if ( 0 != ( sides & BorderSides.Right ) )
					result |= Border3DSide.Right;
				if ( 0 != ( sides & BorderSides.Top ) )
					result |= Border3DSide.Top;
				if ( 0 != ( sides & BorderSides.Bottom ) )
					result |= Border3DSide.Bottom;				
			}
			return result;
		}
		#endregion StyleInfo - Private helper methods.

		/// <summary>
		/// Margins and padding are applied first, then the node's own border adjustment, with
		/// inflate choosing growth or shrinking for all of them.
		/// </summary>
		internal static void AdjustForMarginsBorderAndPadding( ref Size size, NodeBase node, bool inflate )
		{
			AdjustForMarginsAndPadding( ref size, node, inflate );
			node.AdjustForBorders( ref size, inflate );
		}

		/// <summary>
		/// Nodes without an allocated style leave the size unchanged; null margins or padding on a
		/// style are skipped by the MarginsInfo helpers.
		/// </summary>
		internal static void AdjustForMarginsAndPadding( ref Size size, NodeBase node, bool inflate )
		{
			StyleInfo style = node.StyleIfAllocated;
			if ( style != null )
			{
				MarginsInfo.Adjust( ref size, style.margins, inflate );
				MarginsInfo.Adjust( ref size, style.padding, inflate );
			}
		}
		internal static int AdjustWidthForMarginsAndPadding( int width, NodeBase node, bool inflate )
		{ 
			StyleInfo style = node.StyleIfAllocated;
			if ( style != null )
			{
				width = MarginsInfo.AdjustWidth( width, style.margins, inflate );
				width = MarginsInfo.AdjustWidth( width, style.padding, inflate );
			}	
			return width;
		}

		internal static int AdjustHeightForMarginsAndPadding( int height, NodeBase node, bool inflate )
		{
			StyleInfo style = node.StyleIfAllocated;
			if ( style != null )
			{
				height = MarginsInfo.AdjustHeight( height, style.margins, inflate);
				height = MarginsInfo.AdjustHeight( height, style.padding, inflate);
			}	
			return height;
		}

		/// <summary>
		/// Only margins apply here, not padding or borders.
		/// </summary>
		internal static void AdjustForMargins( ref Rectangle rect, NodeBase node, bool inflate )
		{
			StyleInfo style = node.StyleIfAllocated;
			if ( style != null )
			{
				MarginsInfo.Adjust( ref rect, style.margins, inflate );
			}
		}

		internal static int AdjustWidthForMarginsBorderAndPadding( int width, NodeBase node, bool inflate )
		{ 
			width = AdjustWidthForMarginsAndPadding(width, node, inflate );	
			width = node.AdjustWidthForBorders(width, inflate );
			return width;
		}

		internal static int AdjustHeightForMarginsBorderAndPadding( int height, NodeBase node, bool inflate )
		{
			height = AdjustHeightForMarginsAndPadding( height, node, inflate );
			height = node.AdjustHeightForBorders( height, inflate );
			return height;
		}

		/// <summary>
		/// Builds the full style string each call, so IsEmpty and serialization checks cost as much
		/// as writing the style out.
		/// </summary>
		internal bool ShouldSerialize()
		{
			String s = GetStyleString();
			return s != null && s.Length > 0;
		}

		internal bool IsEmpty
		{
			get { return ShouldSerialize() == false; }
		}

		public override String ToString()
		{
			return GetStyleString();
		}

		/// <summary>
		/// Names are returned in the order of the chosen attribute array, filtered by
		/// IsAttributeSet, so no lazily created object is allocated.
		/// </summary>
		internal String[] GetSetAttributes( bool onlyInheritedAttributes )
		{
			ArrayList list = new ArrayList();
			foreach ( String attributeName in onlyInheritedAttributes ? InheritedAttributes : AllAttributes )
			{
				if ( IsAttributeSet( attributeName ) )
				{
					list.Add( attributeName );
				}
			}
			return (String[]) list.ToArray( typeof( String ) );
		}

		public String[] GetSetAttributes()
		{
			return GetSetAttributes( false );
		}

		#endregion // Internal Methods

		#region Info Classes


		/// <summary>
		/// Four DimensionInfo sides used for both margins and padding. After any constructor or
		/// setter a null side is replaced by the shared Auto instance, so the sides are never null
		/// and an Auto side contributes zero pixels.
		/// </summary>
		[Serializable]
		[TypeConverter( typeof(MarginsInfo.MarginsInfoTypeConverter))]
		public class MarginsInfo
		{ 
			#region Members

			DimensionInfo left = null;
			DimensionInfo right = null;
			DimensionInfo top = null;
			DimensionInfo bottom = null;

			#endregion Members

			#region Ctor

			public MarginsInfo() : this( DimensionInfo.Auto, DimensionInfo.Auto, DimensionInfo.Auto, DimensionInfo.Auto )
			{
			}
			
			/// <summary>
			/// Builds pixel sides from plain integers, so MarginsInfo(1, 2, 3, 4) means left 1px,
			/// top 2px, right 3px, bottom 4px.
			/// </summary>
			internal MarginsInfo( int left, int top, int right, int bottom ) : this(	new DimensionInfo(left, false), 
																					new DimensionInfo(top, false), 
																					new DimensionInfo(right, false), 
																					new DimensionInfo(bottom, false) )
			{  					
			}

			internal MarginsInfo( DimensionInfo left, 
								  DimensionInfo top, 
								  DimensionInfo right, 
								  DimensionInfo bottom )
			{
				this.left   = left; 
				this.top    = top; 
				this.right  = right; 
				this.bottom = bottom;
				InitDims();
			}
		
			/// <summary>
			/// Called after every constructor and setter so that a null side, including one from a
			/// parse of "auto", becomes Auto and Value and Equals never meet null.
			/// </summary>
			private void InitDims()
			{
				if (left == null)
					left   = DimensionInfo.Auto;				
				if (right == null)
					right  = DimensionInfo.Auto;
				if (top == null)
					top    = DimensionInfo.Auto;
				if (bottom == null)
					bottom = DimensionInfo.Auto;
			}

			/// <summary>
			/// All four sides share one DimensionInfo instance, which works because DimensionInfo
			/// cannot be changed after creation.
			/// </summary>
			internal void SetAllSides( int val, bool isPrecentage )
			{ 
				DimensionInfo t = new DimensionInfo( val, isPrecentage );
				left   = right  = top    = bottom = t;
			}

			#endregion Ctor

			#region Public Properties

			public DimensionInfo Left 
			{ 
				get { return left ; } 
				set { left = value; InitDims();	}
			} 

			public DimensionInfo Right
			{ 
				get { return right; }
				set { right = value; InitDims();}
			}
		
			public DimensionInfo Top    
			{ 
				get { return top; }
				set { top = value;InitDims();}
			} 
			
			public DimensionInfo Bottom 
			{ 
				get { return bottom; }
				set { bottom = value;InitDims();}
			} 

			#endregion Public Properties

			#region Internal methods
			
			/// <summary>
			/// Follows the CSS shorthand: one value sets all four sides; two give top-bottom and
			/// left-right; three add a separate bottom; four give top, right, bottom, left. For
			/// "1px 2px 3px" the result is top 1, right 2, bottom 3, left 2. Extra items are
			/// ignored, and an empty list yields null.
			/// </summary>
			public static MarginsInfo Parse( String str )
			{
				String[] items = Parser.SplitString( str );
				if ( items == null || items.Length == 0 )
				{
					return null;
				}

				DimensionInfo right   = null;
				DimensionInfo left    = null;
				DimensionInfo top     = null;
				DimensionInfo bottom  = null;

				DimensionInfo all     = DimensionInfo.Parse( items[0] );
				
				left			= all;
				right			= all;
				bottom			= all;
				top				= all;

				if ( items.Length > 1 )
				{
					// Left and right both take the second value here, and a fourth value later
					// overrides left alone.
					right  = left	= DimensionInfo.Parse(items[1]);
				}
				if ( items.Length > 2 )
				{
					bottom = DimensionInfo.Parse( items[2] );
				}
				if ( items.Length > 3 )
				{
					left   = DimensionInfo.Parse( items[3] ) ;
				}	
				
				return new MarginsInfo( left, top, right, bottom );
			}		

			/// <summary>
			/// Any exception from parsing is caught and turned into null, which callers treat as
			/// unset.
			/// </summary>
			internal static MarginsInfo ParseNoException( String str )
			{					
				try
				{
					return Parse( str );
				}
				catch
				{
				}
				return null;
			}
			
			public override String ToString()
			{
				return GetAttributeValueAsString(true);
			}

			/// <summary>
			/// Compares side by side with DimensionInfo equality; the lazily set Auto instance is
			/// shared, so two Auto sides are equal.
			/// </summary>
			public override bool Equals( object o )
			{
				MarginsInfo op = o as MarginsInfo;
				return op != null && Top.Equals( op.Top ) && Right.Equals( op.Right ) && Bottom.Equals( op.Bottom ) && Left.Equals( op.Left );
			}

			/// <summary>
			/// XOR of the side hashes, consistent with Equals since equal sides hash equally.
			/// </summary>
			public override int GetHashCode()
			{
				return Top.GetHashCode() ^ Right.GetHashCode() ^ Bottom.GetHashCode() ^ Left.GetHashCode();
			}
			
			internal String GetAttributeValueAsString()
			{
				return GetAttributeValueAsString(false);
			}

			internal bool ShouldSerialize()
			{
				return Top.ShouldSerialize() || Bottom.ShouldSerialize() || Left.ShouldSerialize() || Right.ShouldSerialize();
			}
			
			/// <summary>
			/// Returns an empty string when every side is Auto. The compact form picks the shortest
			/// CSS shorthand: all sides equal gives "5px", top equal to bottom and left to right
			/// gives "1px 2px", left equal to right alone gives three values, otherwise four in
			/// top, right, bottom, left order. Auto sides are written as "auto".
			/// </summary>
			internal String GetAttributeValueAsString( bool fullyExpandedVersion )
			{
				if ( ShouldSerialize() == false )
				{
					return String.Empty;
				}
				if ( false == fullyExpandedVersion )
				{
					if ( Top.Equals( Bottom ) && Left.Equals( Right ) )
					{
						if ( Top.Equals( Left ) )
						{
							return Top.GetAttributeValueAsString( true ); // Left | Right | Top | Bottom
						}
						else
						{
							return Top.GetAttributeValueAsString( true ) + " " + Right.GetAttributeValueAsString( true ); // Top | Left, Bottom | Right
						}
					}
					else if ( Left.Equals( Right ) )
					{ 
						return Top.GetAttributeValueAsString( true ) + " " + Right.GetAttributeValueAsString( true ) + " " + Bottom.GetAttributeValueAsString( true ); // Top | Left, Right | Bottom						
					}
				}
				return Top.GetAttributeValueAsString( true ) + " " + Right.GetAttributeValueAsString( true ) + " " + Bottom.GetAttributeValueAsString( true ) + " " + Left.GetAttributeValueAsString( true );
				 
			}

			internal static void AppendAtribute( MarginsInfo val, String attributeName, StringBuilder sb )
			{
				if ( val != null )
				{
					Parser.AppendAttribute( sb, attributeName, val.GetAttributeValueAsString() );
				}
			}
			internal static void AppendStyleAtribute( MarginsInfo val, String attributeName, StringBuilder sb )
			{
				if ( val != null )
				{
					Parser.AppendStyleAttribute( sb, attributeName, val.GetAttributeValueAsString() );
				}
			}
			/// <summary>
			/// The side references are shared with the copy; since DimensionInfo cannot be changed
			/// this does not link the two objects, and replacing a side on one leaves the other
			/// alone.
			/// </summary>
			internal MarginsInfo Clone()
			{
				return (MarginsInfo) this.MemberwiseClone();
			}
		
			internal static void Inflate( ref Rectangle rect, MarginsInfo margins )
			{
				if ( margins != null ) margins.Inflate( ref rect );
			}

			internal static void Deflate( ref Rectangle rect, MarginsInfo margins )
			{
				if ( margins != null ) margins.Deflate( ref rect ); 
			}

			internal static void Inflate( ref Size sz, MarginsInfo margins )
			{
				if ( margins != null ) margins.Inflate( ref sz );
			}

			internal static void Deflate( ref Size sz, MarginsInfo margins )
			{
				if ( margins != null ) margins.Deflate( ref sz );
			}

			internal static void Adjust( ref Size sz, MarginsInfo margins, bool inflate )
			{
				if ( inflate )
					Inflate( ref sz, margins );
				else
					Deflate( ref sz, margins );
			}

			internal static void Adjust( ref Rectangle rect, MarginsInfo margins, bool inflate )
			{
				if ( inflate )
					Inflate( ref rect, margins );
				else
					Deflate( ref rect, margins );
			}

			internal static int AdjustWidth( int width, MarginsInfo margins, bool inflate )
			{ 
				return inflate ? InflateWidth( width, margins ) : DeflateWidth( width, margins );
			}

			internal static int AdjustHeight( int height, MarginsInfo margins, bool inflate )
			{ 			
				return inflate ? InflateHeight( height, margins ) : DeflateHeight( height, margins );
			}

			internal static int InflateWidth ( int w, MarginsInfo margins )                     {  return margins != null ? margins.InflateWidth(w)  : w; }
			internal static int DeflateWidth ( int w, MarginsInfo margins )                     {  return margins != null ? margins.DeflateWidth(w)  : w; }
			internal static int InflateHeight( int h, MarginsInfo margins )                     {  return margins != null ? margins.InflateHeight(h) : h; }
			internal static int DeflateHeight( int h, MarginsInfo margins )                     {  return margins != null ? margins.DeflateHeight(h) : h; }

			/// <summary>
			/// Moves the origin out by left and top and widens by both pairs, so a 10x10 rectangle
			/// at (5,5) with 2px on every side becomes 14x14 at (3,3). Auto sides count as zero
			/// through Value.
			/// </summary>
			internal void Inflate( ref Rectangle rect ) 
			{ 
				rect.X      -= Left.Value;
				rect.Y      -= Top.Value;
				rect.Width  += Left.Value + Right.Value;
				rect.Height += Top.Value  + Bottom.Value; 			
			}

			/// <summary>
			/// The exact reverse of Inflate; nothing keeps the width or height from going negative.
			/// </summary>
			internal void Deflate( ref Rectangle rect ) 
			{ 
				rect.X      += Left.Value;
				rect.Y      += Top.Value;
				rect.Width  -= Left.Value + Right.Value;
				rect.Height -= Top.Value  + Bottom.Value; 
			}

			internal void Inflate( ref Size sz ) 
			{ 
				sz.Width  += Left.Value + Right.Value;
				sz.Height += Top.Value  + Bottom.Value; 			
			}

			internal void Deflate( ref Size sz ) 
			{ 
				sz.Width  -= Left.Value + Right.Value;
				sz.Height -= Top.Value  + Bottom.Value; 			
			}

			internal int InflateWidth ( int w ) { return w + Left.Value + Right.Value; } 
			internal int DeflateWidth ( int w ) { return w - Left.Value - Right.Value; } 
			internal int InflateHeight( int h ) { return h + Top.Value + Bottom.Value; } 
			internal int DeflateHeight( int h ) { return h - Top.Value - Bottom.Value; } 

			/// <summary>
			/// Fills only sides that are null or Auto from the source, keeping sides this object
			/// already has; a null source changes nothing. Source sides are shared, not copied.
			/// </summary>
			internal void Merge( MarginsInfo source )
			{
				if ( source != null )
				{
					if ( left == null || left.IsAuto )
						left   = source.left;
					if ( right == null || right.IsAuto )
						right  = source.right;
					if ( top == null || top.IsAuto )
						top    = source.top;
					if ( bottom == null || bottom.IsAuto )
						bottom = source.bottom;
				}
			}

			#endregion Internal methods

			#region MarginsInfoTypeConverter

			/// <summary>
			/// Lets a property grid expand margins into their four sides and convert them to and
			/// from a list-separated string.
			/// </summary>
			public sealed class MarginsInfoTypeConverter : ExpandableObjectConverter
			{
				public override bool GetPropertiesSupported( ITypeDescriptorContext context )
				{
					return true;
				} 

				/// <summary>
				/// Keeps only the four side properties and sorts them Left, Top, Right, Bottom, the
				/// same order ConvertTo writes and ConvertFrom reads.
				/// </summary>
				public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
				{
					PropertyDescriptorCollection result = null;
					MarginsInfo margins = value as MarginsInfo;
					if ( margins != null )
					{
						PropertyDescriptorCollection props = TypeDescriptor.GetProperties( margins );
						PropertyDescriptor[] sort = new PropertyDescriptor[4];
						int i = 0;
						foreach ( PropertyDescriptor desc in props )
						{
							switch ( desc.Name )
							{ 
								case "Left" :
								case "Top" :
								case "Right" :
								case "Bottom" :
									sort[i++] = desc;
									break;
							}
						}
						result = (new PropertyDescriptorCollection(sort)).Sort( new String[4]{"Left", "Top", "Right", "Bottom"} );
					}
					return result;
				}

				public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
				{
					if ( typeof( String ) == destinationType )
					{
						return true;
					}
					return base.CanConvertTo( context, destinationType );
				}

				public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
				{
					if ( typeof( String ) == destinationType && value is MarginsInfo )
					{
						if ( culture == null )
						{
							culture = System.Globalization.CultureInfo.CurrentCulture;
						}
						String separator = culture.TextInfo.ListSeparator;						
						MarginsInfo margins = (MarginsInfo) value;
						if ( margins.ShouldSerialize() == false )
						{
							return margins.ToString();
						}
						else
						{
							// With a "," list separator, 1px left, 2px top, 3px right and 4px
							// bottom become "1px, 2px, 3px, 4px"; Auto sides appear as "auto".
							return String.Format( "{0}{4} {1}{4} {2}{4} {3}",
								new object[]{ margins.Left, margins.Top, margins.Right, margins.Bottom, separator } );
						}
					}
					return base.ConvertTo( context, culture, value, destinationType );
				}

				public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
				{
					if ( typeof( String ) == sourceType )
					{ 
						return true;
					}
					return base.CanConvertFrom( context, sourceType );
				}

				public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
				{
					if ( value is String )
					{
						if ( culture == null )
						{
							culture = System.Globalization.CultureInfo.CurrentCulture;
						}
						String separator = culture.TextInfo.ListSeparator;
						String str = ((String)value).Trim();
						if ( str.Length == 0 )
						{
							return null;
						}
						else
						{ 
							// Splits on the first character of the culture's list separator and
							// requires exactly four items in Left, Top, Right, Bottom order; any
							// other count throws ArgumentException. A blank string returns null.
							String[] items = str.Split( separator[0] ); 
							if ( items.Length != 4 )
							{
								throw new ArgumentException( SR.GetString( "LE_ArgumentException_188", new object[]{str, separator} ) );
							}
							DimensionInfo[] d = new DimensionInfo[4];
							for ( int i = 0; i < d.Length; i++ )
							{
								d[i] = DimensionInfo.Parse( items[i] );
							}
							return new MarginsInfo( d[0], d[1], d[2], d[3] );
						}
					}
					return base.ConvertFrom( context, culture, value );
				}
			}
			#endregion MarginsInfoTypeConverter
		}

		/// <summary>
		/// A pixel or percentage length, or the shared Auto instance. Fields are set only by the
		/// constructor, so instances can be shared between styles and margins.
		/// </summary>
		[Serializable]
		[TypeConverter( typeof(DimensionInfo.DimensionInfoTypeConverter))]
		public class DimensionInfo
		{
			#region Members
			int			val;
			bool		isPercentage;
			#endregion Members

			#region Implementation

			public DimensionInfo( int val, bool isPercentage )
			{
				this.val = val; 
				this.isPercentage = isPercentage;
			}

			private static DimensionInfo ZERO = null ;
			public static DimensionInfo Zero
			{
				get 
				{ 
					if ( ZERO == null )
					{
						ZERO = new DimensionInfo( 0, false );
					}
					return ZERO; 
				}				
			}

			private static DimensionInfo AUTO = null ;
			/// <summary>
			/// Created once and cached; IsAuto compares references against this exact instance, so
			/// only this object counts as Auto, and a clone of it is a separate object that does
			/// not.
			/// </summary>
			public static DimensionInfo Auto
			{
				get
				{ 
					if ( AUTO == null )
					{
						AUTO = new DimensionInfo( int.MinValue, false );
					}
					return AUTO; 
				}				
			}

			/// <summary>
			/// Returns 0 for Auto so margin arithmetic can add Auto sides without checking;
			/// otherwise the stored number, which for a percentage is the percent value, not
			/// pixels.
			/// </summary>
			public int Value
			{
				get
				{
					return this.IsAuto ? 0 : val;
				}
			}

			public bool IsPercentage
			{ 
				get { return isPercentage; }
			}
			
			public override String ToString()
			{
				return GetAttributeValueAsString(true);
			}

			internal bool IsAuto
			{ 
				get { return this == DimensionInfo.Auto; }
			}

			internal bool ShouldSerialize()
			{
				return ! IsAuto;
			}

			internal String GetAttributeValueAsString()
			{
				return GetAttributeValueAsString( false );
			}

			/// <summary>
			/// Writes "12px" for pixels and "50%" for percentages; Auto becomes empty or "auto"
			/// depending on includeAutoStr.
			/// </summary>
			internal String GetAttributeValueAsString( bool includeAutoStr )
			{
				if ( IsAuto )
				{
					if ( includeAutoStr == false )
					{
						return String.Empty;
					}
					return VALUE_AUTO;
				}

				String s =	XmlConvert.ToString( val );
				if ( IsPercentage )
				{
					s += "%";
				}
				else
				{ 
					s += "px";
				}
				return s;
			}

			/// <summary>
			/// Strips a trailing "%" (marking a percentage) or "px", and parses the rest as an
			/// integer, so "50%" gives 50 percent and "12" gives 12 pixels. Null, empty and "auto"
			/// return null rather than the Auto instance; callers treat null as unset, and
			/// MarginsInfo turns it into Auto.
			/// </summary>
			public static DimensionInfo Parse( String str )
			{
				if ( str == null || str.Length <= 0 )
					return null;
				
				bool isPercentage = false;
				// The assignment inside the condition records the percentage flag and picks the
				// branch in one step.
				if ( isPercentage = str.EndsWith("%") )
				{
					str = str.Substring( 0, str.Length - "%".Length );
				}
				else if ( str.EndsWith( "px" ) )
				{
					str = str.Substring( 0, str.Length - "px".Length );
				}
				else if ( Parser.StringEquals( str, VALUE_AUTO, true ) )
				{
					return null;
				}
				int val = Parser.ParseInt( str );
				return new DimensionInfo( val, isPercentage ); 
			}

			internal static DimensionInfo ParseNoException( String str )
			{
				try
				{
					return Parse(str);
				}
				catch
				{
				}
				return null;
			}
			
			internal static void AppendAtribute( DimensionInfo val, String attributeName, StringBuilder sb )
			{
				if ( val != null )
				{
					Parser.AppendAttribute( sb, attributeName, val.GetAttributeValueAsString() );
				}
			}
			internal static void AppendStyleAtribute( DimensionInfo val, String attributeName, StringBuilder sb )
			{
				if ( val != null )
				{
					Parser.AppendStyleAttribute( sb, attributeName, val.GetAttributeValueAsString() );
				}
			}

			public override bool Equals( object o )
			{
				return Equals( this, o as DimensionInfo );
			}

			/// <summary>
			/// Reference equality covers two nulls and the shared Auto; otherwise both must be
			/// non-null with the same number and unit.
			/// </summary>
			internal static bool Equals( DimensionInfo a, DimensionInfo b )
			{
				return (object)a == (object)b  
					|| (	a != null 
							&& b != null
							&& a.val == b.val 
							&& a.isPercentage == b.isPercentage
					   );
			}

			public override int GetHashCode()
			{
				return val.GetHashCode() ^ isPercentage.GetHashCode();
			}
			#endregion Implementation
			
			#region DimensionInfoTypeConverter

			public sealed class DimensionInfoTypeConverter : StringConverter
			{
				public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
				{
					if ( typeof( String ) == destinationType && value is DimensionInfo )
					{
						return value.ToString();
					}
					return base.ConvertTo( context, culture, value, destinationType );
				}

				public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
				{
					if ( value is String )
					{
						return DimensionInfo.Parse( (String)value );
					}
					return base.ConvertFrom( context, culture, value );
				}
			}
			#endregion DimensionInfoTypeConverter

			/// <summary>
			/// The copy is a separate object, so it keeps value and unit but is never the Auto
			/// instance.
			/// </summary>
			internal DimensionInfo Clone()
			{
				return (DimensionInfo)this.MemberwiseClone();
			}
		}

		/// <summary>
		/// A font size that is absolute or relative to the inherited size, in points or in steps of
		/// a fixed increment table. The size field holds DEFAULT_SIZE until a value is given, and
		/// IsDefault checks for it.
		/// </summary>
		[Serializable]
		[TypeConverter( typeof(FontSizeInfo.FontSizeInfoTypeConverter))]
		public class FontSizeInfo
		{
			/// <summary>
			/// Sentinel for "no size"; IsDefault and GetFontSizeInPoints compare against it
			/// exactly.
			/// </summary>
			internal const float DEFAULT_SIZE = -3.4028235E+38f;

			#region Members

			float size;
			bool isSizeRelative;
			bool isSizeInPoints;
			#endregion Members

			#region Implementation

			internal FontSizeInfo()
				: this( DEFAULT_SIZE, false, false )
			{ 
			}

			internal FontSizeInfo( float size, bool isSizeRelative, bool isSizeInPoints )
			{
				this.size = size;
				this.isSizeInPoints = isSizeInPoints;
				this.isSizeRelative = isSizeRelative;
			}

			public float Size
			{ 
				set { size = value; }
				get { return size; }
			}

			public bool IsSizeRelative
			{ 
				set { isSizeRelative = value; }
				get { return isSizeRelative; }
			}

			public bool IsSizeInPoints
			{ 
				set { isSizeInPoints = value; }
				get { return isSizeInPoints; }
			}
			
			public override String ToString()
			{
				return GetAttributeValueAsString();
			}

			/// <summary>
			/// Returns an empty string for the default size. Relative non-negative sizes gain a "+"
			/// while negative ones already carry "-", so "+2pt" parses to size 2, relative, in
			/// points, and prints back as "+2pt".
			/// </summary>
			internal String GetAttributeValueAsString()
			{ 
				String result = String.Empty;
				if ( this.IsDefault == false )
				{
					result = XmlConvert.ToString( Size );
					if ( this.IsSizeRelative && Size >= 0 )
					{
						result = "+" + result;
					}
					if ( IsSizeInPoints )
					{
						result += "pt";
					}
				}
				return result;
			}

			internal static void AppendAtribute( FontSizeInfo val, String attributeName, StringBuilder sb )
			{
				if ( val != null )
				{
					Parser.AppendAttribute( sb, attributeName, val.GetAttributeValueAsString() );
				}
			}
			internal static void AppendStyleAtribute( FontSizeInfo val, String attributeName, StringBuilder sb )
			{
				if ( val != null )
				{
					Parser.AppendStyleAttribute( sb, attributeName, val.GetAttributeValueAsString() );
				}
			}

			/// <summary>
			/// Returns 0 for the default size, which ResolveAppearance reads as nothing to apply.
			/// Otherwise the result is clamped to between 0.1 and 72 points.
			/// </summary>
			private float GetFontSizeInPoints( ref ResolveAppearanceContext info )
			{
				if ( DEFAULT_SIZE == this.Size )
				{
					return 0;
				}
				
				float finalSize;
				// A copy of the context, asking only for FontSize, is resolved on the owner into
				// fresh data, so the caller's flags and appearance data stay untouched. When the
				// owner gives no positive size, the base font's size is used.
				var appearanceContext = info;
				appearanceContext.flags = AppearancePropFlags.FontSize;
				AppearanceData appearanceData = new AppearanceData();
				info.Owner.ResolveAppearance( ref appearanceData, ref appearanceContext );
				float resolvedFontSize = appearanceData.FontData.SizeInPoints;

				if ( resolvedFontSize <= 0 )
				{
					resolvedFontSize = info.BaseFont.SizeInPoints;
				}

				if ( false == this.IsSizeInPoints )
				{
					// Non-point sizes index a step table: relative sizes are shifted by 3, and the
					// index is clamped to 0..7. For "+2", index 5 adds 4 points; for "-1", index 2
					// subtracts 2; for an absolute "3", index 3 adds nothing.
					int nSize = (int)this.Size;
					if ( this.IsSizeRelative )
						nSize += 3;
					int[] incs =  new int[] { -10, -4, -2, 0, 2, 4, 10, 25 };
					int index =  Math.Min( incs.Length-1, Math.Max(0,nSize) );
					finalSize = resolvedFontSize + incs[index] ;
				}
				else
				{ 
					finalSize = this.Size;
					// Point sizes are absolute unless relative, in which case they add to the
					// resolved size: "+2pt" on a 10pt base gives 12pt.
					if ( this.IsSizeRelative )
					{
						finalSize += resolvedFontSize;
					}
				}
				return Math.Min( 72, Math.Max( .1f, finalSize ) );
			}

			/// <summary>
			/// Acts only while the FontSize bit is requested; after applying a size the bit is
			/// toggled off, which clears it because the check above proved it was set, so later
			/// merges do not override the size.
			/// </summary>
			internal void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
			{
				if ( 0 != ( AppearancePropFlags.FontSize & info.flags ) )
				{
					float size = GetFontSizeInPoints( ref info );	
					if ( 0 != size )
					{
						appData.FontData.SizeInPoints = size;
						info.flags = info.flags ^ AppearancePropFlags.FontSize;
					}
				}
			}

			public bool IsDefault
			{ 
				get { return DEFAULT_SIZE == this.size;  }
			}

			public override bool Equals( object o )
			{
				return o is FontSizeInfo && Equals( this, (FontSizeInfo) o );
			}

			public override int GetHashCode()
			{
				return size.GetHashCode() ^ isSizeInPoints.GetHashCode() ^ isSizeRelative.GetHashCode();
			}

			/// <summary>
			/// Null and default sizes are treated alike: two of them are equal, one of them against
			/// a real size is not, and two real sizes must match in value, unit and relative flag.
			/// The b1 != b2 test comes first, so the field reads only run when both objects are
			/// non-null.
			/// </summary>
			internal static bool Equals( FontSizeInfo o1, FontSizeInfo o2 )
			{
				bool b1 = o1 == null || o1.IsDefault;
				bool b2 = o2 == null || o2.IsDefault;
				if ( b1 == false || b2 == false )
				{
					if ( b1 != b2 ||
						( o1.isSizeInPoints != o2.isSizeInPoints ) ||
						( o1.isSizeRelative != o2.isSizeRelative ) ||
						( o1.size != o2.size ) )
					{
						return false;
					}
				}
				return true;
			}

			internal static FontSizeInfo ParseNoException( String attributeValue )
			{ 
				try
				{
					return Parse( attributeValue );
				}
				catch
				{
				}
				return null;
			}

			internal static FontSizeInfo Parse( String attributeValue )
			{
				// Input string should be something like this:
				// '+2' '2pt', '-4', '-4pt', '+2pt'
				// IsSizeRelative should be true for
				// '+-'.  IsSizeInPoints should be true 
				// for strings ending with 'pt'.
				if (attributeValue == null || attributeValue.Length == 0 )
				{
					return null;
				}

				bool isSizeInPoints = false;
				// The length check keeps a bare "pt" from being reduced to an empty string.
				if ( attributeValue.EndsWith( "pt" ) && attributeValue.Length > 2 )
				{
					attributeValue = attributeValue.Substring(0, attributeValue.Length - 2);
					isSizeInPoints = true;
				}

				// A leading sign marks the size as relative; the sign stays in the string, so "-4"
				// parses to -4 while the flag records it as relative.
				bool isSizeRelative = '-' == attributeValue[0] || '+' == attributeValue[0] ;
				float size = Parser.ParseFloat( attributeValue );
				
				return new FontSizeInfo( size, isSizeRelative, isSizeInPoints );				
			}
			#endregion Implementation

			#region FontSizeInfoTypeConverter

			/// <summary>
			/// Lets a property grid edit the size as text, using the same printed and parsed forms
			/// as the style attribute.
			/// </summary>
			public sealed class FontSizeInfoTypeConverter : StringConverter
			{
				public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
				{
					if ( typeof( String ) == destinationType && value is FontSizeInfo )
					{
						return value.ToString();
					}
					return base.ConvertTo( context, culture, value, destinationType );
				}

				public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
				{
					if ( value is String )
					{
						return FontSizeInfo.Parse( (String)value );
					}
					return base.ConvertFrom( context, culture, value );
				}
			}
			#endregion FontSizeInfoTypeConverter
			
			/// <summary>
			/// All fields are value types, so the copy is independent of the original.
			/// </summary>
			internal FontSizeInfo Clone()
			{
				return (FontSizeInfo)this.MemberwiseClone();
			}
		}		
		#endregion Info Classes
	}
}
