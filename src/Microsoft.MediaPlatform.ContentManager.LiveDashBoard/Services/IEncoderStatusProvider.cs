using System;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// This service will provider the status of Encoder to LiveDashboard 
    /// </summary>
    public interface IEncoderStatusProvider
    {
        /// <summary>
        /// Occurs when a fetch of the encoder status is completed.
        /// </summary>
        event EventHandler<DataEventArgs<Encoder>> FetchCompleted;

        /// <summary>
        /// Get the current status of encoder 
        /// </summary>
        /// <param name="assetId">The asset id</param>
        /// <param name="interval">Interval of query</param>
        void FetchStatus(string assetId, TimeSpan interval);

        /// <summary>
        /// Stop the current fetch of Encoder Status
        /// </summary>
        void StopFetch();
    }
}
