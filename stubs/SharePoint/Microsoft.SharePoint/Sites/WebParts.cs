// Stand-in for Microsoft.SharePoint.WebPartPages.SPLimitedWebPartManager and XsltListViewWebPart (SharePoint 2010
// server object model): the web parts of a page are <WebPart Id Type Zone Index Title Visible> elements of the
// page's item in its library (a Site Pages item whose FileLeafRef names the page), each holding one
// <Property Name="...">value</Property> element per personalizable property.
namespace Microsoft.SharePoint.WebPartPages
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>Shows a view of a list.</summary>
    public class XsltListViewWebPart : WebPart
    {
        /// <summary>Gets or sets the id of the shown list.</summary>
        [Personalizable(PersonalizationScope.Shared)]
        public Guid ListId { get; set; }

        /// <summary>Gets or sets the id of the shown view, as "{GUID}".</summary>
        [Personalizable(PersonalizationScope.Shared)]
        public string ViewGuid { get; set; }
    }

    /// <summary>Reads and changes the shared web parts of one page.</summary>
    public class SPLimitedWebPartManager : IDisposable
    {
        private readonly XElement page;

        /// <summary>Initializes a new instance of the <see cref="SPLimitedWebPartManager"/> class.</summary>
        /// <param name="page">The page's Item element.</param>
        internal SPLimitedWebPartManager(XElement page)
        {
            this.page = page;
        }

        /// <summary>Gets the web parts of the page, in zone order.</summary>
        public SPLimitedWebPartCollection WebParts
        {
            get
            {
                return new SPLimitedWebPartCollection(this.page.Elements("WebPart")
                    .OrderBy(w => ContentStore.Attr(w, "Zone")).ThenBy(w => ContentStore.ToInt(ContentStore.Attr(w, "Index")))
                    .Select(Load).ToList());
            }
        }

        /// <summary>Adds a web part to a zone of the page and stores it.</summary>
        /// <param name="webPart">The web part.</param>
        /// <param name="zoneId">The zone.</param>
        /// <param name="zoneIndex">The position in the zone.</param>
        public void AddWebPart(WebPart webPart, string zoneId, int zoneIndex)
        {
            webPart.ID = "g_" + Guid.NewGuid().ToString("N");
            this.page.Add(new XElement(
                "WebPart",
                new XAttribute("Id", webPart.ID),
                new XAttribute("Type", webPart.GetType().AssemblyQualifiedName),
                new XAttribute("Zone", zoneId),
                new XAttribute("Index", zoneIndex)));
            this.SaveChanges(webPart);
        }

        /// <summary>Stores the web part's title, visibility and personalizable properties.</summary>
        /// <param name="webPart">A web part of this page.</param>
        public void SaveChanges(WebPart webPart)
        {
            XElement stored = this.page.Elements("WebPart").First(w => ContentStore.Attr(w, "Id") == webPart.ID);
            stored.SetAttributeValue("Title", webPart.Title);
            ContentStore.SetFlag(stored, "Visible", webPart.Visible);
            stored.Elements("Property").Remove();
            foreach (PropertyInfo property in Personalizable(webPart.GetType()))
            {
                object value = property.GetValue(webPart, null);
                if (value != null)
                {
                    stored.Add(new XElement("Property", new XAttribute("Name", property.Name), Converter(property).ConvertToInvariantString(value)));
                }
            }

            ContentStore.Save(this.page);
        }

        /// <summary>Closes the manager.</summary>
        public void Dispose()
        {
        }

        private static WebPart Load(XElement stored)
        {
            WebPart webPart = (WebPart)Activator.CreateInstance(Type.GetType(ContentStore.Attr(stored, "Type"), true));
            webPart.ID = ContentStore.Attr(stored, "Id");
            webPart.Title = ContentStore.Attr(stored, "Title");
            webPart.Visible = ContentStore.Attr(stored, "Visible") != "FALSE";
            foreach (PropertyInfo property in Personalizable(webPart.GetType()))
            {
                XElement value = stored.Elements("Property").FirstOrDefault(p => ContentStore.Attr(p, "Name") == property.Name);
                if (value != null)
                {
                    property.SetValue(webPart, Converter(property).ConvertFromInvariantString(value.Value), null);
                }
            }

            return webPart;
        }

        private static IEnumerable<PropertyInfo> Personalizable(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.Name != "Title" && p.IsDefined(typeof(PersonalizableAttribute), true));
        }

        private static TypeConverter Converter(PropertyInfo property)
        {
            return TypeDescriptor.GetConverter(property.PropertyType);
        }
    }

    /// <summary>The web parts of a page.</summary>
    public class SPLimitedWebPartCollection : IEnumerable<WebPart>
    {
        private readonly List<WebPart> webParts;

        /// <summary>Initializes a new instance of the <see cref="SPLimitedWebPartCollection"/> class.</summary>
        /// <param name="webParts">The web parts.</param>
        internal SPLimitedWebPartCollection(List<WebPart> webParts)
        {
            this.webParts = webParts;
        }

        /// <summary>Gets a web part by position.</summary>
        /// <param name="index">The index.</param>
        /// <returns>The web part.</returns>
        public WebPart this[int index]
        {
            get { return this.webParts[index]; }
        }

        /// <summary>Enumerates the web parts.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<WebPart> GetEnumerator()
        {
            return this.webParts.GetEnumerator();
        }

        /// <summary>Enumerates the web parts.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    using System.Web.UI;

    /// <summary>A named control template of a form (the ID names it), given in a control template (.ascx) file.</summary>
    public class RenderingTemplate : Control
    {
    }
}

namespace Microsoft.SharePoint
{
    using System;
    using System.Linq;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;
    using Microsoft.SharePoint.WebPartPages;

    /// <summary>A web: the web parts of its pages.</summary>
    public partial class SPWeb
    {
        /// <summary>Gets the web part manager of a page of a library of this web.</summary>
        /// <param name="strUrl">The page URL, relative to the web (escaped or not).</param>
        /// <param name="scope">The personalization scope (shared).</param>
        /// <returns>The manager.</returns>
        public SPLimitedWebPartManager GetLimitedWebPartManager(string strUrl, PersonalizationScope scope)
        {
            string url = Uri.UnescapeDataString(strUrl);
            XElement page = this.Element.Elements("List").Elements("Item").First(i => string.Equals(
                ContentStore.Attr(i.Parent, "Url") + "/" + ContentStore.GetValue(i, "FileLeafRef"), url, StringComparison.OrdinalIgnoreCase));
            return new SPLimitedWebPartManager(page);
        }
    }
}
