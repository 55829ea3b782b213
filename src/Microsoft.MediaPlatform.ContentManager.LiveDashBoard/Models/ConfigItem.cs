/*
 * Holds the schedule, workflow automation and live streaming service settings, including the
 * workflow user name and password, as plain settable strings. The five-argument constructor fills
 * every property except AdInsertionServiceEndPoint, which stays null unless set directly; the
 * empty constructor leaves all of them null.
 */
namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    public class ConfigItem
    {
        public ConfigItem(string scheduleServiceEndPoint, string workflowAutomationServiceEndPoint, string workflowAutomationUserName, string workflowAutomationPassword, string liveStreamingService)
        {
            ScheduleServiceEndPoint = scheduleServiceEndPoint;
            WorkflowAutomationPassword = workflowAutomationPassword;
            WorkflowAutomationServiceEndPoint = workflowAutomationServiceEndPoint;
            WorkflowAutomationUserName = workflowAutomationUserName;
            LiveStreamingService = liveStreamingService;
        }

        public ConfigItem()
        {
        }

        public string ScheduleServiceEndPoint
        {
            get;
            set;
        }

        public string AdInsertionServiceEndPoint
        {
            get;
            set;
        }

        public string WorkflowAutomationServiceEndPoint
        {
            get;
            set;
        }

        public string WorkflowAutomationUserName
        {
            get;
            set;
        }

        public string WorkflowAutomationPassword
        {
            get;
            set;
        }

        public string LiveStreamingService
        {
            get;
            set;
        }
    }
}
