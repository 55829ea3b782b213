namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for live broadcasting.
    /// </summary>
    public class LiveBroadcastingParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to uninstall the dashboard.
        /// </summary>
        public bool UninstallDashboard { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to install the dashboard.
        /// </summary>
        public bool InstallDashboard { get; set; }

        /// <summary>
        /// Gets or sets the encoder automation service parameters.
        /// </summary>
        public ServiceParams EncoderAutomationService { get; set; }

        /// <summary>
        /// Gets or sets the encoder manager service parameters.
        /// </summary>
        public EncoderManagerServiceParams EncoderManagerService { get; set; }

        /// <summary>
        /// Gets or sets the live streaming service parameters.
        /// </summary>
        public ServiceParams LiveStreamingService { get; set; }

        /// <summary>
        /// Gets or sets the encoder status service parameters.
        /// </summary>
        public ServiceParams EncoderStatusService { get; set; }

        /// <summary>
        /// Gets or sets the publishing points service parameters.
        /// </summary>
        public ServiceParams PublishingPoints { get; set; }
    }
}
