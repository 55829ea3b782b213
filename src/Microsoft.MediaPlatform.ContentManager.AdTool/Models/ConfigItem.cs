namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    /// <summary>
    /// Represents an configuration item
    /// </summary>
    public class ConfigItem
    {
        /// <summary>
        /// Initializes a new instance of the ConfigItem class.
        /// </summary>
        /// <param name="workflowAutomationServiceEndPoint">workflowAutomationServiceEndPoint</param>
        /// <param name="workflowAutomationUserName">workflowAutomationUserName</param>
        /// <param name="workflowAutomationPassword">workflowAutomationPassword</param>
        /// <param name="liveStreamingService">liveStreamingService</param>
        public ConfigItem(string workflowAutomationServiceEndPoint, string workflowAutomationUserName, string workflowAutomationPassword, string liveStreamingService)
        {
            // Values are stored exactly as passed, with no null or empty check, so null given here
            // comes back as null from the property. AdInsertionServiceEndPoint is not a parameter
            // and stays null here until set through its property.
            this.WorkflowAutomationPassword = workflowAutomationPassword;
            this.WorkflowAutomationServiceEndPoint = workflowAutomationServiceEndPoint;
            this.WorkflowAutomationUserName = workflowAutomationUserName;
            // The four assignments do not depend on each other, so their order carries no meaning.
            this.LiveStreamingService = liveStreamingService;
        }

        /// <summary>
        /// Initializes a new instance of the ConfigItem class.
        /// </summary>
        public ConfigItem()
        {
        }

        /// <summary>
        /// Gets or sets AdInsertionServiceEndPoint
        /// </summary>
        public string AdInsertionServiceEndPoint { get; set; }

        /// <summary>
        /// Gets or sets WorkflowAutomationServiceEndPoint
        /// </summary>
        public string WorkflowAutomationServiceEndPoint { get; set; }

        /// <summary>
        /// Gets or sets WorkflowAutomationUserName
        /// </summary>
        public string WorkflowAutomationUserName { get; set; }

        /// <summary>
        /// Gets or sets WorkflowAutomationPassword
        /// </summary>
        public string WorkflowAutomationPassword { get; set; }

        /// <summary>
        /// Gets or sets LiveStreamingService
        /// </summary>
        public string LiveStreamingService { get; set; }
    }
}
