namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models
{
    using System;
    using System.Diagnostics.CodeAnalysis;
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

        private static readonly TimeSpan StatusPollingInterval = TimeSpan.FromSeconds(5);

        private readonly IEncoderManagerService encoderManagerService;

        private readonly IScheduleService scheduleService;

        private readonly IEncoderStatusProvider encoderStatusProvider;

        private readonly ILoggerService logger;

        private MediaSession updatedSession;

        private bool isStatusFailing;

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
            if (encoderManagerService == null)
            {
                throw new ArgumentNullException("encoderManagerService");
            }

            if (scheduleService == null)
            {
                throw new ArgumentNullException("scheduleService");
            }

            if (encoderStatusProvider == null)
            {
                throw new ArgumentNullException("encoderStatusProvider");
            }

            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            this.encoderManagerService = encoderManagerService;
            this.scheduleService = scheduleService;
            this.encoderStatusProvider = encoderStatusProvider;
            this.logger = logger;

            this.encoderStatusProvider.FetchCompleted += this.EncoderStatusProvider_FetchCompleted;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the encoders of the session's group (multicast when the session has multicast data).
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "A failed request is logged.")]
        public void StartEncoding(MediaSession mediaSession)
        {
            if (mediaSession == null)
            {
                throw new ArgumentNullException("mediaSession");
            }

            string groupId = mediaSession.GroupId.ToString(CultureInfo.InvariantCulture);
            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_StartEncoding_Starting_encoders_on_group__0___Asset___1____2__, groupId, mediaSession.Id, mediaSession.Title) });
            mediaSession.EncodingStatus = EncodingStatus.Starting;

            Action<bool> startCallback = result => this.HandleStartEncodingResponse(mediaSession, result);
            MulticastData multicast = mediaSession.Multicast;

            try
            {
                if (multicast != null)
                {
                    this.encoderManagerService.StartMulticast(groupId, mediaSession.Id, multicast.PortFrom, multicast.PortTo, multicast.SourceIP, multicast.DestinationIP, startCallback);
                }
                else
                {
                    this.encoderManagerService.Start(groupId, mediaSession.Id, startCallback);
                }
            }
            catch (Exception ex)
            {
                this.logger.Log(new ExceptionLog() { Message = Resources.EncoderBank_HandleStartEncodingResponse_Start_Encoder_Request_Failed, Exception = ex });
                mediaSession.EncodingStatus = EncodingStatus.NotStarted;
            }
        }

        /// <summary>
        /// Stops the encoders of the session's group.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "A failed request is logged.")]
        public void StopEncoding(MediaSession mediaSession)
        {
            if (mediaSession == null)
            {
                throw new ArgumentNullException("mediaSession");
            }

            string groupId = mediaSession.GroupId.ToString(CultureInfo.InvariantCulture);
            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_StopEncoding_Stopping_encoders_on_group__0___Asset___1____2__, groupId, mediaSession.Id, mediaSession.Title) });

            EncodingStatus previousStatus = mediaSession.EncodingStatus;
            mediaSession.EncodingStatus = EncodingStatus.Stopping;

            try
            {
                this.encoderManagerService.Stop(groupId, mediaSession.Id, result => this.HandleStopEncodingResponse(mediaSession, previousStatus, result));
            }
            catch (Exception ex)
            {
                this.logger.Log(new ExceptionLog() { Message = Resources.EncoderBank_HandleStopEncodingResponse_Stop_Request_Failed, Exception = ex });
                mediaSession.EncodingStatus = previousStatus;
            }
        }

        /// <summary>
        /// Puts the session on air: its live publishing point becomes the asset's content.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "A failed request is logged.")]
        public void GoOnAir(MediaSession mediaSession)
        {
            if (mediaSession == null)
            {
                throw new ArgumentNullException("mediaSession");
            }

            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_GoOnAir_Going_On_Air_for_Asset___0____1__, mediaSession.Id, mediaSession.Title) });

            Asset asset = mediaSession.ToAssetClone();
            asset.AssetPublishingPoint = mediaSession.LivePublishingPoint;

            try
            {
                this.scheduleService.OnAir(asset, result => this.HandleOnAirResponse(mediaSession, result));
            }
            catch (Exception ex)
            {
                this.logger.Log(new ExceptionLog() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleOnAirResponse_On_Air_Failed___Asset___0____1__, mediaSession.Id, mediaSession.Title), Exception = ex });
            }
        }

        /// <summary>
        /// Takes the session off air: its VOD publishing point becomes the asset's content.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "A failed request is logged.")]
        public void GoOffAir(MediaSession mediaSession)
        {
            if (mediaSession == null)
            {
                throw new ArgumentNullException("mediaSession");
            }

            this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_GoOffAir_Going_Off_Air_for_Asset___0____1__, mediaSession.Id, mediaSession.Title) });

            Asset asset = mediaSession.ToAssetClone();
            asset.AssetPublishingPoint = mediaSession.VodPublishingPoint;

            try
            {
                this.scheduleService.OffAir(asset, result => this.HandleOffAirResponse(mediaSession, result));
            }
            catch (Exception ex)
            {
                this.logger.Log(new ExceptionLog() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleOffAirResponse_Off_Air_Failed___Asset___0____1__, mediaSession.Id, mediaSession.Title), Exception = ex });
            }
        }

        /// <summary>
        /// Follows the encoder status of the session: the "Encoder Status" list is polled for it.
        /// </summary>
        /// <param name="mediaSession">The media session.</param>
        public void Update(MediaSession mediaSession)
        {
            if (mediaSession == null)
            {
                throw new ArgumentNullException("mediaSession");
            }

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
        /// Handles an encoder status read from the "Encoder Status" list. The list reports what the encoder manager
        /// wrote: it is taken for a session not started yet, and to complete a start or a stop; the on air and
        /// off air states are the dashboard's own.
        /// </summary>
        /// <param name="encoder">The encoder status.</param>
        private void HandleUpdateResponse(Encoder encoder)
        {
            MediaSession mediaSession = this.updatedSession;

            if (encoder == null || mediaSession == null || encoder.EventId != mediaSession.Id)
            {
                return;
            }

            EncodingStatus current = mediaSession.EncodingStatus;
            EncodingStatus reported = encoder.EncoderStatus;

            bool isNewStatus =
                (current == EncodingStatus.NotStarted && reported != EncodingStatus.NotStarted) ||
                (current == EncodingStatus.Starting && reported == EncodingStatus.Started) ||
                (current == EncodingStatus.Stopping && reported == EncodingStatus.Stopped);

            if (!isNewStatus)
            {
                return;
            }

            if (!string.IsNullOrEmpty(encoder.LiveUrl) && encoder.LiveUrl != mediaSession.LivePublishingPoint)
            {
                mediaSession.LivePublishingPoint = encoder.LiveUrl;
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleUpdateResponse_Asset_URL___0____1__, mediaSession.Id, encoder.LiveUrl) });
            }

            if (!string.IsNullOrEmpty(encoder.VodUrl) && encoder.VodUrl != mediaSession.VodPublishingPoint)
            {
                mediaSession.VodPublishingPoint = encoder.VodUrl;
                this.logger.Log(new Log() { Message = string.Format(CultureInfo.InvariantCulture, Resources.EncoderBank_HandleUpdateResponse_Asset_VOD_URL___0____1__, mediaSession.Id, encoder.VodUrl) });
            }

            mediaSession.EncodingStatus = reported;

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
        /// Handles the FetchCompleted event of the encoder status provider; a failing request is logged once until it succeeds again.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs.DataEventArgs&lt;Encoder&gt;"/> instance containing the event data.</param>
        private void EncoderStatusProvider_FetchCompleted(object sender, DataEventArgs<Encoder> e)
        {
            if (e.Error != null)
            {
                if (!this.isStatusFailing)
                {
                    this.isStatusFailing = true;
                    this.logger.Log(new ExceptionLog() { Message = Resources.EncoderBank_HandleUpdateResponse_Encoder_status_request_failed, Exception = e.Error });
                }

                return;
            }

            this.isStatusFailing = false;
            this.HandleUpdateResponse(e.Data);
        }

        #endregion
    }
}
