// Stand-in for Microsoft.SharePoint.SPQuery (SharePoint 2010 server object model): a CAML query evaluated on
// the items of a content file. Where supports And, Or, Eq, Neq, Contains, IsNull and IsNotNull; a FieldRef with
// LookupId='TRUE' compares lookup IDs, otherwise lookup texts; _ModerationStatus compares the status name or number.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A CAML query on a list.</summary>
    public partial class SPQuery
    {
        /// <summary>Gets or sets the CAML (a Where element, optionally an OrderBy).</summary>
        public string Query { get; set; }

        /// <summary>Gets or sets the view fields (all fields are returned).</summary>
        public string ViewFields { get; set; }

        /// <summary>Gets or sets the most items returned; 0 for all.</summary>
        public uint RowLimit { get; set; }

        /// <summary>Gives the test of the query's Where on an item, the CAML parsed once for all the items.</summary>
        /// <returns>The test: true when the item is selected.</returns>
        internal Func<SPListItem, bool> Matcher()
        {
            XElement where = string.IsNullOrEmpty(this.Query) ? null : XElement.Parse("<Query>" + this.Query + "</Query>").Element("Where");
            return item => where == null || where.Elements().All(e => Evaluate(e, item));
        }

        private static bool Evaluate(XElement node, SPListItem item)
        {
            switch (node.Name.LocalName)
            {
                case "And":
                    return node.Elements().All(e => Evaluate(e, item));
                case "Or":
                    return node.Elements().Any(e => Evaluate(e, item));
            }

            XElement fieldRef = node.Element("FieldRef");
            string value = (string)node.Element("Value");
            List<string> actual = Values(item, fieldRef).ToList();
            switch (node.Name.LocalName)
            {
                case "Eq":
                    return actual.Any(a => Same(a, value));
                case "Neq":
                    return !actual.Any(a => Same(a, value));
                case "Contains":
                    return actual.Any(a => a.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0);
                case "IsNull":
                    return actual.Count == 0;
                case "IsNotNull":
                    return actual.Count > 0;
                default:
                    throw new SPException("Unsupported CAML element: " + node.Name.LocalName);
            }
        }

        private static IEnumerable<string> Values(SPListItem item, XElement fieldRef)
        {
            string name = ContentStore.Attr(fieldRef, "Name");
            if (name == "_ModerationStatus")
            {
                object status = item[name];
                return status == null ? new string[0] : new[] { ((SPModerationStatusType)(int)status).ToString(), status.ToString() };
            }

            XElement field = item.FieldElement(name);
            string raw = ContentStore.GetValue(item.Element, ContentStore.Attr(field, "Name"));
            if (raw == null)
            {
                return new string[0];
            }

            string type = ContentStore.Attr(field, "Type");
            if (type == "Lookup" || type == "LookupMulti")
            {
                bool byId = ContentStore.Flag(fieldRef, "LookupId");
                string[] parts = ContentStore.LookupValue(field, raw).Split(new[] { ";#" }, StringSplitOptions.None);
                return parts.Where((p, i) => i % 2 == (byId ? 0 : 1));
            }

            return new[] { raw };
        }

        private static bool Same(string actual, string expected)
        {
            double a, b;
            DateTime x, y;
            if (string.Equals(actual, expected, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (double.TryParse(actual, NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                && double.TryParse(expected, NumberStyles.Float, CultureInfo.InvariantCulture, out b))
            {
                return a == b;
            }

            if ((expected == "TRUE" && actual == "1") || (expected == "FALSE" && actual == "0"))
            {
                return true;
            }

            return actual.Contains("-") && DateTime.TryParse(actual, CultureInfo.InvariantCulture, DateTimeStyles.None, out x)
                && DateTime.TryParse(expected, CultureInfo.InvariantCulture, DateTimeStyles.None, out y) && x == y;
        }
    }
}
