// Stand-in for Microsoft.SharePoint.Client.ListItem and ListItemCollection (SharePoint 2010 client object model):
// <Item> elements of a list in a site collection's content file.
namespace Microsoft.SharePoint.Client
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The items of a list that a CAML query selects.</summary>
    public class ListItemCollection : ClientObject
    {
        private readonly List list;
        private readonly CamlQuery query;
        private List<ListItem> items;

        /// <summary>Initializes a new instance of the <see cref="ListItemCollection"/> class.</summary>
        /// <param name="list">The list.</param>
        /// <param name="query">The query.</param>
        internal ListItemCollection(List list, CamlQuery query)
            : base(list.Context)
        {
            this.list = list;
            this.query = query;
        }

        /// <summary>Gets the number of items (once loaded).</summary>
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>Gets an item by position.</summary>
        /// <param name="index">The position.</param>
        /// <returns>The item.</returns>
        public ListItem this[int index]
        {
            get { return this.items[index]; }
        }

        /// <summary>Reads the items the query's Eq selects (run by ExecuteQuery).</summary>
        /// <param name="site">The Site element.</param>
        internal void Retrieve(XElement site)
        {
            XElement eq = XElement.Parse(this.query.ViewXml).Descendants("Where").Elements("Eq").First();
            string name = ContentStore.Attr(eq.Element("FieldRef"), "Name");
            string value = (string)eq.Element("Value");
            this.items = this.list.Find(site).Elements("Item")
                .Where(i => string.Equals(ContentStore.GetValue(i, name), value, StringComparison.OrdinalIgnoreCase))
                .Select(i => new ListItem(this.list, ContentStore.ToInt(ContentStore.Attr(i, "ID")))).ToList();
        }
    }

    /// <summary>An item of a list.</summary>
    public class ListItem : ClientObject
    {
        private readonly List list;
        private readonly Dictionary<string, object> changes = new Dictionary<string, object>(StringComparer.Ordinal);

        /// <summary>Initializes a new instance of the <see cref="ListItem"/> class.</summary>
        /// <param name="list">The list.</param>
        /// <param name="id">The item ID; 0 for a new item.</param>
        internal ListItem(List list, int id)
            : base(list.Context)
        {
            this.list = list;
            this.Id = id;
        }

        /// <summary>Gets the item ID (0 until a new item's Update has run).</summary>
        public int Id { get; private set; }

        /// <summary>Sets a field value, written by Update and the next ExecuteQuery.</summary>
        /// <param name="fieldName">The internal field name.</param>
        public object this[string fieldName]
        {
            set { this.changes[fieldName] = value; }
        }

        /// <summary>Queues the writing of the values set (adding the item when new).</summary>
        public void Update()
        {
            var written = new Dictionary<string, object>(this.changes);
            this.changes.Clear();
            this.Context.AddQuery(site =>
            {
                XElement listElement = this.list.Find(site);
                XElement item = this.Id == 0 ? new XElement("Item") : ContentStore.Item(listElement, this.Id);
                foreach (KeyValuePair<string, object> change in written)
                {
                    XElement field = ContentStore.Field(listElement, change.Key);
                    if (field == null)
                    {
                        throw new ServerException(string.Format(CultureInfo.InvariantCulture, "Column '{0}' does not exist.", change.Key));
                    }

                    ContentStore.SetValue(item, ContentStore.Attr(field, "Name"), ContentStore.ToValueString(change.Value));
                }

                if (this.Id == 0)
                {
                    this.Id = ContentStore.AddItem(listElement, item);
                }
            });
        }
    }
}
