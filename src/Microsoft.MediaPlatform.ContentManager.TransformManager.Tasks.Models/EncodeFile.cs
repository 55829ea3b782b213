/*
 * Settable properties for one file entry; Duration is a double and reads 0 when never set.
 */
namespace Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.Models
{
    public class EncodeFile
    {
        public string FileName { get; set; }
        public string TargetPlatform { get; set; }
        public string Thumbnail { get; set; }
        public double Duration { get; set; }
    }
}
