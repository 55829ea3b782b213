/*
 * Media kinds; the details control shows NotAvailable through its default case.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    public enum MediaType
    {
        NotAvailable,
        Live,
        VOD
    } 
}
