using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Shared;

namespace Infragistics.Win.FormattedLinkLabel
{
	#region ParsedFormattedTextValue Class

	/// <summary>
	/// Provides an interface to a parsed formatted text value.
	/// </summary>
	[TypeConverter(typeof(ParsedFormattedTextValue.TypeConverter))]
	public class ParsedFormattedTextValue
	{
		/// <summary>
		/// Set once by a constructor and never reassigned; the private constructor rejects null,
		/// and the public one throws when parsing yields no root, so RootNode is never null.
		/// </summary>
		private NodeRoot rootNode = null;

		/// <summary>
		/// Constructs a new ParsedFormattedTextValue instance.
		/// </summary>
		/// <param name="formattedText">Formatted text that uses HTML-like tags for formatting, see remarks for acceptable tags.</param>
		/// <exception cref="ArgumentException"></exception>
		/// <remarks>
		/// <para class="body">
		/// Text that contains tags are formatted text values.  There are a number of available tags that can be used to render values
		/// rich text values, that is, text with italic, underline, bold, color options or even containing images and hyperlinks. 
		/// You can use this tagged, or formatted, text in any cell regardless of whether it has been initialized to a simple non
		/// multi-line edit style.
		/// </para>
		/// <para class="body">
		/// <b>Supported Tags:</b><br/>
		/// <blockquote><b>A</b> - Anchor text used to turn text or an image into a hyperlink.</blockquote><br/>
		/// <blockquote><b>B</b> - Renders contained text as bold.</blockquote><br/>
		/// <blockquote><b>BR</b> - Notes a line break.</blockquote><br/>
		/// <blockquote><b>FONT</b> - Allows identification of font coloring.</blockquote><br/>
		/// <blockquote><b>I</b> - Renders contained text as italic.</blockquote><br/>
		/// <blockquote><b>IMG</b> - Lookup and insert image into text.</blockquote><br/>
		/// <blockquote><b>S</b> - Renders contained text with a strike through.</blockquote><br/>
		/// <blockquote><b>U</b> - Renders contained text with an underline.</blockquote><br/>
		/// </para>
		/// <para class="body">
		/// <b>An Example:</b><br/>
		/// <code>&lt;Font R=&quot;0&quot; G=&quot;0&quot; B=&quot;CC&quot;&gt;CLICK HERE&lt;/Font&gt; to go to the &lt;B&gt;&lt;I&gt;absolutely wonderful&lt;/I&gt;&lt;/B&gt; site.</code><br/>
		/// <br/>
		/// <blockquote>That will render results in a cell with the text <font color="#0000CC">CLICK HERE</font> to go to the <b><i>absolutely wonderful</i></b> site.</blockquote><br/>
		/// <br/>
		/// </para>
		/// </remarks>
		public ParsedFormattedTextValue(string formattedText)
		{
			// Parser.Parse may return null for text it cannot parse; that case becomes an
			// ArgumentException here rather than leaving a null root.
			this.rootNode = Parser.Parse(formattedText);

			if (this.rootNode == null)
				throw new ArgumentException("Specified formatted text is not in correct format.", "formattedText");

		}

		/// <summary>
		/// Wraps an already built tree without parsing, which AutoDetectAndParse and Clone use; the
		/// tree is held as given, so the caller must not share it elsewhere.
		/// </summary>
		private ParsedFormattedTextValue(NodeRoot rootNode)
		{
			if (rootNode == null)
				throw new ArgumentNullException();

			this.rootNode = rootNode;
		}

		#region enum ValueType

