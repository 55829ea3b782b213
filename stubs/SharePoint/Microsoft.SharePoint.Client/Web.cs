// Stand-in for Microsoft.SharePoint.Client.Web, ListCollection, List, CamlQuery and ListItemCreationInformation
// (SharePoint 2010 client object model): a <Web> and its <List> elements in a site collection's content file.
namespace Microsoft.SharePoint.Client
{
    using System.Globalization;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The web of a client context.</summary>
    public class Web : ClientObject
    {
        /// <summary>Initializes a new instance of the <see cref="Web"/> class.</summary>
        /// <param name="context">The context.</param>
        internal Web(ClientRuntimeContext context)
            : base(context)
        {
            this.Lists = new ListCollection(this);
        }

        /// <summary>Gets the lists of the web.</summary>
        public ListCollection Lists { get; private set; }

        /// <summary>Finds the Web element of the context's URL.</summary>
        /// <param name="site">The Site element.</param>
        /// <returns>The Web element.</returns>
        internal XElement Find(XElement site)
        {
            XElement web = ContentStore.WebAt(site, this.Context.Url);
            if (web == null)
            {
                throw new ServerException(string.Format(CultureInfo.InvariantCulture, "There is no Web named \"{0}\".", this.Context.Url));
            }

            return web;
        }
    }

    /// <summary>The lists of a web.</summary>
    public class ListCollection : ClientObject
    {
        private readonly Web web;

        /// <summary>Initializes a new instance of the <see cref="ListCollection"/> class.</summary>
        /// <param name="web">The web.</param>
        internal ListCollection(Web web)
            : base(web.Context)
        {
            this.web = web;
        }

        /// <summary>Gets the list with the given title (found when a request runs).</summary>
        /// <param name="title">The title.</param>
        /// <returns>The list.</returns>
        public List GetByTitle(string title)
        {
            return new List(this.web, title);
        }
    }

    /// <summary>A list of a web.</summary>
    public class List : ClientObject
    {
        private readonly Web web;

        /// <summary>Initializes a new instance of the <see cref="List"/> class.</summary>
        /// <param name="web">The web.</param>
        /// <param name="title">The list title.</param>
        internal List(Web web, string title)
            : base(web.Context)
        {
            this.web = web;
            this.Title = title;
        }

        /// <summary>Gets the title.</summary>
        public string Title { get; private set; }

        /// <summary>Gets the items the query selects (read when the collection is loaded).</summary>
        /// <param name="query">The CAML query.</param>
        /// <returns>The items.</returns>
        public ListItemCollection GetItems(CamlQuery query)
        {
            return new ListItemCollection(this, query);
        }

        /// <summary>Gets the item with the given ID.</summary>
        /// <param name="id">The item ID.</param>
        /// <returns>The item.</returns>
        public ListItem GetItemById(int id)
        {
            return new ListItem(this, id);
        }

        /// <summary>Creates an item, added to the list by its Update.</summary>
        /// <param name="parameters">The creation information (items go to the list's root folder).</param>
        /// <returns>The new item.</returns>
        public ListItem AddItem(ListItemCreationInformation parameters)
        {
            return new ListItem(this, 0);
        }

        /// <summary>Finds the List element.</summary>
        /// <param name="site">The Site element.</param>
        /// <returns>The List element.</returns>
        internal XElement Find(XElement site)
        {
            XElement list = ContentStore.ListByTitle(this.web.Find(site), this.Title);
            if (list == null)
            {
                throw new ServerException(string.Format(
                    CultureInfo.InvariantCulture, "List '{0}' does not exist at site with URL '{1}'.", this.Title, this.Context.Url));
            }

            return list;
        }
    }

    /// <summary>A CAML query: a View element with a Query/Where holding one Eq on a field's stored value.</summary>
    public class CamlQuery
    {
        /// <summary>Gets or sets the view XML.</summary>
        public string ViewXml { get; set; }
    }

    /// <summary>Where a new item is created (the stand-in creates items in the list's root folder).</summary>
    public class ListItemCreationInformation
    {
    }
}
