using System;
using System.Collections.Generic;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    /// <summary>
    /// The live streaming operations the Ad Tool uses.
    /// </summary>
    public interface ILiveStreamingService
    {
        /// <summary>
        /// Gets the input streams of the publishing point at the given URL.
        /// </summary>
        /// <param name="url">The URL of the publishing point.</param>
        /// <param name="getStreamsCallback">Called with the ids of the input streams.</param>
        void GetStreams(string url, Action<List<string>> getStreamsCallback);
    }
}
