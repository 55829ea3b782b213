using System;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Service that manage calls to config publishing in Live BackEnd.
    /// </summary>
    public class ScheduleXmlServiceMock : IScheduleService
    {
        #region IScheduleService Members

        /// <summary>
        /// Set the live event as on air
        /// </summary>
        /// <param name="asset">Live Asset that going on air</param>
        public void OnAir(Asset asset, Action<bool> onAirCallback)
        {
            // Only the callback is checked; asset is not used and may be null.
            if (onAirCallback == null)
            {
                throw new ArgumentNullException("onAirCallback");
            }

            // The callback always receives true and runs synchronously, before OnAir returns.
            onAirCallback(true);
        }

        /// <summary>
        /// Set the live event off air
        /// </summary>
        /// <param name="asset">Live Asset going off air</param>
        public void OffAir(Asset asset, Action<bool> offAirCallback)
        {
            if (offAirCallback == null)
            {
                throw new ArgumentNullException("offAirCallback");
            }

            offAirCallback(true);
        }

        /// <summary>
        /// Export the configuration from a Sharepoint site to generate the schedule.xml file.
        /// </summary>
        /// <param name="siteUrl">URL of the site where the configuration need to be exported</param>
        public void ExportFromSite(string siteUrl, Action exportFromSiteCallback)
        {
            // Nothing is exported and there is no callback to call; the only effect is a debug
            // output line.
            System.Diagnostics.Debug.WriteLine("Configuration exported from site: {0}.", siteUrl);
        }
        #endregion
    }
}
