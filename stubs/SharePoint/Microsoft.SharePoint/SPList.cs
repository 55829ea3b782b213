// Stand-in for Microsoft.SharePoint.SPList and SPListCollection (SharePoint 2010 server object model): a <List>
// element of a web in a site collection's content file.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A list of a web.</summary>
    public partial class SPList
    {
        /// <summary>Initializes a new instance of the <see cref="SPList"/> class.</summary>
        /// <param name="web">The parent web.</param>
        /// <param name="element">The List element.</param>
        internal SPList(SPWeb web, XElement element)
        {
            this.ParentWeb = web;
            this.Element = element;
        }

        /// <summary>Gets the list id.</summary>
        public Guid ID
        {
            get { return ContentStore.ToGuid(ContentStore.Attr(this.Element, "Id")); }
        }

        /// <summary>Gets the title.</summary>
        public string Title
        {
            get { return ContentStore.Attr(this.Element, "Title"); }
        }

        /// <summary>Gets or sets a value indicating whether new and changed items wait for approval.</summary>
        public bool EnableModeration
        {
            get { return ContentStore.Flag(this.Element, "EnableModeration"); }
            set { ContentStore.SetFlag(this.Element, "EnableModeration", value); }
        }

        /// <summary>Gets the parent web.</summary>
        public SPWeb ParentWeb { get; private set; }

        /// <summary>Gets the fields.</summary>
        public SPFieldCollection Fields
        {
            get { return new SPFieldCollection(this.ParentWeb, this); }
        }

        /// <summary>Gets all items (a new collection each time).</summary>
        public SPListItemCollection Items
        {
            get { return new SPListItemCollection(this, this.Element.Elements("Item")); }
        }

        /// <summary>Gets the number of items.</summary>
        public int ItemCount
        {
            get { return this.Element.Elements("Item").Count(); }
        }

        /// <summary>Gets the content types.</summary>
        public SPContentTypeCollection ContentTypes
        {
            get { return new SPContentTypeCollection(this.Element); }
        }

        /// <summary>Gets the List element.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Gets the items the CAML query selects.</summary>
        /// <param name="query">The query.</param>
        /// <returns>The items.</returns>
        public SPListItemCollection GetItems(SPQuery query)
        {
            Func<SPListItem, bool> matches = query.Matcher();
            IEnumerable<XElement> items = this.Element.Elements("Item").Where(i => matches(new SPListItem(this, i)));
            if (query.RowLimit > 0)
            {
                items = items.Take((int)query.RowLimit);
            }

            return new SPListItemCollection(this, items);
        }

        /// <summary>Gets an item by ID.</summary>
        /// <param name="id">The item ID.</param>
        /// <returns>The item.</returns>
        public SPListItem GetItemById(int id)
        {
            XElement item = ContentStore.Item(this.Element, id);
            if (item == null)
            {
                throw new ArgumentException("Item does not exist. It may have been deleted by another user.");
            }

            return new SPListItem(this, item);
        }

        /// <summary>Writes the list's changes.</summary>
        public void Update()
        {
            ContentStore.Save(this.Element);
        }
    }

    /// <summary>The lists of a web.</summary>
    public partial class SPListCollection : IEnumerable<SPList>
    {
        /// <summary>Initializes a new instance of the <see cref="SPListCollection"/> class.</summary>
        /// <param name="web">The web.</param>
        internal SPListCollection(SPWeb web)
        {
            this.Web = web;
        }

        /// <summary>Gets the web.</summary>
        internal SPWeb Web { get; private set; }

        /// <summary>Gets a list by title.</summary>
        /// <param name="strListName">The title.</param>
        /// <returns>The list.</returns>
        public SPList this[string strListName]
        {
            get
            {
                XElement list = ContentStore.ListByTitle(this.Web.Element, strListName);
                if (list == null)
                {
                    throw new ArgumentException("List '" + strListName + "' does not exist at site with URL '" + this.Web.Url + "'.");
                }

                return new SPList(this.Web, list);
            }
        }

        /// <summary>Gets a list by id.</summary>
        /// <param name="uniqueID">The list id.</param>
        /// <returns>The list.</returns>
        public SPList this[Guid uniqueID]
        {
            get
            {
                XElement list = this.Web.Element.Elements("List").FirstOrDefault(l => ContentStore.ToGuid(ContentStore.Attr(l, "Id")) == uniqueID);
                if (list == null)
                {
                    throw new SPException("List does not exist: " + uniqueID);
                }

                return new SPList(this.Web, list);
            }
        }

        /// <summary>Enumerates the lists.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<SPList> GetEnumerator()
        {
            return this.Web.Element.Elements("List").Select(l => new SPList(this.Web, l)).ToList().GetEnumerator();
        }

        /// <summary>Enumerates the lists.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>The exception SharePoint throws for its own errors.</summary>
    [Serializable]
    public partial class SPException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="SPException"/> class.</summary>
        /// <param name="message">The message.</param>
        public SPException(string message)
            : base(message)
        {
        }
    }
}
