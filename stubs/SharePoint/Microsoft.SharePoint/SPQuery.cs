// Stand-in for Microsoft.SharePoint.SPQuery (SharePoint 2010 server object model): a CAML query evaluated on
// the items of a content file. Where holds one Eq on a Text or Lookup value; a FieldRef with LookupId='TRUE'
// compares lookup IDs, otherwise lookup texts (read from the target list).
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A CAML query on a list.</summary>
    public partial class SPQuery
    {
        /// <summary>Gets or sets the CAML (a Where element).</summary>
        public string Query { get; set; }

        /// <summary>Gets or sets the most items returned; 0 for all.</summary>
        public uint RowLimit { get; set; }

        /// <summary>Gives the test of the query's Where on an item, the CAML parsed once for all the items.</summary>
        /// <returns>The test: true when the item is selected.</returns>
        internal Func<SPListItem, bool> Matcher()
        {
            XElement eq = XElement.Parse("<Query>" + this.Query + "</Query>").Element("Where").Element("Eq");
            XElement fieldRef = eq.Element("FieldRef");
            string value = (string)eq.Element("Value");
            return item => Values(item, fieldRef).Any(a => string.Equals(a, value, StringComparison.OrdinalIgnoreCase));
        }

        private static IEnumerable<string> Values(SPListItem item, XElement fieldRef)
        {
            XElement field = item.FieldElement(ContentStore.Attr(fieldRef, "Name"));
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
    }
}
