using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Microsoft.MediaPlatform.ContentManager.SPIOLibrary {
    /// <summary>
    /// Extension Methods
    /// </summary>
    public static class ExtensionMethods {
        /// <summary>
        /// Read value of the attribute for given XML node
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="attributeName">name of attribute</param>
        /// <returns>attribute value</returns>
        public static string ReadAttribute(this XmlNode node, string attributeName) {
            // A null node, a node type with no attribute collection (a text node, for one) and a
            // missing attribute all give null instead of throwing.
            if (node == null) {
                return null;
            }
            if (node.Attributes == null) {
                return null;
            }
            var attribute = node.Attributes[attributeName];
            if (attribute == null) {
                return null;
            }
            return attribute.Value;
        }

        /// <summary>
        /// Extension method of Dictionary used for merging two dictionaries
        /// </summary>
        /// <param name="destination">destination dictionary</param>
        /// <param name="source">source dictionary</param>
        public static void Merge(this Dictionary<string, string> destination, Dictionary<string, string> source) {
            if (destination == null) {
                throw new ArgumentNullException("destination");
            }
            if (source == null) {
                throw new ArgumentNullException("source");
            }
            foreach (var item in source) {
                // Add throws ArgumentException on a key already in destination. Items copied
                // before that key stay, so a failed merge leaves destination partly merged.
                destination.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Extension method of TreeNodeCollection used for finding a child node by its text
        /// </summary>
        /// <param name="nodes">Tree node collection</param>
        /// <param name="nodeName">node name to be searched</param>
        /// <returns>TreeNode corresponding to the given node name.</returns>
        public static TreeNode FindByName(this TreeNodeCollection nodes, string nodeName) {
            // Only direct children are searched, and the match is ordinal and case-sensitive. The
            // first of several equal texts wins, and null comes back when none matches.
            return
                nodes.Cast<TreeNode>().FirstOrDefault(childNode => childNode.Text.Equals(nodeName));
        }

        /// <summary>
        /// Extension method for splitting a string using a separator excluding the separator within quotes
        /// </summary>
        /// <param name="value">string value</param>
        /// <param name="separator">separator</param>
        /// <returns>array of string after splitting</returns>
        public static string[] SmartSplit(this String value, char separator) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            var list = new List<string>();
            bool quoted = false;
            int nextToken = 0;
            int i = 0;
            int tokenEndAt = value.Length - 1;
            // An empty string runs no iterations and gives an empty array. Example with ',':
            // a,"b,c",,d gives a, b,c and d.
            foreach (char c in value) {
                // A quote on the last character is not toggled here. The end-of-string branch
                // below then still emits the final token.
                if (c == '"' && tokenEndAt != i) {
                    quoted = !quoted;
                    i++;
                } else {
                    if (tokenEndAt == i || ((!quoted) && c == separator)) {
                        // At the last character the token includes that character, unless it is an
                        // unquoted separator. So a trailing separator adds no token, and a quoted
                        // separator at the end is kept.
                        var tokenStrLen = (i == tokenEndAt && (quoted || c != separator)) ? (i + 1 - nextToken) : i - nextToken;
                        var token = value.Substring(nextToken, tokenStrLen);
                        nextToken = i + 1;
                        // Empty tokens from adjacent separators are dropped. Every quote character
                        // is removed from the token, including quotes inside it.
                        if (!string.IsNullOrEmpty(token)) {
                            list.Add(token.Replace("\"", string.Empty));
                        }
                    }
                    i++;
                }
            }
            return list.ToArray();
        }
    }
}
