namespace Microsoft.MediaPlatform.ContentManager.AdTool.Converters
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;

    /// <summary>
    /// Converts an observable collection of strings to a single string that
    /// contains each log line as a new line.
    /// </summary>
    public class LogConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        /// <param name="value">The source data being passed to the target.</param>
        /// <param name="targetType">The <see cref="T:System.Type"/> of data expected by the target dependency property.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>
        /// The value to be passed to the target dependency property.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Must match interface")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Must match interface")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Must match interface")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Must match interface")]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty builder means any value that is not an ObservableCollection<string>,
            // including null, converts to an empty string rather than null.
            StringBuilder builder = new StringBuilder();

            // The 'as' cast yields null for every other type, even another string collection such
            // as List<string>, so such a binding shows nothing.
            ObservableCollection<string> strings = value as ObservableCollection<string>;
            
            if (strings != null)
            {
                // Walks from the highest index down, so the last item in the collection is shown
                // first; for example, entries A, B, C display as C, B, A.
                for (int i = strings.Count - 1; i >= 0; i--)
                {
                    // AppendLine writes a newline after every entry, including the last, so a
                    // non-empty result always ends with a line break; a null entry becomes an
                    // empty line.
                    builder.AppendLine(strings[i]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Modifies the target data before passing it to the source object.  This method is called only in <see cref="F:System.Windows.Data.BindingMode.TwoWay"/> bindings.
        /// </summary>
        /// <param name="value">The target data being passed to the source.</param>
        /// <param name="targetType">The <see cref="T:System.Type"/> of data expected by the source object.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>
        /// The value to be passed to the source object.
        /// </returns>
        /// <exception cref="NotImplementedException"/>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
