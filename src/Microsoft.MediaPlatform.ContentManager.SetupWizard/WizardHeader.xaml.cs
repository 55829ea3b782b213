using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// Provides the logic for the WizardHeader control.
    /// </summary>
    public partial class WizardHeader : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the WizardHeader class.
        /// </summary>
        public WizardHeader()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the label indicating the step number.
        /// </summary>
        public string StepText
        {
            get
            {
                // Throws if no content has been set, because ToString is called on the label's
                // content.
                return this.lblVariableText.Content.ToString();
            }
            
            set
            {
                // The string is stored as the label's content as is, so a null value clears the
                // label.
                this.lblVariableText.Content = value;
            }
        }

        /// <summary>
        /// Gets the variable Label
        /// </summary>
        public Label VariableTextLabel
        {
            get
            {
                // Exposes the label itself so callers can change more than its text.
                return this.lblVariableText;
            }
        }        
    }
}
