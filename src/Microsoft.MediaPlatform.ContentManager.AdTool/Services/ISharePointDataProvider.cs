/*
 * Loads configuration and asset events without returning anything. Results arrive only through the
 * paired completion and error events, which carry the endpoint configuration or the assets.
 * Subscribe to both events of a pair before calling LoadConfigData or GetEvents.
 */
using System;
using System.Collections.Generic;
using Microsoft.MediaPlatform.ContentManager.AdTool.Models;
using Microsoft.MediaPlatform.ContentManager.AdTool.Services.EventArgs;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Services
{
    public interface ISharePointDataProvider
    {
        event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigComplete;

        event EventHandler<DataEventArgs<ServiceEndpointConfiguration>> GetConfigError;

        event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsComplete;

        event EventHandler<DataEventArgs<IEnumerable<Asset>>> GetEventsError;

        void GetEvents();

        void LoadConfigData();
    }
}
