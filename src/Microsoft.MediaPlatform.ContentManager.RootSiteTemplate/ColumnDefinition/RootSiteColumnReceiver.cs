/*
 * When a web is provisioned, creates a multi-value "AdPod" lookup column that points at titles in
 * that web's "AdPods" list and links it into the "LiveAsset" content type. It then records the new
 * web as an item in the parent web's "Projects" list. The two steps run in separate try blocks, so
 * a failure while setting up the column still lets the project registration run. Exceptions from
 * either step are discarded.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Portal;

namespace Microsoft.MediaPlatform.ContentManager.RootSiteTemplate.ColumnDefinition
{
  public class RootSiteColumnReceiver : SPWebEventReceiver
    {
        /// <summary>
        /// Looks up the content type by name and adds a link to the field. Update(true) also pushes
        /// the change to content types derived from it. Does nothing when web is null.
        /// </summary>
        public static void LinkFieldToContentType(SPWeb web, string contentType, SPField field)
        {
            if (web != null)
            {
                SPContentType ct = web.ContentTypes[contentType];
                ct.FieldLinks.Add(new SPFieldLink(field));
                ct.Update(true);
            }
        }
        /// <summary>
        /// Returns null when web or lookupList is null. Otherwise it adds the lookup column to the
        /// web and then sets its lookup properties.
        /// </summary>
        public static SPFieldLookup CreateLookupField(string fieldName, string group, bool required, bool allowMultipleValues, SPWeb web, SPList lookupList, string lookupField)
        {
            if (web != null && lookupList != null)
            {
                web.Fields.AddLookup(fieldName, lookupList.ID, lookupList.ParentWeb.ID, required);
                // Re-read by name so that multi-value, target column, static name and group can be
                // set on the created field before Update(true) saves them.
                SPFieldLookup f = (SPFieldLookup)web.Fields[fieldName];
                f.AllowMultipleValues = allowMultipleValues;
                f.LookupField = lookupField;
                f.StaticName = "AdPodLookup";
                f.Group = group;
                f.Update(true);
                return f;
            }
            return null;
        }

        /// <summary>
        /// Deliberately skips base.WebProvisioned.
        /// </summary>
        public override void WebProvisioned(SPWebEventProperties properties)
        {
            if(properties != null)
            {
                using (SPWeb web = properties.Web)
                {
                    try
                    {
                        // Registering Field Columns
                        SPFieldLookup adPodLookup = CreateLookupField("AdPod", "MMPCM Columns", false, true, web, web.Lists["AdPods"], "Title");
                        // Binding field with ContentType
                        LinkFieldToContentType(web, "LiveAsset", adPodLookup);
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // Opens the parent web, where the shared "Projects" list lives. The using
                        // block disposes it afterwards.
                        using (SPWeb webRoot = properties.Web.ParentWeb)
                        {
                            SPList list = webRoot.Lists["Projects"];
                            SPListItem item = list.Items.Add();
                            item["Title"] = web.Title;
                            item["ProjectSite"] = web.Url;
                            item["Description"] = web.Description;
                            item["MulticastEnabled"] = false;
                            // Copies the column's configured default into the new item explicitly.
                            item["RCEMagicFolderPath"] = list.Fields["RCEMagicFolderPath"].DefaultValue;
                            item.Update();
                            list.Update();

                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
