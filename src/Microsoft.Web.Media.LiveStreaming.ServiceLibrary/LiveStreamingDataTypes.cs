/*
 * Defines WCF data contracts for live streaming. These cover publishing point settings
 * (PublishingPointFile with its Encoder list), a status summary, input streams with their sources,
 * sinks and tracks, and output streams with their last fragment timestamp. All classes share one
 * contract namespace, and each contract Name matches its class name. A class can therefore be
 * renamed without changing the wire format as long as its Name attribute keeps the old value. Only
 * members marked DataMember are serialized.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    [DataContract(Name = "PublishingPointInputStream", Namespace = LiveStreamingDataLibraryConstants.DataContractsNamespace)]
    public class PublishingPointInputStream
    {
        /// <summary>
        /// The lists start empty so code that builds an instance can add to them at once.
        /// DataContractSerializer does not run constructors when deserializing, so a message that
        /// lacks these members leaves them null.
        /// </summary>
        public PublishingPointInputStream()
        {
            Sources = new List<Source>();
            Sinks = new List<Sink>();
            Tracks = new List<Track>();
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public InputStreamState State { get; set; }

        [DataMember]
        public string ArchiveFileName { get; set; }

        [DataMember]
        public IList<Source> Sources { get; set; }

        [DataMember]
        public IList<Sink> Sinks { get; set; }

        [DataMember]
        public IList<Track> Tracks { get; set; }
    }


    [DataContract(Name = "Source", Namespace = LiveStreamingDataLibraryConstants.DataContractsNamespace)]
    public class Source
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Status { get; set; }
    }
        
    [DataContract(Name = "PublishingPointOutputStream", Namespace = LiveStreamingDataLibraryConstants.DataContractsNamespace)]
    public class PublishingPointOutputStream
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public System.Int64 LastFragmentTimestamp { get; set; }
    }


    [DataContract(Name = "Encoder", Namespace = LiveStreamingDataLibraryConstants.DataContractsNamespace)]
    public class Encoder
    {
        [DataMember]
        public Uri Url { get; set; }

        [DataMember]
        public String CredentialFriendlyName { get; set; }
    }

    /// <summary>
    /// SourceState uses the PublishingPointState type, while the archive, fragment and stream
    /// states share the State type.
    /// </summary>
    [DataContract(Name = "PublishingPointStatus", Namespace = LiveStreamingDataLibraryConstants.DataContractsNamespace)]
    public class PublishingPointStatus
    {
        [DataMember]
        public PublishingPointState SourceState { get; set; }

        [DataMember]
        public State ArchiveState { get; set; }

        [DataMember]
        public State FragmentState { get; set; }

        [DataMember]
        public State StreamState { get; set; }
    }

    [DataContract(Name = "PublishingPointFile", Namespace = LiveStreamingDataLibraryConstants.DataContractsNamespace)]
    public class PublishingPointFile
    {
        /// <summary>
        /// Encoders starts empty for instances built in code; a deserialized message without
        /// Encoders leaves it null, because the constructor does not run.
        /// </summary>
        public PublishingPointFile()
        {
            Encoders = new List<Encoder>();
        }

        [DataMember]
        public String SiteName { get; set; }

        [DataMember]
        public String VirtualPath { get; set; }

        [DataMember]
        public String FileName { get; set; }

        [DataMember]
        public String Title { get; set; }

        [DataMember]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// TimeSpan is serialized by the data contract serializer as an xs:duration value.
        /// </summary>
        [DataMember]
        public TimeSpan EstimatedDuration { get; set; }

        [DataMember]
        public Boolean Archive { get; set; }

        [DataMember]
        public Boolean PublishFragments { get; set; }

        [DataMember]
        public Boolean PublishStreams { get; set; }

        [DataMember]
        public Int32 LookAheadChunks { get; set; }

        [DataMember]
        public Int64 DVRWindowInMinutes { get; set; }

        [DataMember]
        public Boolean AutoStart { get; set; }

        [DataMember]
        public Int64 ArchiveFrequencyInMinutes { get; set; }

        [DataMember]
        public IList<Encoder> Encoders { get; set; }

        [DataMember]
        public Boolean EnableMPEG2TSSupport { get; set; }

        [DataMember]
        public Int32 MPEG2TSSegmentLengthInSeconds { get; set; }

        [DataMember]
        public Int32 MPEG2TSMaxBitrateInKbps { get; set; }

        [DataMember]
        public String AESEncryptionKey { get; set; }

        [DataMember]
        public Uri AESEncryptionKeyUrl { get; set; }

        [DataMember]
        public Boolean EnableAESEncryption { get; set; }

        /// <summary>
        /// Derived only from AESEncryptionKeyUrl: an "https" scheme in any letter case gives true,
        /// while an http URL or a null URL gives false. Any value received in a message is
        /// discarded by the empty setter.
        /// </summary>
        [DataMember]
        public Boolean RequireHttpsForAESEncryption
        {
            get
            {
                return (this.AESEncryptionKeyUrl != null &&
                    this.AESEncryptionKeyUrl.Scheme.Equals("https", StringComparison.OrdinalIgnoreCase));
            }

            // Computed from AESEncryptionKeyUrl: the data contract serializer needs a setter to read the member.
            private set { }
        }

        [DataMember]
        public string Filters { get; set; }

        [DataMember]
        public Boolean BackwardCompatibility { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the client should cache the stream for offline viewing.
        /// </summary>
        [DataMember]
        public bool AllowCachingOnDevice { get; set; }
    }
}
