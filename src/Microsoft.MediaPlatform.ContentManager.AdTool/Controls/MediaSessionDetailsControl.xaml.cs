/*
 * Shows a formatted summary of one media session through five string properties: media type, start
 * date, end date, duration and encoding status. Assigning MediaSession moves the PropertyChanged
 * subscription from the old session to the new one and recomputes all five strings. After that,
 * only MediaType and EncodingStatus changes on the session refresh the display. Start, end and
 * duration are recomputed only when the session is replaced or the control loads. Each Update
 * method maps a null session to an empty value, so callers need no null checks.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    public partial class MediaSessionDetailsControl : UserControl
    {
        /// <summary>
        /// The change callback fires only when the value actually changes. Replacing one session
        /// with another rewires the event handler, so the control never listens to two sessions at
        /// once.
        /// </summary>
        public static readonly DependencyProperty MediaSessionProperty = DependencyProperty.Register(
            "MediaSession",
            typeof(Models.MediaSession),
            typeof(MediaSessionDetailsControl),
            new PropertyMetadata(null, (d, e) => ((MediaSessionDetailsControl)d).OnMediaSessionChanged((Models.MediaSession)e.OldValue, (Models.MediaSession)e.NewValue)));

        /// <summary>
        /// The five string properties are written only by the Update methods and are meant to be
        /// bound by the XAML.
        /// </summary>
        public static readonly DependencyProperty MediaTypeProperty = DependencyProperty.Register(
            "MediaType", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty StartDateTimeProperty = DependencyProperty.Register(
            "StartDateTime", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty EndDateTimeProperty = DependencyProperty.Register(
            "EndDateTime", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register(
            "Duration", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty EncodingStatusProperty = DependencyProperty.Register(
            "EncodingStatus", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public MediaSessionDetailsControl()
        {
            InitializeComponent();
            // Loaded recomputes everything, because the change callback never runs for the default
            // null value.
            Loaded += MediaSessionDetailsControl_Loaded;
        }

        [Category("Model")]
        public Models.MediaSession MediaSession
        {
            get { return (Models.MediaSession)GetValue(MediaSessionProperty); }
            set { SetValue(MediaSessionProperty, value); }
        }

        public string MediaType
        {
            get { return (string)GetValue(MediaTypeProperty); }
            set { SetValue(MediaTypeProperty, value); }
        }

        public string StartDateTime
        {
            get { return (string)GetValue(StartDateTimeProperty); }
            set { SetValue(StartDateTimeProperty, value); }
        }

        public string EndDateTime
        {
            get { return (string)GetValue(EndDateTimeProperty); }
            set { SetValue(EndDateTimeProperty, value); }
        }

        public string Duration
        {
            get { return (string)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        public string EncodingStatus
        {
            get { return (string)GetValue(EncodingStatusProperty); }
            set { SetValue(EncodingStatusProperty, value); }
        }

        /// <summary>
        /// Unsubscribing first keeps a replaced session from updating this control, and also drops
        /// this control's reference from that session's event.
        /// </summary>
        private void OnMediaSessionChanged(Models.MediaSession oldValue, Models.MediaSession newValue)
        {
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= MediaSession_PropertyChanged;
            }

            if (newValue != null)
            {
                newValue.PropertyChanged += MediaSession_PropertyChanged;
            }

            UpdateMediaType();
            UpdateStartDateTime();
            UpdateEndDateTime();
            UpdateDuration();
            UpdateEncodingStatus();
        }

        /// <summary>
        /// A null session yields null. A NotAvailable value, or any undefined value, falls to the
        /// default case and shows "Not Available".
        /// </summary>
        private void UpdateMediaType()
        {
            if (MediaSession == null)
            {
                MediaType = null;
                return;
            }

            MediaType = string.Empty;
            switch (MediaSession.MediaType)
            {
                case Models.MediaType.Live:
                    MediaType = "Live";
                    break;
                case Models.MediaType.VOD:
                    MediaType = "Video On Demand";
                    break;
                default:
                    MediaType = "Not Available";
                    break;
            }
        }

        private void UpdateStartDateTime()
        {
            if (MediaSession == null)
            {
                StartDateTime = null;
                return;
            }

            // The invariant "d" format shows only the short date (month, day, year), so the time
            // of day is not displayed.
            StartDateTime = MediaSession.TimelineStartDateTime.ToString("d", CultureInfo.InvariantCulture);
        }

        private void UpdateEndDateTime()
        {
            if (MediaSession == null)
            {
                EndDateTime = null;
                return;
            }

            EndDateTime = MediaSession.TimelineEndDateTime.ToString("d", CultureInfo.InvariantCulture);
        }

        private void UpdateDuration()
        {
            if (MediaSession == null)
            {
                Duration = null;
                return;
            }

            // A negative span, where the end precedes the start, is clamped to zero and shows
            // "00:00:00".
            TimeSpan duration = MediaSession.TimelineEndDateTime - MediaSession.TimelineStartDateTime;
            if (duration < TimeSpan.Zero)
            {
                duration = TimeSpan.Zero;
            }

            // Hours come from TotalHours, not the Hours component, so spans longer than a day are
            // not wrapped. For example, 1h30m15s gives "01:30:15", and 25h05m gives "25:05:00".
            Duration = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:mm\\:ss}", (int)duration.TotalHours, duration);
        }

        private void UpdateEncodingStatus()
        {
            if (MediaSession == null)
            {
                // Unlike the other display properties, a missing session yields a two-space string
                // rather than null.
                EncodingStatus = "  ";
                return;
            }

            // All seven EncodingStatus members have a case, so "Unknown" appears only for a
            // numeric value outside the enum.
            switch (MediaSession.EncodingStatus)
            {
                case Models.EncodingStatus.NotStarted:
                    EncodingStatus = "Not Started";
                    break;
                case Models.EncodingStatus.OffAir:
                    EncodingStatus = "OffAir";
                    break;
                case Models.EncodingStatus.OnAir:
                    EncodingStatus = "OnAir";
                    break;
                case Models.EncodingStatus.Started:
                    EncodingStatus = "Started";
                    break;
                case Models.EncodingStatus.Starting:
                    EncodingStatus = "Starting";
                    break;
                case Models.EncodingStatus.Stopped:
                    EncodingStatus = "Stopped";
                    break;
                case Models.EncodingStatus.Stopping:
                    EncodingStatus = "Stopping";
                    break;
                default:
                    EncodingStatus = "Unknown";
                    break;
            }
        }

        /// <summary>
        /// Only these two property names trigger a refresh; any other name, including null or
        /// empty, is ignored.
        /// </summary>
        private void MediaSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "MediaType":
                    UpdateMediaType();
                    break;
                case "EncodingStatus":
                    UpdateEncodingStatus();
                    break;
            }
        }

        /// <summary>
        /// On load, all five values are brought in line with the current session. With no session
        /// ever assigned, EncodingStatus becomes the two-space string here.
        /// </summary>
        private void MediaSessionDetailsControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateMediaType();
            UpdateStartDateTime();
            UpdateEndDateTime();
            UpdateDuration();
            UpdateEncodingStatus();
        }
    }
}
