/*
 * Code-behind for a Schedule.xml export panel: every request starts with the status image hidden
 * and both labels empty, and the export handler calls ScheduleBuilder.ExportScheduleXml, then
 * shows an ok or fail icon with a matching message.
 */
#region

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.MediaPlatform.ContentManager.ScheduleXmlLibrary.Helpers;

#endregion

namespace Microsoft.MediaPlatform.ContentManager.ScheduleXmlWebPart
{
    public partial class ScheduleXmlExportWebPartUserControl : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before control events, including on the postback that fires the
            // export handler, so any status the handler sets lasts for that one response only.
            ScheduleXmlExportStatus.Visible = false;
            ScheduleXmlStatusLabel.Text = String.Empty;
            ScheduleXmlError.Text = String.Empty;
        }

        protected void ScheduleXmlButtonExport(object sender, EventArgs e)
        {
            var scheduleBuilder = new ScheduleBuilder();

            try
            {
                scheduleBuilder.ExportScheduleXml();
                ScheduleXmlExportStatus.ImageUrl = "/_layouts/images/ScheduleXmlWebPart/ok.png";
                ScheduleXmlExportStatus.Visible = true;
                ScheduleXmlStatusLabel.Text = "Schedule.xml file successfully exported to FTP site (" + DateTime.Now + ")";
            }
            catch (Exception ex)
            {
                ScheduleXmlExportStatus.ImageUrl = "/_layouts/images/ScheduleXmlWebPart/fail.png";
                ScheduleXmlExportStatus.Visible = true;
                ScheduleXmlStatusLabel.Text = "There was an error exporting Schedule.xml to FTP site.";
                // On success this label keeps the empty text set in Page_Load, so error details
                // appear only after a failed export.
                ScheduleXmlError.Text = "Error: " + ex.Message + ex.StackTrace;
            }
        }
    }
}
