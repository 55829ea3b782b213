/*
 * Sends an encoder group's status for one asset to a remote status service over WCF basic HTTP.
 * Each update builds a new client for the stored EndPoint, makes one call and closes it; on
 * failure the client is aborted and the exception is rethrown to the caller.
 */
namespace Microsoft.MediaPlatform.ContentManager.EncoderManager
{
    using System; 
    using System.Globalization; 
    using System.ServiceModel; 
    using Microsoft.MediaPlatform.ContentManager.EncoderStatusService;
    
    /// <summary>
    /// Encoder Status Helper
    /// </summary>
    public class EncoderStatusHelper
    {
        /// <summary>
        /// EncoderStatusHelper
        /// </summary>
        public EncoderStatusHelper(string endPoint)
        {
            this.EndPoint = endPoint;
        }

        public string EndPoint { get; set; }

        /// <summary>
        /// UpdateEncoderStatus
        /// </summary>
        /// <param name="groupID">GroupID</param>
        /// <param name="assetID">AssetID</param>
        /// <param name="status">Status</param>
        public void UpdateEncoderStatus(string groupID, string assetID, string status)
        {
            EncoderStatusClient client = this.GetEncoderStatusServiceClient(); 
            try
            {
                // groupID must parse as a whole number from 0 to 255, so "300" throws
                // OverflowException and "abc" throws FormatException, and both are caught below.
                client.UpdateStatus(Convert.ToByte(groupID, CultureInfo.CurrentCulture), assetID, status); 
                client.Close();
            }
            catch
            {
                // Abort is used because Close on a faulted channel throws. The bare throw keeps
                // the original exception and stack trace.
                client.Abort();
                throw;
            }
        }         

        /// <summary>
        /// GetEncoderStatusServiceClient
        /// </summary>
        /// <returns></returns>
        private EncoderStatusClient GetEncoderStatusServiceClient()
        {
            // Uses a default binding with no security settings, unlike the NTLM client in
            // LiveStreamingHelper.
            BasicHttpBinding myBinding = new BasicHttpBinding();
            EndpointAddress myEndpoint = new EndpointAddress(this.EndPoint);

            return new EncoderStatusClient(myBinding, myEndpoint);
        }
    }
}
