/*
 * Keeps this header's height equal to the actual height of the TimelineItemGroup assigned to it.
 * The height is copied once when the header loads and again each time that group raises
 * SizeChanged. Assigning a different group moves the SizeChanged handler to the new group.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    public class TimelineItemGroupHeader : ContentControl
    {
        public static readonly DependencyProperty TimelineItemGroupProperty = DependencyProperty.Register("TimelineItemGroup", typeof(TimelineItemGroup), typeof(TimelineItemGroupHeader), new PropertyMetadata(null, (d, e) => ((TimelineItemGroupHeader)d).OnTimelineItemGroupChanged((TimelineItemGroup)e.OldValue, (TimelineItemGroup)e.NewValue)));

        public TimelineItemGroupHeader()
        {
            DefaultStyleKey = typeof(TimelineItemGroupHeader);

            // Loaded gives the first copy of the height, which catches a group that was sized
            // before any SizeChanged event reached this header.
            Loaded += TimelineItemGroupHeader_Loaded;
        }

        [Category("Model")]
        public TimelineItemGroup TimelineItemGroup
        {
            get 
            {
                return (TimelineItemGroup)GetValue(TimelineItemGroupProperty);
            }
            set
            {
                SetValue(TimelineItemGroupProperty, value);
            }
        }

        /// <summary>
        /// Unsubscribing from the old group stops it from resizing this header after it has been
        /// replaced.
        /// </summary>
        private void OnTimelineItemGroupChanged(TimelineItemGroup oldValue, TimelineItemGroup newValue)
        {
            if (oldValue != null)
            {
                oldValue.SizeChanged -= TimelineItemGroup_SizeChanged;
            }
            if (newValue != null)
            {
                newValue.SizeChanged += TimelineItemGroup_SizeChanged;
            }
        }

        private void UpdateHeight()
        {
            if (TimelineItemGroup != null)
            {
                // When no group is assigned, the height is left as it was.
                this.Height = TimelineItemGroup.ActualHeight;
            }
        }

        private void TimelineItemGroupHeader_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateHeight();
        }

        private void TimelineItemGroup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateHeight();
        }
    }
}
