using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    /// <summary>
    /// Represents the header associated with a specific <see cref="TimelineItemGroup" />.
    /// </summary>
    public class TimelineItemGroupHeader : ContentControl
    {
        #region TimelineItemGroup

        /// <summary>
        /// Gets or sets the <see cref="TimelineItemGroup" /> associated with the header.
        /// </summary>
        [Category("Model")]
        public TimelineItemGroup TimelineItemGroup
        {
            get { return (TimelineItemGroup)GetValue(TimelineItemGroupProperty); }
            set { SetValue(TimelineItemGroupProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="TimelineItemGroup" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineItemGroupProperty =
            DependencyProperty.Register("TimelineItemGroup", typeof(TimelineItemGroup),
            typeof(TimelineItemGroupHeader), new PropertyMetadata(null,
                (d, e) => ((TimelineItemGroupHeader)d).OnTimelineItemGroupChanged((TimelineItemGroup)e.OldValue, (TimelineItemGroup)e.NewValue)));

        /// <summary>
        /// TimelineItemGroupProperty changed event handler.
        /// </summary>
        /// <param name="oldValue">The previously associated group.</param>
        /// <param name="newValue">The newly associated group.</param>
        private void OnTimelineItemGroupChanged(TimelineItemGroup oldValue, TimelineItemGroup newValue)
        {
            if (oldValue != null)
            {
                // Unhook the old group before hooking the new one, so that only the current group
                // drives this header's height. A handler left on the old group would keep resizing
                // the header and would keep the header referenced from that group.
                oldValue.SizeChanged -= new SizeChangedEventHandler(TimelineItemGroup_SizeChanged);
            }
            if (newValue != null)
            {
                newValue.SizeChanged += new SizeChangedEventHandler(TimelineItemGroup_SizeChanged);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the TimelineItemGroupHeader class.
        /// </summary>
        public TimelineItemGroupHeader()
        {
            // This makes the control pick up the default style defined for this type.
            this.DefaultStyleKey = typeof(TimelineItemGroupHeader);
            this.Loaded += new RoutedEventHandler(TimelineItemGroupHeader_Loaded);
        }

        /// <summary>
        /// Updates the height of the header depending on the Timeline.
        /// </summary>
        private void UpdateHeight()
        {
            // With no group attached, the existing Height stays as it is rather than being reset.
            if(this.TimelineItemGroup != null)
                this.Height = this.TimelineItemGroup.ActualHeight;
        }

        /// <summary>
        /// Loaded event event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        void TimelineItemGroupHeader_Loaded(object sender, RoutedEventArgs e)
        {
            // The group may already have its size before the header loads, and SizeChanged reports
            // only later changes. This call sets the starting height.
            UpdateHeight();
        }

        /// <summary>
        /// The Timeline render size changed event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The event data for the System.Windows.SizeChangedEventArgs.</param>
        void TimelineItemGroup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Width-only changes also arrive here. Only the height is copied.
            UpdateHeight();
        }
    }
}
