using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// This class provides an easy mechanism to build validations for WPF
    /// and supports multiple validations and a nice output report.
    /// </summary>
    public class WpfValidator
    {
        /// <summary>
        /// Initializes a new instance of the WpfValidator class.
        /// </summary>
        public WpfValidator()
        {
            Validations = new List<WpfValidation>();
            Errors = new List<string>();
        }

        /// <summary>
        /// Gets a list of the validation rules comprising this validator.
        /// </summary>
        public List<WpfValidation> Validations { get; private set; }

        /// <summary>
        /// Gets a list of the error messages returned by the validator if any.
        /// </summary>
        public List<string> Errors { get; private set; }

        /// <summary>
        /// Gets the last result of the validation.
        /// </summary>
        protected bool LastResult { get; private set; }

        /// <summary>
        /// Adds a Required rule to the Validations list.
        /// </summary>
        /// <param name="ctrl">The control to validate.</param>
        /// <param name="message">The error message to return.</param>
        public void AddRequired(Control ctrl, string message)
        {
            // Rules run in the order they are added; adding the same control twice reports its
            // message twice.
            this.Validations.Add(
                new WpfValidation()
                {
                    Control = ctrl,
                    Type = WpfValidationType.Required,
                    Message = message
                });
        }

        /// <summary>
        /// Executes the Validation rules contained in the Validations list.
        /// </summary>
        /// <returns>Status of the validation.</returns>
        public bool Run()
        {
            bool valid = true;

            // Errors are cleared on every run, so they only describe the latest run.
            this.Errors.Clear();

            // Every rule is evaluated even after a failure, so all failing messages are collected
            // in rule order.
            foreach (var item in this.Validations)
            {
                bool result = item.Validate();
                if (!result)
                {
                    this.Errors.Add(item.Message);
                }

                // Once any rule fails, the overall result stays false.
                valid &= result;
            }

            this.LastResult = valid;
            return valid;
        }

        /// <summary>
        /// Returns the errors as a single string.
        /// </summary>
        /// <returns>All the Errors as a single string.</returns>
        public string ErrorsToString()
        {
            // Each message is followed by a newline: for errors "A" and "B" the result is "A",
            // newline, "B", newline. No errors gives an empty string.
            return this.Errors.Aggregate(string.Empty, (current, error) => current + error + Environment.NewLine);
        }
    }
}
