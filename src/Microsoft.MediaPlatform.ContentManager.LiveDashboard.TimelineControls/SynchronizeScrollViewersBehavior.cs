using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    /// <summary>
    /// Represents the behavior that enables synchronized scrolling between members of a static scroll viewer group.
    /// </summary>
    public class SynchronizeScrollViewersBehavior : Behavior<ScrollViewer>
    {
        #region GroupName

        /// <summary>
        /// Scroll group names. Each unique name represents a pool of scroll viewers.
        /// POOLS are mutually exclusive, therefore there is no VISUAL inheritance.
        /// </summary>
        static Dictionary<string, List<ScrollViewer>> groupedScrollViewers = new Dictionary<string, List<ScrollViewer>>();

        /// <summary>
        /// Gets or sets the name of the scroll group. Each unique name represents a pool of scroll viewers.
        /// Pools are mutually exclusive, therefore there is no visual inheritance.
        /// </summary>
        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GroupName" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register("GroupName", typeof(string),
            typeof(SynchronizeScrollViewersBehavior), new PropertyMetadata(null));

        #endregion

        #region IsVerticalScrollSynchronized

        /// <summary>
        /// Gets or sets whether or not the vertical scrolling is synchronized.
        /// </summary>
        public bool IsVerticalScrollSynchronized
        {
            get { return (bool)GetValue(IsVerticalScrollSynchronizedProperty); }
            set { SetValue(IsVerticalScrollSynchronizedProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="IsVerticalScrollSynchronized" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsVerticalScrollSynchronizedProperty =
            DependencyProperty.Register("IsVerticalScrollSynchronized", typeof(bool),
            typeof(SynchronizeScrollViewersBehavior), new PropertyMetadata(true));

        #endregion

        #region IsHorizontalScrollSynchronized

        /// <summary>
        /// Gets or sets whether or not the horizontal scrolling is synchronized.
        /// </summary>
        public bool IsHorizontalScrollSynchronized
        {
            get { return (bool)GetValue(IsHorizontalScrollSynchronizedProperty); }
            set { SetValue(IsHorizontalScrollSynchronizedProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="IsHorizontalScrollSynchronized" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHorizontalScrollSynchronizedProperty =
            DependencyProperty.Register("IsHorizontalScrollSynchronized", typeof(bool),
            typeof(SynchronizeScrollViewersBehavior), new PropertyMetadata(true));

        #endregion

        #region Methods

        /// <summary>
        /// Called after the behavior is attached to the AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // GroupName is read only here, so a null name joins no pool and renaming the group
            // after attaching does not move the viewer. The dictionary is static, so every
            // behavior instance with the same name shares one pool.
            if (this.GroupName != null)
            {
                List<ScrollViewer> scrollViewers;

                if (!groupedScrollViewers.TryGetValue(this.GroupName, out scrollViewers))
                {
                    scrollViewers = new List<ScrollViewer>();
                    scrollViewers.Add(this.AssociatedObject);
                    groupedScrollViewers.Add(this.GroupName, scrollViewers);
                }
                else
                {
                    // Attaching a second behavior with the same name to the same ScrollViewer
                    // still leaves a single entry in the pool.
                    if (!scrollViewers.Contains(this.AssociatedObject))
                    {
                        scrollViewers.Add(this.AssociatedObject);
                    }
                }
            }

            // The scroll bars come from the template, which may not exist yet at attach time, so
            // hooking them waits for Loaded.
            this.AssociatedObject.Loaded += new RoutedEventHandler(ScrollViewer_Loaded);
        }

        /// <summary>
        /// Called when the behavior is getting detached from its AssociatedObject, but
        /// before it has actually occurred.
        /// </summary>
        protected override void OnDetaching()
        {
            // This must run before base.OnDetaching, while AssociatedObject is still set, because
            // the handlers are found through its template.
            DetachEventHandlers();

            this.AssociatedObject.Loaded -= new RoutedEventHandler(ScrollViewer_Loaded);

            List<ScrollViewer> scrollViewers;
            if (this.GroupName != null && groupedScrollViewers.TryGetValue(this.GroupName, out scrollViewers))
            {
                // The list stays in the dictionary even when it becomes empty, and a later attach
                // with the same name reuses it.
                scrollViewers.Remove(this.AssociatedObject);
            }

            base.OnDetaching();
        }
        
        /// <summary>
        /// Whether the event handlers are attached to the underlying scroll bars.
        /// </summary>
        private bool areEventHandlersAttached = false;

        /// <summary>
        /// Loaded event event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can be raised more than once, for example when the viewer is removed from the
            // tree and added again. Detaching first keeps each handler subscribed only once.
            DetachEventHandlers();
            AttachEventHandlers();
        }

        /// <summary>
        /// Attaches event handlers to the underlying scroll bars.
        /// </summary>
        private void AttachEventHandlers()
        {
            // ApplyTemplate builds the template if needed so the template root exists before
            // GetChild(0). FindName on that root searches the template's name scope for the
            // standard scroll bar part names.
            this.AssociatedObject.ApplyTemplate();
            FrameworkElement templateRoot =
                (FrameworkElement)VisualTreeHelper.GetChild(this.AssociatedObject, 0);

            ScrollBar horizontalScrollBar = (ScrollBar)templateRoot.FindName("HorizontalScrollBar");
            ScrollBar verticalScrollBar = (ScrollBar)templateRoot.FindName("VerticalScrollBar");

            // The flags are read at hookup time. A false flag or a missing part leaves that axis
            // unhooked.
            if (this.IsHorizontalScrollSynchronized && horizontalScrollBar != null)
            {
                // Scroll covers user thumb and track interaction. ValueChanged also catches
                // changes from the wheel, the keyboard or code.
                horizontalScrollBar.Scroll += new ScrollEventHandler(HorizontalScrollBar_Scroll);
                horizontalScrollBar.ValueChanged += new RoutedPropertyChangedEventHandler<double>(HorizontalScrollBar_ValueChanged);
            }

            if (this.IsVerticalScrollSynchronized && verticalScrollBar != null)
            {
                verticalScrollBar.Scroll += new ScrollEventHandler(VerticalScrollBar_Scroll);
                verticalScrollBar.ValueChanged += new RoutedPropertyChangedEventHandler<double>(VerticalScrollBar_ValueChanged);
            }

            areEventHandlersAttached = true;
        }

        /// <summary>
        /// Detaches the event handlers to the underlying scroll bars.
        /// </summary>
        private void DetachEventHandlers()
        {
            if (areEventHandlersAttached)
            {
                // This mirrors AttachEventHandlers with the same lookup and the same flag checks,
                // so it removes what was added as long as the flags have not changed since.
                FrameworkElement templateRoot =
                    (FrameworkElement)VisualTreeHelper.GetChild(this.AssociatedObject, 0);

                ScrollBar horizontalScrollBar = (ScrollBar)templateRoot.FindName("HorizontalScrollBar");
                ScrollBar verticalScrollBar = (ScrollBar)templateRoot.FindName("VerticalScrollBar");

                if (this.IsHorizontalScrollSynchronized && horizontalScrollBar != null)
                {
                    horizontalScrollBar.Scroll -= new ScrollEventHandler(HorizontalScrollBar_Scroll);
                    horizontalScrollBar.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(HorizontalScrollBar_ValueChanged);
                }

                if (this.IsVerticalScrollSynchronized && verticalScrollBar != null)
                {
                    verticalScrollBar.Scroll -= new ScrollEventHandler(VerticalScrollBar_Scroll);
                    verticalScrollBar.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(VerticalScrollBar_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Synchronizes the scroll offsets for the grouped scroll viewers.
        /// </summary>
        private void Synchronize()
        {
            List<ScrollViewer> scrollViewers;
            if (this.GroupName != null && groupedScrollViewers.TryGetValue(this.GroupName, out scrollViewers))
            {
                // This viewer is the source, and its offsets are copied to every other member of
                // the pool.
                foreach (ScrollViewer scrollViewer in scrollViewers)
                {
                    if (scrollViewer != this.AssociatedObject)
                    {
                        if (this.IsHorizontalScrollSynchronized)
                        {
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
        /// HorizontalScrollBar. Scroll event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void HorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scrollBar = sender as ScrollBar;
            // UpdateLayout runs first so AssociatedObject's offset reflects the new bar position
            // before Synchronize copies it. Otherwise the other viewers would receive the previous
            // offset.
            scrollBar.UpdateLayout();
            // The flag is checked again because it may have changed after the handlers were
            // attached.
            if (this.IsHorizontalScrollSynchronized)
            {
                Synchronize();
            }
        }

        /// <summary>
        /// HorizontalScrollBar. ValueChanged event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void HorizontalScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsHorizontalScrollSynchronized)
            {
                Synchronize();
            }
        }

        /// <summary>
        /// VerticalScrollBar. Scroll event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void VerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scrollBar = sender as ScrollBar;
            scrollBar.UpdateLayout();
            if (this.IsVerticalScrollSynchronized)
            {
                Synchronize();
            }
        }

        /// <summary>
        /// VerticalScrollBar. ValueChanged event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void VerticalScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsVerticalScrollSynchronized)
            {
                Synchronize();
            }
        }

        #endregion
    }
}
