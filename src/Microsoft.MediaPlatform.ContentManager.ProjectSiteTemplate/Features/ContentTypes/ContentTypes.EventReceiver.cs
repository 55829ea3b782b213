using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.ContentTypes
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be changed.
    /// </remarks>

    [Guid("950c9b8d-336f-4b05-9f87-8f79910f4ad0")]
    public class ContentTypesEventReceiver : SPFeatureReceiver
    {


        /// <summary>
        /// Each of the three asset content types gets its own trio of Conference form templates.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            if (properties != null)
            {
                // The feature must be web-scoped: for any other parent the as-cast gives null and
                // the first ContentTypes access throws.
                SPWeb curWeb = properties.Feature.Parent as SPWeb;
                {


                    //Live Asset
                    UpdateContentType(curWeb.ContentTypes["LiveAsset"], "LiveAssetNewConference", "LiveAssetEditConference", "LiveAssetDisplayConference");

                    //FileAsset
                    UpdateContentType(curWeb.ContentTypes["FileAsset"], "FileAssetNewConference", "FileAssetEditConference", "FileAssetDisplayConference");

                    //RCEAsset
                    UpdateContentType(curWeb.ContentTypes["RCEAsset"], "RCEAssetNewConference", "RCEAssetEditConference", "RCEAssetDisplayConference");
            }
            }

            
        }


        /// <summary>
        /// Points the content type's new, edit and display forms at the named rendering templates.
        /// A null content type is skipped without error.
        /// </summary>
        private static void UpdateContentType(SPContentType contentType, string newFormTemplateName, string editFormTemplateName, string displayFormTemplateName)
        {

            if (contentType != null)
            {
                // Assign a template for the New form
                contentType.NewFormTemplateName = newFormTemplateName;


                // Assign a template for the Edit form
                contentType.EditFormTemplateName = editFormTemplateName;

                // Assign a template for the Display form
                contentType.DisplayFormTemplateName = displayFormTemplateName;
              

                // Update the content type to push the changes to all child content types
                contentType.Update();
            }

        }
}
}
