namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class define the Id of the WSPs to install or to activate.
    /// </summary>
    public class SharePointWSPsParams
    {
        /// <summary>
        /// Gets or sets the WSP included the Silver Light Player
        /// </summary>
        public string SilverLightPlayer { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the customized Ribbon buttons
        /// </summary>
        public string RibbonButtons { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the customized Field types
        /// </summary>
        public string CustomFieldTypes { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the Root SP Template
        /// </summary>
        public string RootSite { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the Conference SP Template
        /// </summary>
        public string ConferenceSite { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the Project SP Template
        /// </summary>
        public string ProjectSite { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the Asset Update web service
        /// </summary>
        public string AssetUpdateService { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the SharePoint Schedule List web part.
        /// </summary>
        public string ScheduleXmlWebpart { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the Schedule XMl web service
        /// </summary>
        public string ScheduleXMLService { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the Live Broadcasting Dashboard
        /// </summary>
        public string LiveDashboard { get; set; }

        /// <summary>
        /// Gets or sets the WSP included the Ad Insertion Dashboard
        /// </summary>
        public string AdToolDashboard { get; set; }
    }
}
