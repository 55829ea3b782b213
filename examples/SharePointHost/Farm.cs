// Does SharePoint's part for the MMPCM sites: provisions webs from the web templates under Templates\ beside this
// program (onet.xml, features, element manifests, list schemas) into the content store; calls each feature's
// receiver once the feature is activated; calls the web, item and workflow receivers registered for an event.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Store;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Workflow;

namespace SharePointHost
{
    /// <summary>
    /// Builds and changes web content as XML elements. NewSite and NewWeb write a Site or Web
    /// element and then apply a template from TemplatesFolder. ApplyTemplate activates the
    /// template's web features in onet.xml order, and each feature provisions its element manifests
    /// before its receiver runs. AddItem, StartWorkflow and NewWeb call the registered receivers,
    /// and Create makes each receiver from its class and assembly names.
    /// </summary>
    public static class Farm
    {
        /// <summary>Gets the folder holding the web templates (RootSite, ProjectSite).</summary>
        public static string TemplatesFolder
        {
            // Resolved against the application's base directory, not the current working
            // directory, so the templates are found wherever the program is launched from.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"); }
        }

        /// <summary>Creates a site collection (a content file in the folder SharePointContentFolder names) whose top web
        /// is a root site; the Projects list's RCE magic folder defaults to the given one.</summary>
        public static string NewSite(string url, string title, string rceFolder)
        {
            url = ContentStore.Trim(url);
            string name = new Uri(url).Segments.Last().Trim('/');
            string folder = ContentStore.Folder;
            string file = Path.Combine(folder, (name.Length > 0 ? name : new Uri(url).Host) + ".xml");
            // Two site URLs ending in the same segment map to the same file, so the second NewSite
            // throws here instead of overwriting the first.
            if (File.Exists(file))
            {
                throw new InvalidOperationException("The content file " + file + " already exists.");
            }

            Directory.CreateDirectory(folder);
            // The Site element and its top Web element get the same Url. The file is saved before
            // the SPSite below is opened on that URL.
            new XDocument(new XElement(
                "Site",
                new XAttribute("Id", Guid.NewGuid()),
                new XAttribute("Url", url),
                new XElement("Web", new XAttribute("Id", Guid.NewGuid()), new XAttribute("Url", url), new XAttribute("Title", title)))).Save(file);
            using (SPSite site = new SPSite(url))
            {
                SPWeb web = site.RootWeb;
                // The Projects list is looked up only after the template's features have
                // provisioned the web's lists.
                ApplyTemplate(web, "RootSite");
                if (!string.IsNullOrEmpty(rceFolder))
                {
                    SPField rce = web.Lists["Projects"].Fields["RCEMagicFolderPath"];
                    // A relative folder is made absolute against the current working directory, so
                    // the stored default does not depend on where it is later read.
                    rce.DefaultValue = Path.GetFullPath(rceFolder);
                    rce.Update();
                }

                return "Site collection " + url + " in " + file;
            }
        }

        /// <summary>Creates a project web under a web, then raises WebProvisioned.</summary>
        public static string NewWeb(string parentUrl, string name, string title, string description)
        {
            using (SPSite site = new SPSite(parentUrl))
            {
                SPWeb parent = site.OpenWeb(parentUrl);
                // The child URL is the parent's URL, a slash and the name, with no escaping; a
                // name holding a space or slash is used as given.
                string url = parent.Url + "/" + name;
                // The duplicate check looks through the whole site collection element, so
                // repeating a name under the same parent throws before anything is added or saved.
                if (ContentStore.WebAt(site.Element, url) != null)
                {
                    throw new InvalidOperationException("The web " + url + " already exists.");
                }

                // A null description is stored as an empty attribute rather than left out.
                parent.Element.Add(new XElement(
                    "Web",
                    new XAttribute("Id", Guid.NewGuid()),
                    new XAttribute("Url", url),
                    new XAttribute("Title", title),
                    new XAttribute("Description", description ?? string.Empty)));
                // Saved before OpenWeb(url) opens the new web below.
                ContentStore.Save(parent.Element);
                SPWeb web = site.OpenWeb(url);
                ApplyTemplate(web, "ProjectSite");

                // The receivers registered on the new web and on the webs above it hear that it is provisioned.
                for (SPWeb w = web; w != null; w = w.ParentWeb)
                {
                    // Only WebProvisioned definitions are taken; a web without any is passed over.
                    // The new web's receivers run first, then its parent's, up to the top web.
                    foreach (SPEventReceiverDefinition receiver in w.EventReceivers.Where(r => r.Type == SPEventReceiverType.WebProvisioned))
                    {
                        // A new receiver instance is created for each definition. Each call gets
                        // its own newly opened web for the new URL, not the loop's w.
                        Create<SPWebEventReceiver>(receiver.Assembly, receiver.Class).WebProvisioned(new SPWebEventProperties(site.OpenWeb(url)));
                    }
                }

                return "Web " + url;
            }
        }

