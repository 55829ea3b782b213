/*
 * Holds service endpoint, user name, password and live-streaming settings as plain strings. The
 * four-argument constructor fills every property except AdInsertionServiceEndPoint, which stays
 * null until set.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    public class ConfigItem
    {
        public ConfigItem(string workflowAutomationServiceEndPoint, string workflowAutomationUserName, string workflowAutomationPassword, string liveStreamingService)
        {
            WorkflowAutomationPassword = workflowAutomationPassword;
            WorkflowAutomationServiceEndPoint = workflowAutomationServiceEndPoint;
            WorkflowAutomationUserName = workflowAutomationUserName;
            LiveStreamingService = liveStreamingService;
        }

        /// <summary>
        /// The parameterless constructor leaves every property null, so each one must be assigned
        /// separately.
        /// </summary>
        public ConfigItem()
        { }



        public string AdInsertionServiceEndPoint { get; set; }
        public string WorkflowAutomationServiceEndPoint { get; set; }
        public string WorkflowAutomationUserName { get; set; }
        public string WorkflowAutomationPassword { get; set; }
        public string LiveStreamingService { get; set; }
    }
}
