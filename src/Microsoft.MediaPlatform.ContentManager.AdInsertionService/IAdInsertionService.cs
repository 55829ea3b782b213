/*
 * Defines the WCF service contract exposing two remote operations: inserting an ad into a recorded
 * stream at a tick time, and ending a stream.
 */
using System;
using System.ServiceModel;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionService
{
    [ServiceContract]
    public interface IAdInsertionService
    {
        [OperationContract]
        bool InsertAd(Uri publishingPointUrl, UInt64 time, string trackName, string ad);

        [OperationContract]
        bool EndStream(string pushUrl, bool parameter);
    }
}
