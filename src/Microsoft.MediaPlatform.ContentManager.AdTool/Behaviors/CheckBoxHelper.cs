/*
 * Lets XAML opt a CheckBox into pushing its IsChecked binding to the source as soon as the box is
 * checked or unchecked. Setting the attached flag runs OnPropertyChanged, which adds or removes
 * the shared OnCheckedChanged handler. That handler calls UpdateSource on the IsChecked binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Behaviors
{
    public static class CheckBoxHelper
    {
        /// <summary>
        /// The default is false, so no handlers are attached until the flag is set to true. The
        /// callback runs only when the value actually changes, so setting true twice does not
        /// subscribe twice.
        /// </summary>
        public static readonly DependencyProperty UpdateSourceOnChangeProperty
            = DependencyProperty.RegisterAttached("UpdateSourceOnChange", typeof(bool), typeof(CheckBoxHelper), new PropertyMetadata(false, OnPropertyChanged));
        

        public static bool GetUpdateSourceOnChange(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (bool)obj.GetValue(UpdateSourceOnChangeProperty);
        }

        public static void SetUpdateSourceOnChange(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            obj.SetValue(UpdateSourceOnChangeProperty, value);
        }

        private static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // An element of any other type that carries the flag is ignored.
            var checkBox = obj as CheckBox;
            if (checkBox == null)
                return;

            if ((bool)e.NewValue)
            {
                checkBox.Checked += OnCheckedChanged;
                checkBox.Unchecked += OnCheckedChanged;
            }
            else
            {
                checkBox.Checked -= OnCheckedChanged;
                checkBox.Unchecked -= OnCheckedChanged;
            }
        }

        private static void OnCheckedChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            var checkBox = sender as CheckBox;
            if (checkBox == null)
                return;

            // This returns null when IsChecked is not bound, and then nothing is pushed.
            var bindingExpression = checkBox.GetBindingExpression(CheckBox.IsCheckedProperty);
            if (bindingExpression != null)
                bindingExpression.UpdateSource();
        }
    }
}
