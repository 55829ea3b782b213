using System;
using System.ServiceModel;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.EncoderManagerService;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// This class is a wrapper of our WCF service that allows Start, Stop and Start multicast encoding.
    /// </summary>
    public class EncoderManagerWrapper : IEncoderManagerService
    {
        /// <summary>
        /// Wrapper WCF Service endpoint
        /// </summary>
        public static string EndPoint { get; set; }

        #region IEncoderManagerService Members

        /// <summary>
        /// Start live event MCA publishing
        /// </summary>
        /// <param name="groupID">Group ID where is the encoder</param>
        /// <param name="assetID">Live presentation ID</param>
        /// <param name="startCallback">Delegate method that will be called after reciving the result from the service call</param>
        public void Start(string groupID, string assetID, Action<bool> startCallback)
        {
            // Each call builds its own client, so concurrent calls never share a channel or a
            // completion handler. EndPoint must be set before the first call.
            var encoderServiceClient = CreateClient();

            // The handler is attached before StartAsync is called, so the completion cannot be
            // raised before anyone is listening.
            encoderServiceClient.StartCompleted += (s, e) =>
            {
                // On a faulted call the channel is aborted rather than closed, and the caller gets
                // false instead of an exception. Either way the callback runs once per call.
                if (e.Error != null)
                {
                    encoderServiceClient.Abort();

                    startCallback(false);
                    return;
                }

                // If the callback itself throws, the channel is aborted and the exception is
                // rethrown on the completion thread.
                try
                {
                    startCallback(e.Result);
                }
                catch (Exception)
                {
                    encoderServiceClient.Abort();

                    throw;
                }
            };

            encoderServiceClient.StartAsync(groupID, assetID);

        }

        /// <summary>
        /// Stop live event MCA publishing
        /// </summary>
        /// <param name="groupID">Group ID where is the encoder</param>
        /// <param name="assetID">Live presentation ID</param>
        /// <param name="stopCallback">Delegate method that will be called after reciving the result from the service call</param>
        public void Stop(string groupID, string assetID, Action<bool> stopCallback)
        {
            // This follows the same pattern as Start: a fresh client per call, and false on a
            // service error.
            var encoderServiceClient = CreateClient();

            encoderServiceClient.StopCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    encoderServiceClient.Abort();

                    stopCallback(false);
                    return;
                }

                try
                {
                    stopCallback(e.Result);
                }
                catch (Exception)
                {
                    encoderServiceClient.Abort();

                    throw;
                }
            };

            encoderServiceClient.StopAsync(groupID, assetID);
        }

        /// <summary>
        /// Start live event MCA multicast stream
        /// </summary>
        /// <param name="groupID">Group ID where is the encoder</param>
        /// <param name="assetID">Live presentation ID</param>
        /// <param name="multicastPortFrom">Multicast source starting port number</param>
        /// <param name="multicastPortTo">Multicast source end port number </param>
        /// <param name="multicastSourceIP">Multicast source IP address</param>  
        /// <param name="multicastDestinationIP">Multicast destination IP address</param>  
        /// <param name="startMulticastCallback">Delegate method that will be called after reciving the result from the service call</param>
        public void StartMulticast(string groupID, string assetID, int multicastPortFrom, int multicastPortTo, string multicastSourceIP, string multicastDestinationIP,Action<bool> startMulticastCallback)
        {
            // This follows the same pattern as Start. The port range and IP strings are passed
            // through unchecked.
            EncoderManagerServiceClient encoderServiceClient = CreateClient();

            encoderServiceClient.StartMulticastCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    encoderServiceClient.Abort();

                    startMulticastCallback(false);
                    return;
                }

                try
                {
                    startMulticastCallback(e.Result);
                }
                catch (Exception)
                {
                    encoderServiceClient.Abort();

                    throw;
                }
            };

            encoderServiceClient.StartMulticastAsync(groupID, assetID, multicastPortFrom, multicastPortTo, multicastSourceIP, multicastDestinationIP);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Create a EncoderManagerService.EncoderManagerServiceClient instance
        /// </summary>
        private static EncoderManagerServiceClient CreateClient()
        {
            // Raising both limits to int.MaxValue lifts the 65536-byte default, so large replies
            // are not rejected. In buffered mode, MaxBufferSize must equal MaxReceivedMessageSize.
            BasicHttpBinding binding = new BasicHttpBinding
                                                 {
                                                     Name = "BasicHttpBinding_IEncoderService",
                                                     MaxReceivedMessageSize = int.MaxValue,
                                                     MaxBufferSize = int.MaxValue
                                                 };
            // An unset or invalid EndPoint makes this constructor throw, and the exception
            // surfaces from the public call.
            var endpoint = new EndpointAddress(EndPoint);
            return new EncoderManagerServiceClient(binding, endpoint);
        }

        #endregion
    }
}
