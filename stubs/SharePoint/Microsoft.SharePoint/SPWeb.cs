// Stand-in for Microsoft.SharePoint.SPWeb and SPWebCollection (SharePoint 2010 server object model): a <Web>
// element of a site collection's content file.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A web (site) of a site collection.</summary>
    public partial class SPWeb : IDisposable
    {
        /// <summary>Initializes a new instance of the <see cref="SPWeb"/> class.</summary>
        /// <param name="site">The site collection.</param>
        /// <param name="element">The Web element.</param>
        internal SPWeb(SPSite site, XElement element)
        {
            this.Site = site;
            this.Element = element;
        }

        /// <summary>Gets the web id.</summary>
        public Guid ID
        {
            get { return ContentStore.ToGuid(ContentStore.Attr(this.Element, "Id")); }
        }

        /// <summary>Gets the absolute URL.</summary>
        public string Url
        {
            get { return ContentStore.Trim(ContentStore.Attr(this.Element, "Url")); }
        }

        /// <summary>Gets the URL path without the host.</summary>
        public string ServerRelativeUrl
        {
            get
            {
                string path = new Uri(this.Url).AbsolutePath;
                return path.Length > 1 ? path.TrimEnd('/') : "/";
            }
        }

        /// <summary>Gets the title.</summary>
        public string Title
        {
            get { return ContentStore.Attr(this.Element, "Title"); }
        }

        /// <summary>Gets the locale (Locale attribute, an LCID; 1033 when absent).</summary>
        public CultureInfo Locale
        {
            get
            {
                int lcid = ContentStore.ToInt(ContentStore.Attr(this.Element, "Locale"));
                return new CultureInfo(lcid == 0 ? 1033 : lcid);
            }
        }

        /// <summary>Gets a value indicating whether this is the top web.</summary>
        public bool IsRootWeb
        {
            get { return this.Element.Parent == this.Site.Element; }
        }

        /// <summary>Gets the site collection.</summary>
        public SPSite Site { get; private set; }

        /// <summary>Gets the parent web, null for the top web.</summary>
        public SPWeb ParentWeb
        {
            get { return this.IsRootWeb ? null : new SPWeb(this.Site, this.Element.Parent); }
        }

        /// <summary>Gets the lists.</summary>
        public SPListCollection Lists
        {
            get { return new SPListCollection(this); }
        }

        /// <summary>Gets the site columns of this web.</summary>
        public SPFieldCollection Fields
        {
            get { return new SPFieldCollection(this, null); }
        }

        /// <summary>Gets the Web element.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Runs a batch of Delete methods: each removes the item named by ID from the list named by SetList.</summary>
        /// <param name="strBatchData">The Batch XML.</param>
        /// <returns>The Results XML (empty: callers do not read it).</returns>
        public string ProcessBatchData(string strBatchData)
        {
            foreach (XElement method in XElement.Parse(strBatchData).Elements("Method"))
            {
                XElement list = ContentStore.ById(this.Site.Element, "List", ContentStore.ToGuid((string)method.Element("SetList")));
                string id = method.Elements("SetVar").Where(v => ContentStore.Attr(v, "Name") == "ID").Select(v => v.Value).First();
                ContentStore.Item(list, ContentStore.ToInt(id)).Remove();
            }

            ContentStore.Save(this.Site.Element);
            return "<Results />";
        }

        /// <summary>Writes the web's changes.</summary>
        public void Update()
        {
            ContentStore.Save(this.Element);
        }

        /// <summary>Closes the web.</summary>
        public void Close()
        {
        }

        /// <summary>Disposes the web.</summary>
        public void Dispose()
        {
            this.Close();
        }
    }

    /// <summary>A collection of webs.</summary>
    public partial class SPWebCollection
    {
        private readonly SPSite site;

        private readonly List<XElement> webs;

        /// <summary>Initializes a new instance of the <see cref="SPWebCollection"/> class.</summary>
        /// <param name="site">The site collection.</param>
        /// <param name="webs">The Web elements.</param>
        internal SPWebCollection(SPSite site, IEnumerable<XElement> webs)
        {
            this.site = site;
            this.webs = webs.ToList();
        }

        /// <summary>Gets a web by id.</summary>
        /// <param name="id">The web id.</param>
        /// <returns>The web.</returns>
        public SPWeb this[Guid id]
        {
            get { return this.Find(w => ContentStore.ToGuid(ContentStore.Attr(w, "Id")) == id, id.ToString()); }
        }

        /// <summary>Gets a web by URL (absolute, server-relative or relative to the site collection).</summary>
        /// <param name="strUrl">The URL.</param>
        /// <returns>The web.</returns>
        public SPWeb this[string strUrl]
        {
            get
            {
                XElement web = ContentStore.WebAt(this.site.Element, strUrl);
                return this.Find(w => w == web, strUrl);
            }
        }

        private SPWeb Find(Func<XElement, bool> match, string name)
        {
            XElement web = this.webs.FirstOrDefault(match);
            if (web == null)
            {
                throw new ArgumentException("There is no Web named \"" + name + "\".");
            }

            return new SPWeb(this.site, web);
        }
    }
}
