/*
 * Produces an ad from a single ad pod; callers get no return value.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;
    using Microsoft.MediaPlatform.ContentManager.AdTool.Models;

    public interface IAdProvider
    {
        void MakeAd(AdPod adpod);
    }
}
