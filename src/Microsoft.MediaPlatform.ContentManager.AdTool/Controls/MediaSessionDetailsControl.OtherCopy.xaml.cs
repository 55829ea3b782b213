/*
 * Turns a MediaSession model into display strings held in dependency properties, which the
 * control's XAML can bind to. Assigning MediaSession moves the PropertyChanged subscription from
 * the old session to the new one and recomputes every string. The Loaded event recomputes them all
 * again. A null session clears each string to null, except EncodingStatus, which becomes two
 * spaces.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
using System.Globalization;
using System.ComponentModel;

namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    public partial class MediaSessionDetailsControl : UserControl
    {
        #region Dependency properties

        [Category("Model")]
        public MediaSession MediaSession
        {
            get { return (MediaSession)GetValue(MediaSessionProperty); }
            set { SetValue(MediaSessionProperty, value); }
        }

        /// <summary>
        /// The callback passes both the old and new values so OnMediaSessionChanged can detach from
        /// the session it no longer shows; without that, a replaced session would keep updating
        /// this control.
        /// </summary>
        public static readonly DependencyProperty MediaSessionProperty =
            DependencyProperty.Register("MediaSession", typeof(MediaSession), typeof(MediaSessionDetailsControl), 
            new PropertyMetadata(null, (d, e) => ((MediaSessionDetailsControl)d).OnMediaSessionChanged((MediaSession)e.OldValue, (MediaSession)e.NewValue)));

        public string MediaType
        {
            get { return (string)GetValue(MediaTypeProperty); }
            set { SetValue(MediaTypeProperty, value); }
        }

        /// <summary>
        /// These string properties are outputs written by the Update methods, so a value set from
        /// outside is overwritten at the next update.
        /// </summary>
        public static readonly DependencyProperty MediaTypeProperty =
            DependencyProperty.Register("MediaType", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public string StartDateTime
        {
            get { return (string)GetValue(StartDateTimeProperty); }
            set { SetValue(StartDateTimeProperty, value); }
        }

        public static readonly DependencyProperty StartDateTimeProperty =
            DependencyProperty.Register("StartDateTime", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public string EndDateTime
        {
            get { return (string)GetValue(EndDateTimeProperty); }
            set { SetValue(EndDateTimeProperty, value); }
        }

        public static readonly DependencyProperty EndDateTimeProperty =
            DependencyProperty.Register("EndDateTime", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public string Duration
        {
            get { return (string)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        public string EncodingStatus
        {
            get { return (string)GetValue(EncodingStatusProperty); }
            set { SetValue(EncodingStatusProperty, value); }
        }

        public static readonly DependencyProperty EncodingStatusProperty =
            DependencyProperty.Register("EncodingStatus", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        

        #endregion

        public MediaSessionDetailsControl()
        {
            InitializeComponent();
            // Loading runs the same five updates as a session change, so the strings are current
            // when the control appears.
            Loaded += MediaSessionDetailsControl_Loaded;
        }

        #region Methods

        /// <summary>
        /// Unsubscribing from the old session before subscribing to the new one keeps one handler
        /// attached, and only to the session currently shown.
        /// </summary>
        private void OnMediaSessionChanged(MediaSession oldValue, MediaSession newValue)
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

        private void UpdateMediaType()
        {
            if (MediaSession != null)
            {
                MediaType = string.Empty;

                // Live and VOD get readable labels; any other enum value shows Not Available.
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
            else
            {
                MediaType = null;
            }
        }

        private void UpdateStartDateTime()
        {
            if (MediaSession != null)
            {
                // Format "d" with the invariant culture gives a month/day/year short date with
                // two-digit month and day, whatever the user's locale, and drops the time of day.
                StartDateTime = MediaSession.TimelineStartDateTime.ToString("d", CultureInfo.InvariantCulture);
            }
            else
            {
                StartDateTime = null;
            }
        }

        private void UpdateEndDateTime()
        {
            if (MediaSession != null)
            {
                EndDateTime = MediaSession.TimelineEndDateTime.ToString("d", CultureInfo.InvariantCulture);
            }
            else
            {
                EndDateTime = null;
            }
        }

        private void UpdateDuration()
        {
            if (MediaSession != null)
            {
                TimeSpan duration = MediaSession.TimelineEndDateTime - MediaSession.TimelineStartDateTime;
                // An end earlier than the start would give a negative span, so it is clamped and
                // the display reads 00:00:00.
                if (duration < TimeSpan.Zero)
                {
                    duration = TimeSpan.Zero;
                }

                // Hours come from TotalHours, truncated, rather than from the hours component, so
                // spans of a day or more keep counting: 26 h 3 min 4 s formats as 26:03:04. The mm
                // and ss parts add zero-padded minutes and seconds, so 1 h 5 min 30 s gives
                // 01:05:30.
                Duration = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:mm\\:ss}", (int)duration.TotalHours, duration);
            }
            else
            {
                Duration = null;
            }
        }

        private void UpdateEncodingStatus()
        {
            if (MediaSession != null)
            {
                // Each listed status maps to a label; any value outside these members shows
                // Unknown.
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
            else
            {
                EncodingStatus = "  ";
            }
        }

        #endregion

        /// <summary>
        /// Only MediaType and EncodingStatus changes are handled. Notifications for any other
        /// property name, including the timeline dates, are ignored, so Duration and the dates stay
        /// as computed at the last session change or load.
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
