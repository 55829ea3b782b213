using System.Windows;
using System.Windows.Controls;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;
using System;
using System.Globalization;
using System.ComponentModel;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard
{
    /// <summary>
    /// Define the APIs and behaviors for the MediaSessionDetailsControl.
    /// </summary>
    public partial class MediaSessionDetailsControl : UserControl
    {
        /// <summary>
        /// Define the dependency <c>MediaTypeProperty</c> class.
        /// </summary>
        public static readonly DependencyProperty MediaTypeProperty = DependencyProperty.Register("MediaType", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        /// <summary>
        /// Define the dependency <c>StartDateTime</c> class.
        /// </summary>
        public static readonly DependencyProperty StartDateTimeProperty = DependencyProperty.Register("StartDateTime", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        /// <summary>
        /// Define the dependency <c>MediaSessionProperty</c> class.
        /// </summary>
        public static readonly DependencyProperty MediaSessionProperty = DependencyProperty.Register("MediaSession", typeof(MediaSession), typeof(MediaSessionDetailsControl), new PropertyMetadata(null, (d, e) => ((MediaSessionDetailsControl)d).OnMediaSessionChanged((MediaSession)e.OldValue, (MediaSession)e.NewValue)));

        /// <summary>
        /// Define the dependency <c>EndDateTimeProperty</c> class.
        /// </summary>
        public static readonly DependencyProperty EndDateTimeProperty = DependencyProperty.Register("EndDateTime", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        /// <summary>
        /// Define the dependency <c>DurationProperty</c> class.
        /// </summary>
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        /// <summary>
        /// Define the dependency <c>EncodingStatusProperty</c> class.
        /// </summary>
        public static readonly DependencyProperty EncodingStatusProperty = DependencyProperty.Register("EncodingStatus", typeof(string), typeof(MediaSessionDetailsControl), new PropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaSessionDetailsControl" /> class.
        /// </summary>
        public MediaSessionDetailsControl()
        {
            InitializeComponent();
            // All five display strings are recomputed on Loaded as well as when MediaSession
            // changes.
            this.Loaded += this.MediaSessionDetailsControl_Loaded;
        }

        /// <summary>
        /// Gets or sets StartDateTime.
        /// </summary>
        public string StartDateTime
        {
            get { return (string)GetValue(StartDateTimeProperty); }
            set { SetValue(StartDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets MediaSession.
        /// </summary>
        [Category("Model")]
        public MediaSession MediaSession
        {
            get { return (MediaSession)GetValue(MediaSessionProperty); }
            set { SetValue(MediaSessionProperty, value); }
        }

        /// <summary>
        /// Gets or sets MediaType.
        /// </summary>
        public string MediaType
        {
            get { return (string)GetValue(MediaTypeProperty); }
            set { SetValue(MediaTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets EndDateTime.
        /// </summary>
        public string EndDateTime
        {
            get { return (string)GetValue(EndDateTimeProperty); }
            set { SetValue(EndDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets Duration.
        /// </summary>
        public string Duration
        {
            get { return (string)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        /// <summary>
        /// Gets or sets EncodingStatus.
        /// </summary>
        public string EncodingStatus
        {
            get { return (string)GetValue(EncodingStatusProperty); }
            set { SetValue(EncodingStatusProperty, value); }
        }

        /// <summary>
        /// Called when [Media session changed].
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnMediaSessionChanged(MediaSession oldValue, MediaSession newValue)
        {
            // Only the current session stays subscribed. Without the removal, a replaced session
            // would keep rewriting this control's text.
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= this.MediaSession_PropertyChanged;
            }

            if (newValue != null)
            {
                newValue.PropertyChanged += this.MediaSession_PropertyChanged;
            }

            // All five display strings are refreshed on every reassignment, including to null.
            this.UpdateMediaType();
            this.UpdateStartDateTime();
            this.UpdateEndDateTime();
            this.UpdateDuration();
            this.UpdateEncodingStatus();
        }

        /// <summary>
        /// Updates the type of the media.
        /// </summary>
        private void UpdateMediaType()
        {
            if (this.MediaSession != null)
            {
                this.MediaType = string.Empty;

                switch (this.MediaSession.MediaType)
                {
                    case Models.MediaType.Live:
                        this.MediaType = "Live";
                        break;
                    case Models.MediaType.VOD:
                        this.MediaType = "Video On Demand";
                        break;
                    // Media types other than Live and VOD are shown as "Not Available".
                    default:
                        this.MediaType = "Not Available";
                        break;
                }
            }
            else
            {
                // No session yields null here, while EncodingStatus falls back to a blank string
                // instead.
                this.MediaType = null;
            }
        }

        /// <summary>
        /// Updates the start date time.
        /// </summary>
        private void UpdateStartDateTime()
        {
            if (this.MediaSession != null)
            {
                // The "d" format with the invariant culture always gives the MM/dd/yyyy pattern,
                // whatever the user's culture.
                this.StartDateTime = this.MediaSession.TimelineStartDateTime.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                this.StartDateTime = null;
            }
        }

        /// <summary>
        /// Updates the end date time.
        /// </summary>
        private void UpdateEndDateTime()
        {
            if (this.MediaSession != null)
            {
                this.EndDateTime = this.MediaSession.TimelineEndDateTime.ToString("d", CultureInfo.InvariantCulture);
            }
            else
            {
                this.EndDateTime = null;
            }
        }

        /// <summary>
        /// Updates the duration.
        /// </summary>
        private void UpdateDuration()
        {
            if (this.MediaSession != null)
            {
                TimeSpan duration = this.MediaSession.TimelineEndDateTime - this.MediaSession.TimelineStartDateTime;
                // An end before the start is clamped so that the display shows 00:00:00 instead of
                // a negative span.
                if (duration < TimeSpan.Zero)
                {
                    duration = TimeSpan.Zero;
                }

                // Hours are written as whole total hours, so spans past a day do not wrap. For
                // example, 1 day 2 h 5 min 9 s gives 26 hours and is shown as "26:05:09".
                this.Duration = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"{0:00}:{1:mm\:ss}", (int)duration.TotalHours, duration);
            }
            else
            {
                this.Duration = null;
            }
        }

        /// <summary>
        /// Updates the encoding status.
        /// </summary>
        private void UpdateEncodingStatus()
        {
            if (this.MediaSession != null)
            {
                switch (this.MediaSession.EncodingStatus)
                {
                    case Models.EncodingStatus.NotStarted:
                        this.EncodingStatus = "Not Started";
                        break;
                    case Models.EncodingStatus.OffAir:
                        this.EncodingStatus = "OffAir";
                        break;
                    case Models.EncodingStatus.OnAir:
                        this.EncodingStatus = "OnAir";
                        break;
                    case Models.EncodingStatus.Started:
                        this.EncodingStatus = "Started";
                        break;
                    case Models.EncodingStatus.Starting:
                        this.EncodingStatus = "Starting";
                        break;
                    case Models.EncodingStatus.Stopped:
                        this.EncodingStatus = "Stopped";
                        break;
                    case Models.EncodingStatus.Stopping:
                        this.EncodingStatus = "Stopping";
                        break;
                    // Any enum value not listed above is shown as "Unknown".
                    default:
                        this.EncodingStatus = "Unknown";
                        break;
                }
            }
            else
            {
                // No session shows two spaces rather than null.
                this.EncodingStatus = "  ";
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the MediaSession control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void MediaSession_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only MediaType and EncodingStatus are tracked live. Changes to the timeline dates
            // are shown only after MediaSession is reassigned or the control reloads.
            switch (e.PropertyName)
            {
                case "MediaType":
                    this.UpdateMediaType();
                    break;
                case "EncodingStatus":
                    this.UpdateEncodingStatus();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Loaded event of the MediaSessionDetailsControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void MediaSessionDetailsControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateMediaType();
            this.UpdateStartDateTime();
            this.UpdateEndDateTime();
            this.UpdateDuration();
            this.UpdateEncodingStatus();
        }
    }
}