		/// <summary>
		/// Used with <see cref="ParsedFormattedTextValue.Parse(object, ValueType, out Exception)" /> to specify how the object should be interpreted.
		/// </summary>
		public enum ValueType
		{
			/// <summary>
			/// Specifies that the ParsedFormattedTextValue should examine the object.
			/// </summary>
			/// <remarks>
			/// <para class="body">
			/// When using AutoDetect, the returned parsed instance will be determined by what the raw value looks like:
			/// <list type="number">
			/// <item><description> 
			/// If the value is a parsed instance then the source object is returned.
			/// </description></item>
			/// <item><description>
			/// If the value is a <see cref="Uri"/> then it is converted to a string and processed by the URL rule below except that the raw string is guaranteed to be a valid URL string.
			/// </description></item>
			/// <item><description>
			/// Otherwise the value is treated as a string.
			/// </description></item>
			/// </list>
			/// If the type is treated as a string the parsing continues as follows:
			/// <list type="number">
			/// <item><description> 
			/// If the string contains tags which are used to denote text that is formatted a formatted text value is returned.
			/// </description></item>
			/// <item><description> 
			/// If the string is a valid URL, a NodeAnchor instance is created for the entire string, where the HRef property is set to the string and a
			/// single child n NodeText instance is created whose text matches the url string which is added as a child of the NodeAnchor instance.
			/// </description></item>
			/// <item><description>
			/// Otherwise a NodeText instance is created for each line of text (as delineated by the CRLF characters) that is added to a NodeRoot
			/// instance with a NodeBreakLine instance between the NodeText instances.
			/// </description></item>
			/// </list>
			/// </para>
			/// </remarks>
			AutoDetect = 0,

			/// <summary>
			/// Raw, use source object as value.
			/// </summary>
			/// <remarks>
			/// <para class="body">
			/// The object will be converted to a string using ToString() and a NodeText instance will be created for each line of text 
			/// (as delineated by the CRLF characters) that is added to a NodeRoot instance with a NodeBreakLine instance between the NodeText instances.
			/// </para>
			/// </remarks>
			Raw = 1,

			/// <summary>
			/// A URL string.
			/// </summary>
			/// <remarks>
			/// <para class="body">
			/// The object will be converted to a string using ToString(), a NodeAnchor instance is created for the entire string, where the HRef property is set to the string and a
			/// single child n NodeText instance is created whose text matches the url string which is added as a child of the NodeAnchor instance.
			/// </para>
			/// </remarks>
			URL = 2,

			/// <summary>
			/// Formatted text.
			/// </summary>
			/// <remarks>
			/// <para class="body">
			/// The object will be converted to a string using ToString() which is treated as a Formatted Text string for parsing.  If successful, a
			/// parsed instance is created from the string, otherwise an exception is thrown.
			/// </para>
			/// </remarks>
			FormattedText = 3
		};

		#endregion // enum ValueType

		#region static Members

		/// <summary>
		/// Any TreatValueAs member other than FormattedText or URL maps to AutoDetect, so there is
		/// no mapping to Raw from this enum.
		/// </summary>
		internal static ValueType ToValueType(TreatValueAs treatValueAs)
		{
			switch (treatValueAs)
			{
				case TreatValueAs.FormattedText:
					return ValueType.FormattedText;

				case TreatValueAs.URL:
					return ValueType.URL;

				default:
					return ValueType.AutoDetect;
			}
		}

