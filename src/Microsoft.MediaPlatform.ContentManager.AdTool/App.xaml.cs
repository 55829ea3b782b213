using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;

namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private static void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Any failure here is swallowed, so reporting an error never raises a second unhandled
            // exception.
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // The message is placed inside a double-quoted JavaScript string, so double quotes
                // become single quotes and CRLF breaks become the \n escape to keep the evaluated
                // script valid.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                HtmlPage.Window.Eval(
                    "throw new Error(\"Unhandled Error in Silverlight Application " +
                    errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // url to the SP site
            var spSiteUrl = e.InitParams.ContainsKey("MS.SP.url") && null != e.InitParams["MS.SP.url"] ?
                e.InitParams["MS.SP.url"] : null;

            // load the main page
            this.RootVisual = new MainPage(spSiteUrl);
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // a try-catch to do the JavaScript invocation the Deployment's Dispatcher to avoid
            // crashing the browser.
            if (!Debugger.IsAttached)
            {
                // Marking it handled keeps the application running; with a debugger attached the
                // exception is left for the debugger.
                e.Handled = true;

                // Note: This is a modal dialog box so invoke it as a queued-up event
                // on the dispatcher to prevent the crash of the JavaScript engine if you
                // are holding a lock at this point
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
    }
}
