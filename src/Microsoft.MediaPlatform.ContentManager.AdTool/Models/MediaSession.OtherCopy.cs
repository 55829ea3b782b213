namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls;

    /// <summary>
    /// Represents a media session
    /// </summary>
    public class MediaSession : ITimelineEntry, INotifyPropertyChanged
    {
        /// <summary>
        /// The underlying asset
        /// </summary>
        private Asset asset;

        /// <summary>
        /// Backing store for the EncoderStatus property.
        /// </summary>
        private EncodingStatus encodingStatus;

        /// <summary>
        /// Backing store for the MediaType property.
        /// </summary>
        private MediaType mediaType;

        /// <summary>
        /// Backing store for the LivePublishingPoint property.
        /// </summary>
        private string livePublishingPoint;

        /// <summary>
        /// Backing store for the VodPublishingPoint property.
        /// </summary>
        private string vodPublishingPoint;

        /// <summary>
        /// Initializes a new instance of the MediaSession class.
        /// </summary>
        /// <param name="asset">
        /// Asset to create session for
        /// </param>
        public MediaSession(Asset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException("asset");
            }

            this.asset = asset;
            // Matching ignores case, so an AssetState of "live" or "LIVE" both give
            // MediaType.Live. A null state, or one that names no MediaType member, makes
            // Enum.Parse throw, and no session is created.
            this.mediaType = (MediaType)Enum.Parse(typeof(MediaType), asset.AssetState, true);
            // The session keeps the asset's own list rather than a copy, so ad pods added or
            // removed through either object show up in both.
            this.AdPods = asset.AdPods;

            // Only Live goes to the live point. Every other media type, VOD included, stores the
            // asset's publishing point as the VOD point, and the other point stays null.
            if (this.MediaType == MediaType.Live)
            {
                // No handler can be attached yet, so going through the setter here raises no event
                // that anyone sees.
                this.LivePublishingPoint = asset.AssetPublishingPoint;
            }
            else
            {
                this.VodPublishingPoint = asset.AssetPublishingPoint;
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the list of ad pods in the asset.
        /// </summary>
        public List<AdPod> AdPods { get; private set; }

        /// <summary>
        /// Gets a value indicating the id of the session
        /// </summary>
        public string Id
        {
            get
            {
                return this.asset.AssetId;
            }
        }

        /// <summary>
        /// Gets the name of the session
        /// </summary>
        public string Name
        {
            get
            {
                return this.asset.AssetShortTitle;
            }
        }

        /// <summary>
        /// Gets the title of the session
        /// </summary>
        public string Title
        {
            get
            {
                return this.asset.AssetName;
            }
        }

        /// <summary>
        /// Gets the group id of the session
        /// </summary>
        public byte GroupId
        {
            get
            {
                return this.asset.GroupId;
            }
        }

        /// <summary>
        /// Gets or sets the status of the encoder host
        /// <remarks>
        /// The ecoder host is accessed via the host bank.
        /// </remarks>
        /// </summary>
        public EncodingStatus EncodingStatus
        {
            get
            {
                return this.encodingStatus;
            }

            set
            {
                // Assigning the current value does nothing and raises nothing, so repeated writes
                // of the same status do not refresh bindings.
                if (this.encodingStatus != value)
                {
                    this.encodingStatus = value;
                    this.RaisePropertyChanged("EncodingStatus");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Media type (VOD or Live)
        /// </summary>
        public MediaType MediaType
        {
            get
            {
                return this.mediaType;
            }

            set
            {
                if (this.mediaType != value)
                {
                    this.mediaType = value;
                    this.RaisePropertyChanged("MediaType");
                }
            }
        }

        /// <summary>
        /// Gets the start date of the session
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                return this.asset.AssetStartTime;
            }
        }

        /// <summary>
        /// Gets the end date of the session
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                return this.asset.AssetEndTime;
            }
        }

        /// <summary>
        /// Gets or sets the live publishing point for the session
        /// </summary>
        public string LivePublishingPoint
        {
            get
            {
                return this.livePublishingPoint;
            }

            set
            {
                if (this.livePublishingPoint != value)
                {
                    this.livePublishingPoint = value;
                    this.RaisePropertyChanged("LivePublishingPoint");
                }
            }
        }

        /// <summary>
        /// Gets or sets the VOD publishing point
        /// </summary>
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
        /// Gets the URI of the underlying SharePoint project
        /// </summary>
        public string ProjectUri
        {
            get
            {
                return this.asset.ProjectUri;
            }
        }

        /// <summary>
        /// Gets the GroupId formatted as a string
        /// </summary>
        public string TimelineGroupId
        {
            // GroupId is a byte, so the text is always one to three digits. For example, 7 gives
            // "7", and the invariant culture keeps the result the same on every machine.
            get { return GroupId.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets the DateTime representing the start of the Timeline block
        /// </summary>
        public DateTime TimelineStartDateTime
        {
            get
            {
                // Only UTC values are shifted to local time. Local and Unspecified values pass
                // through unchanged, so an Unspecified time is shown exactly as stored.
                return (StartDateTime.Kind == DateTimeKind.Utc) ? StartDateTime.ToLocalTime() : StartDateTime;
            }
        }

        /// <summary>
        /// Gets the DateTime representing the end of the Timeline block
        /// </summary>
        public DateTime TimelineEndDateTime
        {
            get 
            { 
                // This uses the same conversion as the start time, so a block whose asset stores
                // both ends as UTC is drawn on one local clock.
                return (EndDateTime.Kind == DateTimeKind.Utc) ? EndDateTime.ToLocalTime() : EndDateTime; 
            }
        }

        /// <summary>
        /// Builds a new Asset from the wrapped one. Ad pods are not copied. The publishing point
        /// comes from this session's current Live or VOD property, so edits made through the
        /// session are carried over while the wrapped asset is left untouched.
        /// </summary>
        public Asset ToAssetClone()
        {
            var assetClone = new Asset
            {
                AssetEndTime = asset.AssetEndTime,
                AssetId = asset.AssetId,
                AssetName = asset.AssetName,
                AssetShortTitle = asset.AssetShortTitle,
                AssetStartTime = asset.AssetStartTime,
                AssetState = asset.AssetState,
                GroupId = asset.GroupId,
                ProjectUri = asset.ProjectUri,
            };

            // For a media type other than Live or VOD, AssetPublishingPoint keeps whatever a new
            // Asset starts with.
            if (this.MediaType == MediaType.Live)
            {
                assetClone.AssetPublishingPoint = LivePublishingPoint;
            }
            else if (this.MediaType == MediaType.VOD)
            {
                assetClone.AssetPublishingPoint = VodPublishingPoint;
            }

            return assetClone;
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">
        /// Name of changed property
        /// </param>
        private void RaisePropertyChanged(string propertyName)
        {
            // Nothing is raised when there are no subscribers.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
