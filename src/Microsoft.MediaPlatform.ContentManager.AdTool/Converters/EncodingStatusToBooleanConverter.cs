namespace Microsoft.MediaPlatform.ContentManager.AdTool.Converters
{
    using System;
    using System.Windows.Data;

    using Microsoft.MediaPlatform.ContentManager.AdTool.Models;

    /// <summary>
    /// Converts EncodingStatus to Boolean
    /// </summary>
    public class EncodingStatusToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // A boxed EncodingStatus unboxes here directly. Any other parameter type gives null.
            var requestedEncodingStatus = parameter as EncodingStatus?;

            if ( requestedEncodingStatus == null && parameter is string )
            {
                EncodingStatus encodingStatus;
                // XAML usually supplies the parameter as a string. Enum.TryParse is case-sensitive
                // and also accepts numeric text.
                if ( Enum.TryParse( ( string )parameter, out encodingStatus ) )
                {
                    requestedEncodingStatus = encodingStatus;
                }
            }

            if ( requestedEncodingStatus != null )
            {
                // The cast unboxes, so it throws if value is null or is not an EncodingStatus.
                var status = ( EncodingStatus )value;
                return status == requestedEncodingStatus.Value;
            }

            // A missing or unparseable parameter makes the result false whatever the value.
            return false;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// Always null.
        /// </returns>
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return null;
        }
    }
}
