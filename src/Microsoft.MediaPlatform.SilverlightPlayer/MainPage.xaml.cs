/*
 * Builds a one-item playlist from the given URL, or shows an error box when the URL is missing or
 * not absolute. Once media opens, the page subscribes to the "ad" data stream. Each received chunk
 * is decoded as UTF-8 XML and its Ad elements become AdData entries. Those entries are scheduled
 * as adaptive-streaming ads chained one after another.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.SilverlightMediaFramework.Core;
using Microsoft.SilverlightMediaFramework.Core.Media;
using Microsoft.SilverlightMediaFramework.Plugins.Primitives;

namespace Microsoft.MediaPlatform.SilverlightPlayer
{
    public class AdData
    {
        public string Url { get; set; }
        public ulong Duration { get; set; }
    }

    public partial class MainPage : UserControl
    {
        public MainPage(string url, string thumbSource)
        {
            this.InitializeComponent();

            this.ErrorTextBox.Visibility = Visibility.Collapsed;
            this.player.CaptionsVisibility = FeatureVisibility.Disabled;
            Uri mediaUri;
            if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out mediaUri))
            {
                var item = new PlaylistItem
                {
                    MediaSource = mediaUri,
                    DeliveryMethod = ((url.ToLower().EndsWith("/manifest") || url.ToLower().EndsWith(".csm")) ? DeliveryMethods.AdaptiveStreaming : DeliveryMethods.NotSpecified)
                };
                
                Uri thumbnailUri;
                if (!string.IsNullOrEmpty(thumbSource) && Uri.TryCreate(thumbSource, UriKind.Absolute, out thumbnailUri))
                {
                    item.ThumbSource = thumbnailUri;
                }
                
                this.player.Playlist.Add(item);

                // Handlers are attached only when a playlist item was added, so an invalid URL
                // never triggers ad handling.
                this.player.MediaOpened += this.PlayerMediaOpened;
                this.player.DataReceived += this.PlayerDataReceived;
            }
            else
            {
                this.ErrorTextBox.Visibility = Visibility.Visible;
            }
        }

        public static List<AdData> ExtractAdData(string xml)
        {
            var playerAdData = new List<AdData>();

            try
            {
                var elem = System.Xml.Linq.XElement.Parse(xml);
                foreach (var e in elem.Descendants("Ad"))
                {
                    var duration = Convert.ToUInt64(e.Attribute("Duration").Value);
                    playerAdData.Add(new AdData { Duration = duration, Url = e.Value.Trim() });
                }

            }
            catch (Exception)
            {
                return null;
            }
            return playerAdData;
        }

        public void PlayerMediaOpened(object sender, EventArgs e)
        {
            this.player.SubscribeToDataStreams(new[] { "ad" });
        }
        
        private void PlayerDataReceived(object sender, DataReceivedInfo e)
        {
            var dataString = System.Text.Encoding.UTF8.GetString(e.Data, 0, e.Data.Length);
            List<AdData> adData = ExtractAdData(dataString);
            if (adData == null)
            {
                return;
            }
            // Only the first ad gets the chunk's timestamp. Each later ad gets a null offset and
            // the previously returned context as insertBefore. AdData.Duration plays no part in
            // scheduling.
            TimeSpan? offset = e.DataChunk.Timestamp;
            IAdContext insertBefore = null;
            foreach (var ad in adData)
            {
                insertBefore = this.player.ScheduleAdvertisement(new Uri(ad.Url), DeliveryMethods.AdaptiveStreaming, offset, null, null, false, insertBefore, null);
                offset = null;
            }
        }
    }
}
