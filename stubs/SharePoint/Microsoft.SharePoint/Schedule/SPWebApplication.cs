// Stand-in for Microsoft.SharePoint.Administration.SPWebApplication and SPSiteCollection, and SPSite.WebApplication
// (SharePoint 2010 server object model): a web application is the scheme, host and port of its site collections'
// URLs; its site collections are the content files of the content folder under that address.
namespace Microsoft.SharePoint.Administration
{
    using System;
    using Microsoft.SharePoint.Store;

    /// <summary>A web application (an IIS web site holding site collections).</summary>
    public partial class SPWebApplication
    {
        /// <summary>Initializes a new instance of the <see cref="SPWebApplication"/> class.</summary>
        /// <param name="url">Any absolute URL of the web application.</param>
        internal SPWebApplication(string url)
        {
            // Only the scheme, host and port of one URL are kept. A SharePoint web application can
            // answer on several URLs through its alternate access mappings.
            this.Url = new Uri(url).GetLeftPart(UriPartial.Authority);
        }

        /// <summary>Gets the address (scheme, host and port) of the web application.</summary>
        internal string Url { get; private set; }

        /// <summary>Gets the site collections.</summary>
        public SPSiteCollection Sites
        {
            get { return new SPSiteCollection(this); }
        }
    }

    /// <summary>The site collections of a web application.</summary>
    public partial class SPSiteCollection
    {
        private readonly SPWebApplication webApplication;

        /// <summary>Initializes a new instance of the <see cref="SPSiteCollection"/> class.</summary>
        /// <param name="webApplication">The web application.</param>
        internal SPSiteCollection(SPWebApplication webApplication)
        {
            this.webApplication = webApplication;
        }

        /// <summary>Opens the site collection at an absolute or server-relative URL of the web application.</summary>
        /// <param name="strSiteName">The URL.</param>
        /// <returns>The site collection.</returns>
        public SPSite this[string strSiteName]
        {
            get
            {
                string url = strSiteName.StartsWith("/", StringComparison.Ordinal)
                    ? this.webApplication.Url + strSiteName
                    : strSiteName;
                if (!ContentStore.IsUnder(url, this.webApplication.Url))
                {
                    throw new ArgumentException("The site " + strSiteName + " is not in the web application " + this.webApplication.Url + ".");
                }

                return new SPSite(url);
            }
        }
    }
}

namespace Microsoft.SharePoint
{
    using Microsoft.SharePoint.Administration;

    /// <summary>A site collection: its web application.</summary>
    public partial class SPSite
    {
        /// <summary>Gets the web application holding the site collection.</summary>
        public SPWebApplication WebApplication
        {
            get { return new SPWebApplication(this.Url); }
        }
    }
}
