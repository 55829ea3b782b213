// Stand-in for the Content Manager's assets management service (the server of the Transform Manager
// task's SharepointCallback proxy): it takes each Update and records the asset and its contents.
namespace Microsoft.MediaPlatform.ContentManager.AssetsManagementService.Service
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml.Linq;

    /// <summary>
    /// The contract the Transform Manager task calls when a job's files are on the origin.
    /// </summary>
    [ServiceContract]
    public interface IAssetsManagementService
    {
        [OperationContract]
        void Update(Asset asset);
    }

    /// <summary>
    /// An asset of a project and the contents the job made of it.
    /// </summary>
    [DataContract]
    public class Asset
    {
        [DataMember]
        public string AssetId { get; set; }

        [DataMember]
        public string AssetName { get; set; }

        [DataMember]
        public Content[] Contents { get; set; }

        [DataMember]
        public string ProjectUri { get; set; }
    }

    /// <summary>
    /// One content of an asset: where it is served and for which platform.
    /// </summary>
    [DataContract]
    public class Content
    {
        [DataMember]
        public string AssetNTFSPath { get; set; }

        [DataMember]
        public string AssetUri { get; set; }

        [DataMember]
        public double Duration { get; set; }

        [DataMember]
        public string TargetPlatform { get; set; }

        [DataMember]
        public string ThumbnailUri { get; set; }
    }

    /// <summary>
    /// Records each asset it is sent in an XML file (an Updates element holding one Asset element an update).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class AssetsManagementService : IAssetsManagementService
    {
        private readonly string recordFile;

        public AssetsManagementService(string recordFile)
        {
            this.recordFile = recordFile;
        }

        public void Update(Asset asset)
        {
            var document = File.Exists(this.recordFile) ? XDocument.Load(this.recordFile) : new XDocument(new XElement("Updates"));
            var element = new XDocument();

            using (var writer = element.CreateWriter())
            {
                new DataContractSerializer(typeof(Asset)).WriteObject(writer, asset);
            }

            document.Root.Add(element.Root);
            document.Save(this.recordFile);

            Console.WriteLine(
                "Update: project {0}, asset {1} ({2}), {3} content(s)",
                asset.ProjectUri,
                asset.AssetName,
                asset.AssetId,
                asset.Contents == null ? 0 : asset.Contents.Length);
        }

        /// <summary>
        /// Opens the service on a basic HTTP endpoint.
        /// </summary>
        public static ServiceHost Open(Uri address, string recordFile)
        {
            var host = new ServiceHost(new AssetsManagementService(recordFile));
            host.AddServiceEndpoint(typeof(IAssetsManagementService), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }
    }
}
