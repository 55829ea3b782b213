// Stand-in for Microsoft.SharePoint.SPSite (SharePoint 2010 server object model): a site collection is one
// content file of the content folder (see Store/ContentStore.cs).
namespace Microsoft.SharePoint
{
    using System;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A site collection.</summary>
    public partial class SPSite : IDisposable
    {
        private readonly string requestUrl;

        /// <summary>Initializes a new instance of the <see cref="SPSite"/> class from a URL inside the site collection.</summary>
        /// <param name="requestUrl">An absolute URL.</param>
        public SPSite(string requestUrl)
        {
            this.requestUrl = requestUrl;
            this.Element = ContentStore.OpenSite(requestUrl);
        }

        /// <summary>Gets the absolute URL of the site collection.</summary>
        public string Url
        {
            get { return ContentStore.Trim(ContentStore.Attr(this.Element, "Url")); }
        }

        /// <summary>Gets the top web.</summary>
        public SPWeb RootWeb
        {
            get { return new SPWeb(this, this.Element.Element("Web")); }
        }

        /// <summary>Gets every web of the site collection.</summary>
        public SPWebCollection AllWebs
        {
            get { return new SPWebCollection(this, ContentStore.Webs(this.Element)); }
        }

        /// <summary>Gets the Site element of the content file.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Opens the web named by the URL the site was opened with.</summary>
        /// <returns>The web.</returns>
        public SPWeb OpenWeb()
        {
            return new SPWeb(this, ContentStore.FindWeb(this.Element, this.requestUrl) ?? this.Element.Element("Web"));
        }

        /// <summary>Opens a web by its URL.</summary>
        /// <param name="strUrl">Absolute, server-relative or site-relative URL.</param>
        /// <returns>The web.</returns>
        public SPWeb OpenWeb(string strUrl)
        {
            XElement web = ContentStore.WebAt(this.Element, strUrl);
            if (web == null)
            {
                throw new System.IO.FileNotFoundException("There is no Web named \"" + strUrl + "\".");
            }

            return new SPWeb(this, web);
        }

        /// <summary>Closes the site (content stays shared in the store).</summary>
        public void Close()
        {
        }

        /// <summary>Disposes the site.</summary>
        public void Dispose()
        {
            this.Close();
        }
    }
}
