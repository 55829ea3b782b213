/*
 * Plain data holder for one encoder: its group id, event id, encoding status, and live and VOD
 * addresses. It has no behaviour; all properties are freely settable with no checks.
 */
namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    public class Encoder
    {
        #region properties

        public byte GroupId
        {
            get;
            set;
        }

        public string EventId
        {
            get;
            set;
        }

        public EncodingStatus EncoderStatus
        {
            get;
            set;
        }

        public string LiveUrl
        {
            get;
            set;
        }

        public string VodUrl
        {
            get;
            set;
        }
        #endregion

    }
}
