using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.SharePoint.Client;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    /// <summary>
    /// The double-click state here is separate from the one in Extensions, so clicks seen by one
    /// IsDoubleClick are invisible to the other.
    /// </summary>
    public static class ExtensionMethods
    {
        private const double MousePositionTolerance = 20d;

        /// <summary>
        /// Set two seconds in the past so the very first click can never pass the 500 ms test.
        /// </summary>
        private static DateTime lastClicked = DateTime.Now.AddSeconds(-2);

        private static Point lastMousePosition = new Point(1, 1);

        /// <summary>
        /// Determines whether a mouse event is a double click event.
        /// </summary>
        /// <param name="e">The mouse event to check.</param>
        /// <returns>True if this is a double click event.</returns>
        public static bool IsDoubleClick(this MouseButtonEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            bool dblClick = false;
            // Needs both under 500 ms and under 20 units from the previous click. The position is
            // taken relative to the root because the element is null.
            if (DateTime.Now.Subtract(lastClicked) < TimeSpan.FromMilliseconds(500) && Extensions.GetDistance(e.GetPosition(null), lastMousePosition) < MousePositionTolerance)
            {
                dblClick = true;
            }

            // State updates on every call, so this must run once per click. A third quick click
            // also reports true.
            lastClicked = DateTime.Now;
            lastMousePosition = e.GetPosition(null);

            return dblClick;
        }

        /// <summary>
        /// Determines if two ranges of time intersect.
        /// </summary>
        /// <param name="start1">The start of the first range.</param>
        /// <param name="end1">The end of the first range.</param>
        /// <param name="start2">The start of the second range.</param>
        /// <param name="end2">The end of the second range.</param>
        /// <returns>Whether the ranges intersect.</returns>
        public static bool Intersects(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            // Ends are inclusive: a range ending at 10:00 and one starting at 10:00 intersect.
            // Equal starts count as overlap whatever the ends.
            if (start1 == start2)
            {
                return true;
            }

            if (start1 > start2)
            {
                return start1 <= end2;
            }

            return start2 <= end1;
        }

        public static string BuildDynamicQueryByIds(this IEnumerable<int> queryParams)
        {

            var query = queryParams.Select(id => string.Format(CultureInfo.InvariantCulture, @"<Eq><FieldRef Name='ID' /><Value Type='Counter'>{0}</Value></Eq>", id)).ToList();
            // A CAML Or takes exactly two conditions, so the list is folded pairwise until one
            // remains. For ids 1,2,3 this gives [Or(1,2), 3], then [Or(Or(1,2),3)].
            while (query.Count >= 2)
            {
                query = QueryCollapse(query, @"<Or>{0}{1}</Or>");
            }

            // An empty id list falls back to a single Eq on ID 0 rather than an empty Where.
            return (query.Count > 0) ? string.Format(CultureInfo.InvariantCulture, @"<View><Query><Where>{0}</Where></Query></View>", query[0]) :
                                                                                                           string.Format(CultureInfo.InvariantCulture, @"<View><Query><Where>{0}</Where></Query></View>",
                                                                                                           string.Format(CultureInfo.InvariantCulture, @"<Eq><FieldRef Name='ID' /><Value Type='Counter'>{0}</Value></Eq>", 0));
        }

        public static List<string> QueryCollapse(List<string> list, string queryStatement)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            List<string> collapsed = new List<string>();
            // Neighbours are paired in order, and an odd last item is carried over unchanged, so 5
            // items become 3. The statement must contain {0} and {1}.
            for (int i = 0; i < (list.Count / 2); i++)
            {
                collapsed.Add(string.Format(CultureInfo.InvariantCulture, queryStatement, list[i * 2], list[(i * 2) + 1]));
            }
            int count = list.Count;
            if ((count % 2) == 1)
            {
                collapsed.Add(list[count - 1]);
            }
            return collapsed;
        }

        // Returns a collection of Ids from FieldLookupValue[]
        public static IEnumerable<int> GetIdsFromLookupValueCollection(this FieldLookupValue[] lookupValues)
        {
            return lookupValues.Select(fieldLookupValue => fieldLookupValue.LookupId).ToList<int>();
        }

        // Merges the part before "|" of each value of an array into the list
        public static void MergeWithArray(this List<string> values, object[] newValues)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            if (newValues == null)
            {
                throw new ArgumentNullException("newValues");
            }
            foreach (var newValue in newValues)
            {
                string value = newValue.ToString();
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                // Keeps the text before the first '|', so "a|b" gives "a". Duplicates are skipped
                // and first-seen order is kept.
                value = value.Split('|')[0];
                if (!values.Contains(value))
                {
                    values.Add(value);
                }
            }
        }

        // Strips the extension off of a file name
        public static string StripExtension(this string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            // Only the last dot counts: "a.b.c" gives "a.b", and a name without a dot comes back
            // unchanged.
            var extensionIndex = fileName.LastIndexOf(".", StringComparison.Ordinal);
            return extensionIndex == -1 ? fileName : fileName.Substring(0, extensionIndex);
        }

        // Outputs a list of strings treated as a csv with a user defined separator
        public static string ToString(this List<string> values, string separator)
        {
            var joined = values.Aggregate(string.Empty, (current, value) => current + value + separator);
            // Drops the one trailing separator: ["a","b"] with ", " gives "a, b". An empty list
            // gives an empty string.
            return joined.Length > 0 ? joined.Substring(0, joined.Length - separator.Length) : string.Empty;
        }

        // For Live Events, the pub point url that -should- be used can be different
        // depending on whether your endpoint has either -manifest or /manifest at the end
        // to counteract this problem, this function can be used to groom the string
        // into a consistent format
        public static string NormalizeLiveEventUrl(this string url, string inputStream)
        {
            if (url == null)
            {
                return string.Empty;
            }
            var lowerUrl = url.ToLower(CultureInfo.InvariantCulture);
            string stream = string.Format(CultureInfo.InvariantCulture, @"/stream({0}.ismv)", inputStream);
            // Only a trailing "/manifest" is cut off before the stream segment is added; any other
            // URL gets the segment appended as is. For example, ".../p.isml/Manifest" with "in1"
            // gives ".../p.isml/stream(in1.ismv)", keeping the caller's casing.
            if (lowerUrl.EndsWith(@"/manifest", StringComparison.OrdinalIgnoreCase))
            {
                return url.Substring(0, lowerUrl.IndexOf(@"/manifest", StringComparison.OrdinalIgnoreCase)) + stream;
            }
            return string.Format(CultureInfo.InvariantCulture, @"{0}{1}", url, stream);
        }

        // For Live Monitoring, given the xml output of a pub point request, returns true if
        // the pub point request has been processed at least once and was successful
        // this method only ever reads the first status entry of a given pub point request
        public static bool Valid(this string xml)
        {
            XElement psrModel;
            try
            {
                psrModel = XElement.Parse(xml);
            }
            catch (XmlException)
            {
                return false;
            }
            // Only the first entry element anywhere in the document is read. No entries, or no
            // value attribute, gives null and so false.
            string statusMessage =
                psrModel.Descendants("entry").Select(
                    e => new { key = e.Attribute("key"), value = (string)e.Attribute("value") })
                    .FirstOrDefault()?.value;
            switch (statusMessage)
            {
                case "Start request Sent":
                    return true;
                case "Stop request Sent":
                    return true;
                case "Shutdown Pub Points Success":
                    return true;
                default:
                    return false;
            }
        }
    }
}