		/// <summary>
		/// Order of checks: an existing parsed instance, then a Uri, then tagged text, then a URL
		/// string, and finally plain lines. Raw skips every detection branch and falls straight to
		/// splitting lines. A null or empty value always yields an empty NodeRoot rather than null,
		/// unless an earlier branch returned.
		/// </summary>
		private static ParsedFormattedTextValue AutoDetectAndParse(object value, ValueType valueType, out Exception error)
		{
			error = null;

			// allow it to be a tagged value too
			ParsedFormattedTextValue rawAsTagValue = value as ParsedFormattedTextValue;

			// An instance that is already parsed is returned as is, not cloned, so the caller and
			// the source share one node tree.
			if (rawAsTagValue != null)
				return rawAsTagValue;

			#region handle URI object

			if (ValueType.AutoDetect == valueType || ValueType.URL == valueType)
			{
				if (value is Uri)
				{
					Uri uri = (Uri)value;
					// A Uri is re-entered as its string with ValueType.URL, so it becomes an
					// anchor without passing the Uri constructor test again.
					return AutoDetectAndParse(uri.ToString(), ValueType.URL, out error);
				}
			}

			#endregion // handle URI object

			string currValue = GetAsString(value);

			if (currValue != null && currValue.Length > 0)
			{
				if (ValueType.AutoDetect == valueType || ValueType.FormattedText == valueType)
				{
					// With FormattedText the parse is always attempted; with AutoDetect only when
					// the opening-tag pattern below matches.
					bool tryToParse = ValueType.FormattedText == valueType;

					#region auto detect formatted text

					// if we're auto-detecting, see if it looks like tagged text
					if (ValueType.AutoDetect == valueType)
					{
						#region Build_Parsed_String_As_Formatted_Text
						// look for an opening tag
						Regex regex2 = new Regex(@"\<[a-zA-Z].*\>",
							RegexOptions.Singleline
							);

						// Singleline lets '.' span newlines, so a '<' followed by a letter on one
						// line and any later '>' counts as a tag. For example "a <b\nc> d"
						// matches, while "1 < 2 > 0" does not, because a digit follows the '<'.
						if (regex2.IsMatch(currValue))
						{
							tryToParse = true;
						}
						#endregion // Build_Parsed_String_As_Formatted_Text
					}

					#endregion // auto detect formatted text

					if (tryToParse)
					{
						ParsedFormattedTextValue parsed = ParseFormattedText(currValue, out error);

						// A successful parse or a reported error ends the method; error is set
						// whenever parsed is null, so a failed FormattedText parse returns null
						// with the error and never falls back to a URL or plain text.
						if (parsed != null || error != null)
							return parsed;
					}
				}
				
				if (ValueType.AutoDetect == valueType || ValueType.URL == valueType)
				{
					bool isUrl = ValueType.URL == valueType;

					#region Auto Detect URL

					if (ValueType.AutoDetect == valueType)
					{
						try
						{
							// try to create a URL from it
							Uri uri = new Uri(currValue);
							// Any string the Uri constructor accepts as absolute counts as a URL;
							// any exception it throws just means "not a URL" and falls through to
							// plain lines.
							isUrl = true;
						}
						catch
						{
						}
					}
					#endregion // Auto Detect URL

					if (isUrl)
					{
						// create a new node
						NodeAnchor nodeAnchor = new NodeAnchor();
						// The whole string becomes both the HRef and the only visible text of the
						// anchor.
						nodeAnchor.HRef = currValue;						
						nodeAnchor.AddChildNode(new NodeText(currValue));

						NodeRoot nodeRoot = new NodeRoot();
						nodeRoot.AddChildNode(nodeAnchor);

						return new ParsedFormattedTextValue(nodeRoot);
					}
				}
			}

			// A Raw value, a non-URL string, or a null or empty value all end up here; null or
			// empty yields a root with no children.
			NodeRoot rootNode = new NodeRoot();

			#region Split By CRLF

			if (null != currValue && currValue.Length > 0)
			{
				// Splitting on '\r' and '\n' separately turns "a\r\nb" into "a", "", "b". The
				// empty entry is skipped below, so one CRLF gives a single break.
				string[] lines = currValue.Split(new char[] { '\r', '\n' });

				// String.Split never returns null, so this fallback does not run; the array always
				// has at least one element.
				if (null == lines)
				{
					lines = new string[] { currValue };
				}

				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i];

					// Empty lines add neither text nor a break, so blank lines collapse. For
					// "a\n\nb" the result is text "a", break, text "b".
					if (line != null && line.Length > 0)
					{
						rootNode.AddChildNode(new NodeText(line));

						// The break is added only after non-empty text that is not the last array
						// entry, so "a\n" also ends with a trailing break after "a".
						if (i + 1 < lines.Length)
						{
							rootNode.AddChildNode(new NodeBreakLine());
						}
					}
				}
			}

			#endregion Split By CRLF

