/*
 * Plain data holder for a multicast source IP and destination IP, both as strings, plus a port
 * range.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    public class MulticastData
    {
        public int PortFrom { get; set; }
        public int PortTo { get; set; }
        public string SourceIP { get; set; }
        public string DestinationIP { get; set; }
    }
}
