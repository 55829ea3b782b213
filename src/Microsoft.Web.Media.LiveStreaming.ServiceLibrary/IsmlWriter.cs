namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Contains methods used to write the contents into an Ism file.
    /// </summary>
    public sealed class IsmlWriter
    {
        /// <summary>
        /// Initializes a new instance of the IsmlWriter class.
        /// </summary>
        private IsmlWriter()
        {
        }

        /// <summary>
        /// Used to create an Ism file using the publishing point details.
        /// </summary>
        /// <param name="publishingPointFile">Object containing the publishing point information.</param>
        /// <param name="path">Path to the file.</param>
        public static void CreateIsmlFile(PublishingPointFile publishingPointFile, string path)
        {
            // Starts from the built-in template and overwrites any file at path.
            CreateOrEditIsmlFile(publishingPointFile, Resources.PublishingTemplate, path);
        }

        /// <summary>
        /// Used to modify an existing Ism file.
        /// </summary>
        /// <param name="publishingPointFile">Object containing the publishing point information.</param>
        /// <param name="path">Path to the file to be modified.</param>
        internal static void EditIsmlFile(PublishingPointFile publishingPointFile, string path)
        {
            // The existing file serves as the template, so metas and markup not written below
            // survive the edit. The body is still rebuilt.
            string template = File.ReadAllText(path);
            CreateOrEditIsmlFile(publishingPointFile, template, path);
        }

        /// <summary>
        /// Used to either edit or resave an Ism file.
        /// </summary>
        /// <param name="publishingPointFile">Object containing the publishing point information.</param>
        /// <param name="xml">Publishing point handler file xml used for creation.</param>
        /// <param name="path">Path of the file used for saving.</param>
        private static void CreateOrEditIsmlFile(PublishingPointFile publishingPointFile, string xml, string path)
        {
            // The XML must contain a head element in the SMIL 2.0 namespace, because new meta
            // elements are appended to it.
            if (publishingPointFile == null)
            {
                throw new ArgumentNullException("publishingPointFile");
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
            // The namespace is fixed, unlike in the parser. Files whose root uses another
            // namespace will not match these queries.
            ns.AddNamespace("ab", "http://www.w3.org/2001/SMIL20/Language");
            XmlElement head = (XmlElement)doc.SelectSingleNode("//ab:head", ns);
            // Headers and body are both updated in memory before the single save, so the file is
            // written once.
            AddOrUpdateHeaders(doc, ns, head, publishingPointFile);
            AddEncoders(doc, ns, publishingPointFile.SourceType, publishingPointFile.Encoders);
            doc.Save(path);
        }

        /// <summary>
        /// Used to add or update the headers of the Ism file.
        /// </summary>
        /// <param name="doc">Document used for parsing.</param>
        /// <param name="ns">Namespace used for xsi types.</param>
        /// <param name="parentElement">Metadata headers for the ism file.</param>
        /// <param name="state">Publishing point file containing publishing point data.</param>
        private static void AddOrUpdateHeaders(XmlDocument doc, XmlNamespaceManager ns, XmlElement parentElement, PublishingPointFile state)
        {
            AddOrUpdateHeader(doc, ns, parentElement, "title", state.Title);
            // All three flags give "Fragments;Streams;Archives", and none gives "". The parser
            // splits on ";" and skips empty tokens.
            StringBuilder sb = new StringBuilder();
            if (state.PublishFragments)
            {
                sb.Append("Fragments;");
            }

            if (state.PublishStreams)
            {
                sb.Append("Streams;");
            }

            if (state.Archive)
            {
                sb.Append("Archives");
            }

            AddOrUpdateHeader(doc, ns, parentElement, "publishing", sb.ToString());
            // Written as seconds; the parser reads it back as a whole number of seconds.
            AddOrUpdateHeader(doc, ns, parentElement, "estimatedTime", state.EstimatedDuration.TotalSeconds.ToString(CultureInfo.InvariantCulture));
            AddOrUpdateHeader(doc, ns, parentElement, "lookaheadChunks", state.LookAheadChunks.ToString(CultureInfo.InvariantCulture));
            // The enum name "Push" or "Pull" is written, matching the parser's case-insensitive
            // "Pull" check.
            AddOrUpdateHeader(doc, ns, parentElement, "sourceType", state.SourceType.ToString());
            // Converts minutes back to seconds. A parsed 7200 saves as 7200 again, but 90 was read
            // as 1 and saves as 60.
            AddOrUpdateHeader(doc, ns, parentElement, "manifestWindowLength", (state.DVRWindowInMinutes * 60).ToString(CultureInfo.InvariantCulture));
            // Booleans are written as "True" or "False", which bool.TryParse accepts.
            AddOrUpdateHeader(doc, ns, parentElement, "startOnFirstRequest", state.AutoStart.ToString(CultureInfo.InvariantCulture));
            AddOrUpdateHeader(doc, ns, parentElement, "archiveSegmentLength", (state.ArchiveFrequencyInMinutes * 60).ToString(CultureInfo.InvariantCulture));
            if (state.EnableMPEG2TSSupport)
            {
                AddOrUpdateHeader(doc, ns, parentElement, "formats", "m3u8-aapl");
                AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-segmentlength", state.MPEG2TSSegmentLengthInSeconds.ToString(CultureInfo.InvariantCulture));
                // Converts kbps back to bits per second: 1500 is written as 1500000.
                AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-maxbitrate", (state.MPEG2TSMaxBitrateInKbps * 1000).ToString(CultureInfo.InvariantCulture));
                AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-allowcaching", state.AllowCachingOnDevice.ToString(CultureInfo.InvariantCulture));
                AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-backwardcompatible", state.BackwardCompatibility.ToString(CultureInfo.InvariantCulture));
                AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-enableencryption", state.EnableAESEncryption.ToString(CultureInfo.InvariantCulture));
                if (state.EnableAESEncryption)
                {
                    AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-encryptionkey", state.AESEncryptionKey);
                    if (state.AESEncryptionKeyUrl != null)
                    {
                        AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-keyuri", state.AESEncryptionKeyUrl.ToString());
                    }

                    AddOrUpdateHeader(doc, ns, parentElement, "m3u8-aapl-requirehttps", state.RequireHttpsForAESEncryption.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    // Turning encryption off removes the key and key URI, so a previously saved
                    // key is not left in the file.
                    DeleteHeader(doc, ns, parentElement, "m3u8-aapl-encryptionkey");
                    DeleteHeader(doc, ns, parentElement, "m3u8-aapl-keyuri");
                }
            }
            else
            {
                // The formats meta is kept but emptied so it no longer lists m3u8-aapl. Every m3u8
                // meta is removed.
                AddOrUpdateHeader(doc, ns, parentElement, "formats", string.Empty);
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-segmentlength");
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-maxbitrate");
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-allowcaching");
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-backwardcompatible");
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-enableencryption");
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-encryptionkey");
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-keyuri");
                DeleteHeader(doc, ns, parentElement, "m3u8-aapl-requirehttps");
            }

            // Filters is always written, with null stored as an empty string.
            AddOrUpdateHeader(doc, ns, parentElement, "filters", state.Filters != null ? state.Filters : string.Empty);
        }

        /// <summary>
        /// Used to either edit or add a value to the header section inside the Ism file.
        /// </summary>
        /// <param name="doc">Xml document used for saving the Ism file contents.</param>
        /// <param name="ns">Namespace used for Encryption.</param>
        /// <param name="parentElement">Parent element inside the Ism file.</param>
        /// <param name="attributeName">Name of the attribute to be updated.</param>
        /// <param name="attributeValue">Value of the attribute to be updated.</param>
        private static void AddOrUpdateHeader(XmlDocument doc, XmlNamespaceManager ns, XmlElement parentElement, string attributeName, string attributeValue)
        {
            // Searches the whole document, but creates a missing meta under parentElement. An
            // existing content value is overwritten.
            XmlNode metaNode = doc.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "//{0}:meta[@name='{1}']", new object[] { "ab", attributeName }), ns);
            if (metaNode == null)
            {
                metaNode = AppendElement(doc, parentElement, "meta");
                AppendAttribute(doc, metaNode, "name", attributeName);
            }

            if (metaNode.Attributes != null)
            {
                if (metaNode.Attributes["content"] == null)
                {
                    AppendAttribute(doc, metaNode, "content", attributeValue);
                }
                else
                {
                    metaNode.Attributes["content"].Value = attributeValue;
                }
            }
        }

        /// <summary>
        /// Adds to the list of encoders.
        /// </summary>
        /// <param name="doc">Xml document used for saving the Ism file contents.</param>
        /// <param name="ns">Namespace used for Encryption.</param>
        /// <param name="type">Type of the source to be used.</param>
        /// <param name="encoders">Encoders which act as sources for the publishing point</param>
        private static void AddEncoders(XmlDocument doc, XmlNamespaceManager ns, SourceType type, System.Collections.Generic.IList<Encoder> encoders)
        {
            // A missing body is created under the root element.
            XmlNode body = doc.SelectSingleNode("//ab:body", ns);
            if (body == null)
            {
                body = AppendElement(doc, doc.DocumentElement, "body");
            }

            // RemoveAll drops the body's children and its attributes, so previous encoders vanish.
            // An empty or null list leaves an empty body.
            body.RemoveAll();
            if (encoders != null && encoders.Count > 0)
            {
                string elementName = "par";
                // Pull uses switch and Push uses par, matching what the parser reads.
                if (type == SourceType.Pull)
                {
                    elementName = "switch";
                }

                XmlNode switchOrPar = body.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "ab:{0}", elementName), ns);
                if (switchOrPar == null)
                {
                    switchOrPar = AppendElement(doc, body, elementName);
                }

                foreach (Encoder encoder in encoders)
                {
                    XmlElement reference = AppendElement(doc, switchOrPar, "ref");
                    // Each encoder must have a non-null Url.
                    AppendAttribute(doc, reference, "src", encoder.Url.ToString());
                    if (!string.IsNullOrEmpty(encoder.CredentialFriendlyName))
                    {
                        AppendAttribute(doc, reference, "userFriendlyName", encoder.CredentialFriendlyName);
                    }
                }
            }
        }

        /// <summary>
        /// Delete a header from the publishing point file.
        /// </summary>
        /// <param name="doc">Xml document used for saving the Ism file contents.</param>
        /// <param name="ns">Namespace used for Encryption.</param>
        /// <param name="parentElement">Parent element inside the Ism file.</param>
        /// <param name="attributeName">Name of the attribute to be updated.</param>
        private static void DeleteHeader(XmlDocument doc, XmlNamespaceManager ns, XmlElement parentElement, string attributeName)
        {
            XmlNode metaNode = doc.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "//{0}:meta[@name='{1}']", new object[] { "ab", attributeName }), ns);
            if (metaNode != null)
            {
                // The meta must be a direct child of parentElement. RemoveChild throws for a node
                // with another parent.
                parentElement.RemoveChild(metaNode);
            }
        }

        /// <summary>
        /// Used to append an element to the Ism file.
        /// </summary>
        /// <param name="doc">Xml document used for saving the Ism file contents.</param>
        /// <param name="parent">Name of the parent element.</param>
        /// <param name="name">Name of new element to be appended.</param>
        /// <returns>XmlElement containing the newly created element.</returns>
        private static XmlElement AppendElement(XmlDocument doc, XmlNode parent, string name)
        {
            // Elements are created in the SMIL namespace so that the "ab" queries find them on
            // later edits.
            XmlElement element = doc.CreateElement(name, "http://www.w3.org/2001/SMIL20/Language");
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Used to append attributes to a parent element.
        /// </summary>
        /// <param name="doc">Xml document used for saving the Ism file contents.</param>
        /// <param name="parent">Name of the parent element.</param>
        /// <param name="attrName">Name of the attribute to be appended.</param>
        /// <param name="attrValue">Value of the attribute to be appended.</param>
        private static void AppendAttribute(XmlDocument doc, XmlNode parent, string attrName, string attrValue)
        {
            XmlAttribute attribute = doc.CreateAttribute(attrName);
            // The attribute is attached only when the parent has an attribute collection, as
            // elements do.
            if (parent.Attributes != null)
            {
                parent.Attributes.Append(attribute);
            }

            attribute.Value = attrValue;
        }
    }
}
