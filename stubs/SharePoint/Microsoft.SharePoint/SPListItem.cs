// Stand-in for Microsoft.SharePoint.SPItem, SPListItem, SPListItemCollection and SPModerationInformation
// (SharePoint 2010 server object model): an <Item> element of a list in a site collection's content file.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>Moderation status of an item in a list that requires approval.</summary>
    public enum SPModerationStatusType
    {
        /// <summary>Approved.</summary>
        Approved = 0,

        /// <summary>Rejected.</summary>
        Denied = 1,

        /// <summary>Waiting for approval.</summary>
        Pending = 2
    }

    /// <summary>An item with field values.</summary>
    public abstract partial class SPItem
    {
        /// <summary>Gets or sets a field value.</summary>
        /// <param name="fieldName">The field name.</param>
        /// <returns>The value.</returns>
        public abstract object this[string fieldName] { get; set; }
    }

    /// <summary>An item of a list.</summary>
    public partial class SPListItem : SPItem
    {
        private SPModerationInformation moderation;

        private XElement stored;

        /// <summary>Initializes a new instance of the <see cref="SPListItem"/> class.</summary>
        /// <param name="list">The list.</param>
        /// <param name="element">The Item element, or null for a new item; the item works on a copy until its Update.</param>
        internal SPListItem(SPList list, XElement element)
        {
            this.ParentList = list;
            this.stored = element;
            this.Element = element == null ? new XElement("Item") : new XElement(element);
        }

        /// <summary>Gets the item ID (0 until a new item is updated).</summary>
        public int ID
        {
            get { return ContentStore.ToInt(ContentStore.Attr(this.Element, "ID")); }
        }

        /// <summary>Gets the title.</summary>
        public string Title
        {
            get { return (string)this["Title"]; }
        }

        /// <summary>Gets the name (the title for list items).</summary>
        public string Name
        {
            get { return this.Title; }
        }

        /// <summary>Gets the list.</summary>
        public SPList ParentList { get; private set; }

        /// <summary>Gets the list's fields.</summary>
        public SPFieldCollection Fields
        {
            get { return this.ParentList.Fields; }
        }

        /// <summary>Gets the moderation information; null when the list does not require approval.</summary>
        public SPModerationInformation ModerationInformation
        {
            get
            {
                if (!this.ParentList.EnableModeration)
                {
                    return null;
                }

                if (this.moderation == null)
                {
                    string status = ContentStore.Attr(this.Element, "ModerationStatus");
                    this.moderation = new SPModerationInformation
                    {
                        Status = status == null ? SPModerationStatusType.Pending : (SPModerationStatusType)Enum.Parse(typeof(SPModerationStatusType), status)
                    };
                }

                return this.moderation;
            }
        }

        /// <summary>Gets the item's working copy of its Item element.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Gets or sets a field value by internal or display name, typed as the field's type.</summary>
        /// <param name="fieldName">The field name.</param>
        /// <returns>The value.</returns>
        public override object this[string fieldName]
        {
            get
            {
                XElement field = this.FieldElement(fieldName);
                string raw = ContentStore.GetValue(this.Element, ContentStore.Attr(field, "Name"));
                return raw == null ? null : FromRaw(field, raw);
            }

            set
            {
                XElement field = this.FieldElement(fieldName);
                ContentStore.SetValue(this.Element, ContentStore.Attr(field, "Name"), ToRaw(field, value));
            }
        }

        /// <summary>Writes the item, adding it to the list when new.</summary>
        public void Update()
        {
            bool added = this.ID == 0;
            this.OnUpdating(added);
            if (this.ParentList.EnableModeration && (added || this.moderation != null))
            {
                this.Element.SetAttributeValue("ModerationStatus", this.ModerationInformation.Status.ToString());
            }

            if (this.stored == null)
            {
                ContentStore.AddItem(this.ParentList.Element, this.Element);
            }
            else
            {
                this.stored.ReplaceWith(this.Element);
            }

            this.stored = this.Element;
            this.Element = new XElement(this.Element);
            ContentStore.Save(this.ParentList.Element);
            this.OnUpdated(added);
        }

        /// <summary>Converts a stored value to the type the field gives.</summary>
        /// <param name="field">The Field element.</param>
        /// <param name="raw">The stored value.</param>
        /// <returns>The typed value.</returns>
        internal static object FromRaw(XElement field, string raw)
        {
            switch (ContentStore.Attr(field, "Type"))
            {
                case "Counter":
                    return ContentStore.ToInt(raw);
                case "Number":
                    return double.Parse(raw, CultureInfo.InvariantCulture);
                case "Boolean":
                    return raw == "1" || raw.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
                case "DateTime":
                    return DateTime.Parse(raw, CultureInfo.InvariantCulture);
                case "ContentTypeId":
                    return new SPContentTypeId(raw);
                case "Lookup":
                case "LookupMulti":
                    return ContentStore.LookupValue(field, raw);
                default:
                    return raw;
            }
        }

        /// <summary>Converts a value to its stored form, refusing numbers and dates that are not.</summary>
        /// <param name="field">The Field element.</param>
        /// <param name="value">The value.</param>
        /// <returns>The stored value.</returns>
        internal static string ToRaw(XElement field, object value)
        {
            string type = ContentStore.Attr(field, "Type");
            string text = ContentStore.ToValueString(value);
            if (text == null || (text.Length == 0 && type != "Text" && type != "Note"))
            {
                return null;
            }

            double number;
            DateTime date;
            if (type == "Number" && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                throw new ArgumentException("Invalid number value for field " + ContentStore.Attr(field, "Name") + ": " + text);
            }

            if (type == "DateTime" && !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new ArgumentException("Invalid date/time value for field " + ContentStore.Attr(field, "Name") + ": " + text);
            }

            return text;
        }

        /// <summary>Finds the list's field by name, as SharePoint does for the indexer.</summary>
        /// <param name="fieldName">The field name.</param>
        /// <returns>The Field element.</returns>
        internal XElement FieldElement(string fieldName)
        {
            XElement field = ContentStore.Field(this.ParentList.Element, fieldName);
            if (field == null)
            {
                throw new ArgumentException("Value does not fall within the expected range. Field: " + fieldName);
            }

            return field;
        }

        partial void OnUpdating(bool added);

        partial void OnUpdated(bool added);
    }

    /// <summary>A set of list items.</summary>
    public partial class SPListItemCollection : IEnumerable<SPListItem>
    {
        private readonly List<SPListItem> items;

        /// <summary>Initializes a new instance of the <see cref="SPListItemCollection"/> class.</summary>
        /// <param name="list">The list.</param>
        /// <param name="items">The Item elements.</param>
        internal SPListItemCollection(SPList list, IEnumerable<XElement> items)
        {
            this.List = list;
            this.items = items.Select(i => new SPListItem(list, i)).ToList();
        }

        /// <summary>Gets the list.</summary>
        public SPList List { get; private set; }

        /// <summary>Gets the number of items.</summary>
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>Gets an item by position.</summary>
        /// <param name="index">The index.</param>
        /// <returns>The item.</returns>
        public SPListItem this[int index]
        {
            get { return this.items[index]; }
        }

        /// <summary>Creates a new item of the list; it is stored by its Update.</summary>
        /// <returns>The new item.</returns>
        public SPListItem Add()
        {
            return new SPListItem(this.List, null);
        }

        /// <summary>Enumerates the items.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<SPListItem> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>Enumerates the items.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>The approval state of an item.</summary>
    public partial class SPModerationInformation
    {
        /// <summary>Gets or sets the status (written by the item's Update).</summary>
        public SPModerationStatusType Status { get; set; }
    }
}
