namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls;

    /// <summary>
    /// Represents a session in Ad Tool.
    /// </summary>
    public class MediaSession : ITimelineEntry, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// The wrapped asset is fixed for the session's lifetime. The read-only properties below
        /// read through to it, so later changes to the asset are seen here.
        /// </summary>
        private readonly Asset asset;

        private EncodingStatus encodingStatus;

        private MediaType mediaType;

        private string livePublishingPoint;
        
        private string vodPublishingPoint;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaSession"/> class.
        /// </summary>
        /// <param name="asset">The asset.</param>
        public MediaSession(Asset asset)
        {
            // The check runs before any field is set, so a session never wraps a null asset.
            if (asset == null)
            {
                throw new ArgumentNullException("asset");
            }

            this.asset = asset;
            // Case is ignored, so "vod" and "VOD" parse alike. A null AssetState, or one matching
            // no MediaType name, throws here and stops construction.
            this.mediaType = (MediaType)Enum.Parse(typeof(MediaType), asset.AssetState, true);
            // This is the asset's list object itself, so changes to ad pods through the session or
            // through the asset are shared.
            this.AdPods = asset.AdPods;

            // Any type other than Live is stored as a VOD point, and the unused point remains
            // null.
            if (this.MediaType == MediaType.Live)
            {
                // Subscribers cannot exist yet during construction, so the change notification
                // from this setter reaches no one.
                this.LivePublishingPoint = asset.AssetPublishingPoint;
            }
            else
            {
                this.VodPublishingPoint = asset.AssetPublishingPoint;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ad pods.
        /// </summary>
        /// <value>The ad pods.</value>
        public List<AdPod> AdPods
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string Id
        {
            get
            {
                return this.asset.AssetId;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.asset.AssetShortTitle;
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title
        {
            get
            {
                return this.asset.AssetName;
            }
        }

        /// <summary>
        /// Gets the group identifier.
        /// </summary>
        public byte GroupId
        {
            get
            {
                return this.asset.GroupId;
            }
        }

        /// <summary>
        /// Gets or sets the encoding status.
        /// </summary>
        public EncodingStatus EncodingStatus
        {
            get
            {
                return encodingStatus;
            }
            set
            {
                // Writing the same value again raises no event, so only real status changes reach
                // listeners.
                if (encodingStatus != value)
                {
                    encodingStatus = value;
                    this.RaisePropertyChanged("EncodingStatus");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the media.
        /// </summary>
        /// <value>The type of the media.</value>
        public MediaType MediaType
        {
            get
            {
                return this.mediaType;
            }
            set
            {
                if (mediaType != value)
                {
                    mediaType = value;
                    this.RaisePropertyChanged("MediaType");
                }
            }
        }

        /// <summary>
        /// Gets the start date time.
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                return this.asset.AssetStartTime;
            }
        }

        /// <summary>
        /// Gets the end date time.
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                return this.asset.AssetEndTime;
            }
        }

        /// <summary>
        /// Gets the publishing point.
        /// </summary>
        /// <value>The publishing point.</value>
        public string LivePublishingPoint
        {
            get
            {
                return this.livePublishingPoint;
            }
            set
            {
                // String comparison here is by value, so an equal but separately built string
                // raises no event.
                if (this.livePublishingPoint != value)
                {
                    this.livePublishingPoint = value;
                    this.RaisePropertyChanged("LivePublishingPoint");
                }
            }
        }

        /// <summary>
        /// Gets or sets the vod publishing point.
        /// </summary>
        /// <value>The vod publishing point.</value>
        public string VodPublishingPoint
        {
            get
            {
                return this.vodPublishingPoint;
            }
            set
            {
                if (this.vodPublishingPoint != value)
                {
                    this.vodPublishingPoint = value;
                    this.RaisePropertyChanged("VodPublishingPoint");
                }
            }
        }

        /// <summary>
        /// Gets the project URI.
        /// </summary>
        /// <value>The project URI.</value>
        public string ProjectUri
        {
            get
            {
                return this.asset.ProjectUri;
            }
        }

        /// <summary>
        /// Gets the timeline group id.
        /// </summary>
        /// <value>
        /// The timeline group id.
        /// </value>
        public string TimelineGroupId
        {
            get
            {
                // A byte never has a sign or separators, so the result is plain digits from "0" to
                // "255" in any culture.
                return this.GroupId.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the timeline start date time.
        /// </summary>
        /// <value>The timeline start date time.</value>
        public DateTime TimelineStartDateTime
        {
            get
            {
                // UTC start times are converted for display in the machine's local zone. For
                // example, 12:00 UTC becomes 13:00 on a machine one hour ahead.
                if (this.StartDateTime.Kind == DateTimeKind.Utc)
                {
                    return this.StartDateTime.ToLocalTime();
                }

                // Local and Unspecified times are returned as stored, with no conversion.
                return this.StartDateTime;
            }
        }

        /// <summary>
        /// Gets the timeline end date time.
        /// </summary>
        /// <value>The timeline end date time.</value>
        public DateTime TimelineEndDateTime
        {
            get
            {
                if (this.EndDateTime.Kind == DateTimeKind.Utc)
                {
                    return this.EndDateTime.ToLocalTime();
                }

                // This mirrors the start time, so both ends share one rule for Kind.
                return this.EndDateTime;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a clone of the current asset information as a new Asset object.
        /// The clone will contain all of the same information contained in this media session with one exception.
        /// All ad points will be removed from the clone.
        /// </summary>
        /// <returns>An Asset object that represents the session.</returns>
        public Asset ToAssetClone()
        {
            // Ad pods are deliberately left out. Every other asset field is copied from the
            // wrapped asset, except the publishing point, which is filled in below from the
            // session.
            Asset clone = new Asset()
            {
                AssetEndTime = this.asset.AssetEndTime,
                AssetId = this.asset.AssetId,
                AssetName = this.asset.AssetName,
                AssetShortTitle = this.asset.AssetShortTitle,
                AssetStartTime = this.asset.AssetStartTime,
                AssetState = this.asset.AssetState,
                GroupId = this.asset.GroupId,
                ProjectUri = this.asset.ProjectUri
            };

            // The session's current Live or VOD value wins over the asset's original publishing
            // point. Other media types leave the clone's publishing point unset.
            if (this.MediaType == MediaType.Live)
            {
                clone.AssetPublishingPoint = this.LivePublishingPoint;
            }
            else if (this.MediaType == MediaType.VOD)
            {
                clone.AssetPublishingPoint = this.VodPublishingPoint;
            }

            return clone;
        }

        /// <summary>
        /// Raises a PropertyChanged event (per <see cref="!:http://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged.aspx">INotifyPropertyChanged</see>) if there are any subscribers.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Inner validation ")]
        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers this is a no-op.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
