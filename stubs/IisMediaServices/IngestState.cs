// Stand-in for IIS Media Services (Live Smooth Streaming): the state a publishing point keeps of what
// encoders push to it. The ingest listener (IisMediaServices.exe) writes it; the Microsoft.Web.Administration
// stand-in reads it (and changes the point's state on Start / Stop / Shutdown). Self-contained: BCL only.
//
// The state of a publishing point "name.isml" lives beside it in "name.isml.state.xml":
//
//   <publishingPoint state="Started">                 Idle | Starting | Started | Stopping | Stopped | ShuttingDown
//     <inputStream id="ad.ismv" source="127.0.0.1:40000" state="Started" endOfStream="false">
//       <track id="1" name="ad" type="textstream" subtype="ADVT" parentTrackName="video" bitrate="1000" timescale="10000000">
//         <fragment sequence="1" timestamp="100000000" duration="10000000" payload="BASE64 of the mdat data" />
//       </track>
//     </inputStream>
//   </publishingPoint>
//
// inputStream id is the text inside Streams(...) / Stream(...) of the push URL; its state is Started while
// it pushes and Stopped once its end of stream (mfra box) came. timestamp and duration are the tfxd values
// (in timescale units), payload the fragment's mdat data. A missing file means an Idle point with no streams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace IisMediaServices
{
    /// <summary>
    /// The ingest state of one publishing point.
    /// </summary>
    public class IngestState
    {
        private static readonly object FileLock = new object();

        public IngestState()
        {
            State = "Idle";
            InputStreams = new List<IngestInputStream>();
        }

        /// <summary>
        /// Gets or sets the publishing point state (a PublishingPointState name).
        /// </summary>
        public string State { get; set; }

        public List<IngestInputStream> InputStreams { get; private set; }

        /// <summary>
        /// Gets the state file path of the publishing point file at ismlPath.
        /// </summary>
        public static string GetStatePath(string ismlPath)
        {
            return ismlPath + ".state.xml";
        }

        /// <summary>
        /// Gets the input stream with the given id, adding it when missing.
        /// </summary>
        public IngestInputStream GetInputStream(string id)
        {
            var stream = InputStreams.FirstOrDefault(s => s.Id == id);
            if (stream == null)
            {
                stream = new IngestInputStream { Id = id };
                InputStreams.Add(stream);
            }
            return stream;
        }

        /// <summary>
        /// Loads the state of the publishing point file at ismlPath (an Idle point when there is no state file).
        /// </summary>
        public static IngestState Load(string ismlPath)
        {
            lock (FileLock)
            {
                using (AcquireFileLock(ismlPath))
                {
                    return Read(ismlPath);
                }
            }
        }

        /// <summary>
        /// Reads, changes and writes the state of the publishing point file at ismlPath as one step,
        /// locked against other processes doing the same.
        /// </summary>
        public static IngestState Update(string ismlPath, Action<IngestState> change)
        {
            lock (FileLock)
            {
                using (AcquireFileLock(ismlPath))
                {
                    IngestState state = Read(ismlPath);
                    change(state);
                    state.Write(ismlPath);
                    return state;
                }
            }
        }

        /// <summary>
        /// Deletes the state of the publishing point file at ismlPath.
        /// </summary>
        public static void Delete(string ismlPath)
        {
            lock (FileLock)
            {
                using (AcquireFileLock(ismlPath))
                {
                    File.Delete(GetStatePath(ismlPath));
                }
            }
        }

        private static IngestState Read(string ismlPath)
        {
            var state = new IngestState();
            string path = GetStatePath(ismlPath);
            if (!File.Exists(path))
            {
                return state;
            }

            XElement root = XDocument.Load(path).Root;
            state.State = (string)root.Attribute("state") ?? "Idle";
            foreach (XElement s in root.Elements("inputStream"))
            {
                var stream = new IngestInputStream
                {
                    Id = (string)s.Attribute("id"),
                    Source = (string)s.Attribute("source"),
                    State = (string)s.Attribute("state"),
                    EndOfStream = (bool)s.Attribute("endOfStream")
                };
                foreach (XElement t in s.Elements("track"))
                {
                    var track = new IngestTrack
                    {
                        Id = (long)t.Attribute("id"),
                        Name = (string)t.Attribute("name"),
                        Type = (string)t.Attribute("type"),
                        Subtype = (string)t.Attribute("subtype"),
                        ParentTrackName = (string)t.Attribute("parentTrackName"),
                        Bitrate = (long)t.Attribute("bitrate"),
                        Timescale = (long)t.Attribute("timescale")
                    };
                    foreach (XElement f in t.Elements("fragment"))
                    {
                        track.Fragments.Add(new IngestFragment
                        {
                            Sequence = (long)f.Attribute("sequence"),
                            Timestamp = (ulong)f.Attribute("timestamp"),
                            Duration = (ulong)f.Attribute("duration"),
                            Payload = Convert.FromBase64String((string)f.Attribute("payload"))
                        });
                    }
                    stream.Tracks.Add(track);
                }
                state.InputStreams.Add(stream);
            }
            return state;
        }

        private void Write(string ismlPath)
        {
            var root = new XElement("publishingPoint", new XAttribute("state", State),
                InputStreams.Select(s => new XElement("inputStream",
                    new XAttribute("id", s.Id),
                    new XAttribute("source", s.Source ?? string.Empty),
                    new XAttribute("state", s.State),
                    new XAttribute("endOfStream", s.EndOfStream),
                    s.Tracks.Select(t => new XElement("track",
                        new XAttribute("id", t.Id),
                        new XAttribute("name", t.Name ?? string.Empty),
                        new XAttribute("type", t.Type ?? string.Empty),
                        new XAttribute("subtype", t.Subtype ?? string.Empty),
                        new XAttribute("parentTrackName", t.ParentTrackName ?? string.Empty),
                        new XAttribute("bitrate", t.Bitrate),
                        new XAttribute("timescale", t.Timescale),
                        t.Fragments.Select(f => new XElement("fragment",
                            new XAttribute("sequence", f.Sequence),
                            new XAttribute("timestamp", f.Timestamp),
                            new XAttribute("duration", f.Duration),
                            new XAttribute("payload", Convert.ToBase64String(f.Payload)))))))));

            string path = GetStatePath(ismlPath);
            string temp = path + ".tmp";
            new XDocument(root).Save(temp);
            File.Copy(temp, path, true);
            File.Delete(temp);
        }

        // A "<state file>.lock" file created exclusively guards the state file between processes.
        private static IDisposable AcquireFileLock(string ismlPath)
        {
            string lockPath = GetStatePath(ismlPath) + ".lock";
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(lockPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose);
                }
                catch (IOException)
                {
                    if (attempt > 200)
                    {
                        // a lock left by a killed process
                        File.Delete(lockPath);
                    }
                    Thread.Sleep(25);
                }
            }
        }
    }

    /// <summary>
    /// An input stream an encoder pushes to a publishing point.
    /// </summary>
    public class IngestInputStream
    {
        public IngestInputStream()
        {
            State = "Idle";
            Tracks = new List<IngestTrack>();
        }

        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the address of the encoder that pushes the stream.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the stream state (an InputStreamState name: Idle, Started, Stopped).
        /// </summary>
        public string State { get; set; }

        public bool EndOfStream { get; set; }

        public List<IngestTrack> Tracks { get; private set; }
    }

    /// <summary>
    /// A track of an input stream, as declared by the live server manifest box.
    /// </summary>
    public class IngestTrack
    {
        public IngestTrack()
        {
            Timescale = 10000000;
            Fragments = new List<IngestFragment>();
        }

        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the SMIL element of the track (video, audio, textstream).
        /// </summary>
        public string Type { get; set; }

        public string Subtype { get; set; }

        public string ParentTrackName { get; set; }

        public long Bitrate { get; set; }

        public long Timescale { get; set; }

        public List<IngestFragment> Fragments { get; private set; }

        /// <summary>
        /// Gets the last fragment received, or null.
        /// </summary>
        public IngestFragment LastFragment
        {
            get { return Fragments.Count == 0 ? null : Fragments[Fragments.Count - 1]; }
        }
    }

    /// <summary>
    /// A fragment received on a track.
    /// </summary>
    public class IngestFragment
    {
        public long Sequence { get; set; }

        public ulong Timestamp { get; set; }

        public ulong Duration { get; set; }

        public byte[] Payload { get; set; }
    }
}