        /// <summary>Adds an item (ContentType=name picks its content type), then raises ItemAdded; gives the item's ID.</summary>
        public static int AddItem(string webUrl, string listTitle, IDictionary<string, string> values)
        {
            using (SPSite site = new SPSite(webUrl))
            {
                SPList list = site.OpenWeb(webUrl).Lists[listTitle];
                SPListItem item = list.Items.Add();
                // Without a ContentType key, the list's first content type is used. A list with
                // none leaves ContentTypeId unset.
                SPContentType contentType = list.ContentTypes.FirstOrDefault();
                string contentTypeName;
                if (values.TryGetValue("ContentType", out contentTypeName))
                {
                    // An unknown content type name is an error; it does not fall back to the first
                    // type.
                    contentType = list.ContentTypes[contentTypeName];
                    if (contentType == null)
                    {
                        throw new ArgumentException("The list " + listTitle + " has no content type " + contentTypeName + ".");
                    }
                }

                if (contentType != null)
                {
                    // Stored as the id's string form in the ContentTypeId field that CreateList
                    // gives every list.
                    item["ContentTypeId"] = contentType.Id.ToString();
                }

                // The ContentType key only picks the type and is not stored as a column. Every
                // other value is set under its key as given, with no check that the list has such
                // a field.
                foreach (KeyValuePair<string, string> value in values.Where(v => v.Key != "ContentType"))
                {
                    item[value.Key] = value.Value;
                }

                // The ID is read after Update. ItemAdded receivers get the item reloaded by that
                // ID, not the in-memory item.
                item.Update();
                int id = item.ID;
                foreach (SPEventReceiverDefinition receiver in list.EventReceivers.Where(r => r.Type == SPEventReceiverType.ItemAdded))
                {
                    Create<SPItemEventReceiver>(receiver.Assembly, receiver.Class).ItemAdded(new SPItemEventProperties(list.GetItemById(id)));
                }

                return id;
            }
        }

        /// <summary>Starts a workflow associated with a list on one of its items: raises WorkflowStarting.</summary>
        public static void StartWorkflow(string webUrl, string listTitle, int itemId, string workflowName)
        {
            using (SPSite site = new SPSite(webUrl))
            {
                SPList list = site.OpenWeb(webUrl).Lists[listTitle];
                // The association is found by name in the current culture.
                SPWorkflowAssociation association = list.WorkflowAssociations.GetAssociationByName(workflowName, CultureInfo.CurrentCulture);
                // Throws unless the association exists, is enabled and allows a manual start.
                if (association == null || !association.Enabled || !association.AllowManual)
                {
                    throw new InvalidOperationException("No workflow \"" + workflowName + "\" of " + listTitle + " can be started by hand.");
                }

                // Only WorkflowStarting receivers are called. Each gets activation properties
                // built from the association and this item.
                SPListItem item = list.GetItemById(itemId);
                foreach (SPEventReceiverDefinition receiver in list.EventReceivers.Where(r => r.Type == SPEventReceiverType.WorkflowStarting))
                {
                    Create<SPWorkflowEventReceiver>(receiver.Assembly, receiver.Class)
                        .WorkflowStarting(new SPWorkflowEventProperties(new SPWorkflowActivationProperties(association, item)));
                }
            }
        }

        /// <summary>Gives a web (without its sub webs), one of its lists or one item as stored.</summary>
        public static string Show(string webUrl, string listTitle, int itemId)
        {
            using (SPSite site = new SPSite(webUrl))
            {
                SPWeb web = site.OpenWeb(webUrl);
                // A null listTitle shows the web; a positive itemId shows that item; zero or a
                // negative number shows the list. The XElement constructor makes a deep copy, so
                // the removal below leaves the stored element untouched.
                XElement shown = new XElement(listTitle == null ? web.Element
                    : itemId > 0 ? web.Lists[listTitle].GetItemById(itemId).Element : web.Lists[listTitle].Element);
                // Only direct Web children are removed, so a web with two sub webs shows neither
                // but keeps its lists.
                shown.Elements("Web").Remove();
                return shown.ToString();
            }
        }

