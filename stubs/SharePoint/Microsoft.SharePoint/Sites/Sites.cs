// Stand-in for the members of SPWeb, SPList, SPListCollection, SPField and SPFieldCollection (SharePoint 2010
// server object model) that the root and project site receivers call: web description, list flags (Hidden,
// EnableVersioning), lists made from a template type, lookup site columns, column groups and defaults. The
// SharePoint host (examples/SharePointHost) provisions webs straight into the content store, as SharePoint does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SharePointHost")]

namespace Microsoft.SharePoint
{
    using System;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The list templates SharePoint ships that the sites use.</summary>
    public enum SPListTemplateType
    {
        /// <summary>A document library.</summary>
        DocumentLibrary = 101,

        /// <summary>A task list.</summary>
        Tasks = 107,

        /// <summary>A wiki page library.</summary>
        WebPageLibrary = 119,

        /// <summary>A workflow history list.</summary>
        WorkflowHistory = 140
    }

    /// <summary>A web: description and unsafe updates.</summary>
    public partial class SPWeb
    {
        /// <summary>Gets or sets the description.</summary>
        public string Description
        {
            get { return ContentStore.Attr(this.Element, "Description") ?? string.Empty; }
            set { this.Element.SetAttributeValue("Description", value); }
        }

        /// <summary>Gets or sets a value indicating whether a GET request may change content (not stored).</summary>
        public bool AllowUnsafeUpdates { get; set; }
    }

    /// <summary>A list: flags and new items.</summary>
    public partial class SPList
    {
        /// <summary>Gets or sets a value indicating whether the list is hidden from the site's navigation.</summary>
        public bool Hidden
        {
            get { return ContentStore.Flag(this.Element, "Hidden"); }
            set { ContentStore.SetFlag(this.Element, "Hidden", value); }
        }

        /// <summary>Gets or sets a value indicating whether items keep their versions.</summary>
        public bool EnableVersioning
        {
            get { return ContentStore.Flag(this.Element, "EnableVersioning"); }
            set { ContentStore.SetFlag(this.Element, "EnableVersioning", value); }
        }

        /// <summary>Creates a new item of the list; it is stored by its Update.</summary>
        /// <returns>The new item.</returns>
        public SPListItem AddItem()
        {
            return this.Items.Add();
        }
    }

    /// <summary>The lists of a web: new lists.</summary>
    public partial class SPListCollection
    {
        /// <summary>Creates an empty list of a template type under Lists/ and stores it.</summary>
        /// <param name="title">The title.</param>
        /// <param name="description">The description.</param>
        /// <param name="templateType">The template type.</param>
        /// <returns>The list id.</returns>
        public Guid Add(string title, string description, SPListTemplateType templateType)
        {
            Guid id = Guid.NewGuid();
            this.Web.Element.Add(new XElement(
                "List",
                new XAttribute("Id", id),
                new XAttribute("Title", title),
                new XAttribute("Description", description ?? string.Empty),
                new XAttribute("BaseTemplate", (int)templateType),
                new XAttribute("Url", "Lists/" + new string(title.Where(char.IsLetterOrDigit).ToArray()))));
            ContentStore.Save(this.Web.Element);
            return id;
        }
    }

    /// <summary>A field: group, default value and pushed updates.</summary>
    public partial class SPField
    {
        /// <summary>Gets or sets the group a site column is listed under.</summary>
        public string Group
        {
            get { return this.GetProperty("Group"); }
            set { this.Element.SetAttributeValue("Group", value); }
        }

        /// <summary>Gets or sets the value a new item takes (the field's Default element).</summary>
        public string DefaultValue
        {
            get { return (string)this.Element.Element("Default"); }
            set { this.Element.SetElementValue("Default", value); }
        }

        /// <summary>Writes the field's changes; a site column's changes also go to the lists' copies of it.</summary>
        /// <param name="pushChangesToLists">Whether the lists' copies take the changes.</param>
        public void Update(bool pushChangesToLists)
        {
            if (pushChangesToLists && this.ParentFields.List == null)
            {
                foreach (XElement copy in this.Element.Parent.Descendants("List").Elements("Field")
                    .Where(f => ContentStore.Attr(f, "Name") == this.InternalName).ToList())
                {
                    copy.ReplaceWith(new XElement(this.Element));
                }
            }

            this.Update();
        }
    }

    /// <summary>The fields of a list or web: lookup fields.</summary>
    public partial class SPFieldCollection
    {
        /// <summary>Adds a lookup field into a list and stores it.</summary>
        /// <param name="displayName">The display name; the internal name is made from it.</param>
        /// <param name="lookupListId">The target list id.</param>
        /// <param name="lookupWebId">The target list's web id.</param>
        /// <param name="bRequired">Whether a value is required.</param>
        /// <returns>The internal name.</returns>
        public string AddLookup(string displayName, Guid lookupListId, Guid lookupWebId, bool bRequired)
        {
            string name = XmlConvert.EncodeLocalName(displayName);
            if (ContentStore.Fields(this.Owner).Any(f => ContentStore.Attr(f, "Name") == name))
            {
                throw new SPException("A duplicate field name \"" + name + "\" was found.");
            }

            this.Owner.Add(new XElement(
                "Field",
                new XAttribute("Id", Guid.NewGuid()),
                new XAttribute("Name", name),
                new XAttribute("DisplayName", displayName),
                new XAttribute("Type", "Lookup"),
                new XAttribute("List", lookupListId.ToString("B")),
                new XAttribute("WebId", lookupWebId),
                new XAttribute("ShowField", "Title"),
                new XAttribute("Required", bRequired ? "TRUE" : "FALSE")));
            ContentStore.Save(this.Owner);
            return name;
        }
    }
}

namespace Microsoft.SharePoint.Security
{
    /// <summary>Stands for the namespace of SharePoint's code access permissions, which receivers import; nothing here is called.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Microsoft.SharePoint.Portal
{
    /// <summary>Stands for the namespace of SharePoint Server's portal classes, which the root site receiver imports; nothing here is called.</summary>
    internal static class NamespaceDoc
    {
    }
}
