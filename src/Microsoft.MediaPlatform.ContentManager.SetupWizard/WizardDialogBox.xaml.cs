using System.Windows.Navigation;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// Provides the logic for the custom Window control.
    /// </summary>
    public partial class WizardDialogBox : NavigationWindow
    {
        /// <summary>
        /// Initializes a new instance of the WizardDialogBox class.
        /// </summary>
        public WizardDialogBox()
        {
            // Loads the XAML markup; fields generated from the markup stay null until this runs.
            this.InitializeComponent();
        }
    }
}
