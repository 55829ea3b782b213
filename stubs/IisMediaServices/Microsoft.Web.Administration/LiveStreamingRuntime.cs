// Stand-in for the IIS Media Services runtime behind Microsoft.Web.Administration: the section
// system.webServer/media/liveStreaming with its GetPublishingPoints method and, per publishing point, its
// attributes and the methods Start, Stop, Shutdown, GetInputStreams and GetOutputStreams. Points are the
// .isml files in the folder of a site's virtual path; their state, streams, tracks and fragments are the
// ones the ingest stand-in records beside each file (IisMediaServices.IngestState).
namespace Microsoft.Web.Administration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using IisMediaServices;

    /// <summary>
    /// Exposes the liveStreaming section by registering GetPublishingPoints on it. Each call of
    /// that method maps the site's virtual path to a folder, deletes state files whose .isml is
    /// gone, and builds one point element per .isml file, sorted by name ignoring case. A point's
    /// attributes come from the SMIL meta entries named publishing, sourceType and estimatedTime
    /// and from the saved state, read once when the element is built. GetInputStreams reloads the
    /// state on each call, and Start, Stop and Shutdown rewrite it through IngestState.Update, so
    /// those attributes go stale after such calls. A format listed in publishing reports 1 while
    /// the point's state number is 2 (Started) and 2 otherwise; a format not listed reports 0.
    /// </summary>
    internal static class LiveStreamingRuntime
    {
        internal const string SectionPath = "system.webServer/media/liveStreaming";

        // Names of the PublishingPointState, InputStreamState and State values, in the order of their numbers.
        private static readonly string[] PointStates = { "Idle", "Starting", "Started", "Stopping", "Stopped", "ShuttingDown", "Error", "Unknown" };
        private static readonly string[] StreamStates = { "Idle", "Started", "Stopped" };
        private const int Disabled = 0, FormatStarted = 1, FormatStopped = 2;

        private static readonly XNamespace Smil = "http://www.w3.org/2001/SMIL20/Language";

        /// <summary>
        /// Builds the liveStreaming section. Its archivePath attribute is the folder under which each point
        /// archives (in "site\virtual path\point name"); it defaults to "archives" beside the configuration file.
        /// </summary>
        internal static ConfigurationSection CreateSection(ServerManager serverManager, XElement configuration)
        {
            string archiveRoot = serverManager.ResolvePath((string)configuration.Attribute("archivePath") ?? "archives");
            var section = new ConfigurationSection();
            section["archivePath"] = archiveRoot;
            section.Methods.Add("GetPublishingPoints", call => GetPublishingPoints(serverManager, archiveRoot, call));
            return section;
        }

        private static void GetPublishingPoints(ServerManager serverManager, string archiveRoot, ConfigurationMethodInstance call)
        {
            string siteName = (string)call.Input["siteName"];
            string virtualPath = (string)call.Input["virtualPath"];
            Site site = serverManager.Sites[siteName];
            if (site == null)
            {
                throw new ArgumentException("Site not found: " + siteName, "siteName");
            }

            string folder = serverManager.MapPath(site, virtualPath);
            if (folder == null || !Directory.Exists(folder))
            {
                throw new ArgumentException("No folder for the virtual path: " + virtualPath, "virtualPath");
            }

            string archiveFolder = Path.Combine(archiveRoot, site.Name, (virtualPath ?? string.Empty).Trim('/'));
            // A point whose file was deleted is gone, and its runtime state with it.
            string suffix = IngestState.GetStatePath(string.Empty);
            foreach (string stateFile in Directory.GetFiles(folder, "*.isml" + suffix))
            {
                string file = stateFile.Substring(0, stateFile.Length - suffix.Length);
                if (!File.Exists(file))
                {
                    IngestState.Delete(file);
                }
            }

            ConfigurationElementCollection points = call.Output.GetCollection();
            foreach (string file in Directory.GetFiles(folder, "*.isml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                points.Add(CreatePublishingPoint(file, Path.Combine(archiveFolder, Path.GetFileName(file))));
            }
        }

        private static ConfigurationElement CreatePublishingPoint(string file, string archivePath)
        {
            Dictionary<string, string> meta = XDocument.Load(file).Descendants(Smil + "meta")
                .Where(m => m.Attribute("name") != null)
                .GroupBy(m => (string)m.Attribute("name"))
                .ToDictionary(g => g.Key, g => (string)g.First().Attribute("content") ?? string.Empty);
            string publishing;
            string[] formats = meta.TryGetValue("publishing", out publishing) ? publishing.Split(';') : new string[0];
            string sourceType;
            string estimatedTime;
            double seconds;
            IngestState state = IngestState.Load(file);
            int pointState = StateNumber(PointStates, state.State, 7);
            bool archives = formats.Contains("Archives", StringComparer.OrdinalIgnoreCase);

            var point = new ConfigurationElement();
            point["name"] = Path.GetFileName(file);
            point["sourceType"] = meta.TryGetValue("sourceType", out sourceType) && sourceType.Equals("Pull", StringComparison.OrdinalIgnoreCase) ? 0 : 1;
            point["state"] = pointState;
            point["archives"] = FormatState(archives, pointState);
            point["fragments"] = FormatState(formats.Contains("Fragments", StringComparer.OrdinalIgnoreCase), pointState);
            point["streams"] = FormatState(formats.Contains("Streams", StringComparer.OrdinalIgnoreCase), pointState);
            point["archivePath"] = archivePath;
            point["estimatedDuration"] = meta.TryGetValue("estimatedTime", out estimatedTime) && double.TryParse(estimatedTime, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)
                ? TimeSpan.FromSeconds(seconds) : TimeSpan.Zero;
            point["lastError"] = 0L;

            point.Methods.Add("Start", call => IngestState.Update(file, s => s.State = "Started"));
            point.Methods.Add("Stop", call => IngestState.Update(file, s => s.State = "Stopped"));
            point.Methods.Add("Shutdown", call => IngestState.Update(file, s =>
            {
                // A shut down point releases its session: it is idle again, with no input streams.
                s.State = "Idle";
                s.InputStreams.Clear();
            }));
            point.Methods.Add("GetInputStreams", call => AddInputStreams(call.Output.GetCollection(), IngestState.Load(file), formats, archives ? archivePath : null));

            // Output streams are the connections of downstream servers pulling the point's streams; the
            // stand-in serves none, so the collection it returns stays empty.
            point.Methods.Add("GetOutputStreams", call => call.Output.GetCollection());
            return point;
        }

        private static void AddInputStreams(ConfigurationElementCollection streams, IngestState state, string[] formats, string archivePath)
        {
            foreach (IngestInputStream stream in state.InputStreams)
            {
                var element = new ConfigurationElement();
                element["id"] = stream.Id;
                element["state"] = StateNumber(StreamStates, stream.State, 0);
                element["archiveFileName"] = archivePath == null ? string.Empty : Path.Combine(archivePath, "Segment001", stream.Id);
                element.ChildElements["sources"] = Collection(new[] { Named(stream.Source, stream.State) });
                element.ChildElements["sinks"] = Collection(formats.Where(f => f.Length > 0).Select(f => Named(f, stream.State)));
                element.ChildElements["tracks"] = Collection(stream.Tracks.Select(CreateTrack));
                streams.Add(element);
            }
        }

        private static ConfigurationElement CreateTrack(IngestTrack track)
        {
            IngestFragment last = track.LastFragment;
            double seconds = track.Fragments.Sum(f => (double)f.Duration) / (track.Timescale > 0 ? track.Timescale : 10000000);
            long bits = track.Fragments.Sum(f => (long)f.Payload.Length) * 8;

            var element = new ConfigurationElement();
            element["id"] = track.Id;
            element["name"] = track.Name;
            element["encodedBitrate"] = track.Bitrate;
            element["incomingBitrate"] = seconds > 0 ? (long)(bits / seconds) : 0L;
            element["incomingFragmentTimestamp"] = last == null ? 0L : (long)last.Timestamp;
            element["incomingFragmentDuration"] = last == null ? 0L : (long)last.Duration;

            // Waits and requests are those of clients asking for fragments; the stand-in serves no client.
            element["incomingFragmentWaitTimeMs"] = 0L;
            element["requestRate"] = 0L;
            return element;
        }

        private static ConfigurationElement Named(string name, string status)
        {
            var element = new ConfigurationElement();
            element["name"] = name ?? string.Empty;
            element["statusString"] = status ?? string.Empty;
            return element;
        }

        private static ConfigurationElement Collection(IEnumerable<ConfigurationElement> items)
        {
            var element = new ConfigurationElement();
            foreach (ConfigurationElement item in items)
            {
                element.GetCollection().Add(item);
            }

            return element;
        }

        private static int FormatState(bool enabled, int pointState)
        {
            return !enabled ? Disabled : pointState == 2 ? FormatStarted : FormatStopped;
        }

        private static int StateNumber(string[] names, string name, int unknown)
        {
            int index = Array.FindIndex(names, n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? unknown : index;
        }
    }
}
