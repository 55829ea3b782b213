/*
 * Plain data holder with settable string properties plus a list of EncodeFile entries; it has no
 * logic or validation.
 */
using System.Collections.Generic;

namespace Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.Models
{
    public class ContentMessage
    {
        public string ProjectUri { get; set; }
        public string Prefix { get; set; }
        public string AssetName { get; set; }
        public string AssetID { get; set; }
        public string SourcePath { get; set; }
        public string AssetType { get; set; }
        public string CSMFile { get; set; }
        /// <summary>
        /// No initializer, so this stays null until a caller assigns a list.
        /// </summary>
        public List<EncodeFile> FileList { get; set; }
    }
}
