/*
 * Item event receiver that gives each newly added item a fresh GUID in its AssetID field,
 * replacing any value set when the item was created. Errors are written to the trace log and not
 * rethrown.
 */
using System;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint.Administration;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ListDefinitions.AssetsListDefinition.Assets
{
    /// <summary>
    /// List Item Events
    /// </summary>
    public class AssetIDGenerator : SPItemEventReceiver
    {
        public override void ItemAdded(SPItemEventProperties properties)
        {

            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            try
            {


               Guid assetId = Guid.NewGuid();
               // Format "D" gives 32 hex digits in five hyphen-separated groups, 36 characters in
               // all. SaveProjectXML uses this value as the XML file name.
               properties.ListItem["AssetID"] = assetId.ToString("D");

                properties.ListItem.Update();
            }

            catch (Exception ex)
            {
                SPDiagnosticsService diag = SPDiagnosticsService.Local;
                diag.WriteTrace(0, new SPDiagnosticsCategory("MMPCM Asset GUID Generator", TraceSeverity.Unexpected, EventSeverity.Error), TraceSeverity.Unexpected, ex.Message, ex.StackTrace);
            }
        }

    }
}
