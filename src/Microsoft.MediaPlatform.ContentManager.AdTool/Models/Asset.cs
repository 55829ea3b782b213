namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents an asset
    /// </summary>
    public class Asset
    {
        /// <summary>
        /// Gets or sets AdPods
        /// </summary>
        [DataMember]
        public List<AdPod> AdPods { get; set; }

        /// <summary>
        /// Gets or sets GroupId
        /// </summary>
        [DataMember]
        public byte GroupId { get; set; }

        /// <summary>
        /// Gets or sets AdPodIds
        /// </summary>
        [DataMember]
        public IEnumerable<int> AdPodIds { get; set; }

        /// <summary>
        /// Gets or sets the end time of the asset
        /// </summary>
        public DateTime AssetEndTime { get; set; }

        /// <summary>
        /// Gets or sets the id of the asset
        /// </summary>
        public string AssetId { get; set; }

        /// <summary>
        /// Gets or sets the name of the asset
        /// </summary>
        public string AssetName { get; set; }

        /// <summary>
        /// Gets or sets the publishing point of the asset
        /// </summary>
        public string AssetPublishingPoint { get; set; }

        /// <summary>
        /// Gets or sets the short name of the asset
        /// </summary>
        public string AssetShortTitle { get; set; }

        /// <summary>
        /// Gets or sets the start time of the asset
        /// </summary>
        public DateTime AssetStartTime { get; set; }

        /// <summary>
        /// Gets or sets the state of the asset
        /// </summary>
        public string AssetState { get; set; }

        /// <summary>
        /// Gets or sets the project uri of the asset
        /// </summary>
        public string ProjectUri { get; set; }
    }
}
