using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Xml;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// Provides extension methods
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Sets the tab visibility.
        /// </summary>
        /// <param name="ti">The tab item.</param>
        /// <param name="visibility">The visibility status to set.</param>
        public static void SetTabVisibility(this ContentControl ti, System.Windows.Visibility visibility)
        {
            if (ti == null)
            {
                throw new ArgumentNullException("ti");
            }

            // Content must be a Grid, or the cast throws. Only the inner panel is hidden, and the
            // control keeps its own visibility.
            Grid panel = (Grid)ti.Content;
            panel.Visibility = visibility;
        }

        /// <summary>
        /// Ensures that the string starts with a double back slash
        /// </summary>
        /// <param name="st">The string to process.</param>
        /// <returns>The new URI if modified, or the original otherwise.</returns>
        public static string EnsureDoubleBar(this string st)
        {
            if (st == null)
            {
                throw new ArgumentNullException("st");
            }

            // A single leading backslash still gets two more: \server becomes \\\server.
            if (!st.StartsWith(@"\\", System.StringComparison.Ordinal))
            {
                return @"\\" + st;
            }

            return st;
        }

        /// <summary>
        /// Removes the http:// pattern at the beginnig of a string
        /// </summary>
        /// <param name="st">The string to process.</param>
        /// <returns>The new URI if modified, or the original otherwise.</returns>
        public static string StripHttp(this string st)
        {
            if (st == null)
            {
                throw new ArgumentNullException("st");
            }

            if (!st.StartsWith("HTTP://", StringComparison.OrdinalIgnoreCase))
            {
                return st;
            }

            return st.Substring(7); // == "http://".Length
        }

        /// <summary>
        /// The pattern to process a URI.
        /// </summary>
        private const string Pattern = @"/+$";

        /// <summary>
        /// Cleans the last forward slash from a URI.
        /// </summary>
        /// <param name="url">The URI to clean.</param>
        /// <returns>The new URI</returns>
        public static string CleanLastBar(this string url)
        {
            // Remove the last / if any
            Regex regex = new Regex(Pattern);
            url = regex.Replace(url, string.Empty);

            return url;
        }

        /// <summary>
        /// Gets the web application from the URI.
        /// </summary>
        /// <param name="url">The URI to process.</param>
        /// <returns>The web application.</returns>
        public static string GetWebApplication(this string url)
        {
            // Make sure / is at the end          
            string pattern = Pattern;
            Regex regex = new Regex(pattern);
            url = regex.Replace(url, @"/");

            pattern = @"^(.+://.+?/).*";
            regex = new Regex(pattern);
            // A URL without :// does not match and stays as it was.
            url = regex.Replace(url, @"$1");

            url = url.Trim();

            return url.CleanLastBar();
        }

        /// <summary>
        /// Gets the site from the URI.
        /// </summary>
        /// <param name="url">The URI to process.</param>
        /// <returns>The site collection.</returns>
        public static string GetSiteCollection(this string url)
        {
            // Make sure / is at the end
            string pattern = Pattern;
            Regex regex = new Regex(pattern);
            url = regex.Replace(url, @"/");

            var result = Regex.Match(url, "^.+://.+?/sites/.*");
            if (result.Success)
            {
                pattern = @"^(.+://.+?/sites/.+?/).*";
                regex = new Regex(pattern);
                url = regex.Replace(url, @"$1");
            }
            else
            {
                pattern = @"^(.+://.+?/).*";
                regex = new Regex(pattern);
                url = regex.Replace(url, @"$1");
            }

            url = url.Trim();

            return url.CleanLastBar();
        }

        /// <summary>
        /// Encodes the string as an XmlCDataSection object.
        /// </summary>
        /// <param name="str">The string to process.</param>
        /// <returns>The encoded XmlCDataSection.</returns>
        public static XmlCDataSection CDataXml(this string str)
        {
            if (str == null)
            {
                throw new ArgumentNullException("str");
            }

            XmlDocument doc = new XmlDocument();
            // The section belongs to this new document and must be imported before it is appended
            // to another one.
            return doc.CreateCDataSection(str);
        }

        /// <summary>
        /// Generates a Yes or No text string based on the nullable boolean value.
        /// </summary>
        /// <param name="value">The nullable boolean value to check.</param>
        /// <returns>Returnes the result in the form of a string.</returns>
        public static string ToYesOrNo(this bool? value)
        {
            // Use "is True" to avoid relying on the wrapped null comparison operators:
            return (value is true) ? "Yes" : "No";
        }
    }
}
