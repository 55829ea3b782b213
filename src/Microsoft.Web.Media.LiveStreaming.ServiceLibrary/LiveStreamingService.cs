/*
 * Manages live streaming publishing points under IIS by combining definition files on disk with
 * runtime state read from the server's configuration. Creating, editing, reading and deleting a
 * definition work on a file path built and checked by GetPublishingPointFilePath and handed to
 * IsmlWriter, IsmlParser or File. Every read of runtime state goes through GetPublishingPoints,
 * which opens a ServerManager and turns each configuration element into a PublishingPoint;
 * single-point lookups, status, stream and track queries all filter that list. Start, stop and
 * shutdown go through ExecutePublishingPointCommand, which checks the current state, invokes the
 * command on the element and re-reads the status. Rejected calls and caught failures are written
 * to the Application event log under one shared source before being thrown or reported as false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Web.Administration;

namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    /// <summary>
    /// Service class whose public members each open their own ServerManager or touch the file
    /// system, so no state is kept between calls.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(Namespace = "http://schemas.microsoft.com/iis/media/v4/Management")]
    public class LiveStreamingService : ILiveStreamingService
    {
        /// <summary>
        /// Every instance checks for the event source, so only the first construction on a machine
        /// creates it and later ones find it registered.
        /// </summary>
        public LiveStreamingService()
        {
            //// Register the source for logging purpose.
            if (!EventLog.SourceExists(LiveStreamingConstants.EventSource))
            {
                EventLog.CreateEventSource(LiveStreamingConstants.EventSource, "Application");
            }
        }

        /// <summary>
        /// Returns true when the new file is written, throws when the name is invalid, the file
        /// already exists or an ArgumentNullException escapes the writer, and returns false for any
        /// other writer failure.
        /// </summary>
        public bool AddPublishingPoint(PublishingPointFile publishingPointFile)
        {
            if (publishingPointFile == null)
            {
                throw new ArgumentNullException("publishingPointFile");
            }

            // Path validation runs outside the try block, so an ArgumentException for a bad name
            // reaches the caller instead of becoming a false result.
            string filePath = GetPublishingPointFilePath(publishingPointFile.SiteName, publishingPointFile.VirtualPath, publishingPointFile.FileName);
            // An existing file is treated as a duplicate publishing point, and the writer is never
            // called in that case.
            if (File.Exists(filePath))
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.DuplicateFileNameError, EventLogEntryType.Error);
                throw new InvalidOperationException(Resources.DuplicateFileNameError);
            }

            // ArgumentNullException is logged and rethrown so input errors stay visible; every
            // other exception type is logged and turned into false.
            try
            {
                IsmlWriter.CreateIsmlFile(publishingPointFile, filePath);
                return true;
            }
            catch (ArgumentNullException argumentNullException)
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, argumentNullException.Message, EventLogEntryType.Error);
                throw;
            }
            catch (System.Exception ex)
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, ex.Message, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Builds one PublishingPoint per element in the publishing point collection for the given
        /// site and path; stream details are filled only for points whose state shows they have a
        /// running source.
        /// </summary>
        public IList<PublishingPoint> GetPublishingPoints(string siteName, string virtualPath)
        {
            IList<PublishingPoint> results = new List<PublishingPoint>();

            using (var serverManager = new ServerManager())
            {
                ConfigurationElement configurationElement = IisHelper.GetPublishingPointsConfigurationElement(serverManager, siteName, virtualPath);
                var collection = configurationElement.GetCollection();
                // The collection is fetched before this call, but its items and their runtime
                // attributes are read only after it.
                IisHelper.EnsureWorkerProcessRunning(serverManager, siteName, virtualPath);

                foreach (ConfigurationElement item in collection)
                {

                    // Each attribute value is read with an unboxing cast, which throws
                    // InvalidCastException unless the boxed value has exactly the target type, for
                    // example a long for LastError.
                    string fileName = item.Attributes[LiveStreamingConstants.NameAttribute].Value.ToString();
                    // The site URL and file name are joined by plain concatenation with no
                    // separator added, and new Uri below throws UriFormatException unless the
                    // result is an absolute URI.
                    string url = IisHelper.GetSitePathUrl(serverManager.Sites[siteName], virtualPath) + fileName;
                    // A missing last-error attribute is reported as 0 rather than failing the
                    // whole listing.
                    var lastError = item.Attributes[LiveStreamingConstants.LastErrorAttribute];
                    PublishingPoint publishingPoint = new PublishingPoint
                        {
                            Name = fileName,
                            SiteName = siteName,
                            VirtualPath = virtualPath,
                            SourceType = (SourceType)item.Attributes[LiveStreamingConstants.SourceTypeAttribute].Value,
                            EstimatedDuration = (TimeSpan)item.Attributes[LiveStreamingConstants.EstimatedDurationAttribute].Value,
                            ArchivePath = item.Attributes[LiveStreamingConstants.ArchivePathAttribute].Value.ToString(),
                            LastError = lastError == null ? 0 : (long)item.Attributes[LiveStreamingConstants.LastErrorAttribute].Value,
                            Url = new Uri(url),
                            Status = ConvertToPublishingPointStatus(item),
                        };

                    // Points in Idle or Starting state skip the stream queries, so their
                    // InputStreams and OutputStreams are left unset by this method.
                    if (publishingPoint.Status.SourceState != PublishingPointState.Idle && publishingPoint.Status.SourceState != PublishingPointState.Starting)
                    {
                        // The configuration method to invoke is named by the enum member's text,
                        // for example "GetInputStreams".
                        ConfigurationElement inputStreamsConfigurationElement = IisHelper.InvokeConfigurationMethod(item, PublishingPointCommands.GetInputStreams.ToString());
                        ConfigurationElement outputStreamConfigurationElement = IisHelper.InvokeConfigurationMethod(item, PublishingPointCommands.GetOutputStreams.ToString());
                        publishingPoint.OutputStreams = ConvertToOutputStream(outputStreamConfigurationElement.GetCollection());
                        publishingPoint.InputStreams = ConvertToInputStream(inputStreamsConfigurationElement.GetCollection());
                    }

                    results.Add(publishingPoint);
                }
            }

            return results;
        }

        /// <summary>
        /// Reads the full list and picks the point whose name matches case-insensitively;
        /// SingleOrDefault returns null for no match and throws InvalidOperationException when two
        /// names differ only in case.
        /// </summary>
        public PublishingPoint GetPublishingPoint(string siteName, string virtualPath, string publishingPointName)
        {
            IList<PublishingPoint> publishingPoints = this.GetPublishingPoints(siteName, virtualPath);
            return publishingPoints.SingleOrDefault(x => x.Name.Equals(publishingPointName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Null means no publishing point of that name exists under the site and path.
        /// </summary>
        public PublishingPointStatus GetPublishingPointStatus(string siteName, string virtualPath, string publishingPointName)
        {
            PublishingPoint publishingPoint = this.GetPublishingPoint(siteName, virtualPath, publishingPointName);
            return publishingPoint != null ? publishingPoint.Status : null;
        }

        /// <summary>
        /// Start, stop and shutdown differ only in the command passed on; state checks and the
        /// returned status come from ExecutePublishingPointCommand.
        /// </summary>
        public PublishingPointStatus StartPublishingPoint(string siteName, string virtualPath, string publishingPointName)
        {
            return this.ExecutePublishingPointCommand(siteName, virtualPath, publishingPointName, PublishingPointCommands.Start);
        }

        public PublishingPointStatus StopPublishingPoint(string siteName, string virtualPath, string publishingPointName)
        {
            return this.ExecutePublishingPointCommand(siteName, virtualPath, publishingPointName, PublishingPointCommands.Stop);
        }

        public PublishingPointStatus ShutdownPublishingPoint(string siteName, string virtualPath, string publishingPointName)
        {
            return this.ExecutePublishingPointCommand(siteName, virtualPath, publishingPointName, PublishingPointCommands.Shutdown);
        }

        /// <summary>
        /// Deletion needs the point to be known to the server and not running; it returns true only
        /// when a definition file was actually removed.
        /// </summary>
        public bool DeletePublishingPoint(string siteName, string virtualPath, string publishingPointName)
        {
            PublishingPointStatus status = this.GetPublishingPointStatus(siteName, virtualPath, publishingPointName);
            if (status == null)
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.SpecifiedPublishingPointDoesNotExistsError, EventLogEntryType.Error);
                throw new InvalidOperationException(Resources.SpecifiedPublishingPointDoesNotExistsError);
            }

            // Started, Starting and Stopping block deletion, while Idle, Stopped and any other
            // state allow it.
            if (new PublishingPointState[] { PublishingPointState.Started, PublishingPointState.Starting, PublishingPointState.Stopping }.Contains(status.SourceState))
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.CannotDeleteRunningPublishingPointError, EventLogEntryType.Error);
                throw new InvalidOperationException(Resources.CannotDeleteRunningPublishingPointError);
            }

            string filePath = GetPublishingPointFilePath(siteName, virtualPath, publishingPointName);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
                return true;
            }

            // Reached when the server still lists the point but its definition file is already
            // gone.
            return false;
        }

        /// <summary>
        /// Returns null for an unknown point, and also passes on whatever InputStreams holds for
        /// Idle or Starting points, which GetPublishingPoints does not fill.
        /// </summary>
        public IList<PublishingPointInputStream> GetPublishingPointInputStreams(string siteName, string virtualPath, string publishingPointName)
        {
            PublishingPoint publishingPoint = this.GetPublishingPoint(siteName, virtualPath, publishingPointName);
            return publishingPoint != null ? publishingPoint.InputStreams : null;
        }

        /// <summary>
        /// ParseUrl splits the URL into site, virtual path and publishing point name; a URL it
        /// cannot parse yields null, just like a name with no matching point.
        /// </summary>
        public IList<PublishingPointInputStream> GetPublishingPointInputStreamsFromUrl(string url)
        {
            Site site;
            string path;
            string publishingPointName;
            PublishingPoint publishingPoint = null;
            if (IisHelper.ParseUrl(url, out site, out path, out publishingPointName))
            {
                publishingPoint = this.GetPublishingPoint(site.Name, path, publishingPointName);
            }

            return publishingPoint != null ? publishingPoint.InputStreams : null;
        }

        public IList<PublishingPointOutputStream> GetPublishingPointOutputStreams(string siteName, string virtualPath, string publishingPointName)
        {
            PublishingPoint publishingPoint = this.GetPublishingPoint(siteName, virtualPath, publishingPointName);
            return publishingPoint != null ? publishingPoint.OutputStreams : null;
        }

        /// <summary>
        /// Editing needs the definition file to exist; unlike deletion, a point the server does not
        /// list is allowed, and only Started or Starting block the edit, so Stopping does not.
        /// </summary>
        public bool EditPublishingPoint(PublishingPointFile publishingPointFile)
        {
            if (publishingPointFile == null)
            {
                throw new ArgumentNullException("publishingPointFile");
            }

            string filePath = GetPublishingPointFilePath(publishingPointFile.SiteName, publishingPointFile.VirtualPath, publishingPointFile.FileName);
            if (!File.Exists(filePath))
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.PublishingPointFileDoesNotExists, EventLogEntryType.Error);
                throw new InvalidOperationException(Resources.PublishingPointFileDoesNotExists);
            }

            PublishingPointStatus status = this.GetPublishingPointStatus(publishingPointFile.SiteName, publishingPointFile.VirtualPath, publishingPointFile.FileName);
            if (status != null && new PublishingPointState[] { PublishingPointState.Started, PublishingPointState.Starting }.Contains(status.SourceState))
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, Resources.CannotEditRunningPublishingPointError, EventLogEntryType.Error);
                throw new InvalidOperationException(Resources.CannotEditRunningPublishingPointError);
            }

            // ArgumentNullException and InvalidOperationException from the writer are logged and
            // rethrown; all other failures are logged and reported as false.
            try
            {
                IsmlWriter.EditIsmlFile(publishingPointFile, filePath);
                return true;
            }
            catch (ArgumentNullException argumentNullException)
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, argumentNullException.Message, EventLogEntryType.Error);
                throw;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, invalidOperationException.Message, EventLogEntryType.Error);
                throw;
            }
            catch (System.Exception ex)
            {
                EventLog.WriteEntry(LiveStreamingConstants.EventSource, ex.Message, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Identity fields are set from the arguments after parsing, so the result can be passed
        /// straight to EditPublishingPoint, which resolves the same file from those fields.
        /// </summary>
        public PublishingPointFile GetPublishingPointFile(string siteName, string virtualPath, string publishingPointName)
        {
            string filePath = GetPublishingPointFilePath(siteName, virtualPath, publishingPointName);
            var publishingPointFile = IsmlParser.ParseFile(filePath);
            publishingPointFile.SiteName = siteName;
            publishingPointFile.VirtualPath = virtualPath;
            publishingPointFile.FileName = publishingPointName;
            return publishingPointFile;
        }

        /// <summary>
        /// Returns 0 when the point or track is not found, which callers cannot tell apart from a
        /// real timestamp of 0.
        /// </summary>
        public long GetPublishingPointLastKnownTimestamp(string siteName, string virtualPath, string publishingPointName, string trackName)
        {
            Track track = this.GetTrackByName(siteName, virtualPath, publishingPointName, trackName);
            return track == null ? 0 : track.IncomingFragmentTimestamp;
        }

        /// <summary>
        /// Same lookup as the timestamp query; a missing track also yields 0.
        /// </summary>
        public long GetPublishingPointLastFragmentDuration(string siteName, string virtualPath, string publishingPointName, string trackName)
        {
            Track track = this.GetTrackByName(siteName, virtualPath, publishingPointName, trackName);
            return track == null ? 0 : track.IncomingFragmentDuration;
        }

        /// <summary>
        /// Flattens the tracks of every input stream in stream order and returns the first one
        /// whose name matches case-insensitively, so a name repeated across streams resolves to the
        /// earliest stream.
        /// </summary>
        public Track GetTrackByName(string siteName, string virtualPath, string publishingPointName, string trackName)
        {
            IList<PublishingPointInputStream> inputStreams = this.GetPublishingPointInputStreams(siteName, virtualPath, publishingPointName);
            return inputStreams == null ? null : inputStreams.SelectMany(x => x.Tracks.Where(y => y.Name.Equals(trackName, StringComparison.OrdinalIgnoreCase))).FirstOrDefault();
        }

        /// <summary>
        /// Rejects names and paths that could leave the publishing point directory before the
        /// helper maps them to a physical path; null values pass through unchecked.
        /// </summary>
        private static string GetPublishingPointFilePath(string siteName, string virtualPath, string fileName)
        {
            // A name holding any directory part differs from its own file name, for example
            // "sub/a.isml" gives "a.isml" and is rejected; "." and ".." are refused explicitly.
            if (fileName != null && (fileName != Path.GetFileName(fileName) || fileName == ".." || fileName == "."))
            {
                throw new ArgumentException("The publishing point file name must not contain a path.", "fileName");
            }

            // Both slash kinds count as separators and segments are trimmed, so "/live/ ../x"
            // splits into "", "live", " ..", "x" and the trimmed ".." is rejected.
            if (virtualPath != null && virtualPath.Split('/', '\\').Any(segment => segment.Trim() == ".."))
            {
                throw new ArgumentException("The virtual path must not contain parent directory segments.", "virtualPath");
            }

            return IisHelper.GetPublishingPointPhysicalPath(siteName, virtualPath, fileName);
        }

        /// <summary>
        /// Each attribute must be boxed as the underlying type of its target enum, or the unboxing
        /// cast throws InvalidCastException.
        /// </summary>
        private static PublishingPointStatus ConvertToPublishingPointStatus(ConfigurationElement item)
        {
            return new PublishingPointStatus
            {
                ArchiveState = (State)item.Attributes[LiveStreamingConstants.ArchivesAttribute].Value,
                FragmentState = (State)item.Attributes[LiveStreamingConstants.FragmentsAttribute].Value,
                StreamState = (State)item.Attributes[LiveStreamingConstants.StreamsAttribute].Value,
                SourceState = (PublishingPointState)item.Attributes[LiveStreamingConstants.StateAttribute].Value
            };
        }

        /// <summary>
        /// A null collection gives an empty list rather than an error; each stream's sources, sinks
        /// and tracks are read from its named child elements.
        /// </summary>
        private static IList<PublishingPointInputStream> ConvertToInputStream(ConfigurationElementCollection inputStreamsConfigurationElementCollection)
        {
            var inputStreams = new List<PublishingPointInputStream>();
            if (inputStreamsConfigurationElementCollection != null)
            {
                foreach (ConfigurationElement configurationElement in inputStreamsConfigurationElementCollection.GetCollection())
                {
                    inputStreams.Add(new PublishingPointInputStream
                        {
                            Id = (string)configurationElement.Attributes[LiveStreamingConstants.InputStreamIdAttribute].Value,
                            ArchiveFileName = (string)configurationElement.Attributes[LiveStreamingConstants.InputStreamArchiveFileNameAttribute].Value,
                            Sources = ConvertToSources(configurationElement.ChildElements[LiveStreamingConstants.InputStreamSourceChildElement]),
                            Sinks = ConvertToSinks(configurationElement.ChildElements[LiveStreamingConstants.InputStreamSinkChildElement]),
                            State = (InputStreamState)configurationElement.Attributes[LiveStreamingConstants.InputStreamStateAttribute].Value,
                            Tracks = ConvertToTracks(configurationElement.ChildElements[LiveStreamingConstants.InputStreamTrackChildElement])
                        });
                }
            }

            return inputStreams;
        }

        /// <summary>
        /// Unlike the two stream converters, this one has no null check, so the source child
        /// element must exist on every input stream.
        /// </summary>
        private static IList<Source> ConvertToSources(ConfigurationElement configurationElement)
        {
            var sources = new List<Source>();
            foreach (ConfigurationElement configuration in configurationElement.GetCollection())
            {
                sources.Add(new Source
                    {
                        Name = (string)configuration.Attributes[LiveStreamingConstants.InputStreamSourceNameAttribute].Value,
                        Status = (string)configuration.Attributes[LiveStreamingConstants.InputStreamSourceStatusStringAttribute].Value
                    });
            }

            return sources;
        }

        /// <summary>
        /// Mirrors ConvertToSources for sink elements, reading the same pair of name and status
        /// attributes.
        /// </summary>
        private static IList<Sink> ConvertToSinks(ConfigurationElement configurationElement)
        {
            var sinks = new List<Sink>();
            foreach (ConfigurationElement configuration in configurationElement.GetCollection())
            {
                sinks.Add(new Sink
                    {
                        Name = (string)configuration.Attributes[LiveStreamingConstants.InputStreamSinkNameAttribute].Value,
                        Status = (string)configuration.Attributes[LiveStreamingConstants.InputStreamSinkStatusStringAttribute].Value,
                    });
            }

            return sinks;
        }

        /// <summary>
        /// Every numeric track attribute is unboxed to long, so each must be stored as a 64-bit
        /// integer.
        /// </summary>
        private static IList<Track> ConvertToTracks(ConfigurationElement configurationElement)
        {
            var tracks = new List<Track>();
            foreach (ConfigurationElement configuration in configurationElement.GetCollection())
            {
                tracks.Add(new Track
                {
                    Id = (long)configuration.Attributes[LiveStreamingConstants.InputStreamTrackIdAttribute].Value,
                    Name = (string)configuration.Attributes[LiveStreamingConstants.InputStreamTrackNameAttribute].Value,
                    EncodedBitrate = (long)configuration.Attributes[LiveStreamingConstants.InputStreamTrackEncodedBitrate].Value,
                    IncomingBitrate = (long)configuration.Attributes[LiveStreamingConstants.InputStreamTrackIncomingBitrate].Value,
                    IncomingFragmentTimestamp = (long)configuration.Attributes[LiveStreamingConstants.InputStreamTrackIncomingFragmentTimestamp].Value,
                    IncomingFragmentDuration = (long)configuration.Attributes[LiveStreamingConstants.InputStreamTrackIncomingFragmentDuration].Value,
                    IncomingFragmentWaitTimeInMilliseconds = (long)configuration.Attributes[LiveStreamingConstants.InputStreamTrackIncomingFragmentWaitTime].Value,
                    RequestRate = (long)configuration.Attributes[LiveStreamingConstants.InputStreamTrackRequestRate].Value,
                });
            }

            return tracks;
        }

        /// <summary>
        /// A null collection yields an empty list; each output stream contributes only its name and
        /// last fragment timestamp.
        /// </summary>
        private static IList<PublishingPointOutputStream> ConvertToOutputStream(ConfigurationElementCollection outputStreamsConfigurationElementCollection)
        {
            var outputStreams = new List<PublishingPointOutputStream>();
            if (outputStreamsConfigurationElementCollection != null)
            {
                foreach (ConfigurationElement configurationElement in outputStreamsConfigurationElementCollection.GetCollection())
                {
                    outputStreams.Add(new PublishingPointOutputStream
                        {
                            Name = (string)configurationElement.Attributes[LiveStreamingConstants.OutputStreamNameAttribute].Value,
                            LastFragmentTimestamp = (long)configurationElement.Attributes[LiveStreamingConstants.OutputStreamLastFragmentTimestamp].Value,
                        });
                }
            }

            return outputStreams;
        }

        /// <summary>
        /// Finds the element whose name matches case-insensitively, checks the command against the
        /// current state, invokes it, and returns the status read afterwards; names that match
        /// nothing return null.
        /// </summary>
        private PublishingPointStatus ExecutePublishingPointCommand(string siteName, string virtualPath, string publishingPointName, PublishingPointCommands command)
        {
            using (var serverManager = new ServerManager())
            {
                IisHelper.EnsureWorkerProcessRunning(serverManager, siteName, virtualPath);
                var publishingPointConfigurationElement = IisHelper.GetPublishingPointsConfigurationElement(serverManager, siteName, virtualPath);
                foreach (var configurationElement in publishingPointConfigurationElement.GetCollection())
                {
                    if (configurationElement.Attributes[LiveStreamingConstants.NameAttribute].Value.ToString().Equals(publishingPointName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Status comes from a separate full read through GetPublishingPointStatus,
                        // which opens its own ServerManager, not from this element.
                        var status = this.GetPublishingPointStatus(siteName, virtualPath, publishingPointName);
                        // Idle rejects Stop and Shutdown and Stopped rejects Start; every other
                        // state lets any command through to the server.
                        switch (status.SourceState)
                        {
                            case PublishingPointState.Idle:
                                if (command == PublishingPointCommands.Shutdown || command == PublishingPointCommands.Stop)
                                {
                                    // The message inserts the command and state names using
                                    // invariant culture, so the logged and thrown text is the same
                                    // on every machine.
                                    var errorMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.InvalidCommandForCurrentStatus, command, status.SourceState);
                                    EventLog.WriteEntry(LiveStreamingConstants.EventSource, errorMessage, EventLogEntryType.Error);
                                    throw new InvalidOperationException(errorMessage);
                                }

                                break;
                            case PublishingPointState.Stopped:
                                if (command == PublishingPointCommands.Start)
                                {
                                    var errorMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.InvalidCommandForCurrentStatus, command, status.SourceState);
                                    EventLog.WriteEntry(LiveStreamingConstants.EventSource, errorMessage, EventLogEntryType.Error);
                                    throw new InvalidOperationException(errorMessage);
                                }

                                break;
                        }

                        // The configuration method name is the command's enum text, for example
                        // Start becomes "Start".
                        IisHelper.InvokeConfigurationMethod(configurationElement, command.ToString());

                        // Re-reading lets the caller see the state the server reports just after
                        // the command, which may still be a transitional one such as Starting.
                        return this.GetPublishingPointStatus(siteName, virtualPath, publishingPointName);
                    }
                }
            }

            // Reached only when no element in the collection has the requested name.
            return null;
        }
    }
}
