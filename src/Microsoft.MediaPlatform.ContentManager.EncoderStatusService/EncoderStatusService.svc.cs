/*
 * Writes encoder status rows to a SharePoint list through the client object model, using settings
 * read from the app configuration when each service instance is constructed. Both the add and
 * update methods format the configured URL patterns with the asset id to fill the LiveUrl and
 * VodUrl columns. Each write sets field values on a list item and calls Update, which only queues
 * the change on the client context, so the caller must execute the context's query to send it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Configuration;
using System.ServiceModel.Activation;
using Microsoft.SharePoint.Client;

namespace Microsoft.MediaPlatform.ContentManager.EncoderStatusService
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class EncoderStatus : IEncoderStatus
    {
        #region private parameters

        /// <summary>
        /// The account name, password and domain are read from configuration in the constructor.
        /// </summary>
        private readonly string username;

        private readonly string password;

        private readonly string domain;

        /// <summary>
        /// Composite format strings where {0} is replaced by the asset id.
        /// </summary>
        private readonly string liveUrlPattern;

        private readonly string vodUrlPattern;

        private readonly string projectSiteUrl;

        #endregion

        #region public EncoderStatus()

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderStatus"/> class.
        /// </summary>
        public EncoderStatus()
        {
            // Each key is read once per instance, and a missing key leaves its field null. A null
            // URL pattern makes the string.Format calls below throw ArgumentNullException.
            projectSiteUrl = ConfigurationManager.AppSettings["ProjectSiteUrl"];
            username = ConfigurationManager.AppSettings["Username"];
            password = ConfigurationManager.AppSettings["Password"];
            domain = ConfigurationManager.AppSettings["Domain"];
            liveUrlPattern = ConfigurationManager.AppSettings["LiveUrlPattern"];
            vodUrlPattern = ConfigurationManager.AppSettings["VodUrlPattern"];
        }

        #endregion

        #region public void UpdateEncoderStatus(List list, int id, int groupId, string assetId, string status)

        /// <summary>
        /// Updates the encoder status.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="id">The id.</param>
        /// <param name="groupId">The group id.</param>
        /// <param name="assetId">The asset id.</param>
        /// <param name="status">The status.</param>
        public void UpdateEncoderStatus(
            Microsoft.SharePoint.Client.List list, int id, int groupId, string assetId, string status)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // GetItemById returns a client-side proxy without a server call, so an id that does
            // not exist only fails when the queued query runs.
            var item = list.GetItemById(id);
            item["Status"] = status;
            // With a pattern of "live/{0}.isml" and asset id "A1", LiveUrl becomes "live/A1.isml".
            item["LiveUrl"] = string.Format(CultureInfo.InvariantCulture, this.liveUrlPattern, assetId);
            item["VodUrl"] = string.Format(CultureInfo.InvariantCulture, this.vodUrlPattern, assetId);
            item.Update();
        }

        #endregion

        #region public void AddEncoderStatus(List list, int groupId, string assetId, string status)

        /// <summary>
        /// Adds the encoder status.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="groupId">The group id.</param>
        /// <param name="assetId">The asset id.</param>
        /// <param name="status">The status.</param>
        public void AddEncoderStatus(Microsoft.SharePoint.Client.List list, int groupId, string assetId, string status)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            var item = list.AddItem(null);
            // A new row also stores GroupId and AssetId, which the update path leaves unchanged.
            item["GroupId"] = groupId;
            item["AssetId"] = assetId;
            item["Status"] = status;
            item["LiveUrl"] = string.Format(CultureInfo.InvariantCulture, this.liveUrlPattern, assetId);
            item["VodUrl"] = string.Format(CultureInfo.InvariantCulture, this.vodUrlPattern, assetId);
            item.Update();
        }

        #endregion

        #region private static void Log(StreamWriter logger, Exception ex)

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="ex">The exception.</param>
        private static void Log(StreamWriter logger, Exception ex)
        {
            // Builds one entry with the exception's message and stack trace, and then those of its
            // first inner exception if there is one. Deeper inner exceptions are not included.
            var sb = new StringBuilder();
            sb.AppendFormat("Exception: {0}{1}", ex.Message, Environment.NewLine);
            sb.AppendFormat("Stack Trace: {0}", ex.StackTrace);

            if (ex.InnerException != null)
            {
                sb.AppendFormat("{0}Inner Exception: {1}{2}", Environment.NewLine, ex.InnerException.Message, Environment.NewLine);
                sb.AppendFormat("Inner Stack Trace: {0}", ex.InnerException.StackTrace);
            }

            // The entry is written as a single line write, and flushing or closing the writer is
            // left to the caller who owns it.
            logger.WriteLine(sb.ToString());
        }

        #endregion
    }
}
