using System;
using System.Drawing;
using System.Collections;
using System.Text;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Displays an image clipped to the size of the element.
	/// </summary>
	internal class NodeImage : NodeInline
	{
		#region Private Variables

		private Image cachedImage = null;
		private DefaultableBoolean shadow = DefaultableBoolean.Default;
		private string altText = null;

		private string imageURI = null;
		private bool imageEmbedded = false;

		// This member is to keep track of whether image retrieval attempt failed
		// last time. If it did, then we should not try to get the image again
		// as it's possible that the resource doesn't exist in which case that
		// can be slow since retrieving from the URI may involve retrieving it
		// from the web server or something.
		//
		private bool imageRetrievalFailedLastTime = false;

		// Static hashtable mapping attribute names to switch statement indeces.
		//
		private static Hashtable nameToIndex = null;

		#endregion Private Variables

		#region Constructor
		/// <summary>
		/// Initializes a new NodeImage instance.
		/// </summary>
		public NodeImage( )
		{
		}
		#endregion //Constructor

		#region Properties

		#region ImageInternal
		/// <summary>
		/// Image to be displayed when image source URI is not specified.
		/// </summary>
		public Image Image
		{
			get
			{
				return this.cachedImage;
			}
			set
			{
				// Setting a different image also clears the failure flag, so a retrieval from the
				// URI can be attempted again.
				if ( this.cachedImage != value )
				{
					this.cachedImage = value;

					this.imageRetrievalFailedLastTime = false;
				}
			}
		}
		#endregion //ImageInternal

		#region ImageURIInternal
		/// <summary>
		/// Image URI from which to retrieve the image.
		/// </summary>
		public string ImageURI
		{
			get
			{
				return this.imageURI;
			}
			set
			{
				// A new URI drops the cached image, so the next layout loads from the new source.
				if ( this.imageURI != value )
				{
					this.imageURI = value;

					// Clear cached image.
					//
					this.cachedImage = null;

					this.imageRetrievalFailedLastTime = false;
				}
			}
		}
		#endregion //ImageURIInternal

		#region ImageEmbedded
		/// <summary>
		/// Specifies whether the source image is embedded or not. When true, image is accessed from the Image property instead of the ImageURI property
		/// </summary>
		public bool ImageEmbedded
		{
			get
			{
				return this.imageEmbedded;
			}
			set
			{
				this.imageEmbedded = value;
			}
		}
		#endregion //ImageEmbedded

		#region Shadow
		/// <summary>
		/// Specifies whether to display a shadow in association with the rendered image.
		/// </summary>
		public DefaultableBoolean Shadow
		{
			get
			{
				return this.shadow;
			}
			set
			{
				this.shadow = value;
			}
		}
		#endregion //Shadow

		#endregion Properties

		#region Base class overrides

			#region XmlElementName
		/// <summary>
		/// Name of the XML element associated with this node.
		/// </summary>
		public override string XmlElementName
		{
			get
			{
				return NodeImage.XML_ELEMENT_NAME;
			}
		}
			#endregion //XmlElementName

			#region PrefixCaretPositionCount
		internal override int PrefixCaretPositionCount
		{
			get
			{
				return 1;
			}
		}
			#endregion //PrefixCaretPositionCount

			#region ReadAttribute
		/// <summary>
		/// Parses and sets the attribute
		/// </summary>
		/// <param name="nv">nv.Name indicates the attribute name and nv.Value indicates the value.</param>
		/// <returns>Returns true to indicate that it was able to interpret and set the attribute and false if not.</returns>
		public override bool ReadAttribute( ref AttributeNameValue nv )
		{
			// The table is built lazily on first use. Two threads running this at once would just
			// each build an identical table, and the last assignment wins.
			if ( null == nameToIndex )
			{
				Hashtable hash = new Hashtable( 20, .5f );

				hash.Add( NodeImage.ATTRIBUTE_ALIGN,	0 );
				hash.Add( NodeImage.ATTRIBUTE_BORDER,	1 );
				hash.Add( NodeImage.ATTRIBUTE_ALT,		2 );
				hash.Add( NodeImage.ATTRIBUTE_WIDTH,	3 );
				hash.Add( NodeImage.ATTRIBUTE_HEIGHT,	4 );
				hash.Add( NodeImage.ATTRIBUTE_HSPACE,	5 );
				hash.Add( NodeImage.ATTRIBUTE_VSPACE,	6 );
				hash.Add( NodeImage.ATTRIBUTE_SHADOW,	7 );
				hash.Add( NodeImage.ATTRIBUTE_SRC,		8 );
				hash.Add( NodeImage.ATTRIBUTE_SRC_EMBEDDED, 9 );

				nameToIndex = hash;
			}

			// A null name or an unknown name maps to -1 and falls through to the base class.
			object index = null != nv.NameLower ? nameToIndex[ nv.NameLower ] : null;

			switch ( null != index ? (int)index : -1 )
			{
				case 0 :
					// The vertical values become vertical-align and left or right become float.
					// Any other value is ignored but still reported as read.
					switch ( nv.ValueLower )
					{
						case "top" :
						case "middle" :
						case "baseline" :
						case "bottom" :
							Style.SetAttribute( "vertical-align", nv.ValueLower );
							break;
						case "left" :
						case "right" :
							Style.SetAttribute( "float", nv.ValueLower );
							break;
					}
					return true;

				case 1 :
					// Set border.
					//
					Style.SetAttribute( "border-style", nv.Value );
					return true;

				case 2 :
					// Set alt text.
					//
					this.altText = nv.Value;
					return true;
				case 3 :
					// Set width.
					//
					Style.SetAttribute( NodeImage.ATTRIBUTE_WIDTH, nv.Value );
					return true;
				case 4 :
					// Set height.
					//
					Style.SetAttribute( NodeImage.ATTRIBUTE_HEIGHT, nv.Value );
					return true;
				case 5 :
					// Set horizontal spacing.
					//
					Style.SetAttribute( "margin-left", nv.Value );
					Style.SetAttribute( "margin-right", nv.Value );
					return true;
				case 6 :
					// Set vertical spacing.
					//
					Style.SetAttribute( "margin-top", nv.Value );
					Style.SetAttribute( "margin-bottom", nv.Value );
					return true;
				case 7 :
					// Set shadow.
					//
					if ( Parser.StringEquals( "true", nv.ValueLower ) )
					{
						this.shadow = DefaultableBoolean.True;
						return true;
					}
					else if ( Parser.StringEquals( "false", nv.ValueLower ) )
					{
						this.shadow = DefaultableBoolean.False;
						return true;
					}
					return false;
				case 8 :
					// Set source URI. The image itself is not loaded during parsing.
					//
					this.imageURI = nv.Value;

					return true;
				case 9 :
					// Set embedded source image.
					//
					this.cachedImage = Parser.DecodeImage( nv.Value );

					this.imageEmbedded = true;

					return true;
			}
			
			return base.ReadAttribute( ref nv );
		}
			#endregion //ReadAttribute

			#region GetAttributes
		/// <summary>
		/// Adds the attributes (serialized to strings) for this node to the passed in StringBuilder.
		/// </summary>
		/// <param name="appendStringBuilder">StringBuilder instance that attributes (serialized to strings) will be added to</param>
		public override void GetAttributes( StringBuilder appendStringBuilder )
		{
			base.GetAttributes( appendStringBuilder );

			// An embedded node writes only the data attribute, and nothing at all when it has no
			// image. src is written only for images that are not embedded.
			if ( this.ImageEmbedded )
			{
				if ( null != this.Image )
					Parser.AppendAttribute( appendStringBuilder, NodeImage.ATTRIBUTE_SRC_EMBEDDED, Parser.EncodeImage( this.Image ) );
			}	    
			else
			{
                Parser.AppendAttribute(appendStringBuilder, NodeImage.ATTRIBUTE_SRC, this.imageURI);
			}
			
			Parser.AppendAttribute( appendStringBuilder, NodeImage.ATTRIBUTE_ALT, this.altText );

			if ( DefaultableBoolean.Default != this.Shadow )
				Parser.AppendAttribute( appendStringBuilder, NodeImage.ATTRIBUTE_SHADOW, Parser.ToString( this.Shadow ) );
		}
			#endregion //GetAttributes

			#region ResolveSelfAppearance
		/// <summary>
		/// Fills in the appearance properties specified for the node that are currently not set and are still
		/// relevant to what the inheritance effects.
		/// </summary>
		/// <param name="appData">This gets all the appearance data filled in.</param>
		/// <param name="info">Information on the appearance properties needed, the default appearances and infra-structure for loop elimination</param>
		protected override void ResolveSelfAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info )
		{
			// Images claim the bold font flag for themselves, so outer nodes cannot set bold for
			// them.
			if ( 0 != ( AppearancePropFlags.FontBold & info.flags ) )
			{
				appData.FontData.Bold = DefaultableBoolean.True;

				info.flags = info.flags ^ AppearancePropFlags.FontBold;
			}
			
			// Allow the base class to take over.
			//
			base.ResolveSelfAppearance( ref appData, ref info );
		}

			#endregion //ResolveSelfAppearance

			#region CreateUIElement
		/// <summary>
		/// Called by layout engine when the element is logically positioned in the node hierarchy but locations of child elements have not been calculated.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="item"></param>
		public override void CreateUIElement( ref PositionElementsInfo info, ItemBase item )
		{
			Rectangle r = new Rectangle( 0, 0, item.size.Width, item.size.Height );
			StyleInfo.AdjustForMargins( ref r, this, false );

			// With no room left after margins, no element is created and item.Elem is left unset.
			if ( r.Width <= 0 || r.Height <= 0 )
			{
				return;
			}

			ImageSectionUIElement e = item.ContainerElemInfo.ExtractOldElem( typeof( ImageSectionUIElement ), this ) as ImageSectionUIElement;
			if ( null == e )
				e = new ImageSectionUIElement( item.ContainerElemInfo.ContainerElem );

			e.Initialize( this );
			e.Rect = r;
			item.Elem = e;

			FormattedTextEditInfo editInfo = info.Cache.EditInfo;
			if ( null != editInfo )
				e.CaretRange = new FormattedTextEditInfo.Range( 0, this.PrefixCaretPositionCount );
		}
			#endregion //CreateUIElement

			#region PositionSelf
		/// <summary>
		/// Called to position the node itself by allocating and arranging its children.
		/// </summary>
		/// <param name="info"></param>
		protected override void PositionSelf( ref PositionElementsInfo info )
		{
			StyleInfo s = this.StyleIfAllocated;

			// Get the image first and use its size as the size of the element. Then we let StyleInfo.CalcSizeHelper
			// take care of min-width, max-width etc...
			// GetCachedImage checks the imageRetrievalFailedLastTime flag and makes sure that when that is true the
			// attempt is not made to retrieve the image again.
			//
			Image img = this.GetCachedImage( info.Cache );
			// An image that is missing or failed to load sizes to zero, unless the style supplies
			// a width or height.
			Size availableSize = null != img ? img.Size : Size.Empty;
			if (  null != s )
				availableSize = s.CalcSizeHelper( availableSize, ref info );

			Size sz = availableSize;
			StyleInfo.AdjustForMarginsBorderAndPadding( ref sz, this, true );

			LineItem li = new LineItem( this, sz, null, ref info );

			info.AddLineItem( li );
		}
			#endregion //PositionSelf

		#endregion Base class overrides

		#region Methods

		#region CachedImage

		// Retrieves the image from the image URI unless it is already cached or the
		// last retrieval attempt failed.
		//
		private Image GetCachedImage( PositionElementsCache cache )
		{
			// Loads from the URI only when nothing is cached, a URI is set, and the last attempt
			// did not fail. A failure sets the flag, so a missing resource is not looked up on
			// every layout pass. The flag is reset when Image or ImageURI changes.
			if ( null == this.cachedImage && null != this.imageURI && this.imageURI.Length > 0 
				&& !this.imageRetrievalFailedLastTime )
			{
				System.Exception exc;
				this.cachedImage = FormattedTextUtils.ImageFromURI( cache.Owner, this.imageURI, out exc );

				this.imageRetrievalFailedLastTime = null == this.cachedImage;
			}

			return cachedImage;
		}

		#endregion //CachedImage

		#endregion Methods

		#region Internal properties  

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = "img";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_SRC = "src";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_SRC_EMBEDDED = "data";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_ALIGN = "align";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_ALT = "alt";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_BORDER = "border";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_WIDTH = "width";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_HEIGHT = "height";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_HSPACE = "hspace";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_VSPACE = "vspace";

		/// <summary>
		/// XML element attribute name for node instances of this class.
		/// </summary>
		internal const string ATTRIBUTE_SHADOW = "shadow";

		#endregion Internal properties  
	}
}
