namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of installer parameters.
    /// </summary>
    public class InstallerParams
    {
        /// <summary>
        /// Gets or sets the site template settings.
        /// </summary>
        public SiteTemplateParams SiteTemplate { get; set; }

        /// <summary>
        /// Gets or sets the transform manager settings.
        /// </summary>
        public TransformManagerTasksParams TransformManagerTasks { get; set; }

        /// <summary>
        /// Gets or sets the RCE settings.
        /// </summary>
        public RCEParams RCE { get; set; }

        /// <summary>
        /// Gets or sets the ad insertion settings.
        /// </summary>
        public AdInsertionParams AdInsertion { get; set; }

        /// <summary>
        /// Gets or sets the live broadcasting settings.
        /// </summary>
        public LiveBroadcastingParams LiveBroadcasting { get; set; }

        /// <summary>
        /// Gets or sets the schedule export settings.
        /// </summary>
        public ScheduleExportParams ScheduleExport { get; set; }
    }
}
