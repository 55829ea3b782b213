namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Interface that defines methods used to access live streaming service.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.microsoft.com/iis/media/v4/Management")]
    public interface ILiveStreamingService
    {
        /// <summary>
        /// Used to add a new publishing point to a site.
        /// </summary>
        /// <param name="publishingPointFile">Publishingpoint details.</param>
        /// <returns>Value indicating if the operation succeeded.</returns>
        [OperationContract]
        bool AddPublishingPoint(PublishingPointFile publishingPointFile);

        /// <summary>
        /// Used to get the list of publishing points in a site.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <returns>List containing publishingpointfiles.</returns>
        [OperationContract]
        IList<PublishingPoint> GetPublishingPoints(string siteName, string virtualPath);

        /// <summary>
        /// Used to get the information about a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpointname.</param>
        /// <returns>Publishing that belongs to the site and the publishingpoint name.</returns>
        [OperationContract]
        PublishingPoint GetPublishingPoint(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to get the status of a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpointname.</param>
        /// <returns>State of the publishing point.</returns>
        [OperationContract]
        PublishingPointStatus GetPublishingPointStatus(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to start a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpointname.</param>
        /// <returns>New state of the publishing point.</returns>
        [OperationContract]
        PublishingPointStatus StartPublishingPoint(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to stop a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpointname.</param>
        /// <returns>New state of the publishing point.</returns>
        [OperationContract]
        PublishingPointStatus StopPublishingPoint(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to shutdown a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpointname.</param>
        /// <returns>New state of the publishing point.</returns>
        [OperationContract]
        PublishingPointStatus ShutdownPublishingPoint(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to delete a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpoint name.</param>
        /// <returns>Value indicating if the operation succeeded.</returns>
        [OperationContract]
        bool DeletePublishingPoint(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to get the list of input streams of a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpoint name.</param>
        /// <returns>List of the input streams of the publishing point.</returns>
        [OperationContract]
        IList<PublishingPointInputStream> GetPublishingPointInputStreams(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to get the list of input stream of a publishing point based on the url.
        /// </summary>
        /// <param name="url">Url of the publishing point.</param>
        /// <returns>List of input streams of the publishing point.</returns>
        [OperationContract]
        IList<PublishingPointInputStream> GetPublishingPointInputStreamsFromUrl(string url);

        /// <summary>
        /// Used to get the list of output streams of a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpoint name.</param>
        /// <returns>List of the output streams of the publishing point.</returns>
        [OperationContract]
        IList<PublishingPointOutputStream> GetPublishingPointOutputStreams(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to edit a publishing point.
        /// </summary>
        /// <param name="publishingPointFile">Publishing point details.</param>
        /// <returns>Value indicating if the operation succeeded.</returns>
        [OperationContract]
        bool EditPublishingPoint(PublishingPointFile publishingPointFile);

        /// <summary>
        /// Used to get the publishingpoint file.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpoint name.</param>
        /// <returns>Publishing point file containing publishing point details.</returns>
        [OperationContract]
        PublishingPointFile GetPublishingPointFile(string siteName, string virtualPath, string publishingPointName);

        /// <summary>
        /// Used to get the last known timestamp in fragments of a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpoint name.</param>
        /// <param name="trackName">Name of the track .</param>
        /// <returns>Last known timestamp.</returns>
        [OperationContract]
        long GetPublishingPointLastKnownTimestamp(string siteName, string virtualPath, string publishingPointName, string trackName);

        /// <summary>
        /// Used to get the duration of the last known fragment of a publishing point.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualPath">Virtual path.</param>
        /// <param name="publishingPointName">Publishingpoint name.</param>
        /// <param name="trackName">Name of the track.</param>
        /// <returns>Duration of the fragment.</returns>
        [OperationContract]
        long GetPublishingPointLastFragmentDuration(string siteName, string virtualPath, string publishingPointName, string trackName);
    }
}
