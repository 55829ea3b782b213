/*
 * Reads a publishing point definition file, which is SMIL-style XML, into a new
 * PublishingPointFile. ParseFile loads the text, binds the root element's namespace to the prefix
 * "ab", and then uses SelectPublishingPointAttribute to find each meta element by its name
 * attribute. Each property is first set to a default, then overwritten only when its meta element
 * exists and its content converts cleanly. Encoders are taken from the ref children of body/switch
 * for pull sources or body/par otherwise. The class keeps no state between calls.
 */
namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// This class contains methods to parse the Ism file.
    /// </summary>
    public sealed class IsmlParser
    {
        /// <summary>
        /// The constructor is private and every member is static, so no instance can be created.
        /// </summary>
        private IsmlParser()
        {
        }

        /// <summary>
        /// Used to parse a ISM file and load a PublishingPointFile object.
        /// </summary>
        /// <param name="fileName">Path to the file to be parsed.</param>
        /// <returns>Instance of the PublishingPointFile created after parsing the file.</returns>
        public static PublishingPointFile ParseFile(string fileName)
        {
            // A null path is rejected here, before any file access is attempted.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            PublishingPointFile pubPointFile = new PublishingPointFile();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities or DTDs referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            string fileContents = File.ReadAllText(fileName);
            doc.LoadXml(fileContents);
            XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
            // The prefix is bound to whatever namespace the root element declares. XPath needs a
            // prefix to match elements that sit in a default namespace, and unprefixed names would
            // find nothing.
            ns.AddNamespace("ab", doc.DocumentElement.NamespaceURI);
            pubPointFile.Title = string.Empty;
            XmlNode titleNode = SelectPublishingPointAttribute(doc, ns, "title");
            if (titleNode != null)
            {
                pubPointFile.Title = titleNode.Attributes["content"].Value;
            }

            pubPointFile.EstimatedDuration = TimeSpan.Zero;
            XmlNode duration = SelectPublishingPointAttribute(doc, ns, "estimatedTime");
            if (duration != null && duration.Attributes["content"] != null)
            {
                long val = 0;
                // Parsing uses the invariant culture, so the server locale does not change the
                // result. For example, "3600" becomes a duration of one hour. Text that fails to
                // parse leaves the duration at zero.
                if (long.TryParse(duration.Attributes["content"].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out val))
                {
                    pubPointFile.EstimatedDuration = TimeSpan.FromSeconds(val);
                }
            }

            pubPointFile.Archive = false;
            pubPointFile.PublishStreams = false;
            pubPointFile.PublishFragments = false;
            XmlNode publishingNode = doc.SelectSingleNode("//ab:meta[@name='publishing']", ns);
            if (publishingNode != null && publishingNode.Attributes["content"] != null)
            {
                // Tokens are compared case-insensitively, so "Fragments;Streams;Archives" turns on
                // all three flags. Unknown tokens, and the empty token left by a trailing
                // semicolon, are ignored.
                string[] formats = publishingNode.Attributes["content"].Value.Split(';');
                foreach (string format in formats)
                {
                    if (format.Equals("Archives", StringComparison.OrdinalIgnoreCase))
                    {
                        pubPointFile.Archive = true;
                    }
                    else if (format.Equals("Fragments", StringComparison.OrdinalIgnoreCase))
                    {
                        pubPointFile.PublishFragments = true;
                    }
                    else if (format.Equals("Streams", StringComparison.OrdinalIgnoreCase))
                    {
                        pubPointFile.PublishStreams = true;
                    }
                }
            }

            pubPointFile.ArchiveFrequencyInMinutes = 0;
            // The segment length is read only when archiving is enabled; otherwise the frequency
            // stays 0.
            if (pubPointFile.Archive)
            {
                long result;
                XmlNode archiveNode = SelectPublishingPointAttribute(doc, ns, "archiveSegmentLength");
                if (archiveNode != null && long.TryParse(archiveNode.Attributes["content"].Value, out result))
                {
                    // The file stores seconds, and integer division truncates. For example, 90
                    // becomes 1 minute and 59 becomes 0.
                    pubPointFile.ArchiveFrequencyInMinutes = result / 60;
                }
            }

            pubPointFile.DVRWindowInMinutes = 0;
            // The manifest window is read only when fragments are published. It is converted from
            // seconds to whole minutes in the same way as the archive length.
            if (pubPointFile.PublishFragments)
            {
                long result;
                XmlNode windowNode = SelectPublishingPointAttribute(doc, ns, "manifestWindowLength");
                if (windowNode != null)
                {
                    if (long.TryParse(windowNode.Attributes["content"].Value, out result))
                    {
                        pubPointFile.DVRWindowInMinutes = result / 60;
                    }
                }
            }

            pubPointFile.EstimatedDuration = TimeSpan.Zero;
            XmlNode estimatedTime = SelectPublishingPointAttribute(doc, ns, "estimatedTime");
            if (estimatedTime != null && estimatedTime.Attributes["content"] != null)
            {
                long result;
                if (long.TryParse(estimatedTime.Attributes["content"].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
                {
                    pubPointFile.EstimatedDuration = TimeSpan.FromSeconds(result);
                }
            }

            pubPointFile.EnableMPEG2TSSupport = false;
            XmlNode formatsNode = SelectPublishingPointAttribute(doc, ns, "formats");
            if (formatsNode != null)
            {
                // The list is comma-separated, unlike the semicolon-separated publishing list. The
                // loop stops at the first "m3u8-aapl" token.
                string[] formats = formatsNode.Attributes["content"].Value.Split(',');
                foreach (string format in formats)
                {
                    if (format.Equals("m3u8-aapl", StringComparison.OrdinalIgnoreCase))
                    {
                        pubPointFile.EnableMPEG2TSSupport = true;
                        break;
                    }
                }
            }

            XmlNode segLength = SelectPublishingPointAttribute(doc, ns, "m3u8-aapl-segmentlength");
            if (segLength != null)
            {
                int result = 10;
                // TryParse overwrites the initial value even on failure, so unparsable text leaves
                // the segment length property untouched rather than set to 10.
                if (int.TryParse(segLength.Attributes["content"].Value, out result))
                {
                    pubPointFile.MPEG2TSSegmentLengthInSeconds = result;
                }
            }

            XmlNode maxBitrateNode = SelectPublishingPointAttribute(doc, ns, "m3u8-aapl-maxbitrate");
            if (maxBitrateNode != null)
            {
                int result = 10;
                if (int.TryParse(maxBitrateNode.Attributes["content"].Value, out result))
                {
                    // The file holds bits per second, and dividing by 1000 gives Kbps. For
                    // example, 1500000 becomes 1500. This matches the writer, which multiplies by
                    // 1000 when saving.
                    pubPointFile.MPEG2TSMaxBitrateInKbps = result / 1000;
                }
            }

            XmlNode caching = SelectPublishingPointAttribute(doc, ns, "m3u8-aapl-allowcaching");
            if (caching != null)
            {
                bool result = true;
                // Only "true" or "false", in any casing, is accepted. Any other text leaves the
                // property at its current value.
                if (bool.TryParse(caching.Attributes["content"].Value, out result))
                {
                    pubPointFile.AllowCachingOnDevice = result;
                }
            }

            XmlNode compatibility = SelectPublishingPointAttribute(doc, ns, "m3u8-aapl-backwardcompatible");
            if (compatibility != null)
            {
                bool result = false;
                if (bool.TryParse(compatibility.Attributes["content"].Value, out result))
                {
                    pubPointFile.BackwardCompatibility = result;
                }
            }

            XmlNode enableEnc = SelectPublishingPointAttribute(doc, ns, "m3u8-aapl-enableencryption");
            if (enableEnc != null)
            {
                bool result = false;
                if (bool.TryParse(enableEnc.Attributes["content"].Value, out result))
                {
                    pubPointFile.EnableAESEncryption = result;
                }
            }

            XmlNode aesKeyNode = SelectPublishingPointAttribute(doc, ns, "m3u8-aapl-encryptionkey");
            if (aesKeyNode != null)
            {
                pubPointFile.AESEncryptionKey = aesKeyNode.Attributes["content"].Value;
            }

            XmlNode keyUrlNode = SelectPublishingPointAttribute(doc, ns, "m3u8-aapl-keyuri");
            if (keyUrlNode != null)
            {
                // The Uri constructor throws UriFormatException when the content is not an
                // absolute URI, so a malformed key URI aborts the whole parse.
                pubPointFile.AESEncryptionKeyUrl = new Uri(keyUrlNode.Attributes["content"].Value);
            }

            XmlNode filtersNode = SelectPublishingPointAttribute(doc, ns, "filters");
            pubPointFile.Filters = filtersNode != null ? filtersNode.Attributes["content"].Value : string.Empty;
            // Push is the default, and any sourceType content other than "Pull" keeps it. When no
            // sourceType element exists at all, the encoder section below is skipped entirely.
            pubPointFile.SourceType = SourceType.Push;
            XmlNode typeNode = SelectPublishingPointAttribute(doc, ns, "sourceType");
            if (typeNode != null)
            {
                if (typeNode.Attributes["content"].Value.Equals("Pull", StringComparison.OrdinalIgnoreCase))
                {
                    pubPointFile.SourceType = SourceType.Pull;
                }

                // This produces "//ab:body/ab:switch" for pull sources and "//ab:body/ab:par" for
                // push sources. Only the first match is used.
                string xpath = string.Format(
                    CultureInfo.CurrentCulture,
                    "//{0}:body/{0}:{1}",
                    new object[] { "ab", pubPointFile.SourceType == SourceType.Pull ? "switch" : "par" });
                XmlNode body = doc.SelectSingleNode(xpath, ns);
                if (body != null)
                {
                    // A fresh list is created only when the body container is found. Otherwise
                    // Encoders keeps whatever the new object was given.
                    pubPointFile.Encoders = new System.Collections.Generic.List<Encoder>();
                    foreach (XmlNode child in body.SelectNodes("ab:ref", ns))
                    {
                        Encoder curEncoder = new Encoder();
                        // The friendly name is optional, but src is read unconditionally and must
                        // hold an absolute URI.
                        var attr = child.Attributes["userFriendlyName"];
                        if (attr != null)
                        {
                            curEncoder.CredentialFriendlyName = attr.Value;
                        }

                        curEncoder.Url = new Uri(child.Attributes["src"].Value);
                        pubPointFile.Encoders.Add(curEncoder);
                    }
                }
            }

            pubPointFile.AutoStart = false;
            XmlNode startWhenRequestReceived = SelectPublishingPointAttribute(doc, ns, "startOnFirstRequest");
            if (startWhenRequestReceived != null)
            {
                bool result = false;
                if (bool.TryParse(startWhenRequestReceived.Attributes["content"].Value, out result))
                {
                    pubPointFile.AutoStart = result;
                }
            }

            // Two chunks is the default. Negative or unparsable values keep it, while zero is
            // accepted.
            pubPointFile.LookAheadChunks = 2;
            XmlNode lookAheadNode = SelectPublishingPointAttribute(doc, ns, "lookaheadChunks");
            if (lookAheadNode != null)
            {
                int val = 2;
                if (int.TryParse(lookAheadNode.Attributes["content"].Value, out val) && val >= 0)
                {
                    pubPointFile.LookAheadChunks = val;
                }
            }

            return pubPointFile;
        }

        /// <summary>
        /// Selects the publishing point attribute inside the ism file. 
        /// </summary>
        /// <param name="document">The document containing the xml file.</param>
        /// <param name="ns">The xml namespace.</param>
        /// <param name="attributeName">Name of the attribute belonging to the element inside the ISM file.</param>
        /// <returns>XmlNode object containing the attribute element inside the ISM file.</returns>
        private static XmlNode SelectPublishingPointAttribute(XmlDocument document, XmlNamespaceManager ns, string attributeName)
        {
            // For attributeName "title" this builds "//ab:meta[@name='title']". The search covers
            // the whole document, not just the head, and SelectSingleNode returns the first match
            // in document order. The name is inserted between single quotes as given.
            string name = string.Format(
                CultureInfo.InvariantCulture,
                "//{0}meta[@name='{1}']",
                new object[] { "ab:", attributeName });
            return document.SelectSingleNode(name, ns);
        }
    }
}
