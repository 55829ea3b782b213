namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    /// <summary>
    /// Specifies the types of publishing points.
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// Publishing point provides the resources for ingesting live or archived remote content.
        /// </summary>
        Pull,

        /// <summary>
        /// Publishing point provides the resources for accepting push type ingestion.
        /// </summary>
        Push
    }
}
