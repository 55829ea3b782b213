using System;
using System.Globalization;
using System.Windows.Threading;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;
using Microsoft.SharePoint.Client;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Fetching encoder status polling a service.
    /// </summary>
    public partial class EncoderStatusProvider : IEncoderStatusProvider
    {
        #region Fields

        /// <summary>
        /// {0} is replaced by the asset id. The query selects items of the Encoder Status list
        /// whose AssetId equals it.
        /// </summary>
        private const string EncoderStatusQuery = "<View><Query><Where><Eq><FieldRef Name=\"AssetId\" /><Value Type=\"Text\">{0}</Value></Eq></Where></Query></View>";
        private DispatcherTimer timer;
        private string source;
        /// <summary>
        /// This tells the completion callbacks whether to restart the timer. StopFetch clears it.
        /// </summary>
        private bool isEnabled;
        private TimeSpan sourceInterval;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EncoderStatusProvider"/> class.
        /// </summary>
        /// <param name="projectSiteUrl">The project site URL.</param>
        public EncoderStatusProvider(string projectSiteUrl)
        {
            this.ProjectSiteUrl = projectSiteUrl;
        }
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
        /// Gets or sets the encoder status collection.
        /// </summary>
        /// <value>The encoder status collection.</value>
        public ListItemCollection EncoderStatusCollection { get; set; }

        /// <summary>
        /// Gets the encoder status from the Encoder Status list
        /// </summary>
        public void FetchStatus(string assetId, TimeSpan interval)
        {
            // Any current polling is stopped first, so the previous interval does not keep firing
            // for the new asset.
            StopFetch();
            this.source = assetId;
            this.sourceInterval = interval;
            // An interval of TimeSpan.MaxValue creates no timer.
            if (sourceInterval != TimeSpan.MaxValue)
            {
                timer = new DispatcherTimer();
                timer.Tick += OnTick;
            }


            // With no timer, a single request is sent. A null asset id sends nothing.
            if (timer == null && source != null)
            {
                BeginRequest();
            }
            else if (source != null && timer != null)
            {
                lock (timer)
                {
                    if (!isEnabled)
                    {
                        isEnabled = true;
                        // A zero interval makes the first tick fire at once, and OnTick then sets
                        // the real interval. For example, with 30 s the first request goes out
                        // immediately, and each later one follows 30 s after the previous reply
                        // restarts the timer.
                        timer.Interval = TimeSpan.Zero;
                        timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Stops getting encoder status
        /// </summary>
        public void StopFetch()
        {
            // If no source has been set, there is nothing to stop.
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
        /// Starts the request.
        /// </summary>
        private void BeginRequest()
        {
            // The timer stays stopped while a request is outstanding so ticks never overlap. The
            // success or failure callback restarts it.
            if (this.timer != null)
            {
                this.timer.Stop();
            }

            var clientContext = new ClientContext(this.ProjectSiteUrl);

            clientContext.Load(clientContext.Web);

            var list = clientContext.Web.Lists.GetByTitle("Encoder Status");
            // Invariant formatting keeps the query text independent of the UI culture.
            var camlQuery = new CamlQuery { ViewXml = string.Format(CultureInfo.InvariantCulture, EncoderStatusQuery, this.source) };
            this.EncoderStatusCollection = list.GetItems(camlQuery);

            clientContext.Load(list);
            clientContext.Load(this.EncoderStatusCollection);
            clientContext.ExecuteQueryAsync(this.OnGetEncoderStatusCompleted, this.OnGetEncoderStatusFailed);
        }

        /// <summary>
        /// Called when [get encoder status completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private void OnGetEncoderStatusCompleted(object sender, ClientRequestSucceededEventArgs args)
        {
            if (this.EncoderStatusCollection != null)
            {
                var encoder = new Encoder();

                // Only the first matching item is used. No match is reported as NotStarted with
                // the requested asset id.
                if (this.EncoderStatusCollection.Count > 0)
                {
                    // GroupId must fit in a byte (0–255), otherwise Convert.ToByte throws.
                    encoder.GroupId = Convert.ToByte(this.EncoderStatusCollection[0]["GroupId"]);
                    encoder.EventId = this.EncoderStatusCollection[0]["AssetId"] as string;
                    // Status must name an EncodingStatus member; the case is ignored.
                    encoder.EncoderStatus = (EncodingStatus)Enum.Parse(typeof(EncodingStatus), this.EncoderStatusCollection[0]["Status"] as string, true);
                    encoder.LiveUrl = this.EncoderStatusCollection[0]["LiveUrl"] as string;
                    encoder.VodUrl = this.EncoderStatusCollection[0]["VodUrl"] as string;
                }
                else
                {
                    encoder.EncoderStatus = EncodingStatus.NotStarted;
                    encoder.EventId = source;
                }

                // The timer is restarted only after the reply, so the interval counts from when
                // the response arrives.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    if (timer != null && isEnabled)
                    {
                        timer.Start();
                    }
                });

                this.OnFetchCompleted(new DataEventArgs<Encoder>(encoder));
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Tick"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="E:System.EventArgs"/> instance containing the event data.</param>
        private void OnTick(object sender, System.EventArgs eventArgs)
        {
            var timer = (DispatcherTimer)sender;

            // After the immediate first tick, every later tick uses the requested interval.
            timer.Interval = this.sourceInterval;
            this.BeginRequest();
        }

        /// <summary>
        /// Raises the <see cref="E:FetchCompleted"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;T&gt;"/> instance containing the event data.</param>
        private void OnFetchCompleted(DataEventArgs<Encoder> e)
        {
            // The handler is copied so an unsubscribe between the null check and the call cannot
            // null it out.
            var handler = this.FetchCompleted;

            if (handler != null)
            {
                // Listeners are always raised on the UI dispatcher, for results and errors alike.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() => handler(this, e));
            }
        }

        #endregion
    }
}
