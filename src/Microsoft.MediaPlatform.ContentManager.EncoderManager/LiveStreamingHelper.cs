/*
 * Creates live publishing points on a remote live streaming service and copies their archived
 * output into a folder for each asset. Every service call builds a fresh NTLM client for EndPoint
 * and disposes it with using. Publishing points are named "<assetID>.isml", so GetArchivePath can
 * find the point that CreatePublishingPoint made. The path it returns is what the static CopyToVOD
 * rewrites under a local archive folder before copying.
 */
namespace Microsoft.MediaPlatform.ContentManager.EncoderManager
{
    using System; 
    using System.IO; 
    using System.ServiceModel; 
    using Microsoft.MediaPlatform.ContentManager.LiveStreamingService;
    
    public class LiveStreamingHelper
    {
        public LiveStreamingHelper(string endPoint)
        {
            this.EndPoint = endPoint;
        }

        public string EndPoint { get; set; }

        /// <summary>
        /// Static, so EndPoint is not used and no service is contacted.
        /// </summary>
        static public void CopyToVOD(string assetID, string archivePath, string siteName, string archiveFolder, string destinationPath)
        { 
            if(archivePath == null)
            {
                throw new ArgumentNullException("archivePath", "archivePath cannot be null");
            }
            
            // Keeps the path from the first case-insensitive match of siteName onward. For
            // example, "D:\live\Site1\pp\A1" with "Site1" becomes "Site1\pp\A1", then
            // "Site1\pp\A1\Segment001" under archiveFolder. If siteName is absent, IndexOf returns
            // -1 and Substring throws ArgumentOutOfRangeException.
            int index = archivePath.IndexOf(siteName, StringComparison.OrdinalIgnoreCase);
            archivePath = archivePath.Substring(index, archivePath.Length - index);
            archivePath = Path.Combine(archivePath, "Segment001");
            archivePath = Path.Combine(archiveFolder, archivePath);

            string assetFolder = Path.Combine(destinationPath, assetID); 
            // The destination folder is created even when the archive folder is missing, so the
            // caller can get an empty asset folder.
            if (!Directory.Exists(assetFolder))
            { 
                Directory.CreateDirectory(assetFolder); 
            }
            if (Directory.Exists(archivePath))
            {  
                // Only top-level files are copied, not subfolders, and existing files with the
                // same name are overwritten.
                string[] files = Directory.GetFiles(archivePath); 
                string fileName, destFile; 
                foreach (string file in files)
                { 
                    fileName = Path.GetFileName(file); 
                    destFile = Path.Combine(assetFolder, fileName); 
                    File.Copy(file, destFile, true);
                }
            }            
        }

        /// <summary>
        /// Sends NTLM credentials at the HTTP transport level without message security. The caller
        /// owns the returned client and must dispose it.
        /// </summary>
        public LiveStreamingServiceClient GetLiveStreamingServiceClient()
        {
            BasicHttpBinding myBinding = new BasicHttpBinding();
            myBinding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
            myBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;           
            EndpointAddress myEndpoint = new EndpointAddress(this.EndPoint);

            LiveStreamingServiceClient client = new LiveStreamingServiceClient(myBinding, myEndpoint);
            client.ClientCredentials.UserName.UserName = Environment.UserName; // Mono's NTLM transport needs the logged-on user's name; .NET uses the Windows credential

            return client;
        }

        /// <summary>
        /// Fixes a push source with archiving, auto-start and 2 look-ahead chunks. For asset "A1",
        /// the title is "A1" and the file name is "A1.isml".
        /// </summary>
        public PublishingPointFile CreatePublishingPoint(
            string assetID, 
            string siteName, 
            string virtualPath)
        {
            using (LiveStreamingServiceClient client = this.GetLiveStreamingServiceClient())
            {
                PublishingPointFile publishingPoint = new PublishingPointFile();
                publishingPoint.SiteName = siteName;
                publishingPoint.VirtualPath = virtualPath;
                publishingPoint.Title = assetID;
                publishingPoint.FileName = publishingPoint.Title + ".isml";
                publishingPoint.Archive = true;
                publishingPoint.PublishFragments = true;
                publishingPoint.PublishStreams = true;
                publishingPoint.SourceType = SourceType.Push;
                publishingPoint.LookAheadChunks = 2;
                publishingPoint.EstimatedDuration = TimeSpan.FromSeconds(120);
                publishingPoint.AutoStart = true;

				// An Add failure becomes an InvalidOperationException that carries only the
				// message, without the inner exception.
				try
                {
                    client.AddPublishingPoint(publishingPoint); 
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(e.Message);
                }
     
                // Start runs only after Add succeeds. Its own errors are not wrapped.
                client.StartPublishingPoint(
                    publishingPoint.SiteName,
                    publishingPoint.VirtualPath,
                    publishingPoint.FileName);

                // Returns the local request object, not a copy read back from the service.
                return publishingPoint;
            }
        }

        /// <summary>
        /// Same settings as the other overload, plus multicast. The port range and addresses are
        /// passed through without validation.
        /// </summary>
        public PublishingPointFile CreatePublishingPoint(
            string assetID, 
            string siteName, 
            string virtualPath,
            int multicastPortLow,
            int multicastPortHigh,
            string multicastSourceAddress,
            string multicastGroupAddress)
        {
            using (LiveStreamingServiceClient client = this.GetLiveStreamingServiceClient())
            {
                PublishingPointFile publishingPoint = new PublishingPointFile();
                publishingPoint.SiteName = siteName;
                publishingPoint.VirtualPath = virtualPath;
                publishingPoint.Title = assetID;
                publishingPoint.FileName = publishingPoint.Title + ".isml";
                publishingPoint.Archive = true;
                publishingPoint.PublishFragments = true;
                publishingPoint.PublishStreams = true;
                publishingPoint.SourceType = SourceType.Push;
                publishingPoint.LookAheadChunks = 2;
                publishingPoint.EstimatedDuration = TimeSpan.FromSeconds(120);
                publishingPoint.AutoStart = true;
                publishingPoint.MulticastEnabled = true;
                publishingPoint.MulticastPortRangeHigh = multicastPortHigh;
                publishingPoint.MulticastPortRangeLow = multicastPortLow;
                publishingPoint.MulticastSourceAddress = multicastSourceAddress;
                publishingPoint.MulticastGroupAddress = multicastGroupAddress;

                try
                {
                    client.AddPublishingPoint(publishingPoint); 
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(e.Message);
                }
     
                client.StartPublishingPoint(
                    publishingPoint.SiteName,
                    publishingPoint.VirtualPath,
                    publishingPoint.FileName);

                return publishingPoint;
            }
        }

        public string GetArchivePath(string assetID, string siteName, string virtualPath)
        {
            using (LiveStreamingServiceClient client = this.GetLiveStreamingServiceClient())
            {
                // The file name must match the "<assetID>.isml" form used by CreatePublishingPoint
                // for the lookup to find the point.
                PublishingPoint point = client.GetPublishingPoint(siteName, virtualPath, (assetID + ".isml"));

                return point.ArchivePath;
            }
        }
    }
}
