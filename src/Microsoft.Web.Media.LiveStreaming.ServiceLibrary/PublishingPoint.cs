namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contains the publishing point object
    /// </summary>
    public class PublishingPoint
    {
        /// <summary>
        /// Initializes a new instance of the PublishingPoint class.
        /// </summary>
        public PublishingPoint()
        {
            // Both lists start empty rather than null on a new instance, so callers can enumerate
            // or add to them at once. The public setters can still replace them with null.
            this.InputStreams = new List<PublishingPointInputStream>();
            this.OutputStreams = new List<PublishingPointOutputStream>();
        }

        /// <summary>
        /// Gets or sets the site name
        /// </summary>
        public string SiteName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the virtual path to the publishing point handler file.
        /// </summary>
        public string VirtualPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the publishing point.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the publishing point is pull or push.
        /// </summary>
        public SourceType SourceType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the status of the publishing point.
        /// </summary>
        public PublishingPointStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets value indicating the location where the archives are being stored.
        /// </summary>
        public string ArchivePath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the estimated duration of the publishing point.
        /// </summary>
        public TimeSpan EstimatedDuration
        {
            // Defaults to TimeSpan.Zero when never set, which cannot be told apart from an
            // explicit zero duration.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last HRESULT error which occured for the publishing point, or zero in case there is no error.
        /// </summary>
        public long LastError
        {
            // Holds a 32-bit HRESULT widened to a long. Zero means no error, so test for any
            // nonzero value rather than for a particular sign.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ingest URL using which callers can ingest data into the publishing point.
        /// </summary>
        public Uri Url
        {
            // Null until assigned; nothing here builds a default address.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets an array of PublishingPointOutputStream objects which contains the statistics for each client connection to the output stream of the publishing point.
        /// </summary>
        public IList<PublishingPointOutputStream> OutputStreams
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets an array of PublishingPointInputStream objects which contains the statistics for the input streams of all the publishing point encoders.
        /// </summary>
        public IList<PublishingPointInputStream> InputStreams
        {
            get;
            set;
        }
    }
}
