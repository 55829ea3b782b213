/*
 * Holds an asset's identity, titles, publishing point, state, start and end times and project URI,
 * plus the ad pods linked to it; AdPods, GroupId and AdPodIds carry DataMember attributes for
 * serialization.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class Asset
    {
        [DataMember]
        public List<AdPod> AdPods { get; set; }

        [DataMember]
        public byte GroupId { get; set; }

        [DataMember]
        public IEnumerable<int> AdPodIds { get; set; }

        public DateTime AssetEndTime { get; set; }

        public string AssetId { get; set; }

        public string AssetName { get; set; }

        public string AssetPublishingPoint { get; set; }

        public string AssetShortTitle { get; set; }

        public DateTime AssetStartTime { get; set; }

        public string AssetState { get; set; }

        public string ProjectUri { get; set; }
    }
}
