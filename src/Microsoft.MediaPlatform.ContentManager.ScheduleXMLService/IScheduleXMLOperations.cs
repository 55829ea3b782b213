namespace Microsoft.MediaPlatform.ContentManager.ScheduleXMLService
{
    using System.ServiceModel;
    using Entities;
    /// <summary>
    /// List of Schedule XML Provider operations.
    /// </summary>
    [ServiceContract]
    public interface IScheduleXMLOperations
    {
        /// <summary>
        /// Exports the project to Schedule XML, given the selected site's url.
        /// </summary>
        /// <param name="siteUrl">The site URL to export.</param>
        [OperationContract]
        void ExportFromSite(string siteUrl);

        /// <summary>
        /// Exports the project to Schedule XML.
        /// </summary>
        [OperationContract]
        void Export();

        /// <summary>
        /// Echoes the specified string.
        /// </summary>
        /// <param name="text">
        /// The string.
        /// </param>
        /// <returns>
        /// The text echo.
        /// </returns>
        [OperationContract]
        string Echo(string text);

        /// <summary>
        /// Gets the current web URL.
        /// </summary>
        /// <returns>The current Web URL.</returns>
        [OperationContract]
        string GetCurrentWebUrl();

        /// <summary>
        /// Puts the asset on air.
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <returns>False if a required list item was missing; otherwise true.</returns>
        [OperationContract]
        bool OnAir(Asset asset);

        /// <summary>
        /// Takes the asset off air.
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <returns>False if a required list item was missing; otherwise true.</returns>
        [OperationContract]
        bool OffAir(Asset asset);

    }
}
