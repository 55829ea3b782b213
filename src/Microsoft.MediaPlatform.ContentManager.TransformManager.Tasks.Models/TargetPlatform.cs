/*
 * Two settable string properties, both null until assigned; no logic.
 */
namespace Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.Models
{
    public class TargetPlatform
    {
        public string Preset { get; set; }
        public string OutputFile { get; set; }
    }
}
