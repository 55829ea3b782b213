// Stand-in for the SharePoint content database (read and written by the Microsoft.SharePoint server object
// model stand-in; plain XML and no object model types, so the client object model stand-in can compile it too).
//
// A site collection is one XML content file (*.xml) in the content folder: the one the environment variable
// SharePointContentFolder names, else the appSetting of that name. Files whose root is not <Site> are ignored; the
// longest site URL that prefixes the requested URL wins.
//
// <Site Id="guid" Url="http://localhost/sites/media">          the site collection; Url is absolute
//   <Web Id="guid" Url="http://localhost/sites/media" Title="Media" Locale="1033">   root web; webs nest
//     <Field Name="AdPod" DisplayName="AdPod" Type="Lookup" ... />                    site columns
//     <List Id="guid" Title="Programs" EnableModeration="TRUE" NextItemId="3">
//       <Field Name="Genre" DisplayName="Genre" Type="Lookup" List="{list guid}" WebId="web guid" ShowField="Title" />
//       <Field Name="Tags" Type="TaxonomyFieldTypeMulti" SspId="term store guid" TermSetId="term set guid" />
//       <ContentType Id="0x0100..." Name="Program" />
//       <Item ID="1" ModerationStatus="Approved">
//         <Value Field="Title">News at six</Value>
//       </Item>
//     </List>
//     <Web Id="guid" Url="http://localhost/sites/media/project1" Title="Project 1"> ... </Web>
//   </Web>
//   <TermStore Id="guid" Name="Managed Metadata Service">
//     <TermSet Id="guid" Name="Tags"><Term Id="guid" Name="news" /></TermSet>
//   </TermStore>
// </Site>
//
// Item values are kept as SharePoint's own field value strings: Text/Note/Choice as the text; Number in
// invariant culture; Boolean "1"/"0"; DateTime "yyyy-MM-ddTHH:mm:ss"; Lookup "id;#text" (LookupMulti
// "id;#text;#id;#text"; the text is read again from the target list's ShowField); URL "url, description";
// ContentTypeId the hex id; TaxonomyFieldType(Multi) "label|term guid;label|term guid".
// Fields ID (Counter) and Title (Text) exist on every list even when the file does not declare them.
namespace Microsoft.SharePoint.Store
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>Reads and writes the site collection content files.</summary>
    internal static class ContentStore
    {
        /// <summary>The name of the environment variable and appSetting naming the content folder.</summary>
        public const string FolderSetting = "SharePointContentFolder";

        private static readonly Dictionary<string, Entry> Cache = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Gets the folder holding the content files, as the setting names it (null when none does).</summary>
        public static string Folder
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable(FolderSetting);
                return string.IsNullOrEmpty(setting) ? ConfigurationManager.AppSettings[FolderSetting] : setting;
            }
        }

        /// <summary>Opens the site collection whose URL prefixes the given URL.</summary>
        /// <param name="url">An absolute URL inside the site collection.</param>
        /// <returns>The root (Site) element of its content file.</returns>
        public static XElement OpenSite(string url)
        {
            string best = null;
            int bestLength = -1;
            string folder = Folder;
            foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : new string[0])
            {
                string siteUrl = ReadSiteUrl(file);
                if (siteUrl != null && IsUnder(url, siteUrl) && siteUrl.Length > bestLength)
                {
                    best = file;
                    bestLength = siteUrl.Length;
                }
            }

            if (best == null)
            {
                throw new FileNotFoundException(string.Format(
                    CultureInfo.InvariantCulture, "No site collection content file in {0} holds {1}", folder, url));
            }

            return Load(best).Root;
        }

        /// <summary>Loads a content file, sharing one document per file until the file changes on disk.</summary>
        /// <param name="path">The file path.</param>
        /// <returns>The document.</returns>
        public static XDocument Load(string path)
        {
            path = Path.GetFullPath(path);
            lock (Cache)
            {
                Entry entry;
                DateTime stamp = File.GetLastWriteTimeUtc(path);
                if (!Cache.TryGetValue(path, out entry) || entry.Stamp != stamp)
                {
                    XDocument document = XDocument.Load(path);
                    document.AddAnnotation(new FileAnnotation { Path = path });
                    entry = new Entry { Document = document, Stamp = stamp };
                    Cache[path] = entry;
                }

                return entry.Document;
            }
        }

        /// <summary>Writes the content file of the given element's document.</summary>
        /// <param name="any">Any element of the document.</param>
        public static void Save(XElement any)
        {
            XDocument document = any.Document;
            string path = document.Annotation<FileAnnotation>().Path;
            lock (Cache)
            {
                string temp = path + ".saving";
                document.Save(temp);
                File.Replace(temp, path, null);
                Cache[path] = new Entry { Document = document, Stamp = File.GetLastWriteTimeUtc(path) };
            }
        }

        /// <summary>Tells whether the URL is the base URL or lies below it.</summary>
        /// <param name="url">The URL.</param>
        /// <param name="baseUrl">The base URL.</param>
        /// <returns>True when under.</returns>
        public static bool IsUnder(string url, string baseUrl)
        {
            url = Trim(url);
            baseUrl = Trim(baseUrl);
            return url.Equals(baseUrl, StringComparison.OrdinalIgnoreCase)
                || url.StartsWith(baseUrl + "/", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Removes the trailing slash of a URL.</summary>
        /// <param name="url">The URL.</param>
        /// <returns>The URL without trailing slash.</returns>
        public static string Trim(string url)
        {
            return (url ?? string.Empty).TrimEnd('/');
        }

        /// <summary>Gets all webs of a site, root first.</summary>
        /// <param name="site">The Site element.</param>
        /// <returns>The Web elements.</returns>
        public static IEnumerable<XElement> Webs(XElement site)
        {
            return site.Descendants("Web");
        }

        /// <summary>Finds the deepest web whose URL prefixes the given one.</summary>
        /// <param name="site">The Site element.</param>
        /// <param name="url">The URL: absolute, server-relative ("/sites/x") or site-relative ("x").</param>
        /// <returns>The Web element, or null.</returns>
        public static XElement FindWeb(XElement site, string url)
        {
            string absolute = Absolute(site, url);
            return Webs(site).Where(w => IsUnder(absolute, Attr(w, "Url")))
                .OrderByDescending(w => Attr(w, "Url").Length).FirstOrDefault();
        }

        /// <summary>Finds the web with exactly the given URL.</summary>
        /// <param name="site">The Site element.</param>
        /// <param name="url">The URL: absolute, server-relative or site-relative.</param>
        /// <returns>The Web element, or null.</returns>
        public static XElement WebAt(XElement site, string url)
        {
            string absolute = Trim(Absolute(site, url));
            return Webs(site).FirstOrDefault(w => Trim(Attr(w, "Url")).Equals(absolute, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Finds an element by its Id attribute.</summary>
        /// <param name="parent">The element to search below.</param>
        /// <param name="name">The element name.</param>
        /// <param name="id">The id.</param>
        /// <returns>The element, or null.</returns>
        public static XElement ById(XElement parent, string name, Guid id)
        {
            return parent.Descendants(name).FirstOrDefault(e => ToGuid(Attr(e, "Id")) == id);
        }

        /// <summary>Finds a list of a web by title.</summary>
        /// <param name="web">The Web element.</param>
        /// <param name="title">The list title.</param>
        /// <returns>The List element, or null.</returns>
        public static XElement ListByTitle(XElement web, string title)
        {
            return web.Elements("List").FirstOrDefault(l => string.Equals(Attr(l, "Title"), title, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Finds a field of a list (or web) by internal or display name, adding the built-in ID and Title.</summary>
        /// <param name="owner">The List or Web element.</param>
        /// <param name="name">The name.</param>
        /// <returns>The Field element, or null.</returns>
        public static XElement Field(XElement owner, string name)
        {
            IEnumerable<XElement> fields = Fields(owner);
            return fields.FirstOrDefault(f => Attr(f, "Name") == name)
                ?? fields.FirstOrDefault(f => Attr(f, "DisplayName") == name);
        }

        /// <summary>Gets the fields of a list (or web), with the built-in ID and Title of a list.</summary>
        /// <param name="owner">The List or Web element.</param>
        /// <returns>The Field elements.</returns>
        public static IEnumerable<XElement> Fields(XElement owner)
        {
            List<XElement> fields = owner.Elements("Field").ToList();
            // Only ID and Title are supplied for every list. A SharePoint list also has built-in
            // fields such as Created, Modified, Author and Editor, which are unknown here unless
            // the file declares them.
            if (owner.Name == "List")
            {
                if (!fields.Any(f => Attr(f, "Name") == "Title"))
                {
                    fields.Insert(0, new XElement("Field", new XAttribute("Name", "Title"), new XAttribute("Type", "Text")));
                }

                if (!fields.Any(f => Attr(f, "Name") == "ID"))
                {
                    fields.Insert(0, new XElement("Field", new XAttribute("Name", "ID"), new XAttribute("Type", "Counter")));
                }
            }

            return fields;
        }

        /// <summary>Reads an item's raw value.</summary>
        /// <param name="item">The Item element.</param>
        /// <param name="fieldName">The internal field name.</param>
        /// <returns>The value string, or null.</returns>
        public static string GetValue(XElement item, string fieldName)
        {
            if (fieldName == "ID")
            {
                return Attr(item, "ID");
            }

            XElement value = item.Elements("Value").FirstOrDefault(v => Attr(v, "Field") == fieldName);
            return value == null ? null : value.Value;
        }

        /// <summary>Writes an item's raw value (null removes it).</summary>
        /// <param name="item">The Item element.</param>
        /// <param name="fieldName">The internal field name.</param>
        /// <param name="value">The value string.</param>
        public static void SetValue(XElement item, string fieldName, string value)
        {
            item.Elements("Value").Where(v => Attr(v, "Field") == fieldName).Remove();
            if (value != null)
            {
                item.Add(new XElement("Value", new XAttribute("Field", fieldName), value));
            }
        }

        /// <summary>Turns a value into its stored value string (see above); null stays null.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The value string.</returns>
        public static string ToValueString(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString("s", CultureInfo.InvariantCulture)
                : value is bool ? ((bool)value ? "1" : "0")
                : value is IFormattable ? ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture)
                : value == null ? null : value.ToString();
        }

        /// <summary>Adds an item to a list, giving it the next ID.</summary>
        /// <param name="list">The List element.</param>
        /// <param name="item">The detached Item element.</param>
        /// <returns>The new ID.</returns>
        public static int AddItem(XElement list, XElement item)
        {
            int next = Math.Max(
                ToInt(Attr(list, "NextItemId")),
                list.Elements("Item").Select(i => ToInt(Attr(i, "ID"))).DefaultIfEmpty(0).Max() + 1);
            next = Math.Max(next, 1);
            item.SetAttributeValue("ID", next);
            list.SetAttributeValue("NextItemId", next + 1);
            list.Add(item);
            return next;
        }

        /// <summary>Finds an item by ID.</summary>
        /// <param name="list">The List element.</param>
        /// <param name="id">The item ID.</param>
        /// <returns>The Item element, or null.</returns>
        public static XElement Item(XElement list, int id)
        {
            return list.Elements("Item").FirstOrDefault(i => ToInt(Attr(i, "ID")) == id);
        }

        /// <summary>Builds a lookup value string "id;#text;#id;#text" reading each text from the target list.</summary>
        /// <param name="field">The Lookup Field element.</param>
        /// <param name="raw">The stored value.</param>
        /// <returns>The value with current texts.</returns>
        public static string LookupValue(XElement field, string raw)
        {
            XElement target = LookupList(field);
            string showField = Attr(field, "ShowField") ?? "Title";
            string[] parts = raw.Split(new[] { ";#" }, StringSplitOptions.None);
            List<string> pairs = new List<string>();
            for (int i = 0; i < parts.Length; i += 2)
            {
                XElement targetItem = target == null ? null : Item(target, ToInt(parts[i]));
                string text = targetItem == null
                    ? (i + 1 < parts.Length ? parts[i + 1] : string.Empty)
                    : GetValue(targetItem, showField);
                pairs.Add(parts[i] + ";#" + text);
            }

            return string.Join(";#", pairs);
        }

        /// <summary>Finds the target list of a lookup field (List attribute: a list id; WebId: the web, else the field's own web).</summary>
        /// <param name="field">The Field element.</param>
        /// <returns>The List element, or null.</returns>
        public static XElement LookupList(XElement field)
        {
            Guid listId = ToGuid(Attr(field, "List"));
            XElement site = field.Document == null ? null : field.Document.Root;
            return listId == Guid.Empty || site == null ? null : ById(site, "List", listId);
        }

        /// <summary>Reads an attribute.</summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The attribute name.</param>
        /// <returns>The value, or null.</returns>
        public static string Attr(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>Reads a flag attribute ("TRUE", in any case; false when absent).</summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The attribute name.</param>
        /// <returns>The flag.</returns>
        public static bool Flag(XElement element, string name)
        {
            return string.Equals(Attr(element, name), "TRUE", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Writes a flag attribute as "TRUE" or "FALSE".</summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The attribute name.</param>
        /// <param name="value">The flag.</param>
        public static void SetFlag(XElement element, string name, bool value)
        {
            element.SetAttributeValue(name, value ? "TRUE" : "FALSE");
        }

        /// <summary>Parses a GUID, with or without braces; Guid.Empty when not one.</summary>
        /// <param name="value">The text.</param>
        /// <returns>The GUID.</returns>
        public static Guid ToGuid(string value)
        {
            Guid id;
            return Guid.TryParse(value, out id) ? id : Guid.Empty;
        }

        /// <summary>Parses an integer; 0 when not one.</summary>
        /// <param name="value">The text.</param>
        /// <returns>The number.</returns>
        public static int ToInt(string value)
        {
            int number;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
        }

        private static string Absolute(XElement site, string url)
        {
            string siteUrl = Trim(Attr(site, "Url"));
            if (url == null || url.Contains("://"))
            {
                return url ?? siteUrl;
            }

            if (url.StartsWith("/", StringComparison.Ordinal))
            {
                Uri uri = new Uri(siteUrl);
                return uri.GetLeftPart(UriPartial.Authority) + url;
            }

            return url.Length == 0 ? siteUrl : siteUrl + "/" + url;
        }

        private static string ReadSiteUrl(string file)
        {
            try
            {
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(file))
                {
                    reader.MoveToContent();
                    return reader.LocalName == "Site" ? reader.GetAttribute("Url") : null;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is System.Xml.XmlException)
            {
                return null;
            }
        }

        private class Entry
        {
            public XDocument Document;

            public DateTime Stamp;
        }

        private class FileAnnotation
        {
            public string Path;
        }
    }
}
