using System;
using System.Collections.Generic;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.ScheduleXMLServiceReference;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Provider interface for SharePoint site.
    /// </summary>
    public interface ISharePointDataProvider
    {
        /// <summary>
        /// Occurs when [get config complete].
        /// </summary>
        event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigComplete;

        /// <summary>
        /// Occurs when [get config error].
        /// </summary>
        event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigError;

        /// <summary>
        /// Occurs when [get events complete].
        /// </summary>
        event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsComplete;

        /// <summary>
        /// Occurs when [get events error].
        /// </summary>
        event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsError;

        /// <summary>
        /// Gets the events.
        /// </summary>
        void GetEvents();

        /// <summary>
        /// Loads the config data.
        /// </summary>
        void LoadConfigData();
    }
}
