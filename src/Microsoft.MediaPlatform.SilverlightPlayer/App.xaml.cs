/*
 * Sets up startup, exit and unhandled-exception handlers, then creates the root page from the
 * "Url" and "ThumbSource" host init parameters. When no debugger is attached, an unhandled
 * exception is marked handled so the app keeps running. The error is then queued on the dispatcher
 * and raised as a JavaScript Error in the hosting page.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;

namespace Microsoft.MediaPlatform.SilverlightPlayer
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += Application_Exit;
            this.UnhandledException += Application_UnhandledException;

            this.InitializeComponent();
        }

        static void Application_Exit(object sender, EventArgs e)
        {
        }

        private static void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // The text is placed inside a double-quoted JavaScript string, so double quotes
                // become single quotes and CRLF pairs become a literal \n escape.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

                // Any failure while building or evaluating the script is swallowed by the empty
                // catch below.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }

        private static void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism.
            if (!Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // The report runs later on the dispatcher, not inside the exception handler
                // itself.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            string url;
            string thumbSource;
            // TryGetValue leaves the variable null when the key is absent; MainPage then shows its
            // error box.
            e.InitParams.TryGetValue("Url", out url);
            e.InitParams.TryGetValue("ThumbSource", out thumbSource);
            this.RootVisual = new MainPage(url, thumbSource);
        }
    }
}
