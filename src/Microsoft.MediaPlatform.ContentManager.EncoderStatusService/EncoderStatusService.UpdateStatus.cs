/*
 * Adds or updates the Encoder Status list item of an asset on the SharePoint project site through
 * the client object model. It uses the site URL and optional account fields of the partial class,
 * finds the item in one round trip, then updates or adds it and commits that in a second. Any
 * failure is appended to a log file instead of being rethrown.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using Microsoft.SharePoint.Client;

namespace Microsoft.MediaPlatform.ContentManager.EncoderStatusService
{
    public partial class EncoderStatus
    {
        #region private constants

        private const string EncoderStatusListTitle = "Encoder Status";

        /// <summary>
        /// eventId goes through SecurityElement.Escape before formatting, so characters such as
        /// &lt; or &amp; in an asset id cannot break the CAML XML.
        /// </summary>
        private const string EncoderStatusQuery = "<View><Query><Where><Eq><FieldRef Name=\"AssetId\" /><Value Type=\"Text\">{0}</Value></Eq></Where></Query></View>";

        #endregion

        #region public void UpdateStatus(byte groupId, string eventId, string status)

        /// <summary>
        /// Adds or updates the "Encoder Status" item of the asset on the project site.
        /// A failure is written to the log file (appSetting LogFile, else EncoderStatusService.log in the temp folder).
        /// </summary>
        /// <param name="groupId">The encoder group id.</param>
        /// <param name="eventId">The asset id.</param>
        /// <param name="status">The status.</param>
        public void UpdateStatus(byte groupId, string eventId, string status)
        {
            try
            {
                using (var context = new ClientContext(this.projectSiteUrl))
                {
                    // A null or empty username uses the process's default credentials, and the
                    // password and domain are then ignored.
                    context.Credentials = string.IsNullOrEmpty(this.username)
                        ? CredentialCache.DefaultCredentials
                        : new NetworkCredential(this.username, this.password, this.domain);

                    var list = context.Web.Lists.GetByTitle(EncoderStatusListTitle);
                    var items = list.GetItems(new CamlQuery
                    {
                        ViewXml = string.Format(CultureInfo.InvariantCulture, EncoderStatusQuery, SecurityElement.Escape(eventId))
                    });
                    context.Load(items);
                    // items.Count is only filled after this first round trip.
                    context.ExecuteQuery();

                    // If several items share the asset id, only the first one returned is updated.
                    if (items.Count > 0)
                    {
                        this.UpdateEncoderStatus(list, items[0].Id, groupId, eventId, status);
                    }
                    else
                    {
                        this.AddEncoderStatus(list, groupId, eventId, status);
                    }

                    // The second round trip sends the update or add made on the list above.
                    context.ExecuteQuery();
                }
            }
            catch (Exception ex)
            {
                // A missing LogFile setting falls back to EncoderStatusService.log in the temp
                // folder; the writer appends, creating the file if it does not exist.
                string logFile = ConfigurationManager.AppSettings["LogFile"] ?? Path.Combine(Path.GetTempPath(), "EncoderStatusService.log");
                using (var logger = new StreamWriter(logFile, true))
                {
                    Log(logger, ex);
                }
            }
        }

        #endregion
    }
}
