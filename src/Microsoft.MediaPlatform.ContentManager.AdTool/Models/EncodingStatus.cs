/*
 * Seven encoding states; the details control maps each one to display text.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    public enum EncodingStatus
    {
        NotStarted,
        Starting,
        Started,
        OnAir,
        OffAir,
        Stopping,
        Stopped
    }
}
