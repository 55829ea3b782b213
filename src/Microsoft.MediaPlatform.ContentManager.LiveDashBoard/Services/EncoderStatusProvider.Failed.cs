using System;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Models;
using Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services.EventArgs;
using Microsoft.SharePoint.Client;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashBoard.Services
{
    /// <summary>
    /// Fetching encoder status polling a service: the failed requests.
    /// </summary>
    public partial class EncoderStatusProvider
    {
        #region Methods

        /// <summary>
        /// Called when [get encoder status failed]: the error is passed to the listeners and the polling goes on.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="Microsoft.SharePoint.Client.ClientRequestFailedEventArgs"/> instance containing the error.</param>
        private void OnGetEncoderStatusFailed(object sender, ClientRequestFailedEventArgs args)
        {
            // The restart is marshalled to the dispatcher because the DispatcherTimer belongs to
            // the UI thread. It only runs while polling is still enabled, so a StopFetch issued
            // during the request is not undone.
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (timer != null && isEnabled)
                {
                    timer.Start();
                }
            });

            // Listeners receive the exception in place of an encoder, and polling continues.
            this.OnFetchCompleted(new DataEventArgs<Encoder>(args.Exception));
        }

        #endregion
    }
}
