/*
 * When the feature is activated, sets the new, edit and display form template names of the
 * LiveAsset, FileAsset and RCEAsset content types on the feature's web. Each form gets the
 * template named after its content type and form, for example LiveAssetNew, LiveAssetEdit and
 * LiveAssetDisplay.
 */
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
                // UpdateContentType skips a null content type, so a type missing from the web is
                // passed over and the other two are still updated.
                UpdateContentType(web.ContentTypes["LiveAsset"], "LiveAssetNew", "LiveAssetEdit", "LiveAssetDisplay");
                UpdateContentType(web.ContentTypes["FileAsset"], "FileAssetNew", "FileAssetEdit", "FileAssetDisplay");
                UpdateContentType(web.ContentTypes["RCEAsset"], "RCEAssetNew", "RCEAssetEdit", "RCEAssetDisplay");
            }
        }

        /// <summary>
        /// Update the content type forms
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="newFormTemplateName"></param>
        /// <param name="editFormTemplateName"></param>
        /// <param name="displayFormTemplateName"></param>
        private static void UpdateContentType(SPContentType contentType, string newFormTemplateName, string editFormTemplateName, string displayFormTemplateName)
        {
            if (contentType != null)
            {
                contentType.NewFormTemplateName = newFormTemplateName;
                contentType.EditFormTemplateName = editFormTemplateName;
                contentType.DisplayFormTemplateName = displayFormTemplateName;
                // Update saves the three template names on the content type itself. The
                // assignments above only change the in-memory object.
                contentType.Update();
            }
        }
    }
}
