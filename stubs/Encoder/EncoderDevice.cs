// Stand-in for a live Smooth Streaming encoder (a device the encoder manager commands): an HTTP listener
// taking POST <prefix>Start (form: publishingPoint=<http://host/path/name.isml>, stream=<name> once per stream)
// and POST <prefix>Stop. Started, it pushes each stream to <publishingPoint>/Streams(<name>) with AdInsertionLib's
// PushEncoder (one chunked POST per stream: ftyp, live server manifest, moov, then a fragment every two seconds);
// Stop ends every stream (mfra) and answers once the publishing point has taken them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.MediaPlatform.ContentManager.AdInsertionLib;

namespace LiveEncoder
{
    /// <summary>
    /// The encoder: its command listener and the pushing of its streams.
    /// </summary>
    public class EncoderDevice : IDisposable
    {
        /// <summary>
        /// Duration of a fragment, in 100 ns units (the pushing goes at the pace of real time).
        /// </summary>
        public const ulong FragmentDuration = 20000000;

        private readonly HttpListener listener = new HttpListener();
        private readonly TextWriter log;
        private readonly object sync = new object();
        private readonly List<Thread> pushes = new List<Thread>();
        private ManualResetEvent stop;

        public EncoderDevice(string prefix, TextWriter log)
        {
            this.log = TextWriter.Synchronized(log);
            listener.Prefixes.Add(prefix.EndsWith("/", StringComparison.Ordinal) ? prefix : prefix + "/");

            // one open POST per stream to the same publishing point server
            ServicePointManager.DefaultConnectionLimit = Math.Max(ServicePointManager.DefaultConnectionLimit, 16);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
            StopPushing();
        }

        /// <summary>
        /// Starts pushing the streams to the publishing point; false when already pushing.
        /// </summary>
        public bool StartPushing(string publishingPointUrl, IList<string> streams)
        {
            lock (sync)
            {
                if (stop != null)
                {
                    return false;
                }
                stop = new ManualResetEvent(false);
                foreach (string stream in streams)
                {
                    string url = publishingPointUrl.TrimEnd('/') + "/Streams(" + stream + ")";
                    var thread = new Thread(() => Push(url, stream, stop)) { IsBackground = true };
                    pushes.Add(thread);
                    thread.Start();
                }
                log.WriteLine("pushing {0} to {1}", string.Join(", ", streams), publishingPointUrl);
                return true;
            }
        }

        /// <summary>
        /// Ends every stream and waits until they are sent; false when not pushing.
        /// </summary>
        public bool StopPushing()
        {
            lock (sync)
            {
                if (stop == null)
                {
                    return false;
                }
                stop.Set();
                pushes.ForEach(t => t.Join());
                pushes.Clear();
                stop = null;
                log.WriteLine("stopped");
                return true;
            }
        }

        private void Push(string url, string stream, WaitHandle stopped)
        {
            // Each stream carries one data track whose samples are short UTF-8 texts, unlike a
            // real live Smooth Streaming encoder, which pushes encoded audio and video tracks.
            var manifest = new Manifest(Path.GetFileNameWithoutExtension(stream)) { Subtype = "DATA" };
            var encoder = new PushEncoder(url, manifest, false);
            ulong time = 0;
            try
            {
                do
                {
                    var fragment = new Fragment(time);
                    fragment.AddSample(Encoding.UTF8.GetBytes(stream + " at " + time), FragmentDuration);
                    encoder.Write(fragment);
                    time += FragmentDuration;
                }
                while (!stopped.WaitOne(TimeSpan.FromTicks((long)FragmentDuration)));
                encoder.EndStream(true);
                log.WriteLine("ended {0} at {1}", url, time);
            }
            catch (Exception ex)
            {
                log.WriteLine("push to {0} failed: {1}", url, ex.Message);
            }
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
            string command = context.Request.Url.Segments[context.Request.Url.Segments.Length - 1];
            string form;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                form = reader.ReadToEnd();
            }
            log.WriteLine("{0} {1} {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, form);

            var values = new Dictionary<string, List<string>>();
            foreach (string pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                string key = Uri.UnescapeDataString(parts[0].Replace('+', ' '));
                if (!values.ContainsKey(key))
                {
                    values[key] = new List<string>();
                }
                values[key].Add(parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : string.Empty);
            }

            List<string> url, streams;
            if (context.Request.HttpMethod != "POST")
            {
                response.StatusCode = 405;
            }
            else if (command.Equals("Start", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = !values.TryGetValue("publishingPoint", out url) || !values.TryGetValue("stream", out streams) ? 400
                    : StartPushing(url[0], streams) ? 200 : 409;
            }
            else if (command.Equals("Stop", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = StopPushing() ? 200 : 409;
            }
            else
            {
                response.StatusCode = 404;
            }

            try
            {
                response.Close();
            }
            catch (Exception)
            {
                // the caller went away (or the listener already answered it)
            }
        }
    }
}
