/*
 * Plain data holder pairing string settings with a list of TargetPlatform entries; it has no
 * behavior.
 */
using System.Collections.Generic;

namespace Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.Models
{
    public class EncodeTaskDefinition
    {
        public string EncodeType { get; set; }
        public string ConfigFile { get; set; }
        public string InputFile { get; set; }
        public string OutputPath { get; set; }
        /// <summary>
        /// No initializer, so this stays null until assigned.
        /// </summary>
        public List<TargetPlatform> TargetPlatforms { get; set; }
        public string AssetGUID { get; set; }
    }
}
