using System;
using System.ServiceModel;
using Microsoft.MediaPlatform.ContentManager.AdInsertionLib;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionService
{
    /// <summary>
    /// A Windows Communication Foundation service implementing the AdInsertionLib APIs.
    /// </summary>
    public class AdInsertionService : IAdInsertionService
    {
        #region IAdInsertionService Members

        /// <summary>
        /// Insert an ad into the stream being recorded
        /// </summary>
        /// <param name="publishingPointUrl">The url of the publishing point being rcorded</param>
        /// <param name="time">The time stamp in ticks on when to replace the content with the advertisement.</param>
        /// <param name="trackName">The overlay track to use. Pass an empty string for whole sale replacement of the content.</param>
        /// <param name="ad">The ad to play.</param>
        /// <returns>True if the call succeeded.</returns>
        public bool InsertAd(Uri publishingPointUrl, UInt64 time, string trackName, string ad)
        {
            // Checked here because ToString below would otherwise throw NullReferenceException
            // instead of naming the argument.
            if (publishingPointUrl == null)
            {
                throw new ArgumentNullException("publishingPointUrl");
            }

            // AdInsertionApi takes the ad before the track name, the reverse of this method's
            // parameter order.
            return AdInsertionApi.InsertAd(publishingPointUrl.ToString(), time, ad, trackName);
        }

        public bool EndStream(string pushUrl, bool parameter)
        {
            // EndStream is an instance member of AdInsertionApi, unlike the static InsertAd, so
            // each call creates its own instance.
            AdInsertionApi instance = new AdInsertionApi();

            return instance.EndStream(pushUrl, parameter);
        }

        #endregion
    }
}
