namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// The types of validation a WpfValidation can run.
    /// </summary>
    public enum WpfValidationType
    {
        /// <summary>
        /// The control must hold a value.
        /// </summary>
        Required
    }
}
