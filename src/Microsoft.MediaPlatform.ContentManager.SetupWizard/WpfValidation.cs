using System;
using System.Globalization;
using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// This class provides a storage mechanism for an individual validation rule.
    /// </summary>
    public class WpfValidation
    {
       /// <summary>
        /// Gets or sets the WPF Control involved
        /// </summary>
        public Control Control { get; set; }

        /// <summary>
        /// Gets or sets the type of validation required
        /// </summary>
        public WpfValidationType Type { get; set; }

        /// <summary>
        /// Gets or sets the resulting failure message when validation fails.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Execute a validation ruleset.
        /// </summary>
        /// <returns>True if valid.</returns>
        public bool Validate()
        {
            // The type is matched exactly, so a class derived from TextBox or PasswordBox is
            // unsupported. The Type property is never read, so every rule is treated as required.
            Type type = this.Control.GetType();

            if (type.Equals(typeof(TextBox)))
            {
                // Whitespace-only text counts as valid.
                return !string.IsNullOrEmpty(((TextBox)this.Control).Text);
            }
            else if (type.Equals(typeof(PasswordBox)))
            {
                return !string.IsNullOrEmpty(((PasswordBox)this.Control).Password);
            }
            else
            {
                // An unsupported control throws instead of failing, which aborts the whole
                // validator run.
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Validator does not support {0} type controls", type));
            }
        }
    }
}
