using System;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Schedule Service's service interface.
    /// </summary>
    public interface IScheduleService
    {
        /// <summary>
        /// Set the specified asset to onair
        /// </summary>
        /// <param name="asset">The specified asset.</param>
        /// <param name="onAirCallback">Callback for when this operation is complete.</param>
        void OnAir(ScheduleXMLServiceReference.Asset asset, Action<bool> onAirCallback);

        /// <summary>
        /// Set the specified asset to offair.
        /// </summary>
        /// <param name="asset">The specified asset.</param>
        /// <param name="offAirCallback">Callback for when this operation is complete.</param>
        void OffAir(ScheduleXMLServiceReference.Asset asset, Action<bool> offAirCallback);

        /// <summary>
        /// Export the Schedule from the specified site.
        /// </summary>
        /// <param name="siteUrl">The site URL.</param>
        /// <param name="exportFromSiteCallback">Callback for when this operation is complete.</param>
        void ExportFromSite(string siteUrl, Action exportFromSiteCallback);
    }
}
