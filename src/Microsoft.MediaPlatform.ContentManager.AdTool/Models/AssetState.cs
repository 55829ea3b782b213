/*
 * Asset states NotAvailable, Live and VOD, numbered 0 to 2.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    public enum AssetState
    {
        NotAvailable,
        Live,
        VOD,
    }    
}
