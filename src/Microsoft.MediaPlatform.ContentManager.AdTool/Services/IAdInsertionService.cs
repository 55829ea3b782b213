/*
 * Inserts an ad into a publishing point's track at a time given as a signed long, unlike the
 * unsigned time in the generated contract. The outcome is reported both by the return value and
 * through the bool callback.
 */
using System;
using System.ServiceModel;
using Microsoft.MediaPlatform.ContentManager.AdTool.AdInsertionServiceReference;
using Microsoft.MediaPlatform.ContentManager.AdTool.Logging;
using Microsoft.MediaPlatform.ContentManager.AdTool.Services;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    public interface IAdInsertionService
    {
        bool InsertAd(Uri publishingPointUrl, long time, string trackName, string ad, Action<bool> getDataCallback);
    }
}
