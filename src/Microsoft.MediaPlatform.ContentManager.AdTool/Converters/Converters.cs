using System;
using System.Windows;
using System.Windows.Data;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Converters
{
    /// <summary>
    /// Mirror of NullToCollapsedConverter: the element is shown only while the bound value is null.
    /// Any non-null value, even false or an empty string, collapses it.
    /// </summary>
    public class NullToVisibleConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value == null ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// One-way only. A TwoWay binding through this converter gets null written back to its
        /// source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
    public class NullToCollapsedConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts null into Collapsed and any other value into Visible.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type to convert.</param>
        /// <param name="parameter">An additional parameter.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value == null ? Visibility.Collapsed : Visibility.Visible);
        }

        /// <summary>
        /// Not supported; always returns null.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type to convert.</param>
        /// <param name="parameter">An additional parameter.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }

    public class TrueToCollapsedConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts true into Collapsed and false into Visible; null stays null.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type to convert.</param>
        /// <param name="parameter">An additional parameter.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null passes through unconverted rather than being read as false.
            if (value == null)
            {
                return null;
            }
            // The value must be a boxed bool; any other non-null type fails the unboxing cast with
            // InvalidCastException.
            return (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// Converts Collapsed back into true and any other visibility into false; null stays null.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type to convert.</param>
        /// <param name="parameter">An additional parameter.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Collapsed maps back to true, so true → Collapsed → true round-trips. The value
            // must be a Visibility.
            return value != null ? (object)((Visibility)value == Visibility.Collapsed) : null;
        }

        #endregion
    }

}
