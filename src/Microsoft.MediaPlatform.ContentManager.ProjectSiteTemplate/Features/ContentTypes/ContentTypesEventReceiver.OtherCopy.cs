using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.ContentTypes
{
    [Guid("950c9b8d-336f-4b05-9f87-8f79910f4ad0")]
    public class ContentTypesEventReceiver : SPFeatureReceiver
    {
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            if (properties == null)
                return;

            SPWeb web = properties.Feature.Parent as SPWeb;
            {
                UpdateContentType(web.ContentTypes["LiveAsset"], "LiveAssetNew", "LiveAssetEdit", "LiveAssetDisplay");
                UpdateContentType(web.ContentTypes["FileAsset"], "FileAssetNew", "FileAssetEdit", "FileAssetDisplay");
                UpdateContentType(web.ContentTypes["RCEAsset"], "RCEAssetNew", "RCEAssetEdit", "RCEAssetDisplay");
            }
        }

        /// <summary>
        /// Update the content type forms
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="liveassetnew"></param>
        /// <param name="liveassetedit"></param>
        /// <param name="liveassetdisplay"></param>
        private static void UpdateContentType(SPContentType contentType, string liveassetnew, string liveassetedit, string liveassetdisplay)
        {
            if (contentType != null)
            {
                contentType.NewFormTemplateName = liveassetnew;
                contentType.EditFormTemplateName = liveassetedit;
                contentType.DisplayFormTemplateName = liveassetdisplay;
                contentType.Update();
            }
        }
    }
}
