/*
 * Item event receiver that puts a fresh GUID in a newly added item's TPID field unless the field
 * already has a value. Any error is logged to the trace log instead of rethrown.
 */
using System;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint.Administration;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ListDefinitions.TargetedPlatformDefinition.TargetedPlatforms
{
    /// <summary>
    /// List Item Events
    /// </summary>
    public class TPIDGenerator : SPItemEventReceiver
    {
        public override void ItemAdded(SPItemEventProperties properties)
        {

            if (properties == null)
            {
                // This check comes before the try, so a null argument reaches the caller rather
                // than the trace log.
                throw new ArgumentNullException("properties");
            }

            try
            {

                Guid tpid = Guid.NewGuid();

                // Unlike AssetIDGenerator, this keeps an existing TPID. Update runs only when a
                // value is written, so an item that arrives with a TPID is not saved again.
                if (properties.ListItem["TPID"] == null) 
                {
                    properties.ListItem["TPID"] = tpid.ToString("D");

                    properties.ListItem.Update();
                }
            }

            catch (Exception ex)
            {
                SPDiagnosticsService diag = SPDiagnosticsService.Local;
                diag.WriteTrace(0, new SPDiagnosticsCategory("MMPCM Targeted Platform GUID Generator", TraceSeverity.Unexpected, EventSeverity.Error), TraceSeverity.Unexpected, ex.Message, ex.StackTrace);
            }
        }

    }
}
