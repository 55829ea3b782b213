// Stand-in for IIS Media Services (Live Smooth Streaming ingest): an HTTP listener on the folder of a web
// site. Encoders POST fragmented MP4 (chunked) to http://host/path/name.isml/Streams(id); the boxes are
// parsed (ftyp, live server manifest uuid, moov, moof with mfhd/tfhd/tfxd, mdat, mfra) and recorded in
// the point's state file (see IngestState.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace IisMediaServices
{
    /// <summary>
    /// The ingest listener of the publishing points of one web site.
    /// </summary>
    public class IngestServer : IDisposable
    {
        private const string ManifestBoxType = "A5D40B30E81411DDBA2F0800200C9A66";
        private const string TfxdBoxType = "6D1D9B0542D544E680E2141DAFF757B2";
        private static readonly string[] StoppedStates = { "Stopping", "Stopped", "ShuttingDown" };

        private readonly string siteFolder;
        private readonly HttpListener listener = new HttpListener();
        private readonly TextWriter log;

        /// <summary>
        /// Creates the listener of the web site in siteFolder, answering at prefix (http://127.0.0.1:port/).
        /// </summary>
        public IngestServer(string siteFolder, string prefix, TextWriter log)
        {
            this.siteFolder = Path.GetFullPath(siteFolder);
            this.log = TextWriter.Synchronized(log);
            listener.Prefixes.Add(prefix.EndsWith("/", StringComparison.Ordinal) ? prefix : prefix + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(c => Handle((HttpListenerContext)c), context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string[] segments = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (segments.Any(s => s == ".." || s.Contains("\\")))
                {
                    throw new IngestException(400, "bad path");
                }

                int point = Array.FindIndex(segments, s => s.EndsWith(".isml", StringComparison.OrdinalIgnoreCase));
                if (context.Request.HttpMethod == "POST" && point >= 0)
                {
                    string ismlPath = Path.Combine(siteFolder, string.Join(Path.DirectorySeparatorChar.ToString(), segments.Take(point + 1)));
                    Match stream = point + 2 == segments.Length ? Regex.Match(segments[point + 1], @"^Streams?\((.+)\)$", RegexOptions.IgnoreCase) : Match.Empty;
                    if (!stream.Success)
                    {
                        throw new IngestException(400, "push URL lacks /Streams(id): " + context.Request.Url.AbsolutePath);
                    }
                    if (!File.Exists(ismlPath))
                    {
                        throw new IngestException(404, "no publishing point " + ismlPath);
                    }
                    log.WriteLine("POST {0} from {1}", context.Request.Url.AbsolutePath, context.Request.RemoteEndPoint);
                    Ingest(ismlPath, stream.Groups[1].Value, context.Request.RemoteEndPoint.ToString(), IngestArchive.Open(ismlPath, stream.Groups[1].Value, context.Request.InputStream, log));
                }
                else
                {
                    // Any request other than a push POST to a publishing point gets 405 here,
                    // whereas IIS Media Services also answers players' GET requests for a point's
                    // manifest and fragments.
                    throw new IngestException(405, context.Request.HttpMethod + " not allowed on " + context.Request.Url.AbsolutePath);
                }
            }
            catch (IngestException ex)
            {
                log.WriteLine("{0}: {1}", ex.StatusCode, ex.Message);
                response.StatusCode = ex.StatusCode;
            }
            catch (Exception ex)
            {
                log.WriteLine("500: {0}", ex);
                response.StatusCode = 500;
            }

            try
            {
                response.Close();
            }
            catch (Exception)
            {
                // the encoder went away
            }
        }

        // Reads the pushed boxes one by one and records them in the point's state.
        private void Ingest(string ismlPath, string streamId, string source, Stream input)
        {
            IngestState.Update(ismlPath, state =>
            {
                if (StoppedStates.Contains(state.State))
                {
                    throw new IngestException(403, "publishing point " + Path.GetFileName(ismlPath) + " is " + state.State + "; shut it down before pushing again");
                }
                state.State = "Started";
                IngestInputStream s = state.GetInputStream(streamId);
                s.Source = source;
                s.State = "Started";
                s.EndOfStream = false;
            });

            PendingFragment pending = null;
            string type;
            byte[] body;
            while (ReadBox(input, out type, out body))
            {
                if (type == "uuid" && ExtendedType(body) == ManifestBoxType)
                {
                    AddTracks(ismlPath, streamId, Encoding.UTF8.GetString(body, 20, body.Length - 20));
                }
                else if (type == "moof")
                {
                    pending = ParseMoof(body);
                }
                else if (type == "mdat")
                {
                    if (pending == null)
                    {
                        throw new IngestException(400, "mdat without moof");
                    }
                    AddFragment(ismlPath, streamId, pending, body);
                    pending = null;
                }
                else if (type == "mfra")
                {
                    EndStream(ismlPath, streamId);
                }
                else
                {
                    log.WriteLine("  {0} box, {1} bytes", type, body.Length + 8);
                }
            }
        }

        private void AddTracks(string ismlPath, string streamId, string smil)
        {
            XElement root = XElement.Parse(smil.TrimEnd('\0'));
            IngestState.Update(ismlPath, state =>
            {
                IngestInputStream stream = state.GetInputStream(streamId);
                foreach (XElement element in root.Descendants().Where(e => e.Parent != null && e.Parent.Name.LocalName == "switch"))
                {
                    Dictionary<string, string> param = element.Elements().Where(e => e.Name.LocalName == "param")
                        .ToDictionary(e => (string)e.Attribute("name"), e => (string)e.Attribute("value"), StringComparer.OrdinalIgnoreCase);
                    string value;
                    long id = param.TryGetValue("trackID", out value) ? long.Parse(value) : stream.Tracks.Count + 1;
                    IngestTrack track = stream.Tracks.FirstOrDefault(t => t.Id == id);
                    if (track == null)
                    {
                        track = new IngestTrack { Id = id };
                        stream.Tracks.Add(track);
                    }
                    track.Type = element.Name.LocalName;
                    track.Name = param.TryGetValue("trackName", out value) ? value : track.Type;
                    track.Subtype = param.TryGetValue("Subtype", out value) ? value : null;
                    track.ParentTrackName = param.TryGetValue("parentTrackName", out value) ? value : null;
                    track.Bitrate = (long?)element.Attribute("systemBitrate") ?? 0;
                    if (param.TryGetValue("timescale", out value))
                    {
                        track.Timescale = long.Parse(value);
                    }
                    log.WriteLine("  manifest: track {0} '{1}' ({2} {3}, {4} bps)", track.Id, track.Name, track.Type, track.Subtype, track.Bitrate);
                }
            });
        }

        private void AddFragment(string ismlPath, string streamId, PendingFragment moof, byte[] payload)
        {
            IngestState.Update(ismlPath, state =>
            {
                IngestTrack track = state.GetInputStream(streamId).Tracks.FirstOrDefault(t => t.Id == moof.TrackId);
                if (track == null)
                {
                    throw new IngestException(400, "fragment for undeclared track " + moof.TrackId);
                }
                var fragment = new IngestFragment
                {
                    Sequence = moof.Sequence,
                    Timestamp = moof.Time,
                    Duration = moof.Duration,
                    Payload = payload
                };
                track.Fragments.Add(fragment);
                log.WriteLine("  fragment #{0} on track '{1}': time {2}, duration {3}, {4} bytes{5}", fragment.Sequence, track.Name, fragment.Timestamp, fragment.Duration, payload.Length,
                    track.Type == "textstream" ? ": " + Encoding.UTF8.GetString(payload) : string.Empty);
            });
        }

        private void EndStream(string ismlPath, string streamId)
        {
            IngestState.Update(ismlPath, state =>
            {
                IngestInputStream stream = state.GetInputStream(streamId);
                stream.EndOfStream = true;
                stream.State = "Stopped";
                if (state.InputStreams.All(s => s.State == "Stopped"))
                {
                    state.State = "Stopped";
                }
            });
            log.WriteLine("  end of stream {0}", streamId);
        }

        private static PendingFragment ParseMoof(byte[] moof)
        {
            var fragment = new PendingFragment();
            foreach (KeyValuePair<string, byte[]> box in Children(moof, 0).Concat(Children(moof, 0).Where(b => b.Key == "traf").SelectMany(b => Children(b.Value, 0))))
            {
                byte[] b = box.Value;
                if (box.Key == "mfhd")
                {
                    fragment.Sequence = ReadUInt32(b, 4);
                }
                else if (box.Key == "tfhd")
                {
                    fragment.TrackId = ReadUInt32(b, 4);
                }
                else if (box.Key == "uuid" && ExtendedType(b) == TfxdBoxType)
                {
                    fragment.Time = ReadUInt64(b, 20);
                    fragment.Duration = ReadUInt64(b, 28);
                }
            }
            return fragment;
        }

        // The child boxes (type, body) of a container box body, starting at offset.
        private static IEnumerable<KeyValuePair<string, byte[]>> Children(byte[] body, int offset)
        {
            string type;
            byte[] child;
            var stream = new MemoryStream(body, offset, body.Length - offset);
            while (ReadBox(stream, out type, out child))
            {
                yield return new KeyValuePair<string, byte[]>(type, child);
            }
        }

        // Reads one box: its type and its body (what follows the size and type fields).
        private static bool ReadBox(Stream input, out string type, out byte[] body)
        {
            type = null;
            body = null;
            byte[] header = new byte[8];
            int read = ReadFully(input, header, 0, 8);
            if (read == 0)
            {
                return false;
            }
            if (read < 8)
            {
                throw new IngestException(400, "truncated box header");
            }

            uint size = ReadUInt32(header, 0);
            type = Encoding.ASCII.GetString(header, 4, 4);
            if (size < 8)
            {
                throw new IngestException(400, "bad size " + size + " of " + type + " box");
            }
            body = new byte[size - 8];
            if (ReadFully(input, body, 0, body.Length) < body.Length)
            {
                throw new IngestException(400, "truncated " + type + " box");
            }
            return true;
        }

        private static int ReadFully(Stream input, byte[] buffer, int offset, int count)
        {
            int total = 0;
            int read;
            while (total < count && (read = input.Read(buffer, offset + total, count - total)) > 0)
            {
                total += read;
            }
            return total;
        }

        private static string ExtendedType(byte[] body)
        {
            return body.Length < 16 ? string.Empty : BitConverter.ToString(body, 0, 16).Replace("-", string.Empty);
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            if (offset + 4 > data.Length)
            {
                throw new IngestException(400, "box too short");
            }
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }

        private static ulong ReadUInt64(byte[] data, int offset)
        {
            return (ulong)ReadUInt32(data, offset) << 32 | ReadUInt32(data, offset + 4);
        }

        private class PendingFragment
        {
            public long Sequence;
            public uint TrackId;
            public ulong Time;
            public ulong Duration;
        }

        private class IngestException : Exception
        {
            public IngestException(int statusCode, string message)
                : base(message)
            {
                StatusCode = statusCode;
            }

            public int StatusCode { get; private set; }
        }
    }
}