			return new ParsedFormattedTextValue(rootNode);
		}

		/// <summary>
		/// Never throws: failures come back as null with error set, either to the parser's
		/// exception or to a generic one when Parse returned null.
		/// </summary>
		internal static ParsedFormattedTextValue ParseFormattedText(string formattedText, out Exception error)
		{
			error = null;

			try
			{
				NodeRoot rootNode = Parser.Parse(formattedText);

				if (null != rootNode)
				{
					return new ParsedFormattedTextValue(rootNode);
				}
				else
				{
					error = new Exception("Unknown error.");
				}


			}
			catch (Exception exc)
			{
				error = exc;
			}

			return null;
		}

		/// <summary>
		/// Parses a specified value and returns a new ParsedFormattedTextValue instance.
		/// </summary>
		/// <param name="value">Value to parse</param>
		/// <param name="valueType">
		/// Must be one of the following:
		/// <list type="table">
		/// <listheader>
		/// <term>Value</term>
		/// <description>Description</description>
		/// </listheader>
		/// <item><term>AutoDetect</term><description>Specifies that the ParsedFormattedTextValue should examine the object.</description></item>
		/// <item><term>Raw</term><description>Raw, use source object as value.</description></item>
		/// <item><term>URL</term><description>The source object is a URL string.</description></item>
		/// <item><term>FormattedText</term><description>The source object is a formatted text, rich text, string.</description></item>
		/// </list>
		/// </param>
		/// <param name="error">An output parameter that will contain an exception of the parse failed; otherwise it will be null</param>
		/// <returns>Either a new ParsedFormattedTextValue instance or null when an error occurs parsing the value.</returns>
		/// <remarks>
		/// <para class="body">
		/// If an error occurs during the parsing of the formatted text, the procedure can return a non-null value for the <i><b>error</b></i>
		/// parameter which will contain the exception.  <b>Returning a null value for Parse, does not guarantee that there is an exception.</b><br/>
		/// Other exceptions can be raised when a value is parsed as a URL, for example:
		/// <list type="number">
		/// <item><description> 
		/// If a value is unable to be resolved to a URL an exception is thrown.
		/// </description></item>
		/// <item><description> 
		/// If a value is an image that is the target of an anchor, and the image cannot be
		/// obtained for any reason, an exception is thrown.  <b>Please note that if the image cannot be
		/// obtained as part of a value that is not the target of an anchor, no exception will be thrown 
        /// and an image will not be visible in the value.</b>
		/// </description></item>
		/// </list>
		/// </para>
		/// </remarks>
		public static ParsedFormattedTextValue Parse(object value, ValueType valueType, out Exception error)
		{
			// Null is returned only together with a non-null error from the formatted-text branch;
			// every other path returns a tree.
			return AutoDetectAndParse(value, valueType, out error);
		}

		#endregion // static Members

		#region Methods

		/// <summary>
		/// Returns the string representation of all nodes
		/// </summary>
		public string GetText(bool withoutFormatting)
		{
			return this.RootNode.GetText(withoutFormatting);
		}

		#endregion Methods

		#region Properties

		internal NodeRoot RootNode
		{
			get
			{
				return this.rootNode;
			}
		}

		public override string ToString()
		{
			return this.GetText(false);
		}

		#endregion Properties

		#region Internal methods

		/// <summary>
		/// Deep copy through CloneSubtree, so changes to the clone's nodes do not touch this
		/// instance's tree.
		/// </summary>
		internal ParsedFormattedTextValue Clone()
		{
			NodeRoot cloneNodeRoot = (NodeRoot)this.RootNode.CloneSubtree();

			ParsedFormattedTextValue clone = new ParsedFormattedTextValue(cloneNodeRoot);
			return clone;
		}

		#endregion Internal methods

		#region Statics

		/// <summary>
		/// Returns an image with the specified URI or null if the URI cannot be resolved.
		/// </summary>
		/// <param name="imageURI">The URI of the image object</param>
		/// <param name="error">An output parameter that will contain an exception of the parse failed; otherwise it will be null</param>
		/// <returns>An image or null if the error is set or cannot be resolved</returns>
		public static Image ImageFromURI(string imageURI, out Exception error)
		{
			return FormattedTextUtils.ImageFromURI(imageURI, out error, null);
		}

		/// <summary>
		/// Calculates and returns the size needed.
		/// </summary>
		/// <param name="graphics">The graphics object to use for measuring</param>
		/// <param name="baseFont">The font to use if no other is specified</param>
		/// <param name="defaultAppearance">The default appearance to use when no value is specified</param>
		/// <param name="widthConstraint">The maximum width allowed</param>
		/// <returns>The size needed</returns>
		public Size CalcSize(Graphics graphics, Font baseFont, ref AppearanceData defaultAppearance, int widthConstraint)
		{
			// DefaultableBoolean.Default leaves the wrapping decision to the root node's measuring
			// logic.
			return this.CalcSize(graphics, baseFont, ref defaultAppearance, widthConstraint, DefaultableBoolean.Default);
		}

		/// <summary>
		/// Calculates and returns the size needed.
		/// </summary>
		/// <param name="graphics">The graphics object to use for measuring</param>
		/// <param name="baseFont">The font to use if no other is specified</param>
		/// <param name="defaultAppearance">The default appearance to use when no value is specified</param>
		/// <param name="widthConstraint">The maximum width allowed</param>
		/// <param name="wrapText">Controls how wrapping, if any, is applied</param>
		/// <returns>The size needed</returns>
		public Size CalcSize(Graphics graphics, Font baseFont, ref AppearanceData defaultAppearance, int widthConstraint, DefaultableBoolean wrapText)
		{
			// The adapter copies defaultAppearance at construction, so measuring never writes back
			// through the ref parameter.
			IFormattedLinkLabelOwner linkLabelOwner = new ParsedFormattedTextValue.CalcSizeOwner(baseFont, ref defaultAppearance, wrapText);
			return this.RootNode.CalcSize(linkLabelOwner, graphics, widthConstraint);
		}

		/// <summary>
		/// Calculates and returns the size needed.
		/// </summary>
		/// <param name="control">The control over which the text will be drawn</param>
		/// <param name="defaultAppearance">The default appearance to use when no value is specified</param>
		/// <param name="widthConstraint">The maximum width allowed</param>
		/// <returns>The size needed</returns>
		public Size CalcSize(System.Windows.Forms.Control control, ref AppearanceData defaultAppearance, int widthConstraint)
		{
			return this.CalcSize(control, ref defaultAppearance, widthConstraint, DefaultableBoolean.Default);
		}

		/// <summary>
		/// Calculates and returns the size needed.
		/// </summary>
		/// <param name="control">The control over which the text will be drawn</param>
		/// <param name="defaultAppearance">The default appearance to use when no value is specified</param>
		/// <param name="widthConstraint">The maximum width allowed</param>
		/// <param name="wrapText">Controls how wrapping, if any, is applied</param>
		/// <returns>The size needed</returns>
		public Size CalcSize(System.Windows.Forms.Control control, ref AppearanceData defaultAppearance, int widthConstraint, DefaultableBoolean wrapText)
		{
			// The cached graphics must be released even if measuring throws, hence the finally
			// block.
			Graphics graphics = DrawUtility.GetCachedGraphics(control);

			try
			{
				return this.CalcSize(graphics, control.Font, ref defaultAppearance, widthConstraint, wrapText);
			}
			finally
			{
				DrawUtility.ReleaseCachedGraphics(graphics);
			}
		}

		#endregion //Statics

		#region Helper methods

		private static string GetAsString(object value)
		{
			if (value == null)
			{
				return null;
			}
			else
			{
				return value.ToString();
			}
		}

		#endregion //Helper methods

		#region Types

		#region TypeConverter

		/// <summary>
		/// Converts instances of <see cref="ParsedFormattedTextValue"/> between string and InstanceDescriptor instances/>.
		/// </summary>
		public class TypeConverter : System.ComponentModel.TypeConverter
		{
			#region ConvertTo

			/// <summary>
			/// Determines if conversion to a specific type is supported.
			/// </summary>
			/// <param name="context">The component model host context</param>
			/// <param name="destinationType">The destination type to convert to</param>
			/// <returns>True if the type can be converted</returns>
			/// <remarks>
			/// <para class="body">
			/// This method overrides <see cref="System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext,Type)"/>.
			/// </para>
			/// </remarks>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// InstanceDescriptor support lets a designer serialize a value as a call to the
				// public string constructor.
				if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType ||
					typeof(string) == destinationType)
				{
					return true;
				}

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts an instance of a <see cref="ParsedFormattedTextValue"/> to a specific type.
			/// </summary>
			/// <param name="context">The component model host context</param>
			/// <param name="culture">The culture to use</param>
			/// <param name="value">The value to convert</param>
			/// <param name="destinationType">The destination type to convert to</param>
			/// <returns>The converted value</returns>
			/// <remarks>
			/// <para class="body">
			/// This method overrides <see cref="System.ComponentModel.TypeConverter.ConvertTo(ITypeDescriptorContext,System.Globalization.CultureInfo,Object,Type)"/>.
			/// </para>
			/// </remarks>
			/// <exception cref="ArgumentNullException">
			/// <para><i>destinationType</i> is null.</para>
			/// </exception>
			/// <exception cref="NotSupportedException">
			/// <para>A conversion from the type of <i>value</i> to <i>destinationType</i> isn't supported.</para>
			/// </exception>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (null == destinationType)
				{
                    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));
				}

				if (value is ParsedFormattedTextValue)
				{
					ParsedFormattedTextValue parsedTextValue = value as ParsedFormattedTextValue;

					if (typeof(string) == destinationType)
					{
						return parsedTextValue.ToString();
					}
					else if (typeof(InstanceDescriptor) == destinationType)
					{
						// The descriptor recreates the value from ToString(), meaning
						// GetText(false), the formatted text; that text has to parse back through
						// the public constructor for round-trips to work.
						ConstructorInfo constructorInfo = typeof(ParsedFormattedTextValue).GetConstructor(new Type[] { typeof(string) });

						if (null != constructorInfo)
							return new InstanceDescriptor(constructorInfo, new object[] { parsedTextValue.ToString() }, true);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion // ConvertTo

			#region ConvertFrom

			/// <summary>
			/// Determines if conversion from a specific type is supported.
			/// </summary>
			/// <param name="context">The component model host context</param>
			/// <param name="sourceType">The source type to convert from</param>
			/// <returns>True if the type can be converted</returns>
			/// <remarks>
			/// <para class="body">
			/// This method overrides <see cref="System.ComponentModel.TypeConverter.CanConvertFrom(ITypeDescriptorContext,Type)"/>.
			/// </para>
			/// </remarks>
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (typeof(string) == sourceType)
				{
					return true;
				}

				return base.CanConvertFrom(context, sourceType);
			}

			/// <summary>
			/// Converts value from a specific type.
			/// </summary>
			/// <param name="context">The component model host context</param>
			/// <param name="culture">The culture to use</param>
			/// <param name="value">The value to convert</param>
			/// <returns>The converted value</returns>
			/// <remarks>
			/// <para class="body">
			/// This conversion only supports converting string values.
			/// </para>
			/// <para class="body"> 
			/// This method overrides <see cref="System.ComponentModel.TypeConverter.ConvertFrom(ITypeDescriptorContext,System.Globalization.CultureInfo,Object)"/>.
			/// </para>
			/// </remarks>
			/// <exception cref="ArgumentException">
			/// <para>The conversion failed, e.g. when when <i>value</i> is a string and 
			/// the value cannot be parsed as Formatted Text.</para>
			/// </exception>
			/// <exception cref="NotSupportedException">
			/// <para><i>value</i> isn't null or a 'String' and the type of <i>value</i> is not supported.</para>
			/// </exception>
			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				// A null value becomes an instance parsed from an empty string; whether that
				// parses depends on Parser.Parse, and if it fails the constructor throws
				// ArgumentException.
				if (value is string)
					return new ParsedFormattedTextValue((string)value);
				else
					if (value == null)
						return new ParsedFormattedTextValue(string.Empty);

				return base.ConvertFrom(context, culture, value);
			}

			#endregion // ConvertFrom
		}

		#endregion // TypeConverter

		#region LinkLabelOwnerAdapter

		/// <summary>
		/// Base owner with inert defaults: links are off, nothing counts as visited, clicks are
		/// ignored, and there is no image cache or base URL. Subclasses need only supply BaseFont.
		/// </summary>
		internal abstract class LinkLabelOwnerAdapter : IFormattedLinkLabelOwner
		{
			public virtual void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info) { }
			public virtual void OnLinkClicked(NodeAnchor node) { }
			public virtual bool IsLinkVisited(NodeAnchor node) { return false; }

			#region BaseFont

			/// <summary>
			/// Returns the base font
			/// </summary>
			public abstract Font BaseFont
			{
				get;
			}

			#endregion // BaseFont

			#region IsEnabled

			/// <summary>
			/// Returns true if the element is enabled; otherwise returns false.
			/// </summary>
			public virtual bool IsEnabled
			{
				get
				{
					return true;;
				}
			}

			#endregion // IsEnabled

			#region AreLinksSupported

			/// <summary>
			/// Returns true if links are supported otherwise returns false.
			/// </summary>
			public virtual bool AreLinksSupported
			{
				get
				{
					return false;
				}
			}

			#endregion // AreLinksSupported

			#region ImageCache
			/// <summary>
			/// Returns the cache in which recently used images are kept.
			/// </summary>
			public virtual ImageCache ImageCache
			{
				get
				{
					return null;
				}
			}
			#endregion ImageCache
		
			#region WrapText

			/// <summary>
			/// Returns a tri-state enumeration which indicates whether the contained text will be 
			/// wrapped when its size exceeds the bounds.
			/// </summary>
			public virtual DefaultableBoolean WrapText
			{
				get
				{
					return DefaultableBoolean.Default;
				}
			}

			#endregion WrapText
		
			#region BaseURL

			/// <summary>
			/// Returns the base URL to resolve relative URLs
			/// </summary>
			public virtual string BaseURL
			{
				get
				{
					return null;
				}
			}

			#endregion BaseURL
		}
		
		#endregion LinkLabelOwnerAdapter

		#region CalcSizeOwner

		/// <summary>
		/// Owner used only for measuring, without a UI element: it supplies the caller's font, wrap
		/// setting and a snapshot of the default appearance.
		/// </summary>
		internal class CalcSizeOwner : LinkLabelOwnerAdapter
		{
			private Font baseFont;
			private AppearanceData defaultAppearance;
			private DefaultableBoolean wrapText;

			internal CalcSizeOwner(Font baseFont, ref AppearanceData defaultAppearance, DefaultableBoolean wrapText)
			{
				this.defaultAppearance = defaultAppearance;
				this.baseFont = baseFont;
				this.wrapText = wrapText;
			}

			#region Overrides

			public override Font BaseFont
			{
				get
				{
					return this.baseFont;
				}
			}

			public override void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
			{
				// Only the Default context is resolved; in every other context the appearance is
				// left untouched.
				if (info.context != ResolveAppearanceContext.Context.None)
					return;

				// Merge fills only the properties still flagged in info.flags, so values the nodes
				// already set take precedence over the default appearance.
				AppearanceData.Merge(ref appData, ref this.defaultAppearance, ref info.flags);
			}

			public override DefaultableBoolean WrapText
			{
				get
				{
					return this.wrapText; 
				}
			}

			#endregion Overrides
		}
		
		#endregion CalcSizeOwner

		#endregion // Types
	}

	#endregion // ParsedFormattedTextValue Class
}
