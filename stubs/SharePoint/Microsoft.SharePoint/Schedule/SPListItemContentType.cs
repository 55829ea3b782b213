// Stand-in for Microsoft.SharePoint.SPListItem.ContentType (SharePoint 2010 server object model): the list's
// content type whose id the item's ContentTypeId value holds, else the list's first (default) content type.
namespace Microsoft.SharePoint
{
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>An item of a list: its content type.</summary>
    public partial class SPListItem
    {
        /// <summary>Gets the content type of the item; null when the list has none.</summary>
        public SPContentType ContentType
        {
            get
            {
                string id = ContentStore.GetValue(this.Element, "ContentTypeId");
                XElement[] contentTypes = this.ParentList.Element.Elements("ContentType").ToArray();
                XElement contentType = contentTypes.FirstOrDefault(c => ContentStore.Attr(c, "Id") == id) ?? contentTypes.FirstOrDefault();
                return contentType == null ? null : new SPContentType(contentType);
            }
        }
    }
}
