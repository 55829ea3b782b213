using System;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Encoder Manager's service interface for starting encoding job, stopping the encoding job, and setting multicast.
    /// </summary>
    public interface IEncoderManagerService
    {
        /// <summary>
        /// Starts encoding the channel.
        /// </summary>
        /// <param name="groupID">The group of job.</param>
        /// <param name="assetID">The asset id.</param>
        /// <param name="startCallback">Callback for when this operation is complete.</param>
        void Start(string groupID, string assetID, Action<bool> startCallback);

        /// <summary>
        /// Starts the multicast.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <param name="assetID">The asset ID.</param>
        /// <param name="multicastPortFrom">The multicast port from.</param>
        /// <param name="multicastPortTo">The multicast port to.</param>
        /// <param name="multicastSourceIP">The multicast source IP.</param>
        /// <param name="multicastDestinationIP">The multicast destination IP.</param>
        /// <param name="startMulticastCallback">The start multicast callback.</param>
        void StartMulticast(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP, Action<bool> startMulticastCallback);

        /// <summary>
        /// Stops encoding the channel.
        /// </summary>
        /// <param name="groupID">The group of job.</param>
        /// <param name="assetID">The asset's unique id.</param>
        /// <param name="stopCallback">Callback for when this operation is complete.</param>
        void Stop(string groupID, string assetID, Action<bool> stopCallback);
    }
}
