namespace Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization
{
    /// <summary>
    /// This class provides a common set of parameters for an encoder manager service.
    /// </summary>
    public class EncoderManagerServiceParams : ServiceParams
    {
        /// <summary>
        /// Gets or sets the location of the archives.
        /// </summary>
        public string Archive { get; set; }
    }
}
