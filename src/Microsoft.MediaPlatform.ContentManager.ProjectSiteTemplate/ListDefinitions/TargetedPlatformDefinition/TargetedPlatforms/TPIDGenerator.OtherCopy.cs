/*
 * After an item is added, fills its TPID field with a new GUID in hyphenated "D" format when the
 * field is empty, then saves the item. Any failure is written to the SharePoint diagnostics trace
 * rather than thrown.
 */
using Microsoft.SharePoint;
using System;
using Microsoft.SharePoint.Administration;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ListDefinitions.TargetedPlatformDefinition.TargetedPlatforms
{
    public class TPIDGenerator : SPItemEventReceiver
    {
        public override void ItemAdded(SPItemEventProperties properties)
        {
            if (properties == null) throw new ArgumentNullException("properties");
            try
            {
                //Generate new GUID
                Guid guid = Guid.NewGuid();
                // A TPID already present on the new item is kept. A GUID is generated on every
                // call but is only stored when the field is null.
                if (properties.ListItem["TPID"]==null) 
                {
                    //Save Unique GUID in TPID field
                    properties.ListItem["TPID"] = guid.ToString("D");
                    properties.ListItem.Update();
                }
            }
            catch (Exception ex)
            {
                //log exception
                SPDiagnosticsCategory category = new SPDiagnosticsCategory("MMPCM Targeted Platform GUID Generator", TraceSeverity.Unexpected, EventSeverity.Error);
                // The exception is not rethrown, so adding the item still succeeds even when the
                // TPID could not be saved.
                SPDiagnosticsService.Local.WriteTrace(0, category, TraceSeverity.Unexpected, ex.Message, ex.StackTrace);
            }
        }
    }
}
