// Stand-in for the site content types of the SharePoint 2010 server object model: SPWeb.ContentTypes (<ContentType>
// elements of a Web), their field links (<FieldRef Name="..."/> children), form template names (attributes) and
// Update(true), which pushes links and form templates down to the copies held by lists of this web and below.
namespace Microsoft.SharePoint
{
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A content type: field links, form templates and updates.</summary>
    public partial class SPContentType
    {
        private static readonly string[] FormTemplates = { "NewFormTemplateName", "EditFormTemplateName", "DisplayFormTemplateName" };

        /// <summary>Gets the links to the fields of the content type.</summary>
        public SPFieldLinkCollection FieldLinks
        {
            get { return new SPFieldLinkCollection(this.Element); }
        }

        /// <summary>Gets or sets the name of the rendering template of the New form.</summary>
        public string NewFormTemplateName
        {
            get { return ContentStore.Attr(this.Element, "NewFormTemplateName") ?? "ListForm"; }
            set { this.Element.SetAttributeValue("NewFormTemplateName", value); }
        }

        /// <summary>Gets or sets the name of the rendering template of the Edit form.</summary>
        public string EditFormTemplateName
        {
            get { return ContentStore.Attr(this.Element, "EditFormTemplateName") ?? "ListForm"; }
            set { this.Element.SetAttributeValue("EditFormTemplateName", value); }
        }

        /// <summary>Gets or sets the name of the rendering template of the Display form.</summary>
        public string DisplayFormTemplateName
        {
            get { return ContentStore.Attr(this.Element, "DisplayFormTemplateName") ?? "ListForm"; }
            set { this.Element.SetAttributeValue("DisplayFormTemplateName", value); }
        }

        /// <summary>Writes the content type's changes.</summary>
        public void Update()
        {
            this.Update(false);
        }

        /// <summary>Writes the content type's changes, and pushes them to the lists' copies when asked.</summary>
        /// <param name="updateChildren">Whether the lists' copies of a site content type take the changes.</param>
        public void Update(bool updateChildren)
        {
            if (updateChildren && this.Element.Parent != null && this.Element.Parent.Name == "Web")
            {
                foreach (XElement copy in this.Element.Parent.Descendants("List").Elements("ContentType")
                    .Where(c => new SPContentTypeId(ContentStore.Attr(c, "Id")).IsChildOf(this.Id)))
                {
                    this.PushTo(copy);
                }
            }

            ContentStore.Save(this.Element);
        }

        /// <summary>Copies the form templates and field links to a list's copy, adding the linked site columns to the list.</summary>
        /// <param name="copy">The list's ContentType element.</param>
        private void PushTo(XElement copy)
        {
            foreach (string form in FormTemplates)
            {
                copy.SetAttributeValue(form, ContentStore.Attr(this.Element, form));
            }

            XElement list = copy.Parent;
            foreach (XElement link in this.Element.Elements("FieldRef"))
            {
                string name = ContentStore.Attr(link, "Name");
                if (!copy.Elements("FieldRef").Any(f => ContentStore.Attr(f, "Name") == name))
                {
                    copy.Add(new XElement(link));
                }

                XElement column = this.Element.Parent.AncestorsAndSelf("Web").Elements("Field").FirstOrDefault(f => ContentStore.Attr(f, "Name") == name);
                if (column != null && !list.Elements("Field").Any(f => ContentStore.Attr(f, "Name") == name))
                {
                    list.Add(new XElement(column));
                }
            }
        }
    }

    /// <summary>A link from a content type to a field.</summary>
    public partial class SPFieldLink
    {
        /// <summary>Initializes a new instance of the <see cref="SPFieldLink"/> class.</summary>
        /// <param name="field">The field.</param>
        public SPFieldLink(SPField field)
        {
            this.Name = field.InternalName;
        }

        /// <summary>Gets the internal name of the linked field.</summary>
        public string Name { get; private set; }
    }

    /// <summary>The field links of a content type.</summary>
    public partial class SPFieldLinkCollection
    {
        private readonly XElement contentType;

        /// <summary>Initializes a new instance of the <see cref="SPFieldLinkCollection"/> class.</summary>
        /// <param name="contentType">The ContentType element.</param>
        internal SPFieldLinkCollection(XElement contentType)
        {
            this.contentType = contentType;
        }

        /// <summary>Gets a link by field name, or null.</summary>
        /// <param name="fieldName">The internal name.</param>
        /// <returns>The link.</returns>
        public SPFieldLink this[string fieldName]
        {
            get
            {
                XElement link = this.contentType.Elements("FieldRef").FirstOrDefault(f => ContentStore.Attr(f, "Name") == fieldName);
                return link == null ? null : new SPFieldLink(fieldName);
            }
        }

        /// <summary>Links a field (stored by the content type's Update).</summary>
        /// <param name="fieldLink">The link.</param>
        public void Add(SPFieldLink fieldLink)
        {
            if (this[fieldLink.Name] == null)
            {
                this.contentType.Add(new XElement("FieldRef", new XAttribute("Name", fieldLink.Name)));
            }
        }
    }

    /// <summary>A link from a content type to a field: made from a stored link.</summary>
    public partial class SPFieldLink
    {
        /// <summary>Initializes a new instance of the <see cref="SPFieldLink"/> class from a stored field name.</summary>
        /// <param name="name">The internal name.</param>
        internal SPFieldLink(string name)
        {
            this.Name = name;
        }
    }

    /// <summary>A web: its site content types.</summary>
    public partial class SPWeb
    {
        /// <summary>Gets the content types defined on this web.</summary>
        public SPContentTypeCollection ContentTypes
        {
            get { return new SPContentTypeCollection(this.Element); }
        }
    }
}
