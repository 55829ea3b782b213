using System.Windows;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// Provides the logic for the Application object.
    /// </summary>
    public partial class App : Application
    {
    }
}
