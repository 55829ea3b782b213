namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// The events the WizardNavigator sends to the handler of the current page.
    /// </summary>
    public enum NavigatorEventType
    {
        /// <summary>
        /// Sent before leaving a page; the handler returns false to stay on it.
        /// </summary>
        Next,

        /// <summary>
        /// Sent after arriving on a page.
        /// </summary>
        Enter
    }
}
