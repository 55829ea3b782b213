namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for the feature ids.
    /// </summary>
    public class FeatureIdsParams
    {
        /// <summary>
        /// Gets or sets the root site template id.
        /// </summary>
        public string RootSiteTemplateId { get; set; }

        /// <summary>
        /// Gets or sets the conference site template id.
        /// </summary>
        public string ConferenceSiteTemplateId { get; set; }

        /// <summary>
        /// Gets or sets the project site template id.
        /// </summary>
        public string ProjectSiteTemplateId { get; set; }

        /// <summary>
        /// Gets or sets the silverlight player id.
        /// </summary>
        public string SilverlightPlayer { get; set; }

        /// <summary>
        /// Gets or sets the schedule XML webpart id.
        /// </summary>
        public string ScheduleXmlWebpart { get; set; }

        /// <summary>
        /// Gets or sets the metadata export page id.
        /// </summary>
        public string MetadataExportPage { get; set; }

        /// <summary>
        /// Gets or sets the associated content ribbon button id.
        /// </summary>
        public string AssociatedContentRibbonButton { get; set; }

        /// <summary>
        /// Gets or sets the live dashboard id.
        /// </summary>
        public string LiveDashboard { get; set; }

        /// <summary>
        /// Gets or sets the live dashboard page id.
        /// </summary>
        public string LiveDashboardPage { get; set; }

        /// <summary>
        /// Gets or sets the ad tool dashboard id.
        /// </summary>
        public string AdToolDashboard { get; set; }

        /// <summary>
        /// Gets or sets the ad tool dashboard page id.
        /// </summary>
        public string AdToolDashboardPage { get; set; }

        /// <summary>
        /// Gets or sets the RCE ribbon button id.
        /// </summary>
        public string RCERibbonButton { get; set; }

        /// <summary>
        /// Gets or sets the quick launch node id.
        /// </summary>
        public string QuickLaunch { get; set; }
    }
}
