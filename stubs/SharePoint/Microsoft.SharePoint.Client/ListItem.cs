// Stand-in for Microsoft.SharePoint.Client.ListItem and ListItemCollection (SharePoint 2010 client object model):
// <Item> elements of a list in a site collection's content file, with values typed by their fields.
namespace Microsoft.SharePoint.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The items of a list that a CAML query selects.</summary>
    public class ListItemCollection : ClientObject, IEnumerable<ListItem>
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

        /// <summary>Gets the number of items.</summary>
        public int Count
        {
            get { return this.Items.Count; }
        }

        private List<ListItem> Items
        {
            get
            {
                if (this.items == null)
                {
                    throw new InvalidOperationException("The collection has not been initialized: load it and execute the query first.");
                }

                return this.items;
            }
        }

        /// <summary>Gets an item by position.</summary>
        /// <param name="index">The position.</param>
        /// <returns>The item.</returns>
        public ListItem this[int index]
        {
            get { return this.Items[index]; }
        }

        /// <inheritdoc />
        public IEnumerator<ListItem> GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <inheritdoc />
        internal override void Retrieve(XElement site)
        {
            XElement listElement = this.list.Find(site);
            XElement view = string.IsNullOrEmpty(this.query.ViewXml) ? new XElement("View") : XElement.Parse(this.query.ViewXml);
            XElement where = view.Descendants("Where").FirstOrDefault();
            int limit = ContentStore.ToInt((string)view.Element("RowLimit"));
            IEnumerable<XElement> selected = listElement.Elements("Item")
                .Where(i => where == null || where.Elements().All(condition => Matches(listElement, i, condition)));
            if (limit > 0)
            {
                selected = selected.Take(limit);
            }

            this.items = selected.Select(i => new ListItem(this.list, listElement, i)).ToList();
        }

        private static bool Matches(XElement listElement, XElement item, XElement condition)
        {
            switch (condition.Name.LocalName)
            {
                case "And":
                    return condition.Elements().All(c => Matches(listElement, item, c));
                case "Or":
                    return condition.Elements().Any(c => Matches(listElement, item, c));
                case "Eq":
                    string name = ContentStore.Attr(condition.Element("FieldRef"), "Name");
                    object actual = ListItem.Read(listElement, item, name);
                    string expected = (string)condition.Element("Value");
                    return actual != null && string.Equals(ContentStore.ToValueString(actual), ContentStore.ToValueString(ListItem.Parse(ListItem.FieldType(listElement, name), expected)), StringComparison.OrdinalIgnoreCase);
                default:
                    throw new ServerException("Unsupported CAML element: " + condition.Name.LocalName);
            }
        }
    }

    /// <summary>An item of a list.</summary>
    public class ListItem : ClientObject
    {
        private readonly List list;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.Ordinal);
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

        /// <summary>Initializes a new instance of the <see cref="ListItem"/> class with the values of a stored item.</summary>
        /// <param name="list">The list.</param>
        /// <param name="listElement">The List element.</param>
        /// <param name="item">The Item element.</param>
        internal ListItem(List list, XElement listElement, XElement item)
            : this(list, ContentStore.ToInt(ContentStore.Attr(item, "ID")))
        {
            this.ReadValues(listElement, item);
        }

        /// <summary>Gets the item ID (0 until a new item's Update has run).</summary>
        public int Id { get; private set; }

        /// <summary>Gets the loaded field values by internal name.</summary>
        public Dictionary<string, object> FieldValues
        {
            get { return this.values; }
        }

        /// <summary>Gets or sets a field value; a value set is written by Update and the next ExecuteQuery.</summary>
        /// <param name="fieldName">The internal field name.</param>
        /// <returns>The value, or null.</returns>
        public object this[string fieldName]
        {
            get
            {
                object value;
                return this.values.TryGetValue(fieldName, out value) ? value : null;
            }

            set
            {
                this.values[fieldName] = value;
                this.changes[fieldName] = value;
            }
        }

        /// <summary>Queues the writing of the values set (adding the item when new).</summary>
        public void Update()
        {
            var written = new Dictionary<string, object>(this.changes);
            this.changes.Clear();
            this.Context.AddQuery(site =>
            {
                XElement listElement = this.list.Find(site);
                XElement item = this.Id == 0 ? new XElement("Item") : this.Find(listElement);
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

                this.ReadValues(listElement, item);
            });
        }

        /// <summary>Reads an item's value typed by its field.</summary>
        /// <param name="listElement">The List element.</param>
        /// <param name="item">The Item element.</param>
        /// <param name="fieldName">The field name.</param>
        /// <returns>The value, or null.</returns>
        internal static object Read(XElement listElement, XElement item, string fieldName)
        {
            XElement field = ContentStore.Field(listElement, fieldName);
            return field == null ? null : Parse(ContentStore.Attr(field, "Type"), ContentStore.GetValue(item, ContentStore.Attr(field, "Name")));
        }

        /// <summary>Gets the type of a list's field.</summary>
        /// <param name="listElement">The List element.</param>
        /// <param name="fieldName">The field name.</param>
        /// <returns>The type name, or null.</returns>
        internal static string FieldType(XElement listElement, string fieldName)
        {
            XElement field = ContentStore.Field(listElement, fieldName);
            return field == null ? null : ContentStore.Attr(field, "Type");
        }

        /// <summary>Turns a stored value string into the value the client object model gives for the field type.</summary>
        /// <param name="type">The field type.</param>
        /// <param name="raw">The stored value.</param>
        /// <returns>The typed value, or null.</returns>
        internal static object Parse(string type, string raw)
        {
            if (raw == null)
            {
                return null;
            }

            switch (type)
            {
                case "Counter":
                case "Integer":
                    return int.Parse(raw, CultureInfo.InvariantCulture);
                case "Number":
                case "Currency":
                    return double.Parse(raw, CultureInfo.InvariantCulture);
                case "Boolean":
                    return raw == "1" || string.Equals(raw, "TRUE", StringComparison.OrdinalIgnoreCase);
                case "DateTime":
                    return DateTime.Parse(raw, CultureInfo.InvariantCulture);
                default:
                    return raw;
            }
        }

        /// <inheritdoc />
        internal override void Retrieve(XElement site)
        {
            XElement listElement = this.list.Find(site);
            this.ReadValues(listElement, this.Find(listElement));
        }

        private XElement Find(XElement listElement)
        {
            XElement item = ContentStore.Item(listElement, this.Id);
            if (item == null)
            {
                throw new ServerException("Item does not exist. It may have been deleted by another user.");
            }

            return item;
        }

        private void ReadValues(XElement listElement, XElement item)
        {
            this.values.Clear();
            foreach (XElement field in ContentStore.Fields(listElement))
            {
                string name = ContentStore.Attr(field, "Name");
                object value = Parse(ContentStore.Attr(field, "Type"), ContentStore.GetValue(item, name));
                if (value != null)
                {
                    this.values[name] = value;
                }
            }
        }
    }
}
