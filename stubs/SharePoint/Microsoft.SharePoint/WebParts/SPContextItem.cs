// Stand-in for Microsoft.SharePoint.SPContext.Item (SharePoint 2010 server object model), for the
// web parts: the item of the request is the one a list's page shows, as in <web>/Lists/Assets/DispForm.aspx?ID=3.
namespace Microsoft.SharePoint
{
    using System;
    using System.Linq;
    using System.Web;
    using Microsoft.SharePoint.Store;

    /// <summary>The SharePoint context of the current request: its list item.</summary>
    public partial class SPContext
    {
        /// <summary>Gets the item named by the ID parameter of a page of a list of the web; null elsewhere.</summary>
        public SPItem Item
        {
            get
            {
                Uri url = RequestUrl();
                string id = url == null ? null : HttpUtility.ParseQueryString(url.Query)["ID"];
                string path = url == null ? null : Uri.UnescapeDataString(url.AbsolutePath);
                SPList list = this.Web.Lists.FirstOrDefault(l => path != null && path.StartsWith(
                    this.Web.ServerRelativeUrl.TrimEnd('/') + "/" + ContentStore.Attr(l.Element, "Url") + "/", StringComparison.OrdinalIgnoreCase));
                return list == null || string.IsNullOrEmpty(id) ? null : list.GetItemById(int.Parse(id, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
