/*
 * Holds the addresses of the schedule, encoder manager, ad insertion, live streaming and schedule
 * XML services, together with the encoder manager user name and password. The seven-argument
 * constructor copies each argument into the property of the same name, while the empty constructor
 * leaves every property null so that they can be set one at a time. All properties are plain
 * auto-properties with public setters and no checks, so any of them may be null or empty when the
 * object is used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    public class ServiceEndpointConfiguration
    {
        public ServiceEndpointConfiguration()
        {
        }

        public ServiceEndpointConfiguration(string scheduleServiceEndPoint, string encoderManagerServiceEndPoint, string encoderManagerUserName, string encoderManagerPassword, string adInsertionServiceEndPoint, string liveStreamingService, string scheduleXmlServiceEndPoint)
        {
            ScheduleServiceEndPoint = scheduleServiceEndPoint;
            EncoderManagerPassword = encoderManagerPassword;
            EncoderManagerServiceEndPoint = encoderManagerServiceEndPoint;
            EncoderManagerUserName = encoderManagerUserName;
            AdInsertionServiceEndPoint = adInsertionServiceEndPoint;
            LiveStreamingService = liveStreamingService;
            ScheduleXmlServiceEndPoint = scheduleXmlServiceEndPoint;
        }

        #region properties

        public string ScheduleServiceEndPoint
        {
            get;
            set;
        }

        public string EncoderManagerServiceEndPoint
        {
            get;
            set;
        }

        public string EncoderManagerUserName
        {
            get;
            set;
        }

        public string EncoderManagerPassword
        {
            get;
            set;
        }

        public string AdInsertionServiceEndPoint
        {
            get;
            set;
        }


        public string LiveStreamingService
        {
            get;
            set;
        }


        public string ScheduleXmlServiceEndPoint { get; set; }
        #endregion
    }
}
