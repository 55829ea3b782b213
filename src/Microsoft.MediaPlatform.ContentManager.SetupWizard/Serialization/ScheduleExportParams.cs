namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for the schedule export.
    /// </summary>
    public class ScheduleExportParams : UninstallableParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to install the schedule export.
        /// </summary>
        public bool Install { get; set; }

        /// <summary>
        /// Gets or sets the FTP server parameters.
        /// </summary>
        public FtpServerParams FTPServer { get; set; }
    }
}
