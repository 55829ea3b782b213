namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interactivity;
    using System.Windows.Media;

    /// <summary>
    /// A behavior to enable synchronizing the scroll state (horizontal and/or vertical) of
    /// multiple ScrollViewers in the same "group".
    /// </summary>
    public class SynchronizeScrollViewersBehavior : Behavior<ScrollViewer>
    {
        /// <summary>
        /// Static, so groups are shared by every instance in the application. A viewer stays listed
        /// until its behavior detaches.
        /// </summary>
        private static Dictionary<string, List<ScrollViewer>> groupedScrollViewers = new Dictionary<string, List<ScrollViewer>>();
        /// <summary>
        /// Lets DetachEventHandlers unsubscribe only after an attach has run.
        /// </summary>
        private bool areEventHandlersAttached = false;

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        /// <summary>
        /// Identifies the GroupName dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register(
                "GroupName",
                typeof(string),
                typeof(SynchronizeScrollViewersBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the IsVerticalScrollSynchronized dependency property.
        /// </summary>
        public static readonly DependencyProperty IsVerticalScrollSynchronizedProperty =
            DependencyProperty.Register(
                "IsVerticalScrollSynchronized",
                typeof(bool),
                typeof(SynchronizeScrollViewersBehavior),
                new PropertyMetadata(true));

        /// <summary>
        /// Identifies the IsHorizontalScrollSynchronized dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHorizontalScrollSynchronizedProperty =
            DependencyProperty.Register(
                "IsHorizontalScrollSynchronized",
                typeof(bool),
                typeof(SynchronizeScrollViewersBehavior),
                new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether the horizontal scroll position is synchronized between members of the same group.
        /// </summary>
        /// <value>True/False, whether the horizontal scroll position should be synchronized between members of the same group.</value>
        public bool IsHorizontalScrollSynchronized
        {
            get { return (bool)GetValue(IsHorizontalScrollSynchronizedProperty); }
            set { SetValue(IsHorizontalScrollSynchronizedProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the vertical scroll position is synchronized between members of the same group.
        /// </summary>
        /// <value>True/False, whether the vertical scroll position should be synchronized between members of the same group.</value>
        public bool IsVerticalScrollSynchronized
        {
            get { return (bool)GetValue(IsVerticalScrollSynchronizedProperty); }
            set { SetValue(IsVerticalScrollSynchronizedProperty, value); }
        }

        /// <summary>
        /// OnAttached behavior
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // A viewer without a group is never registered. Handlers still attach on load, but
            // Synchronize does nothing for it.
            if (this.GroupName != null)
            {
                // If needed, create a new list for the group
                List<ScrollViewer> scrollViewers;
                // Registration uses GroupName as it is at attach time, and OnDetaching removes by
                // the name at detach time. The name has to stay fixed while attached.
                if (!groupedScrollViewers.TryGetValue(this.GroupName, out scrollViewers))
                {                    
                    scrollViewers = new List<ScrollViewer>();
                    scrollViewers.Add(this.AssociatedObject);
                    groupedScrollViewers.Add(this.GroupName, scrollViewers);
                }

                // Else, if this scroll parent isn't already participating in the group, add it
                else if (!scrollViewers.Contains(this.AssociatedObject))
                {
                    scrollViewers.Add(this.AssociatedObject);
                }
            }

            // Subscribe to the associated object loaded event
            this.AssociatedObject.Loaded += new System.Windows.RoutedEventHandler(this.ScrollViewer_Loaded);
        }

        /// <summary>
        /// OnDetaching behavior
        /// </summary>
        protected override void OnDetaching()
        {
            // Unsubscribe before leaving the group, so no handler fires for a viewer that is no
            // longer listed.
            this.DetachEventHandlers();
            this.AssociatedObject.Loaded -= new System.Windows.RoutedEventHandler(this.ScrollViewer_Loaded);

            List<ScrollViewer> scrollViewers;
            if (this.GroupName != null && groupedScrollViewers.TryGetValue(this.GroupName, out scrollViewers))
            {
                // The group key stays in the dictionary even when its list becomes empty.
                scrollViewers.Remove(this.AssociatedObject);
            }

            base.OnDetaching();
        }

        /// <summary>
        /// Handles the Loaded event of the ScrollViewer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ScrollViewer_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loaded can fire more than once, for instance when the viewer re-enters the tree.
            // Detaching first avoids double subscriptions.
            this.DetachEventHandlers();
            this.AttachEventHandlers();
        }

        /// <summary>
        /// Attaches the event handlers.
        /// </summary>
        private void AttachEventHandlers()
        {
            // Initialize template tree needed to access scroll bars
            this.AssociatedObject.ApplyTemplate();

            // Get child within ScrollViewer template
            FrameworkElement child = (FrameworkElement)VisualTreeHelper.GetChild(this.AssociatedObject, 0);

            // Locate the horizontal and vertical scroll bars
            ScrollBar horizontalScroll = (ScrollBar)child.FindName("HorizontalScrollBar");
            ScrollBar verticalScroll = (ScrollBar)child.FindName("VerticalScrollBar");

            // Synchronize horizontal scroll if needed
            if (this.IsHorizontalScrollSynchronized && horizontalScroll != null)
            {
                // Set change notification handlers for each potential method of horizontal scroll change (drag, button, set)
                horizontalScroll.Scroll += new ScrollEventHandler(this.HorizontalScrollBar_Scroll);
                horizontalScroll.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.HorizontalScrollBar_ValueChanged);
            }

            // Synchronize vertical scroll if needed
            if (this.IsVerticalScrollSynchronized && verticalScroll != null)
            {
                // Set change notification handlers for each potential method of vertical scroll change (drag, button, set)
                verticalScroll.Scroll += new ScrollEventHandler(this.VerticalScrollBar_Scroll);
                verticalScroll.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.VerticalScrollBar_ValueChanged);
            }

            // Set even when neither bar was found, so a later detach looks the bars up again.
            this.areEventHandlersAttached = true;
        }

        /// <summary>
        /// Detaches the event handlers.
        /// </summary>
        private void DetachEventHandlers()
        {
            if (this.areEventHandlersAttached)
            {
                // Get child within ScrollViewer template
                FrameworkElement child = (FrameworkElement)VisualTreeHelper.GetChild(this.AssociatedObject, 0);

                // Locate the horizontal and vertical scroll bars
                ScrollBar horizontalScroll = (ScrollBar)child.FindName("HorizontalScrollBar");
                ScrollBar verticalScroll = (ScrollBar)child.FindName("VerticalScrollBar");

                // Stop synchronizing horizontal scroll if needed
                if (this.IsHorizontalScrollSynchronized && horizontalScroll != null)
                {
                    // Remove change notification handlers for each potential method of horizontal scroll change (drag, button, set)
                    horizontalScroll.Scroll -= new ScrollEventHandler(this.HorizontalScrollBar_Scroll);
                    horizontalScroll.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(this.HorizontalScrollBar_ValueChanged);
                }

                // Stop synchronizing vertical scroll if needed
                if (this.IsVerticalScrollSynchronized && verticalScroll != null)
                {
                    // Remove change notification handlers for each potential method of vertical scroll change (drag, button, set)
                    verticalScroll.Scroll -= new ScrollEventHandler(this.VerticalScrollBar_Scroll);
                    verticalScroll.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(this.VerticalScrollBar_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Synchronizes this scroll viewer with the other members of the group.
        /// </summary>
        private void Synchronize()
        {
            if (this.GroupName == null)
            {
                return;
            }

            // Scroll all the other group members to synchronize scroll position
            List<ScrollViewer> scrollViewers;
            if (groupedScrollViewers.TryGetValue(this.GroupName, out scrollViewers))
            {
                foreach (ScrollViewer scrollViewer in scrollViewers)
                {
                    // Every other member takes this viewer's offsets, so the viewer the user
                    // scrolls leads the group.
                    if (scrollViewer != this.AssociatedObject)
                    {
                        if (this.IsHorizontalScrollSynchronized)
                        {
                            // Which axes are pushed depends on this behavior's flags, not on those
                            // of the target viewers.
                            scrollViewer.ScrollToHorizontalOffset(this.AssociatedObject.HorizontalOffset);
                            scrollViewer.InvalidateScrollInfo();
                        }
                        if (this.IsVerticalScrollSynchronized)
                        {
                            scrollViewer.ScrollToVerticalOffset(this.AssociatedObject.VerticalOffset);
                            scrollViewer.InvalidateScrollInfo();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Responds to the scroll event by synchronizing scroll position.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ScrollEventArgs"/> instance containing the event data.</param>
        private void HorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scrollBar = sender as ScrollBar;
            // Forces a layout pass so the offset copied in Synchronize reflects the new scroll bar
            // position.
            scrollBar.UpdateLayout();
            if (this.IsHorizontalScrollSynchronized)
            {
                this.Synchronize();
            }
        }

        /// <summary>
        /// Responds to the value changed event by synchronizing scroll position.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;System.Double&gt;"/> instance containing the event data.</param>
        private void HorizontalScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsHorizontalScrollSynchronized)
            {
                this.Synchronize();
            }
        }

        /// <summary>
        /// Responds to the scroll event by synchronizing scroll position.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ScrollEventArgs"/> instance containing the event data.</param>
        private void VerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scrollBar = sender as ScrollBar;
            scrollBar.UpdateLayout();
            if (this.IsVerticalScrollSynchronized)
            {
                this.Synchronize();
            }
        }

        /// <summary>
        /// Responds to the value changed event by synchronizing scroll position.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;System.Double&gt;"/> instance containing the event data.</param>
        private void VerticalScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsVerticalScrollSynchronized)
            {
                this.Synchronize();
            }
        }
    }
}
