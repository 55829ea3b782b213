/*
 * Implements the schedule service on top of SharePoint, so every call except Echo needs a
 * SharePoint request context. The export operations hand their work to ScheduleBuilder. OnAir and
 * OffAir first split the asset's ProjectUri into a site collection URL and a web name. With
 * elevated rights they then set the asset's state in the Assets list and write its publishing
 * point into the Content list. Afterwards they re-export the schedule XML for that project. A
 * missing asset, platform or content item is signalled by a NullReferenceException inside the
 * elevated block, which the method catches and returns as false.
 */
namespace Microsoft.MediaPlatform.ContentManager.ScheduleXMLService
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Security;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using Microsoft.MediaPlatform.ContentManager.ScheduleXmlLibrary.Helpers;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;

    /// <summary>
    /// The service class.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior]
    public class ScheduleXMLOperations : IScheduleXMLOperations
    {
        /// <summary>
        /// Exports the schedule to XML for the specified SharePoint project web.
        /// </summary>
        /// <param name="siteUrl">The URL of the SharePoint project web to export.</param>
        public void ExportFromSite(string siteUrl)
        {
            // new Uri rejects a null, relative or malformed siteUrl before ScheduleBuilder is
            // reached.
            ScheduleBuilder builder = new ScheduleBuilder();
            builder.ExportScheduleXml(new Uri(siteUrl));
        }

        /// <summary>
        /// Echoes the specified string.
        /// </summary>
        /// <param name="text">The string to echo.</param>
        /// <returns>Returns the specified parameter text as a string.</returns>
        public string Echo(string text)
        {
            return text;
        }

        /// <summary>
        /// Gets the URL of the current web.
        /// </summary>
        /// <returns>The current web URL.</returns>
        public string GetCurrentWebUrl()
        {
            // SPContext.Current is null outside a SharePoint request, so this call only works when
            // the service is hosted in SharePoint.
            return SPContext.Current.Web.Url;
        }
        /// <summary>
        /// CA2201 is suppressed because this method deliberately throws NullReferenceException as
        /// its not-found signal and converts it to false below.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Usage",
            "CA2201:DoNotRaiseReservedExceptionTypes")]
        public bool OnAir(Entities.Asset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException("asset");
            }

            // The web application comes from the caller's context and is captured here, before
            // elevation, so the delegate can use it.
            SPWebApplication webApp = SPContext.Current.Site.WebApplication;
            int urlSplitIndex = asset.ProjectUri.LastIndexOf("/", StringComparison.OrdinalIgnoreCase);

            try
            {
                // The SPSite and SPWeb are opened inside the delegate so that they run under the
                // elevated identity. Objects taken from SPContext would keep the caller's rights.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    using (SPSite website = webApp.Sites[asset.ProjectUri.Remove(urlSplitIndex)])
                    {
                        using (SPWeb project = website.AllWebs[asset.ProjectUri.Remove(0, urlSplitIndex + 1)])
                        {
                            SPList assetLib = project.Lists["Assets"];
                            SPList contentLib = project.Lists["Content"];
                            SPList platformLib = project.Lists["Targeted Platform"];
                            // SecurityElement.Escape turns XML special characters in AssetId into
                            // entities, so the value stays text inside the CAML query.
                            SPQuery assetQuery = new SPQuery()
                            {
                                Query = "<Where><Eq><FieldRef Name='AssetID'/><Value Type='Text'>" + SecurityElement.Escape(asset.AssetId) + "</Value></Eq></Where>"
                            };
                            SPListItemCollection assets = assetLib.GetItems(assetQuery);

                            // Only the first matching asset is changed. When nothing matches, the
                            // throw skips both the saves and the export.
                            if (assets.Count > 0)
                            {
                                SPListItem assetRecord = assets[0];
                                assetRecord["AssetState"] = "Live";
                                // Assigning the current moderation status back to itself keeps the
                                // approval status unchanged when the state change is saved.
                                assetRecord.ModerationInformation.Status = assetRecord.ModerationInformation.Status;

                                SPFieldLookupValue assetLookUp = new SPFieldLookupValue(assetRecord.ID, assetRecord.Title);

                                // OnAir always adds a new Content item, so each call creates
                                // another one for the same asset.
                                SPListItem content = contentLib.Items.Add();
                                content["AssetLookup"] = assetLookUp;
                                content["ContentUrl"] = asset.AssetPublishingPoint;
                                content["Mobile"] = false; 

                                // The targeted platform is found by a fixed TPID value, not by
                                // anything carried on the asset.
                                SPQuery platformQuery = new SPQuery()
                                {
                                    Query = "<Where><Eq><FieldRef Name='TPID' /><Value Type='Text'>7c4ee4d1-6221-491b-9432-207123f1eb32</Value></Eq></Where>"
                                };
                                SPListItemCollection platforms = platformLib.GetItems(platformQuery);
                                if (platforms.Count > 0)
                                {
                                    SPListItem platform = platforms[0];
                                    SPFieldLookupValue platformLookup = new SPFieldLookupValue(platform.ID, platform.Name);

                                    content["TargetedPlatformsLookUp"] = platformLookup;
                                    // Nothing is saved until the platform is found. The content
                                    // item is saved first, then the asset record.
                                    content.Update();
                                    assetRecord.Update();
                                }
                                else
                                {
                                    // Caught below and returned as false. The unsaved content item
                                    // and the asset changes are discarded.
                                    throw new NullReferenceException("Platform List Shouldn't be null");
                                }
                            }
                            else
                            {
                                throw new NullReferenceException("Asset List Shouldn't be null");
                            }
                        }
                    }
                });

                // The export runs after the elevated block and under the caller's identity, so it
                // only happens once both items have been saved.
                this.ExportFromSite(asset.ProjectUri);
            }
            catch (NullReferenceException)
            {
                // Only NullReferenceException maps to false. Every other failure, including a
                // failed export, propagates to the caller.
                return false;
            }

            return true;            
        }

        /// <summary>
        /// Mirrors OnAir, but sets the asset to "VOD" and updates the existing Content item instead
        /// of adding one.
        /// </summary>
        public bool OffAir(Entities.Asset asset)
        {
           if (asset == null)
           {
               throw new ArgumentNullException("asset");
           }

           SPWebApplication webApp = SPContext.Current.Site.WebApplication;
           int urlSplitIndex = asset.ProjectUri.LastIndexOf("/", StringComparison.OrdinalIgnoreCase);

           try
           {
               SPSecurity.RunWithElevatedPrivileges(delegate()
               {
                   using (SPSite website = webApp.Sites[asset.ProjectUri.Remove(urlSplitIndex)])
                   {
                       using (SPWeb project = website.AllWebs[asset.ProjectUri.Remove(0, urlSplitIndex + 1)])
                       {
                           SPList assetLib = project.Lists["Assets"];
                           SPList contentLib = project.Lists["Content"];
                           SPQuery assetQuery = new SPQuery()
                           {
                               Query = "<Where><Eq><FieldRef Name='AssetID'/><Value Type='Text'>" + SecurityElement.Escape(asset.AssetId) + "</Value></Eq></Where>"
                           };
                           SPListItemCollection assets = assetLib.GetItems(assetQuery);

                           if (assets.Count > 0)
                           {
                               SPListItem assetRecord = assets[0];

                               // The title is read before any change, because the Content query
                               // below matches on the lookup's display text.
                               string assetTitle = (string)assetRecord["Title"];                              
                               assetRecord["AssetState"] = "VOD";                               
                               assetRecord.ModerationInformation.Status = assetRecord.ModerationInformation.Status;
                               

                               // A Lookup value compares against the displayed title, not the item
                               // ID. Any content item whose asset has this title matches, and only
                               // the first one is updated.
                               SPQuery contentQuery = new SPQuery()
                               {
                                   Query = "<Where><Eq><FieldRef Name='AssetLookup' /><Value Type='Lookup'>" + SecurityElement.Escape(assetTitle) + "</Value></Eq></Where>"
                               };
                               SPListItemCollection contents = contentLib.GetItems(contentQuery);

                               if (contents.Count > 0)
                               {
                                   SPListItem content = contents[0];
                                   // Only ContentUrl is rewritten. The platform and Mobile values
                                   // set by OnAir are left as they are.
                                   content["ContentUrl"] = asset.AssetPublishingPoint;
                                   content.Update();
                                   assetRecord.Update();
                               }
                               else
                               {
                                   throw new NullReferenceException("Content List Shouldn't be null");
                               }
                           }
                           else
                           {
                               throw new NullReferenceException("Asset List Shouldn't be null");
                           }
                       }
                   }
               });

               // This call is reached only after both the content item and the asset record have
               // been saved.
               this.ExportFromSite(asset.ProjectUri);
           }
           catch (NullReferenceException)
           {
               return false;
           }

           return true;
        }

        /// <summary>
        /// Exports this instance.
        /// </summary>
        public void Export()
        {
            // No URL is passed here, so the target of the export is left to ScheduleBuilder.
            ScheduleBuilder builder = new ScheduleBuilder();
            builder.ExportScheduleXml();
        }
    }
}