        /// <summary>Applies a web template: its quick launch headings, then its web features in order.</summary>
        private static void ApplyTemplate(SPWeb web, string template)
        {
            string folder = Path.Combine(TemplatesFolder, template);
            // Load strips namespaces, so the unqualified names NavBars, NavBar and WebFeatures
            // match.
            XElement onet = Load(Path.Combine(folder, "onet.xml"));
            XElement quickLaunch = new XElement("QuickLaunch");
            foreach (XElement bar in onet.Elements("NavBars").Elements("NavBar"))
            {
                quickLaunch.Add(new XElement(
                    "Node", new XAttribute("Id", (string)bar.Attribute("ID")), new XAttribute("Title", (string)bar.Attribute("Name")), new XAttribute("Url", web.Url + "/" + (string)bar.Attribute("Url"))));
            }

            // The quick launch is saved before any feature is activated.
            web.Element.Add(quickLaunch);
            ContentStore.Save(web.Element);
            // Features are activated in document order, so a later feature can use the lists,
            // columns and content types of earlier ones. Descendants finds WebFeatures at any
            // depth.
            foreach (XElement feature in onet.Descendants("WebFeatures").Elements("Feature"))
            {
                ActivateFeature(web, folder, new Guid((string)feature.Attribute("ID")));
            }
        }

