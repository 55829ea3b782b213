namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    using System;
    using System.Globalization;
    using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Logging;
    using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference;
    using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services;
    using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;

    /// <summary>
    /// Drives the encoders of the media sessions: starts and stops them through the encoder manager service,
    /// puts the sessions on and off air through the schedule service, and follows the encoder status.
    /// </summary>
    public class EncoderBank
    {
        #region Fields

        /// <summary>
        /// Interval handed to the status provider on every Update call, so the session's encoder
        /// status is polled every 5 seconds.
        /// </summary>
        private static readonly TimeSpan StatusPollingInterval = TimeSpan.FromSeconds(5);

        private readonly IEncoderManagerService encoderManagerService;

        private readonly IScheduleService scheduleService;

        private readonly IEncoderStatusProvider encoderStatusProvider;

        private readonly ILoggerService logger;

        /// <summary>
        /// Only one session is followed at a time. Update replaces it, and every fetch result is
        /// checked against it, so a result for any other event is dropped.
        /// </summary>
        private MediaSession updatedSession;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderBank"/> class.
        /// </summary>
        /// <param name="encoderManagerService">The encoder manager service.</param>
        /// <param name="scheduleService">The schedule service.</param>
        /// <param name="encoderStatusProvider">The encoder status provider.</param>
        /// <param name="logger">The logger.</param>
        public EncoderBank(IEncoderManagerService encoderManagerService, IScheduleService scheduleService, IEncoderStatusProvider encoderStatusProvider, ILoggerService logger)
        {
            this.encoderManagerService = encoderManagerService;
            this.scheduleService = scheduleService;
            this.encoderStatusProvider = encoderStatusProvider;
            this.logger = logger;

            // Runs for every fetch the provider completes, including ones requested before a later
            // Update switched sessions. HandleUpdateResponse filters those by event id.
            this.encoderStatusProvider.FetchCompleted += this.EncoderStatusProvider_FetchCompleted;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the encoders of the session's group (multicast when the session has multicast data).
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        public void StartEncoding(MediaSession mediaSession)
        {
            // GroupId is a byte (0 to 255). The invariant culture makes the group id plain digits,
            // e.g. 7 gives "7", matching TimelineGroupId.
            string groupId = mediaSession.GroupId.ToString(CultureInfo.InvariantCulture);
            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_StartEncoding_Starting_encoders_on_group__0___Asset___1____2__, groupId, mediaSession.Id, mediaSession.Title) });
            // Set before the request so the UI shows Starting at once. Success leaves it at
            // Starting until a status poll reports something else. Failure sets NotStarted.
            mediaSession.EncodingStatus = EncodingStatus.Starting;

            // The closure holds this session, so the response updates it even if Update has since
            // moved to another session.
            Action<bool> startCallback = result => this.HandleStartEncodingResponse(mediaSession, result);
            MulticastData multicast = mediaSession.Multicast;

            // A session without multicast data uses the plain start call.
            if (multicast != null)
            {
                this.encoderManagerService.StartMulticast(groupId, mediaSession.Id, multicast.PortFrom, multicast.PortTo, multicast.SourceIP, multicast.DestinationIP, startCallback);
            }
            else
            {
                this.encoderManagerService.Start(groupId, mediaSession.Id, startCallback);
            }
        }

        /// <summary>
        /// Stops the encoders of the session's group.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        public void StopEncoding(MediaSession mediaSession)
        {
            string groupId = mediaSession.GroupId.ToString(CultureInfo.InvariantCulture);
            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_StopEncoding_Stopping_encoders_on_group__0___Asset___1____2__, groupId, mediaSession.Id, mediaSession.Title) });

            // Captured before Stopping is set, so a failed stop restores the exact earlier status.
            EncodingStatus previousStatus = mediaSession.EncodingStatus;
            mediaSession.EncodingStatus = EncodingStatus.Stopping;

            this.encoderManagerService.Stop(groupId, mediaSession.Id, result => this.HandleStopEncodingResponse(mediaSession, previousStatus, result));
        }

        /// <summary>
        /// Puts the session on air: its live publishing point becomes the asset's content.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        public void GoOnAir(MediaSession mediaSession)
        {
            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_GoOnAir_Going_On_Air_for_Asset___0____1__, mediaSession.Id, mediaSession.Title) });

            // Changes go to a clone, never to the session's own asset. The publishing point the
            // clone picked by media type is then replaced with the live point.
            Asset asset = mediaSession.ToAssetClone();
            asset.AssetPublishingPoint = mediaSession.LivePublishingPoint;

            // EncodingStatus changes only when the schedule service reports success. On failure it
            // keeps whatever it was.
            this.scheduleService.OnAir(asset, result => this.HandleOnAirResponse(mediaSession, result));
        }

        /// <summary>
        /// Takes the session off air: its VOD publishing point becomes the asset's content.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        public void GoOffAir(MediaSession mediaSession)
        {
            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_GoOffAir_Going_Off_Air_for_Asset___0____1__, mediaSession.Id, mediaSession.Title) });

            Asset asset = mediaSession.ToAssetClone();
            // Replaces the point chosen by media type with the VOD point, whatever the current
            // media type.
            asset.AssetPublishingPoint = mediaSession.VodPublishingPoint;

            this.scheduleService.OffAir(asset, result => this.HandleOffAirResponse(mediaSession, result));
        }

        /// <summary>
        /// Follows the encoder status of the session: the "Encoder Status" list is polled for it.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        public void Update(MediaSession mediaSession)
        {
            // Assigned before the fetch starts, so a completion for this request finds the session
            // it belongs to.
            this.updatedSession = mediaSession;
            this.encoderStatusProvider.FetchStatus(mediaSession.Id, StatusPollingInterval);
        }

        /// <summary>
        /// Handles the response of the start request.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        /// <param name="result">The result of the request.</param>
        private void HandleStartEncodingResponse(MediaSession mediaSession, bool result)
        {
            // True only means the request was sent. The encoder state itself arrives later through
            // the status poll.
            if (result)
            {
                this.logger.Log(new Log() { Message = Resources.EncoderBank_HandleStartEncodingResponse_Start_Encoder_Request_Sent });
            }
            else
            {
                this.logger.Log(new Log() { Message = Resources.EncoderBank_HandleStartEncodingResponse_Start_Encoder_Request_Failed });
                mediaSession.EncodingStatus = EncodingStatus.NotStarted;
            }
        }

        /// <summary>
        /// Handles the response of the stop request.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        /// <param name="previousStatus">The encoding status before the request.</param>
        /// <param name="result">The result of the request.</param>
        private void HandleStopEncodingResponse(MediaSession mediaSession, EncodingStatus previousStatus, bool result)
        {
            if (result)
            {
                this.logger.Log(new Log() { Message = Resources.EncoderBank_HandleStopEncodingResponse_Stop_Request_Sent });
            }
            else
            {
                this.logger.Log(new Log() { Message = Resources.EncoderBank_HandleStopEncodingResponse_Stop_Request_Failed });
                // Undo the Stopping shown by StopEncoding.
                mediaSession.EncodingStatus = previousStatus;
            }
        }

        /// <summary>
        /// Handles the response of the on air request.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        /// <param name="result">The result of the request.</param>
        private void HandleOnAirResponse(MediaSession mediaSession, bool result)
        {
            if (result)
            {
                mediaSession.EncodingStatus = EncodingStatus.OnAir;
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleOnAirResponse_On_Air_Completed___Asset___0____1__, mediaSession.Id, mediaSession.Title) });
            }
            else
            {
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleOnAirResponse_On_Air_Failed___Asset___0____1__, mediaSession.Id, mediaSession.Title) });
            }
        }

        /// <summary>
        /// Handles the response of the off air request: the asset is now VOD.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        /// <param name="result">The result of the request.</param>
        private void HandleOffAirResponse(MediaSession mediaSession, bool result)
        {
            if (result)
            {
                // MediaType changes before EncodingStatus, so listeners of the status change
                // already see VOD. Later ToAssetClone calls then use the VOD point.
                mediaSession.MediaType = MediaType.VOD;
                mediaSession.EncodingStatus = EncodingStatus.OffAir;
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleOffAirResponse_Off_Air_Completed___Asset___0____1__, mediaSession.Id, mediaSession.Title) });
            }
            else
            {
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleOffAirResponse_Off_Air_Failed___Asset___0____1__, mediaSession.Id, mediaSession.Title) });
            }
        }

        /// <summary>
        /// Handles an encoder status read from the "Encoder Status" list: the status the encoder manager wrote stands
        /// (after on air or off air, the next poll brings the session back to Started).
        /// </summary>
        /// <param name="encoder">The encoder status.</param>
        private void HandleUpdateResponse(Encoder encoder)
        {
            // Update must have run before any fetch completes; otherwise this is null and reading
            // its Id throws.
            MediaSession mediaSession = this.updatedSession;
            EncodingStatus reported = encoder.EncoderStatus;

            // Skips results for another event (ordinal string compare) and unchanged statuses, so
            // nothing is changed or logged twice.
            if (encoder.EventId != mediaSession.Id || reported == mediaSession.EncodingStatus)
            {
                return;
            }

            // A null or empty URL keeps the current point. Only a real change is stored and
            // logged.
            if (!string.IsNullOrEmpty(encoder.LiveUrl) && encoder.LiveUrl != mediaSession.LivePublishingPoint)
            {
                mediaSession.LivePublishingPoint = encoder.LiveUrl;
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleUpdateResponse_Asset_URL___0____1__, mediaSession.Id, encoder.LiveUrl) });
            }

            // Same rule as the live URL above.
            if (!string.IsNullOrEmpty(encoder.VodUrl) && encoder.VodUrl != mediaSession.VodPublishingPoint)
            {
                mediaSession.VodPublishingPoint = encoder.VodUrl;
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleUpdateResponse_Asset_VOD_URL___0____1__, mediaSession.Id, encoder.VodUrl) });
            }

            // The reported value overwrites any locally set status, including Starting, Stopping,
            // OnAir and OffAir.
            mediaSession.EncodingStatus = reported;

            // Only Started and Stopped are logged. Other reported values change the status
            // silently.
            if (reported == EncodingStatus.Started)
            {
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleUpdateResponse_Encoder_Started___Asset___0____1__, mediaSession.Id, mediaSession.Title) });
            }
            else if (reported == EncodingStatus.Stopped)
            {
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleUpdateResponse_Encoder_Stopped___Asset___0____1__, mediaSession.Id, mediaSession.Title) });
            }
        }

        /// <summary>
        /// Handles the FetchCompleted event of the encoder status provider; a failed request is polled again by the provider.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;Encoder&gt;"/> instance containing the event data.</param>
        private void EncoderStatusProvider_FetchCompleted(object sender, DataEventArgs<Encoder> e)
        {
            // Data is read only when the fetch has no error.
            if (e.Error == null)
            {
                this.HandleUpdateResponse(e.Data);
            }
        }

        #endregion
    }
}
