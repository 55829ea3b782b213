/*
 * When a web is provisioned, adds one item titled "Ad" to that web's "Categories" list. Any
 * exception is discarded, so provisioning continues, and the base handler is called afterwards.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.EventReceivers
{
    public class CategoryAdd : SPWebEventReceiver
    {
        public override void WebProvisioned(SPWebEventProperties properties)
        {
            try
            {
                if (properties != null)
                {
                    using (SPWeb web = properties.Web)
                    {
                        // The string indexer throws if the web has no "Categories" list; the catch
                        // then swallows it and no item is added.
                        SPList list = web.Lists["Categories"];
                        SPListItem item = list.AddItem();
                        item["Title"] = "Ad";
                        item["Description"] = "Ad Pods Category";
                        item.Update();
                    }
                }
            }
            catch (Exception)
            {
            }
            base.WebProvisioned(properties);
        }
    }
}
