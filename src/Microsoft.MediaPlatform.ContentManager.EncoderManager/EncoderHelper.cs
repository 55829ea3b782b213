namespace Microsoft.MediaPlatform.ContentManager.EncoderManager
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// Encoder Helper: sends its commands to the encoder at an EndPoint
    /// (POST EndPoint/Start with the publishing point URL and the stream names; POST EndPoint/Stop).
    /// </summary>
    public class EncoderHelper
    {
        /// <summary>
        /// EncoderHelper
        /// </summary>
        public EncoderHelper(string endPoint)
        {
            this.EndPoint = endPoint;
        }

        public string EndPoint { get; set; }

        /// <summary>
        /// Tells the encoder to push the streams to the publishing point until it is stopped.
        /// </summary>
        /// <param name="publishingPointUrl">Publishing point URL (http://host/path/name.isml)</param>
        /// <param name="streamNames">Names of the streams of the preset</param>
        public void Start(string publishingPointUrl, IEnumerable<string> streamNames)
        {
            List<string> values = new List<string>();
            // Each value is escaped so that '&' or '=' inside it cannot split form fields. For
            // example, stream "a&b" is sent as "stream=a%26b". Stream names repeat the "stream"
            // key in their given order.
            values.Add("publishingPoint=" + Uri.EscapeDataString(publishingPointUrl));
            foreach (string streamName in streamNames)
            {
                values.Add("stream=" + Uri.EscapeDataString(streamName));
            }

            this.Send("Start", string.Join("&", values));
        }

        /// <summary>
        /// Tells the encoder to stop pushing.
        /// </summary>
        public void Stop()
        {
            // Stop still posts, with an empty form body.
            this.Send("Stop", string.Empty);
        }

        /// <summary>
        /// Send
        /// </summary>
        private void Send(string command, string form)
        {
            // Checked on every send because EndPoint can be changed after construction.
            if (string.IsNullOrEmpty(this.EndPoint))
            {
                throw new InvalidOperationException("The encoder has no EndPoint");
            }

            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // Trailing slashes are trimmed so that an EndPoint with or without one yields a
                // single separator, e.g. "enc/" plus Stop gives "enc/Stop". UploadString posts by
                // default and throws WebException on a failed request.
                client.UploadString(this.EndPoint.TrimEnd('/') + "/" + command, form);
            }
        }
    }
}
