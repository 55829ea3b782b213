/*
 * When a web is provisioned, adds a "Smooth Streaming" item to that web's "Targeted Platform"
 * list. Any exception is swallowed so provisioning goes on, and the base handler is always called
 * afterwards.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.EventReceivers
{
    public class TargetedPlatformAdd : SPWebEventReceiver
    {
        public override void WebProvisioned(SPWebEventProperties properties)
        {
            try
            {
                if (properties != null)
                {
                    using (SPWeb web = properties.Web)
                    {
                        SPList list = web.Lists["Targeted Platform"];
                        if (list != null) 
                        {
                            SPListItem item = list.AddItem();
                            item["Title"] = "Smooth Streaming";
                            // A fixed Guid literal, so every provisioned web gets the same TPID
                            // value for this platform.
                            item["TPID"] = new Guid("7C4EE4D1-6221-491B-9432-207123F1EB32");
                            item.Update();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached whether the item was added, skipped or failed.
            base.WebProvisioned(properties);
        }
    }
}
