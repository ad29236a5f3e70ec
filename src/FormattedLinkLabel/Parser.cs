/*
 * Turns a markup string into a tree of formatting nodes, and supplies the string helpers that the
 * node classes use when they read and write that markup. The static Parse creates a one-off
 * instance and reads the text as an XML element fragment. Each non-empty element becomes a typed
 * node from CreateNode and serves as the current parent until its end tag. Text runs become
 * NodeText children, and entity references are looked up in the entities table. The reader and the
 * root are per-instance state that CreateNode and the read loop share. The other static methods
 * handle whitespace tests and splitting, attribute and style output, entity escaping, lenient
 * number and enum parsing, and lowercasing.
 */
#region Using directives


using System;
using System.Xml;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Globalization;
using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
    #region class Parser

	/// <summary>
	/// This class wraps the XmlTextReader.
	/// </summary>
    internal class Parser
    {
        #region Constants

        internal const string VALUE_POSTFIX_POINT = "pt";
        internal const string VALUE_POSTFIX_PIXEL = "px";
        internal const string VALUE_POSTFIX_PERCENT = "%";
        internal const string SPACE = " ";
        /// <summary>
        /// Used by AppendAttribute to wrap values and by TrimQuotes as one of the two accepted
        /// quote pairs.
        /// </summary>
        internal const char DOUBLE_QUOTE = '"';
        /// <summary>
        /// Compared case-sensitively with the reader's entity name in Parse to choose a run-length
        /// space node instead of a text node.
        /// </summary>
        internal const string NBSP = "nbsp";
        internal const string EDSP = "edsp";

        #endregion // Constants

        #region Private Variables

        /// <summary>
        /// Created fresh at the start of each Parse and returned even when the document is empty,
        /// so callers get a root, not null.
        /// </summary>
        private NodeRoot root = null;
        private string document = null;
        /// <summary>
        /// Live only during Parse; CreateNode reads the element the reader is currently on, so it
        /// is meaningful only when called from inside the read loop.
        /// </summary>
        private XmlTextReader rr = null;

        #endregion // Private Variables

        #region Constructor

        /// <summary>
        /// Private, so instances exist only inside the static Parse; each instance parses exactly
        /// one document.
        /// </summary>
        private Parser( string document )
        {
            this.document = document;
        }

        #endregion // Constructor

        #region Operators

        /// <summary>
        /// Invariant culture, used by ToLower so lowercasing does not change with the user's
        /// locale.
        /// </summary>
        internal static CultureInfo CultureInfo
        {
            get { return CultureInfo.InvariantCulture; }
        }

        internal static string NEW_LINE
        {
            get { return Environment.NewLine; }
        }

        #endregion // Operators 

        #region Methods

        /// <summary>
        /// Builds a throwaway parser, runs the instance Parse, and hands back its root; a null or
        /// empty document yields an empty NodeRoot.
        /// </summary>
        internal static NodeRoot Parse( string document )
        {
            Parser p = new Parser( document );

            p.Parse();

            return p.root;
        }

        /// <summary>
        /// Collapses every run of whitespace to one plain space, keeping leading and trailing runs
        /// as a single space rather than trimming them. Example "a\t\tb": the tab at 1 starts the
        /// builder with "a" and is appended as ' ', the tab at 2 is skipped, and 'b' is appended,
        /// giving "a b". For "a  b" the first space needs no change, so the builder only starts at
        /// the second space and copies "a ". When no change is needed, the original instance is
        /// returned.
        /// </summary>
        private static string NormalizeString(string str)
        {
            StringBuilder sb = null;

            bool fp = false;

            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];

                bool isWs = IsWhiteSpace(c);

                if (isWs)
                {
                    if (fp || !(c.Equals(' ')))
                    {
                        if (sb == null)
                        {
                            // The builder is created lazily, seeded with the first i characters,
                            // which are already known to be unchanged, so strings needing no
                            // change cost no allocation.
                            sb = new System.Text.StringBuilder(str, 0, i, str.Length - 1);
                        }

                        // A whitespace character right after another is dropped; fp is already
                        // true, so skipping the assignment below loses nothing.
                        if (fp)
                        {
                            continue;
                        }

                        c = ' ';
                    }
                }

                fp = isWs;

                if (sb != null)
                {
                    sb.Append(c);
                }
            }

            if (sb != null)
            {
                return sb.ToString();
            }

            return str;
        }

        /// <summary>
        /// CDATA and entity replacements pass normalize false so their spacing is kept verbatim;
        /// reader text and whitespace pass true.
        /// </summary>
        private void AddTextNode(NodeBase parentNode, string text, bool normalize)
        {
            if (normalize)
            {
                text = NormalizeString(text);
            }

            parentNode.AddChildNode(new NodeText(text));
        }


        /// <summary>
        /// entities holds name/value pairs at even/odd indexes, so the name is searched at even
        /// positions and its value returned; an unknown name returns null, which Parse treats as
        /// "drop the reference".
        /// </summary>
        internal static string FromEntityRef(string val)
        {
            for (int idx = 0; idx < entities.Length; idx += 2)
            {
                if (val == entities[idx])
                {
                    return entities[idx + 1];
                }
            }

            return null;
        }

        /// <summary>
        /// Reverse lookup over the odd (value) positions; if two names share a value, the earlier
        /// pair in the table wins.
        /// </summary>
        internal static string ToEntityRef(string val)
        {
            for (int idx = 1; idx < entities.Length; idx += 2)
            {
                if (val == entities[idx])
                {
                    return entities[idx - 1];
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces each value in the table with its "&amp;name;" form in table order. "amp" comes
        /// first, so existing ampersands are escaped before later replacements add new ones; "&lt;"
        /// becomes "&amp;lt;" and not "&amp;amp;lt;".
        /// </summary>
        internal static string EscapeText(string text, bool skipNBSP)
        {
            for (int idx = 1; idx < entities.Length; idx += 2)
            {
                // idx - 1 is the name's index, so this compares against the positions of "nbsp"
                // and "edsp" and leaves those values unescaped when skipNBSP is set.
                if ((skipNBSP == false) || (idx - 1 != NBSP_INDEX && idx - 1 != EBSP_INDEX))
                {
                    text = text.Replace(entities[idx], "&" + entities[idx - 1] + ";");
                }
            }

            return text;
        }

        /// <summary>
        /// Method which does the actual parsing
        /// </summary>
        private void Parse()
        {
            root = new NodeRoot();

            if (document == null || document.Length == 0)
            {
                return;
            }

            // Set up the reader
            rr = new XmlTextReader(document, XmlNodeType.Element, null);

            // Never resolve external resources
            rr.XmlResolver = null;

            // Set the reader to normalize the white-space
            rr.Normalization = true;

            // Don't allow whitespace to be ignored
            rr.WhitespaceHandling = WhitespaceHandling.All;

            // Tracks where new nodes attach; elements push it down, and end tags move it back to
            // the parent.
            NodeBase currentParent = root;

            // Each Read yields one node; the switch handles it, and node types not listed are
            // ignored.
            while (rr.Read())
            {
                XmlNodeType nt = rr.NodeType;

                switch (nt)
                {
                    // Text nodes
                    case XmlNodeType.CDATA:
                        // CDATA content is added as-is, so its whitespace survives, unlike
                        // ordinary text.
                        AddTextNode(currentParent, rr.Value, false);
                        break;
                    // Significant whitespace, text and whitespace nodes all become normalized
                    // text, so a newline plus indentation between tags ends up as a single space
                    // node.
                    case XmlNodeType.SignificantWhitespace:
                        AddTextNode(currentParent, rr.Value, true);
                        break;
                    case XmlNodeType.Text:
                        AddTextNode(currentParent, rr.Value, true);
                        break;
                    case XmlNodeType.Whitespace:
                        AddTextNode(currentParent, rr.Value, true);
                        break;
                    // Other
                    case XmlNodeType.EntityReference:
                        // The name comes without '&' and ';', for example "nbsp", and is looked up
                        // in the entities table.
                        string entityRefName = rr.Name;
                        string entityRefReplacement = FromEntityRef(entityRefName);
                        // Names missing from the table return null and are dropped without adding
                        // any node.
                        if (entityRefReplacement != null && entityRefReplacement.Length > 0)
                        {
                            // nbsp and edsp each get their own run-length node: consecutive
                            // references increment SpaceCount on the previous sibling instead of
                            // adding new nodes, so "&nbsp;&nbsp;" yields one node with SpaceCount
                            // 2.
                            if (NBSP == entityRefName)
                            {
                                if (currentParent.LastChildNode is NodeNBSP)
                                {
                                    NodeNBSP node = (NodeNBSP)currentParent.LastChildNode;
                                    node.SpaceCount++;
                                }
                                else
                                {
                                    NodeNBSP node = new NodeNBSP();

                                    node.SpaceCount = 1;

                                    currentParent.AddChildNode(node);
                                }
                            }

                            // An nbsp reference becomes a NodeNBSP only, not also a text node.
                            else if (EDSP == entityRefName)
                            {
                                if (currentParent.LastChildNode is NodeEditSpace)
                                {
                                    NodeEditSpace node = (NodeEditSpace)currentParent.LastChildNode;
                                    node.SpaceCount++;
                                }
                                else
                                {
                                    NodeEditSpace node = new NodeEditSpace();

                                    node.SpaceCount = 1;

                                    currentParent.AddChildNode(node);
                                }

                            }
                            else
                            {
                                // Any other known entity becomes an unnormalized text node holding
                                // its value, for example "&amp;" gives a NodeText of "&".
                                AddTextNode(currentParent, entityRefReplacement, false);
                            }
                        }
                        break;
                    case XmlNodeType.Element:
                        // CreateNode reads the tag and attributes from the reader's current
                        // element; the node is attached before it becomes the parent, so the tree
                        // links are in place for its children.
                        NodeBase newNode = CreateNode();

                        // Add the node to the curret parent
                        currentParent.AddChildNode( newNode );

                        // Set the current parent to the node we added
                        // If the empty element flag is sent than we don't want to do this.
                        if (!rr.IsEmptyElement)
                        {
                            currentParent = newNode;
                        }

                        break;
                    case XmlNodeType.EndElement:
                        // Moves back up one level; if there is no parent (an unmatched end tag at
                        // the top), the walk stays on the root instead of going null.
                        currentParent = currentParent.Parent;
                        if (currentParent == null)
                        {
                            currentParent = root;
                        }
                        break;
                    // Read does not normally stop on attributes; they are consumed in CreateNode
                    // through ReadAttributes.
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }

        private NodeBase CreateNode()
        {
            // Get the node name and apply the appropriate node type
            NodeBase node;
            // Lowercasing makes tag matching case-insensitive, so "<B>" maps to NodeBold; it uses
            // the current culture, unlike the ToLower helper below.
            string nodeName = rr.Name.ToLower();

            switch (nodeName)
            {
                case "a":      node = new NodeAnchor(); break;
                case "b":      node = new NodeBold(); break;
                case "br":     node = new NodeBreakLine(); break;
                case "em":     node = new NodeEmphasize(); break;
                case "font":   node = new NodeFont(); break;
                case "hr":     node = new NodeHR(); break;
                case "img":    node = new NodeImage(); break;
                case "i":      node = new NodeItalics(); break;
                case "p":      node = new NodeParagraph(); break;
                case "span":   node = new NodeSpan(); break;
                case "strong": node = new NodeStrong(); break;
                case "u":      node = new NodeUnderline(); break;

                // Unrecognized tags still become nodes, so their children keep their place in the
                // tree.
                default:
                    node = new NodeUnknown(); break;
            }

            if (rr.HasAttributes)
            {
                node.ReadAttributes(rr);
                // ReadAttributes may leave the reader on an attribute. Moving back to the element
                // is needed because Parse then checks IsEmptyElement, which reports false on an
                // attribute and would make an empty tag like "<br/>" swallow later siblings as
                // children.
                rr.MoveToElement();
            }

            return node;
        }

        internal static bool IsWhiteSpace(string text)
        {
            return IsWhiteSpace(text, 0, text.Length);
        }

        /// <summary>
        /// Checks that every character in [index, index + length) is whitespace; a zero length
        /// range passes vacuously, so IsWhiteSpace("") returns true.
        /// </summary>
        internal static bool IsWhiteSpace(string text, int index, int length)
        {
            int endIndex = index + length - 1;

            for (int i = index; i <= endIndex; i++)
            {
                if (!IsWhiteSpace(text, i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Null or empty text returns false rather than throwing; otherwise only the last character
        /// is tested.
        /// </summary>
        internal static bool EndsWithSpace( string text )
        {
            return text != null && text.Length > 0 && Parser.IsWhiteSpace(text, text.Length - 1);
        }

        internal static bool BeginsWithSpace( string text )
        {
            return text != null && text.Length > 0 && Parser.IsWhiteSpace(text, 0);
        }

        internal static bool IsWhiteSpace(string text, int index)
        {
            return Parser.IsWhiteSpace(text[index]);
        }

        /// <summary>
        /// Char.IsWhiteSpace also accepts tabs, line breaks and Unicode space separators, so every
        /// helper here treats those the same as a plain space.
        /// </summary>
        internal static bool IsWhiteSpace(char c)
        {
            return Char.IsWhiteSpace(c);
        }

        /// <summary>
        /// Returns the value unchanged; AppendAttribute puts the result between double quotes as it
        /// stands.
        /// </summary>
        internal static string EscapeAttributeValue(string attributeValue)
        {
            // No need to tamper w/ attribute value
            return attributeValue;
        }

        internal static string EscapeAttributeName(string attributeName)
        {
            // No need to tamper w/ attribute name
            return attributeName;
        }

        /// <summary>
        /// Defaults: an empty value is skipped and a leading space is written.
        /// </summary>
        internal static void AppendAttribute(System.Text.StringBuilder sb, string attributeName, string attributeValue)
        {
            AppendAttribute(false, sb, attributeName, attributeValue);
        }

        internal static void AppendAttribute(
            bool allowEmptyValue,
            System.Text.StringBuilder sb, string attributeName, string attributeValue)
        {
            AppendAttribute(allowEmptyValue, sb, attributeName, attributeValue, true);
        }

        internal static void AppendAttribute(
            System.Text.StringBuilder sb, string attributeName, string attributeValue, bool prependSpace)
        {
            AppendAttribute(false, sb, attributeName, attributeValue, prependSpace);
        }

        /// <summary>
        /// Writes ` name="value"`, for example (sb, "href", "x") appends ` href="x"`. An empty or
        /// null value writes nothing unless allowEmptyValue is set, in which case `name=""` is
        /// written. An empty name never writes anything.
        /// </summary>
        internal static void AppendAttribute(
            bool allowEmptyValue,
            System.Text.StringBuilder sb, string attributeName, string attributeValue, bool prependSpace)
        {
            if (attributeValue == null || attributeValue.Length == 0)
            {
                if (!allowEmptyValue)
                {
                    return;
                }
            }

            if (attributeName == null || attributeName.Length == 0)
            {
                return;
            }

            if (prependSpace)
            {
                sb.Append(' ');
            }

            sb.Append(EscapeAttributeName(attributeName));
            sb.Append('=');
            sb.Append(DOUBLE_QUOTE);
            sb.Append(EscapeAttributeValue(attributeValue));
            sb.Append(DOUBLE_QUOTE);
        }

        /// <summary>
        /// Appends "name:value;" only when both parts are non-empty, adding a space first if the
        /// builder already ends in ';'. Example: sb "color:Red;" plus ("font-size", "10pt") becomes
        /// "color:Red; font-size:10pt;".
        /// </summary>
        internal static void AppendStyleAttribute(StringBuilder sb, string name, string value)
        {
            if (name != null && name.Length > 0 && value != null && value.Length > 0)
            {
                int len = sb.Length;

                if (len > 0)
                {
                    if (';' == sb[len - 1])
                    {
                        sb.Append(' ');
                    }
                }

                sb.Append(name).Append(':').Append(value);

                sb.Append(';');
            }
        }

        /// <summary>
        /// The colour is turned into text by NodeFont.ConvertToString; if that gives null or empty,
        /// nothing is appended, following the checks in the string overload.
        /// </summary>
        internal static void AppendStyleAttribute(StringBuilder sb, string name, Color color)
        {
            string value = NodeFont.ConvertToString(color);

            AppendStyleAttribute(sb, name, value);
        }

        /// <summary>
        /// Case-sensitive string comparison.
        /// </summary>
        internal static bool StringEquals(string aa, string bb)
        {
            return StringEquals(aa, bb, false);
        }

        /// <summary>
        /// String.Compare with the current culture; equal strings give 0, and two nulls also
        /// compare equal.
        /// </summary>
        internal static bool StringEquals(string aa, string bb, bool caseInsensitive)
        {
            return (0 == String.Compare(aa, bb, caseInsensitive, CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Returns the same instance when nothing is cut off, otherwise an ordinary Substring that
        /// throws on an out-of-range start.
        /// </summary>
        internal static string Substring(string str, int startIndex)
        {
            if (startIndex == 0)
            {
                return str;
            }

            return str.Substring(startIndex);
        }

        internal static string Substring(string str, int startIndex, int length)
        {
            if (startIndex == 0 && length == str.Length)
            {
                return str;
            }

            return str.Substring(startIndex, length);
        }

        /// <summary>
        /// Clamps instead of throwing. "hello", start 3, length 10: 3+10-1 = 12 ≥ 5, so length
        /// becomes 2 and "lo" is returned. A negative start moves to 0 but keeps the length, so
        /// (-2, 3) gives "hel". A start past the end or a non-positive length gives "".
        /// </summary>
        internal static string SafeSubstring(string str, int startIndex, int length)
        {
            if (startIndex < 0)
            {
                startIndex = 0;
            }

            if (startIndex >= str.Length)
            {
                return String.Empty;
            }

            if (length <= 0)
            {
                return String.Empty;
            }

            if (startIndex + length - 1 >= str.Length)
            {
                length = str.Length - startIndex;
            }

            if (length <= 0)
            {
                return String.Empty;
            }

            return Substring(str, startIndex, length);
        }

        /// <summary>
        /// Removes one matching pair of single or double quotes: "'abc'" gives "abc" and "\"\""
        /// gives "". Mismatched or lone quotes are left in place; str must not be null.
        /// </summary>
        internal static string TrimQuotes( string str )
        {
            if ( str.Length >= 2 )
            {
                char firstChar = str[0];
                char lastChar = str[str.Length - 1];
                if ( ('\'' == firstChar &&	'\'' == lastChar) ||
                     ( DOUBLE_QUOTE == firstChar && DOUBLE_QUOTE == lastChar) )
                {
                    str = str.Substring(1, str.Length - 2);
                }
            }
            return str;
        }

        /// <summary>
        /// NumberStyles.Number with invariant info accepts a sign, surrounding whitespace and ','
        /// group separators, so "1,000" gives 1000; bad input throws.
        /// </summary>
        internal static int ParseInt(string str)
        {
            return Int32.Parse(str, NumberStyles.Number, NumberFormatInfo.InvariantInfo);
        }               

        /// <summary>
        /// Null, empty or unparsable input (for example "12px") returns defVal, because every
        /// exception is swallowed.
        /// </summary>
        internal static int ParseInt(string str, int defVal)
        {
            try
            {
                if (str != null && str.Length > 0)
                {
                    return ParseInt(str);
                }
            }
            catch
            {
            }

            return defVal;
        }

        /// <summary>
        /// Invariant format, so '.' is the decimal separator whatever the user's locale; bad input
        /// throws.
        /// </summary>
        internal static float ParseFloat(string str)
        {
            return Single.Parse( str, NumberStyles.Number, NumberFormatInfo.InvariantInfo );
        }  

        /// <summary>
        /// Case-insensitive, so "bold" matches a member named Bold; null, empty or unmatched input
        /// returns defVal.
        /// </summary>
        internal static object ParseEnumHelper(Type enumType, string val, object defVal)
        {    
            try 
            {
                if ( val != null && val.Length > 0)
                {
				    return Enum.Parse(enumType, val, true );					
                }			
            }
            catch
            {
            }
    
            return defVal;
        }

        /// <summary>
        /// Splits around every occurrence of splitBy and keeps each delimiter as its own element.
        /// "a;;b" with ";" gives ["a", ";", ";", "b"]; empty pieces between adjacent delimiters are
        /// not added. Returns null when splitBy never occurs.
        /// </summary>
        internal static string[] SplitString(string text, string splitBy)
        {
            ArrayList array = null;

            int idx = 0;
            int foundIndex;

            while ( (foundIndex = text.IndexOf(splitBy, idx) ) >= 0 )
            {
                if (array == null)
                {
                    array = new ArrayList();
                }

                if (idx < foundIndex)
                {
                    array.Add(text.Substring(idx, foundIndex - idx));
                }

                array.Add(splitBy);

                idx = foundIndex + splitBy.Length;
            }

            // The tail after the last delimiter is added only when at least one delimiter was
            // found; otherwise the method returns null rather than a one-element array.
            if (array != null)
            {
                foundIndex = text.Length;

                if (idx < foundIndex)
                {
                    array.Add(text.Substring(idx, foundIndex - idx));                    
                }
            }

            if (array == null || array.Count <= 0)
            {
                return null;
            }

            return (string[])array.ToArray(typeof(string));
        }

        /// <summary>
        /// Returns only the non-whitespace words and drops the whitespace: "  ab  c" gives ["ab",
        /// "c"]. Null, empty or all-whitespace input returns null.
        /// </summary>
        internal static string[] SplitString(string str)
        {
            if (str == null || str.Length <= 0)
            {
                return null;
            }

            // Note the initial capacity arg passed to the ctor is not the
            // maximum capacity. There is no maaximum enforced but if we pass an
            // arg to the constructor we can make this more efficient by setting the
            // capacity up front. The capacity will expand as needed
            ArrayList al = new ArrayList(4);

            int startIndex = 0;
            // Seeded from the first character so that leading whitespace is not taken as the end
            // of a word.
            bool isWs = IsWhiteSpace(str, 0);

            for (int idx = 0; idx < str.Length; idx++)
            {
                if (IsWhiteSpace(str, idx))
                {   
                    if (!isWs)
                    {
                        // Added a non-whitespace portion to the list
                        al.Add(str.Substring(startIndex, idx - startIndex));
                        startIndex = idx;
                        isWs = true;
                    }
                }
                else if (isWs)
                {
                    // This is the first non-whitespace character after having seen
                    // a whitespace character right before it.
                    startIndex = idx;
                    isWs = false;
                }
            }

            // Process the last portion
            if (!isWs)
            {
                al.Add(str.Substring(startIndex, str.Length - startIndex));
            }

            if (al.Count <= 0)
            {
                return null;
            }

            return (String[])al.ToArray(typeof(String));
        }

        /// <summary>
        /// Breaks the string around the left and right portion that is white space or tabs that could
        /// possibly be removed.
        /// </summary>
        /// <param name="text">String to be trimmed.</param>
        /// <param name="leftTrimmedOffPortion">Out Parm: the left-side substring of this string that was trimmed off(this value could possibly be null)</param>
        /// <param name="rightTrimmedOffPortion">Out Parm: the right-side substring of this string that was trimmed off(this value could possibly be null)</param>
        /// <returns>The new v-trimmed(removed from left and right){ string. If the 
        ///  new string has length 0( since it may contain nothing but tabs and spaces 
        /// )than null is returned}.</returns>
        internal static string TrimStringHelper(string text, out string leftTrimmedOffPortion, out string rightTrimmedOffPortion)
        {
            // Example "  ab \t": left becomes "  ", right becomes " \t", and "ab" is returned. An
            // all-whitespace input puts the whole text in left and returns null; an empty input
            // does the same, with left set to "".
            leftTrimmedOffPortion = rightTrimmedOffPortion = null;

            int endIndex = text.Length - 1;

            //Execute this for loop and record in startIndex the last w/s index + 1.
            int startIndex;
            for (startIndex = 0; startIndex < text.Length && Parser.IsWhiteSpace(text, startIndex); startIndex++)
            {
                ; // EMPTY For Loop
            }

			if(startIndex == text.Length)
			{
				// If the enter string is nothing but white space return just the string.
				leftTrimmedOffPortion = text;
				return null;
			}

			//Execute this for loop and record in endIndex the first w/o index - 1;
            while(endIndex > startIndex && Parser.IsWhiteSpace(text, endIndex))
            {
                endIndex--;
            }

            bool anythingTrimmed = false;

            // If chars were removed from the left-side of the string build a string which contains those chars,
            // Do the same thing for the right-side of the string.
            if (startIndex > 0)
            {
                leftTrimmedOffPortion = text.Substring(0, startIndex);
                anythingTrimmed = true;
            }

            if ((1 + endIndex) < text.Length)
            {
                rightTrimmedOffPortion = text.Substring( 1 + endIndex );
                anythingTrimmed = true;
            }

            // There were no chars removed on either the left or right hand side return the new string.
            if (!anythingTrimmed)
            {
                return text;
            }

            // (This may be the empty string "", but it is not going to be null) return the new string.
            return text.Substring(startIndex, 1 + endIndex - startIndex);
        }
               

        internal static bool ContainsSpaces(string text)
        {            
            for (int i = 0; i < text.Length; i++ )
            {
                if (Parser.IsWhiteSpace(text, i))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True only when two whitespace characters are adjacent; "a b c" gives false and "a  b"
        /// gives true.
        /// </summary>
        internal static bool ContainsMultipleConsecutiveSpaces(string text)
        {
            bool whitespaceSeen = false;
                        
            for (int i = 0; i < text.Length; i++)
            {
                if (Parser.IsWhiteSpace(text, i))
                {
                    if (whitespaceSeen)
                    {
                        return true;
                    }

                    whitespaceSeen = true;
                }
                else
                {
                    whitespaceSeen = false;
                }
            }

            return false;
        }


        /// <summary>
        /// Array form of the overload below; null means the text had no interior run of two or more
        /// whitespace characters.
        /// </summary>
        internal static string[] SplitAtMultipleConsecutiveSpaces(string text)
        {
            ArrayList list;

            SplitAtMultipleConsecutiveSpaces(text, out list);

            if (list == null)
            {
                return null;
            }

            return (string[])list.ToArray(typeof(string));            
        }

        /// <summary>
        /// Cuts the text around each run of two or more whitespace characters that is followed by a
        /// non-whitespace character, and keeps the run as its own element; single spaces stay
        /// inside pieces. "a b  c" gives ["a b", "  ", "c"], "  a" gives ["  ", "a"], and "a  b  "
        /// gives ["a", "  ", "b  "], because a trailing run is not closed by the loop.
        /// </summary>
        internal static void SplitAtMultipleConsecutiveSpaces(string text, out ArrayList list)
        {            
            int startIndex = 0;
            int wsStartIndex = -1;
            
            list = null;

            for (int i = 0; i < text.Length; i++)
            {
                if (Parser.IsWhiteSpace(text, i))
                {
                    if (wsStartIndex < 0)
                    {
                        wsStartIndex = i;
                    }
                    
                }
                else if (wsStartIndex >= 0)
                {
                    int wsLength = (i - wsStartIndex);

                    if (wsLength > 1)
                    {
                        if (list == null)
                        {
                            list = new System.Collections.ArrayList();
                        }

                        // Skips the empty piece when a run starts right where the previous piece
                        // ended, for example at the start of the text.
                        if (startIndex < wsStartIndex)
                        {
                            list.Add(text.Substring(startIndex, wsStartIndex - startIndex));
                        }

                        list.Add(text.Substring(wsStartIndex, wsLength));

                        startIndex = i;
                    }

                    wsStartIndex = -1;
                }
            }

            if (list != null)
            {
                list.Add(text.Substring(startIndex));
            }
        }

        internal static string ToString(Enum val)
        {
            return val.ToString();
        }

        internal static string EncodeImage(Image img)
        {
            return StyleUtilities.ValueToXmlString(img);
        }

        internal static Image DecodeImage(string data)
        {
            return StyleUtilities.ParseImage(data) as Image;
        }

        /// <summary>
        /// Color equality also compares known-colour and name state, so a named colour and an ARGB
        /// colour with the same channels are not equal.
        /// </summary>
        internal static bool AreColorsSame(Color c1, Color c2)
        {
            return c1 == c2;
        }

        internal static bool IsNullOrEmpty(string str)
        {
            return str == null || 0 == str.Length;
        }

        /// <summary>
        /// Null-safe concatenation: a null side is treated as absent, and two nulls give "".
        /// </summary>
        internal static string Join(string s1, string s2)
        {
            if (s1 != null && s2 != null)
            {
                return s1 + s2;
            }

            if (s1 == null)
            {
                if (s2 == null)
                {
                    return String.Empty;
                }
                
                return s2;
            }
            
            return s1;
        }

        /// <summary>
        /// Maps both a null object and a null ToString result to "", so callers never receive null.
        /// </summary>
        internal static string ToString(object o)
        {
            string s = o != null ? o.ToString() : null;

            if (s == null)
            {
                return String.Empty;
            }

            return s;
        }

        /// <summary>
        /// Uses the invariant culture from the CultureInfo property, so results do not depend on
        /// the user's locale.
        /// </summary>
        internal static string ToLower(string str)
        {
            return str.ToLower(CultureInfo);
        }

        /// <summary>
        /// Returns a new array and leaves the input unchanged; a null element throws.
        /// </summary>
        internal static string[] ToLower(string[] arr)
        {
            String[] ret = new String[arr.Length];

            for (int i = 0; i < arr.Length; i++)
            {
                ret[i] = Parser.ToLower(arr[i]);
            }

            return ret;
        }

        #endregion // Methods

        #region Statics
        
        /// <summary>
        /// Index of the "nbsp" name in entities; EscapeText compares it with the name index idx -
        /// 1.
        /// </summary>
        static int NBSP_INDEX = 2;
        /// <summary>
        /// Index of the "edsp" name in entities, used the same way as NBSP_INDEX.
        /// </summary>
        static int EBSP_INDEX = 4;
        /// <summary>
        /// Alternating name/value pairs. FromEntityRef, ToEntityRef and EscapeText rely on names
        /// being at even indexes, and EscapeText relies on "amp" being first.
        /// </summary>
        static string[] entities = new String[] { "amp", "&", "nbsp", " ", "edsp", " ", "lt", "<", "gt", ">" };

        #endregion // Statics
    }

    #endregion // class Parser
}
