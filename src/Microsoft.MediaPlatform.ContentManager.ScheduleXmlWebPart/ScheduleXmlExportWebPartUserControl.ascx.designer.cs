namespace Microsoft.MediaPlatform.ContentManager.ScheduleXmlWebPart
{

    public partial class ScheduleXmlExportWebPartUserControl
    {
        /// <summary>
        /// ScheduleXmlButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button ScheduleXmlButton;

        /// <summary>
        /// ScheduleXmlExportStatus control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Image ScheduleXmlExportStatus;

        /// <summary>
        /// ScheduleXmlStatusLabel control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label ScheduleXmlStatusLabel;

        /// <summary>
        /// ScheduleXmlError control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label ScheduleXmlError;
    }
}
