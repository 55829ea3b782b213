/*
 * Once the media plugin has loaded, this player points a Smooth Streaming element at the relative
 * config file DelayedConfig.xml; any other plugin visual is left untouched.
 */
using System.Windows;
using Microsoft.SilverlightMediaFramework.Core;
using Microsoft.Web.Media.SmoothStreaming;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Controls
{
    public class CustomSmfPlayer : SMFPlayer
    {
        protected override void OnMediaPluginLoaded()
        {
            base.OnMediaPluginLoaded();

            SmoothStreamingMediaElement msme = this.ActiveAdaptiveMediaPlugin.VisualElement as SmoothStreamingMediaElement;
            if (msme != null)
            {
                msme.ConfigPath = "DelayedConfig.xml";
            }
        }
    }
}
