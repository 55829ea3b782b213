using System;
using System.Windows.Threading;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Verify the encoder status state and raises an event to handle that.
    /// </summary>
    public class EncoderStatusProviderMock : IEncoderStatusProvider
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EncoderStatusProviderMock"/> class.
        /// </summary>
        /// <param name="projectSiteUrl">The project site URL.</param>
        public EncoderStatusProviderMock(string projectSiteUrl)
        {
            this.ProjectSiteUrl = projectSiteUrl;
        }

        #endregion

        #region Fields

        /// <summary>
        /// count cycles 1 to 3, and internalState switches between 0 and 1 every third fetch.
        /// </summary>
        private DispatcherTimer timer;
        private string source;
        private bool isEnabled;
        private TimeSpan sourceInterval;
        private int internalState;
        private int count;

        #endregion

        #region IEncoderStatusProvider Members

        /// <summary>
        /// Occurs when [fetch completed].
        /// </summary>
        public event EventHandler<DataEventArgs<Encoder>> FetchCompleted;

        /// <summary>
        /// Gets or sets the project site URL.
        /// </summary>
        /// <value>The project site URL.</value>
        public string ProjectSiteUrl { get; set; }

        /// <summary>
        /// Fetches the status.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="interval">The polling interval.</param>
        public void FetchStatus(string assetId, TimeSpan interval)
        {
            // Stops any timer from an earlier call before the source and interval are replaced.
            StopFetch();
            this.source = assetId;
            this.sourceInterval = interval;
            // Any interval other than TimeSpan.MaxValue gets a new timer; the previous one was
            // stopped above.
            if (sourceInterval != TimeSpan.MaxValue)
            {
                timer = new DispatcherTimer();
                timer.Tick += OnTick;
            }


            // Without a timer the status is fetched once, synchronously, so FetchCompleted is
            // raised before FetchStatus returns. A null assetId fetches nothing and starts no
            // timer.
            if (timer == null && source != null)
            {
                GetEncoderStatus();
            }
            else if (source != null && timer != null)
            {
                lock (timer)
                {
                    // isEnabled keeps the timer from being started twice; StopFetch clears it.
                    if (!isEnabled)
                    {
                        isEnabled = true;
                        // A zero interval makes the first tick fire right away; OnTick then
                        // switches to the requested interval.
                        timer.Interval = TimeSpan.Zero;
                        timer.Start();
                    }
                }
            }

        }

        /// <summary>
        /// Stops the fetch.
        /// </summary>
        public void StopFetch()
        {
            // Does nothing until a source has been set, even if a timer exists.
            if (timer != null && source != null)
            {
                lock (timer)
                {
                    if (isEnabled)
                    {
                        isEnabled = false;
                        timer.Stop();
                    }
                }
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the encoder status.
        /// </summary>
        private void GetEncoderStatus()
        {
            this.count++;
            var encoder = new Encoder 
            {
                GroupId = 1,
                EncoderStatus = EncodingStatus.NotStarted,
                EventId = source 
            };

            // Every third fetch reports something other than NotStarted, alternating Started and
            // Stopped. For example, fetches 1 and 2 report NotStarted, 3 Started, 4 and 5
            // NotStarted, then 6 Stopped.
            if (this.count == 3)
            {
                this.count = 0;
                if (this.internalState == 1)
                {
                    encoder.EncoderStatus = EncodingStatus.Stopped; 
                }
                if (this.internalState == 0)
                {
                    encoder.EncoderStatus = EncodingStatus.Started;
                }
                
                // The URLs are set only on these third fetches; the other fetches leave them
                // unset.
                encoder.VodUrl = "http://203.0.113.10:8181/LCMS/63E74CC6-DBC3-4310-865D-EE048199D14D/LiveEvent/6D099F01-E61D-4451-B577-0039E77D903A/CL35.wmv";
                encoder.LiveUrl = "http://203.0.113.10:8181/LCMS/63E74CC6-DBC3-4310-865D-EE048199D14D/LiveEvent/400EE325-AE71-4B76-8CFA-CF2FB7DB67F8/CL07.wmv";
                

                this.internalState = this.internalState > 0 ? 0 : 1;
            }



            this.OnFetchCompleted(new DataEventArgs<Encoder>(encoder));
        }

        /// <summary>
        /// Raises the <see cref="E:Tick"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="E:System.EventArgs"/> instance containing the event data.</param>
        private void OnTick(object sender, System.EventArgs eventArgs)
        {
            var timer = (DispatcherTimer)sender;

            // The interval is set again on every tick, so the zero interval used to start the
            // timer lasts for one tick only.
            timer.Interval = this.sourceInterval;
            this.GetEncoderStatus();
        }

        /// <summary>
        /// Raises the <see cref="E:FetchCompleted"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;T&gt;"/> instance containing the event data.</param>
        private void OnFetchCompleted(DataEventArgs<Encoder> e)
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot leave it null.
            var handler = this.FetchCompleted;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
