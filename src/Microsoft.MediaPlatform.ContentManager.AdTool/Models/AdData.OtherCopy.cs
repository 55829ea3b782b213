/*
 * Carries an ad's URL and an unsigned 64-bit duration value.
 */
using System;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    public class AdData
    {
        public string Url { get; set; }

        public UInt64 Duration { get; set; }
    }
}
