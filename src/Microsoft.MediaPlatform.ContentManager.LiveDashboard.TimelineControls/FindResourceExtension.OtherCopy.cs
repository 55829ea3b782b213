namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// This class should retrieve a resource in a Silverlight app 
    /// (using code) that would have the same behavior as a <b>{StaticResource ...}</b> markup extension. 
    /// </summary>
    internal static class FindResourceExtension
    {
        /// <summary>
        /// Finds a resource by name in the application resources or on the given element.
        /// </summary>
        public static object FindResource(this FrameworkElement frameworkElement, string name)
        {
            // Search in Application resources
            if (Application.Current.Resources.Contains(name))
            {
                // Application resources are checked first, so an element resource with the same
                // key is shadowed.
                return Application.Current.Resources[name];
            }
            return FindFrameworkElementResource(frameworkElement, name);
        }

        private static object FindFrameworkElementResource(this FrameworkElement root, string name)
        {
            // Check if resource is available on the current Element. 
            if (root != null)
            {
                if (root.Resources.Contains(name))
                {
                    return root.Resources[name];
                }
            }

            try
            {
                // Falls back to a named element in the namescope. Any exception, including one
                // from a null root, is swallowed and null is returned.
                return root.FindName(name);
            }
            catch
            {
            }

            return null;
        }
    }
}
