/*
 * Maps an EncodingStatus bound value to Visible when it equals the status given as the converter
 * parameter, and to Collapsed otherwise, so each element can be shown for just one status.
 */
namespace Microsoft.MediaPlatform.ContentManager.AdTool.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    using Microsoft.MediaPlatform.ContentManager.AdTool.Models;

    public class EncodingStatusToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter may be a boxed EncodingStatus or its name as a string; a name that
            // Enum.TryParse cannot match leaves compareValue null, and the result is Collapsed.
            var compareValue = parameter as EncodingStatus?;
            if (!compareValue.HasValue && parameter is string)
            {
                EncodingStatus status;
                if (Enum.TryParse(parameter as string, out status))
                {
                    compareValue = status;
                }
            }

            if (compareValue != null)
            {
                // Unboxing throws if the bound value is not an EncodingStatus.
                var encodingStatus = (EncodingStatus)value;
                if (encodingStatus == compareValue.Value)
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
