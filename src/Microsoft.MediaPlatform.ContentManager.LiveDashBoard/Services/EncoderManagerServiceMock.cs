using System;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Mock class for testing purpouse.
    /// </summary>
    public class EncoderManagerServiceMock : IEncoderManagerService
    {
        /// <summary>
        /// Starts encoding the channel.
        /// </summary>
        /// <param name="groupID">The group of job.</param>
        /// <param name="assetID">The asset id.</param>
        /// <param name="startCallback">Callback for when this operation is complete.</param>
        public void Start(string groupID, string assetID, Action<bool> startCallback)
        {
            // A null callback throws ArgumentNullException up front, as in the other two methods,
            // instead of a NullReferenceException at the call.
            if (startCallback == null)
            {
                throw new ArgumentNullException("startCallback");
            }

            // The callback runs synchronously, before Start returns, and always reports success;
            // the group and asset ids are never read, so callers see completion on their own
            // thread.
            startCallback(true);
        }

        /// <summary>
        /// Stops encoding the channel.
        /// </summary>
        /// <param name="groupID">The group of job.</param>
        /// <param name="assetID">The asset's unique id.</param>
        /// <param name="stopCallback">Callback for when this operation is complete.</param>
        public void Stop(string groupID, string assetID, Action<bool> stopCallback)
        {
            if (stopCallback == null)
            {
                throw new ArgumentNullException("stopCallback");
            }

            // Stop likewise completes synchronously with true.
            stopCallback(true);
        }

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
        public void StartMulticast(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP, Action<bool> startMulticastCallback)
        {
            if (startMulticastCallback == null)
            {
                throw new ArgumentNullException("startMulticastCallback");
            }

            // Port range and IP arguments are ignored; success is reported even for an invalid
            // range or address.
            startMulticastCallback(true);
        }
    }
}
