/*
 * Carries one scheduled asset across the WCF service boundary as a data contract. OnAir and OffAir
 * use ProjectUri to locate the SharePoint project web, AssetId to find its Assets list item, and
 * AssetPublishingPoint as the content URL they store.
 */
namespace Microsoft.MediaPlatform.ContentManager.ScheduleXMLService.Entities
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class Asset
    {
        #region Properties

        [DataMember]
        public string ProjectUri { get; set; }
        [DataMember]
        public string AssetId { get; set; }
        [DataMember]
        public string AssetName { get; set; }
        [DataMember]
        public string AssetPublishingPoint { get; set; }
        [DataMember]
        public DateTime AssetStartTime { get; set; }
        [DataMember]
        public DateTime AssetEndTime { get; set; }
        [DataMember]
        public string AssetState { get; set; }
        [DataMember]
        public string AssetShortTitle { get; set; }

        #endregion
    }
}
