using System;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    /// <summary>
    /// Interface to be implemented by items that can be displayed on the dashboard's timeline
    /// </summary>
    public interface ITimelineEntry
    {
        /// <summary>
        /// Gets the name of the group the timeline item belongs to
        /// </summary>
        string TimelineGroupId { get; }

        /// <summary>
        /// Gets the date and time indicating when the timeline item should start
        /// </summary>
        DateTime TimelineStartDateTime { get; }

        /// <summary>
        /// Gets the date and time indicating when the timeline item should end
        /// </summary>
        DateTime TimelineEndDateTime { get; }
    }
}