        /// <summary>Provisions a feature's elements on the web, records it, and calls its receiver's FeatureActivated.</summary>
        private static void ActivateFeature(SPWeb web, string folder, Guid id)
        {
            // Every Feature.xml under the template folder, at any depth, is loaded until one's Id
            // matches as a Guid. A duplicate Id resolves to the first file found.
            string file = Directory.GetFiles(folder, "Feature.xml", SearchOption.AllDirectories)
                .FirstOrDefault(f => ContentStore.ToGuid((string)Load(f).Attribute("Id")) == id);
            if (file == null)
            {
                // A feature named in onet.xml but absent from the folder stops the template; the
                // features before it stay applied and saved.
                throw new InvalidOperationException("The template " + folder + " has no feature " + id + ".");
            }

            XElement feature = Load(file);
            foreach (XElement manifest in feature.Descendants("ElementManifest"))
            {
                // Location is relative to Feature.xml's folder and written with backslashes, which
                // become the platform's separator. For example, "Lists\Projects\Elements.xml"
                // resolves to Lists, Projects, Elements.xml under that folder.
                Provision(web, Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), ((string)manifest.Attribute("Location")).Replace('\\', Path.DirectorySeparatorChar))));
            }

            // The Feature record is added only after all its manifests are provisioned.
            web.Element.Add(new XElement("Feature", new XAttribute("Id", id), new XAttribute("Title", (string)feature.Attribute("Title"))));
            ContentStore.Save(web.Element);
            string receiver = (string)feature.Attribute("ReceiverClass");
            // A feature without ReceiverClass is only recorded. The receiver runs last, after the
            // elements and the record are saved.
            if (receiver != null)
            {
                Create<SPFeatureReceiver>((string)feature.Attribute("ReceiverAssembly"), receiver)
                    .FeatureActivated(new SPFeatureReceiverProperties(new SPFeature(web)));
            }
        }

        /// <summary>Provisions the elements of one manifest: site columns, content types, lists, receivers, pages.</summary>
        private static void Provision(SPWeb web, string file)
        {
            // Every list instance in this manifest uses the Schema.xml beside the manifest.
            // Without one, the list gets only a default view.
            string schema = Path.Combine(Path.GetDirectoryName(file), "Schema.xml");
            foreach (XElement element in Load(file).Elements())
            {
                // Elements with any other name are ignored.
                switch (element.Name.LocalName)
                {
                    case "Field":
                        web.Element.Add(Field(web, element));
                        break;
                    case "ContentType":
                        web.Element.Add(ContentType(element));
                        break;
                    case "ListInstance":
                        CreateList(web, element, File.Exists(schema) ? Load(schema).Element("MetaData") : null);
                        break;
                    case "Receivers":
                        string listUrl = (string)element.Attribute("ListUrl");
                        // Receivers without a ListUrl are registered on the web. Otherwise they go
                        // on the list at that URL, which must already exist, or ListAt throws.
                        SPEventReceiverDefinitionCollection receivers = listUrl == null ? web.EventReceivers : ListAt(web, listUrl).EventReceivers;
                        foreach (XElement receiver in element.Elements("Receiver"))
                        {
                            // Type must be an SPEventReceiverType member name; Enum.Parse is
                            // case-sensitive here and throws on any other text.
                            receivers.Add((SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType), (string)receiver.Element("Type")), (string)receiver.Element("Assembly"), (string)receiver.Element("Class"));
                        }

                        break;
                    case "Module":
                        foreach (XElement page in element.Elements("File"))
                        {
                            // Each File of a Module becomes a page in the library at the Module's
                            // Url.
                            AddPage(web, (string)element.Attribute("Url"), (string)page.Attribute("Url"), page.Elements("View"));
                        }

                        break;
                }
            }

            // One save after the whole manifest, so a failure partway leaves the earlier elements
            // of this manifest unsaved.
            ContentStore.Save(web.Element);
        }

        /// <summary>Creates a list from its instance and schema: fields, content types (copies of the web's), views.</summary>
        private static void CreateList(SPWeb web, XElement instance, XElement schema)
        {
            // The explicit conversion throws if TemplateType is missing or not an integer.
            int template = (int)instance.Attribute("TemplateType");
            XElement list = new XElement(
                "List",
                new XAttribute("Id", Guid.NewGuid()),
                new XAttribute("Title", (string)instance.Attribute("Title")),
                new XAttribute("Url", (string)instance.Attribute("Url")),
                new XAttribute("BaseTemplate", template),
                instance.Attribute("Hidden"),
                new XElement("Field", new XAttribute("Name", "ContentTypeId"), new XAttribute("Type", "ContentTypeId")));
            // Document and web page libraries also get FileLeafRef, which AddPage sets as the
            // page's name.
            if (template == (int)SPListTemplateType.DocumentLibrary || template == (int)SPListTemplateType.WebPageLibrary)
            {
                list.Add(new XElement("Field", new XAttribute("Name", "FileLeafRef"), new XAttribute("DisplayName", "Name"), new XAttribute("Type", "File")));
            }

            // The list is attached to the web before anything else is added. Without a schema, it
            // is still kept with a single default "All Items" view.
            web.Element.Add(list);
            if (schema == null)
            {
                list.Add(new XElement("View", new XAttribute("Id", Guid.NewGuid()), new XAttribute("Name", "All Items"), new XAttribute("DefaultView", "TRUE")));
                return;
            }

            // Schema fields go through Field, so their lookup list URLs become list ids.
            list.Add(schema.Elements("Fields").Elements("Field").Select(f => Field(web, f)));
            foreach (XElement contentType in schema.Elements("ContentTypes").Elements())
            {
                // A full ContentType in the schema is converted as is. Any other element refers by
                // ID to a content type stored on this web or a web above it.
                if (contentType.Name.LocalName == "ContentType")
                {
                    list.Add(ContentType(contentType));
                    continue;
                }

                string id = (string)contentType.Attribute("ID");
                // AncestorsAndSelf yields this web first, then its parents, so the nearest match
                // wins. First throws if no web in the chain has that ID.
                XElement siteContentType = web.Element.AncestorsAndSelf("Web").Elements("ContentType").First(c => ContentStore.Attr(c, "Id") == id);
                list.Add(new XElement(siteContentType));
                // For each field the content type links, the nearest stored site column is copied
                // in, unless the list already has a field of that name. This keeps a name linked
                // by two content types from being added twice.
                foreach (string name in siteContentType.Elements("FieldRef").Select(f => ContentStore.Attr(f, "Name")))
                {
                    XElement column = web.Element.AncestorsAndSelf("Web").Elements("Field").FirstOrDefault(f => ContentStore.Attr(f, "Name") == name);
                    if (column != null && ContentStore.Field(list, name) == null)
                    {
                        list.Add(new XElement(column));
                    }
                }
            }

            foreach (XElement view in schema.Elements("Views").Elements("View"))
            {
                // Views get new Ids and take DisplayName as Name. DefaultView and RowLimit are
                // copied only when present, since null attributes are skipped.
                list.Add(new XElement(
                    "View",
                    new XAttribute("Id", Guid.NewGuid()),
                    new XAttribute("Name", (string)view.Attribute("DisplayName")),
                    view.Attribute("DefaultView"),
                    view.Attribute("RowLimit")));
            }
        }

        /// <summary>Adds a page to a library, with a list view web part for each View element.</summary>
        private static void AddPage(SPWeb web, string libraryUrl, string fileName, IEnumerable<XElement> views)
        {
            // The library must already exist at that URL; the page is an item whose FileLeafRef is
            // the file name.
            SPListItem page = ListAt(web, libraryUrl).Items.Add();
            page["FileLeafRef"] = fileName;
            page.Update();
            SPLimitedWebPartManager manager = web.GetLimitedWebPartManager(libraryUrl + "/" + fileName, PersonalizationScope.Shared);
            foreach (XElement view in views)
            {
                SPList shown = ListAt(web, (string)view.Attribute("List"));
                // The web part shows the list's first view, with the view id written in braces in
                // upper case.
                XsltListViewWebPart webPart = new XsltListViewWebPart
                {
                    ListId = shown.ID,
                    ViewGuid = shown.Views[0].ID.ToString("B").ToUpper(CultureInfo.InvariantCulture),
                    Title = shown.Title
                };
                // Each web part is inserted at index 0 of its zone.
                manager.AddWebPart(webPart, (string)view.Attribute("WebPartZoneID"), 0);
            }
        }

        /// <summary>Makes a stored Field from a manifest's, pointing a lookup's list URL at the list's id.</summary>
        private static XElement Field(SPWeb web, XElement field)
        {
            // The manifest's ID is dropped; all other attributes and children are kept.
            XElement stored = new XElement("Field", field.Attributes().Where(a => a.Name != "ID"), field.Elements());
            string list = ContentStore.Attr(stored, "List");
            // A List attribute for which ToGuid yields Guid.Empty is taken as a list URL. It is
            // replaced by that list's id in braces, and the web's id is added as WebId.
            if (list != null && ContentStore.ToGuid(list) == Guid.Empty)
            {
                stored.SetAttributeValue("List", ListAt(web, list).ID.ToString("B"));
                stored.SetAttributeValue("WebId", web.ID);
            }

            return stored;
        }

        /// <summary>Makes a stored ContentType from a manifest's: field links and form template names.</summary>
        private static XElement ContentType(XElement contentType)
        {
            XElement forms = contentType.Element("FormTemplates");
            // Each form template child becomes an attribute named after it. For example, a
            // DisplayForm child holding "X" gives DisplayFormFormTemplateName="X".
            return new XElement(
                "ContentType",
                new XAttribute("Id", (string)contentType.Attribute("ID")),
                new XAttribute("Name", (string)contentType.Attribute("Name")),
                contentType.Attribute("Group"),
                forms == null ? null : forms.Elements().Select(f => new XAttribute(f.Name.LocalName + "FormTemplateName", f.Value)),
                contentType.Elements("FieldRefs").Elements("FieldRef").Select(f => new XElement("FieldRef", new XAttribute("Name", (string)f.Attribute("Name")))));
        }

        /// <summary>
        /// Matches the stored Url ignoring case, and throws instead of returning null when no list
        /// matches.
        /// </summary>
        private static SPList ListAt(SPWeb web, string url)
        {
            SPList list = web.Lists.FirstOrDefault(l => string.Equals(ContentStore.Attr(l.Element, "Url"), url, StringComparison.OrdinalIgnoreCase));
            if (list == null)
            {
                throw new InvalidOperationException("The web " + web.Url + " has no list at " + url + ".");
            }

            return list;
        }

        /// <summary>
        /// Type.GetType with throwOnError set throws if the class or assembly can't be resolved.
        /// The cast throws if the instance is not a T.
        /// </summary>
        private static T Create<T>(string assembly, string className)
        {
            return (T)Activator.CreateInstance(Type.GetType(className + ", " + assembly, true));
        }

        /// <summary>Loads a manifest without its namespace.</summary>
        private static XElement Load(string file)
        {
            // The namespace declarations are removed along with the element names' namespaces, so
            // queries by plain name match throughout the tree.
            XElement root = XElement.Load(file);
            foreach (XElement element in root.DescendantsAndSelf())
            {
                element.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
                element.Name = element.Name.LocalName;
            }

            return root;
        }
    }
}
