namespace Microsoft.MediaPlatform.ContentManager.CommandLine.CommandLineParser
{
    /// <summary>
    /// Commmand line parameters.
    /// </summary>
    public enum SPIOParameterType
    {
        /// <summary>
        /// Defines the path of the data definition file.
        /// </summary>
        DataDefinition,

        /// <summary>
        /// The target for operations.
        /// </summary>
        File,

        /// <summary>
        /// The type of file opened at <see cref="File"/>.
        /// </summary>
        SourceType,

        /// <summary>
        /// The type of data contained by the <see cref="File"/> targeted.
        /// </summary>
        TargetType,

        /// <summary>
        /// Sets the moderation status type of items.
        /// </summary>
        ModerationStatusType,

        /// <summary>
        /// Will approve the current checked-out changes to items targeted.
        /// </summary>
        ApproveChanges,

        /// <summary>
        /// The site URL.
        /// </summary>
        SiteUrl,

        /// <summary>
        /// When the parameter cannot be determinated.
        /// </summary>
        Unknown,

        /// <summary>
        /// The clean lists parameter.
        /// </summary>
        CleanLists,

        /// <summary>
        /// The verbose mode parameter.
        /// </summary>
        VerboseMode,

        /// <summary>
        /// Identifies the commit changes boolean parameter.
        /// </summary>
        CommitChanges,

        /// <summary>
        /// The clean lists deep parameter.
        /// </summary>
        CleanListsDeep,

        /// <summary>
        /// Shows the extended help.
        /// </summary>
        Help,

        /// <summary>
        /// Waits for a key before exiting.
        /// </summary>
        WaitForKey
    }
}
