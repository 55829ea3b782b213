/*
 * Declares the WCF service contract, whose one operation reports a status for a group and an
 * event.
 */
using System.ServiceModel;

namespace Microsoft.MediaPlatform.ContentManager.EncoderStatusService
{
    [ServiceContract]
    public interface IEncoderStatus
    {
        [OperationContract]
        void UpdateStatus(byte groupId, string eventId, string status);
    }
}
