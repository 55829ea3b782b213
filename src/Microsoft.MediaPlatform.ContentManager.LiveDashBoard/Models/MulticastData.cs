/*
 * Plain data holder for a multicast setting: a port range given as two ints, and source and
 * destination addresses kept as strings. Nothing checks the values.
 */
namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    public class MulticastData
    {
        public int PortFrom
        {
            get;
            set;
        }

        public int PortTo
        {
            get;
            set;
        }

        public string SourceIP
        {
            get;
            set;
        }

        public string DestinationIP
        {
            get;
            set;
        }
    }
}
