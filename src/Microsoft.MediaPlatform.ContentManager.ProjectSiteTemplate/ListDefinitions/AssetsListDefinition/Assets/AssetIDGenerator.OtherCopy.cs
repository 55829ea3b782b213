/*
 * After an item is added, writes a new GUID in hyphenated "D" format into its AssetID field and
 * saves the item. Any failure is written to the SharePoint diagnostics trace rather than thrown.
 */
using Microsoft.SharePoint;
using System;
using Microsoft.SharePoint.Administration;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ListDefinitions.AssetsListDefinition.Assets
{
    public class AssetIDGenerator : SPItemEventReceiver
    {
        public override void ItemAdded(SPItemEventProperties properties)
        {
            if (properties == null) throw new ArgumentNullException("properties");
            try
            {
                //Generate new GUID
                Guid guid = Guid.NewGuid();
                //Save Unique GUID in AssetID field
                properties.ListItem["AssetID"] = guid.ToString("D");
                // The AssetID is set on every added item, even one that already has a value; the
                // TPID receiver, by contrast, keeps an existing value.
                properties.ListItem.Update();
            }
            catch (Exception ex)
            {
                //log exception
                SPDiagnosticsCategory category = new SPDiagnosticsCategory("MMPCM Asset GUID Generator", TraceSeverity.Unexpected, EventSeverity.Error);
                // The exception is not rethrown, so the item is kept without a new AssetID.
                SPDiagnosticsService.Local.WriteTrace(0, category, TraceSeverity.Unexpected, ex.Message, ex.StackTrace);
            }
        }
    }
}
