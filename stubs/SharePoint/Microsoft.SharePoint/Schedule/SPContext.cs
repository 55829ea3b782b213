// Stand-in for Microsoft.SharePoint.SPContext (SharePoint 2010 server object model): the site collection and web
// of the request being served, found from the request's URL: a WCF request (a service that listens under
// <web url>/_vti_bin/...) or an ASP.NET request (a page of the web).
namespace Microsoft.SharePoint
{
    using System;
    using System.ServiceModel;
    using System.Web;

    /// <summary>The SharePoint context of the current request.</summary>
    public partial class SPContext
    {
        /// <summary>Initializes a new instance of the <see cref="SPContext"/> class.</summary>
        /// <param name="site">The site collection of the request.</param>
        private SPContext(SPSite site)
        {
            this.Site = site;
            this.Web = site.OpenWeb();
        }

        /// <summary>Gets the context of the request being served; null outside a request.</summary>
        public static SPContext Current
        {
            get
            {
                Uri requestUrl = RequestUrl();
                return requestUrl == null ? null : new SPContext(new SPSite(requestUrl.AbsoluteUri));
            }
        }

        /// <summary>Gets the site collection holding the requested URL.</summary>
        public SPSite Site { get; private set; }

        /// <summary>Gets the deepest web whose URL prefixes the requested URL.</summary>
        public SPWeb Web { get; private set; }

        /// <summary>Gets the URL the current WCF or ASP.NET request was sent to.</summary>
        /// <returns>The URL, or null outside a request.</returns>
        private static Uri RequestUrl()
        {
            OperationContext operation = OperationContext.Current;
            if (operation != null && operation.IncomingMessageHeaders != null)
            {
                return operation.IncomingMessageHeaders.To ?? operation.EndpointDispatcher.EndpointAddress.Uri;
            }

            HttpContext http = HttpContext.Current;
            return http == null ? null : http.Request.Url;
        }
    }
}
