/*
 * Fetches ad pods by their integer ids and returns them together as a list.
 */
using System.Collections.Generic;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    public interface IAdPodDataProvider
    {
        List<AdPod> GetAdPodsNow(IEnumerable<int> adpodIds);
    }
}
