/*
 * Defines the data contracts for the publishing point data exchanged with the live streaming
 * service. A PublishingPoint holds its status, its input and output streams and its place on the
 * site, and each input stream in turn lists its sources, sinks and tracks. Every class implements
 * IExtensibleDataObject, so DataContractSerializer keeps elements it cannot map in ExtensionData
 * and writes them back on reserialization instead of dropping them.
 */
namespace Microsoft.MediaPlatform.ContentManager.LiveStreamingService {
    using System;
    using System.Runtime.Serialization;
    
    // Data contracts of the live streaming service (Microsoft.Web.Media.LiveStreaming.ServiceLibrary) that the
    // service reference uses: same names and namespace, so they read and write what the service sends.
    
    [DataContract(Name="PublishingPoint", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary")]
    public class PublishingPoint : IExtensibleDataObject {
        
        /// <summary>
        /// Not a data member itself: the serializer fills it on read and emits its content on
        /// write, so this object can round-trip data from a newer service contract.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
        
        /// <summary>
        /// With no Name or Order given, each member is written under its property name and in
        /// alphabetical order, so renaming a property changes the wire format.
        /// </summary>
        [DataMember]
        public string ArchivePath { get; set; }
        
        /// <summary>
        /// DataContractSerializer writes a TimeSpan as an xs:duration value, for example PT1H30M
        /// for ninety minutes.
        /// </summary>
        [DataMember]
        public TimeSpan EstimatedDuration { get; set; }
        
        /// <summary>
        /// IsRequired is left false, so a message without this element leaves the array null rather
        /// than empty, and readers must check for null.
        /// </summary>
        [DataMember]
        public PublishingPointInputStream[] InputStreams { get; set; }
        
        [DataMember]
        public long LastError { get; set; }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public PublishingPointOutputStream[] OutputStreams { get; set; }
        
        [DataMember]
        public string SiteName { get; set; }
        
        [DataMember]
        public SourceType SourceType { get; set; }
        
        [DataMember]
        public PublishingPointStatus Status { get; set; }
        
        /// <summary>
        /// Carried as an xs:anyURI string and parsed into a Uri on read.
        /// </summary>
        [DataMember]
        public Uri Url { get; set; }
        
        [DataMember]
        public string VirtualPath { get; set; }
    }
    
    [DataContract(Name="PublishingPointStatus", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary")]
    public class PublishingPointStatus : IExtensibleDataObject {
        
        public ExtensionDataObject ExtensionData { get; set; }
        
        [DataMember]
        public State ArchiveState { get; set; }
        
        [DataMember]
        public State FragmentState { get; set; }
        
        [DataMember]
        public PublishingPointState SourceState { get; set; }
        
        [DataMember]
        public State StreamState { get; set; }
    }
    
    /// <summary>
    /// Shares its contract name and namespace with the Ad Tool service reference type of the same
    /// name, which carries only Id, so both read the same message; this one also keeps the archive
    /// file name, sinks, sources, state and tracks.
    /// </summary>
    [DataContract(Name="PublishingPointInputStream", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary")]
    public class PublishingPointInputStream : IExtensibleDataObject {
        
        public ExtensionDataObject ExtensionData { get; set; }
        
        [DataMember]
        public string ArchiveFileName { get; set; }
        
        [DataMember]
        public string Id { get; set; }
        
        [DataMember]
        public Sink[] Sinks { get; set; }
        
        [DataMember]
        public Source[] Sources { get; set; }
        
        [DataMember]
        public InputStreamState State { get; set; }
        
        [DataMember]
        public Track[] Tracks { get; set; }
    }
    
    [DataContract(Name="PublishingPointOutputStream", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary")]
    public class PublishingPointOutputStream : IExtensibleDataObject {
        
        public ExtensionDataObject ExtensionData { get; set; }
        
        [DataMember]
        public long LastFragmentTimestamp { get; set; }
        
        [DataMember]
        public string Name { get; set; }
    }
    
    [DataContract(Name="Source", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary")]
    public class Source : IExtensibleDataObject {
        
        public ExtensionDataObject ExtensionData { get; set; }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public string Status { get; set; }
    }
    
    /// <summary>
    /// Has the same members as Source but its own contract name, so the two are not interchangeable
    /// on the wire.
    /// </summary>
    [DataContract(Name="Sink", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary")]
    public class Sink : IExtensibleDataObject {
        
        public ExtensionDataObject ExtensionData { get; set; }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public string Status { get; set; }
    }
    
    [DataContract(Name="Encoder", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Web.Media.LiveStreaming.ServiceLibrary")]
    public class Encoder : IExtensibleDataObject {
        
        public ExtensionDataObject ExtensionData { get; set; }
        
        [DataMember]
        public string CredentialFriendlyName { get; set; }
        
        [DataMember]
        public Uri Url { get; set; }
    }
}
