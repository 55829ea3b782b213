/*
 * Drives a setup wizard whose pages each collect one group of package settings and then saves them
 * as an XML file beside the program. The constructor gives a WizardNavigator the tab control,
 * handlers for three pages, required-field validators for seven pages and Finish as its OnFinish
 * handler. The page handlers run on Next or Enter events: leaving Credentials shows or hides the
 * optional pages, leaving Transform Manager rewrites host and folder fields in place, and entering
 * Finish fills a summary. Finish then has ReadSettings copy every field into one PackageSettings
 * tree and serializes that tree to SettingsPath.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Microsoft.MediaPlatform.ContentManager.SetupWizard.Serialization;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// Provides the logic for the wizard's window: one page per group of package settings.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The name of the package settings file written beside the program.
        /// </summary>
        public const string SettingsFileName = "PackageSettings.xml";

        /// <summary>
        /// Initializes a new instance of the MainWindow class.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();

            // The navigator writes page titles through the header's label, so the header has to be
            // built by InitializeComponent before this line.
            this.navigator.TitleLabel = this.header.VariableTextLabel;
            // Only these three pages get a handler; every other page, Site Templates included, has
            // none here.
            this.navigator.Events = new Dictionary<TabItem, WizardNavigator.NavigatorEventHandler>
            {
                { this.tabCredentials, this.CredentialsEvent },
                { this.tabTransformManager, this.TransformManagerEvent },
                { this.tabFinish, this.FinishEvent }
            };

            // Each validator lists the fields of one page with the message for an empty field; the
            // navigator matches a validator to its page through the Validators map below.
            WpfValidator credentials = new WpfValidator();
            credentials.AddRequired(this.txtDomain, "The domain is required.");
            credentials.AddRequired(this.txtUsername, "The username is required.");
            credentials.AddRequired(this.pwdPassword, "The password is required.");
            credentials.AddRequired(this.txtSiteUrl, "The site collection URL is required.");

            WpfValidator siteTemplates = new WpfValidator();
            siteTemplates.AddRequired(this.txtRootSiteUrl, "The root site URL is required.");
            siteTemplates.AddRequired(this.txtRootSiteName, "The root site name is required.");
            siteTemplates.AddRequired(this.txtProjectSiteUrl, "The project site URL is required.");
            siteTemplates.AddRequired(this.txtProjectSiteName, "The project site name is required.");

            WpfValidator transformManager = new WpfValidator();
            transformManager.AddRequired(this.txtEncoderHostName, "The encoder host name is required.");
            transformManager.AddRequired(this.txtOriginHostName, "The origin host name is required.");
            transformManager.AddRequired(this.txtOriginUrlPrefix, "The origin URL prefix is required.");
            transformManager.AddRequired(this.txtOriginHostingFolder, "The origin hosting folder is required.");

            // The RCE name field is not required; only its URL is.
            WpfValidator rce = new WpfValidator();
            rce.AddRequired(this.txtRceUrl, "The RCE URL is required.");

            WpfValidator adInsertion = new WpfValidator();
            adInsertion.AddRequired(this.txtAdToolServiceUrl, "The Ad Tool service URL is required.");

            WpfValidator liveBroadcasting = new WpfValidator();
            liveBroadcasting.AddRequired(this.txtEncoderAutomationUrl, "The encoder automation service URL is required.");
            liveBroadcasting.AddRequired(this.txtEncoderManagerUrl, "The encoder manager service URL is required.");
            liveBroadcasting.AddRequired(this.txtLiveStreamingUrl, "The live streaming service URL is required.");
            liveBroadcasting.AddRequired(this.txtEncoderStatusUrl, "The encoder status service URL is required.");
            liveBroadcasting.AddRequired(this.txtPublishingPointsUrl, "The publishing points service URL is required.");

            // The FTP password is required here, and Finish writes it to the settings file in the
            // ScheduleExport FTPServer entry.
            WpfValidator scheduleExport = new WpfValidator();
            scheduleExport.AddRequired(this.txtFtpAddress, "The FTP server address is required.");
            scheduleExport.AddRequired(this.txtFtpUsername, "The FTP username is required.");
            scheduleExport.AddRequired(this.pwdFtpPassword, "The FTP password is required.");

            // Seven pages have validators; the Finish page has none, so nothing on it can hold the
            // user back.
            this.navigator.Validators = new Dictionary<TabItem, WpfValidator>
            {
                { this.tabCredentials, credentials },
                { this.tabSiteTemplates, siteTemplates },
                { this.tabTransformManager, transformManager },
                { this.tabRce, rce },
                { this.tabAdInsertion, adInsertion },
                { this.tabLiveBroadcasting, liveBroadcasting },
                { this.tabScheduleExport, scheduleExport }
            };

            // Finish runs only through this subscription; nothing else in this class calls it.
            this.navigator.OnFinish += this.Finish;
            // The tab control is assigned last, once Events, Validators and OnFinish are all in
            // place.
            this.navigator.NavigationTabControl = this.tabs;
        }

        /// <summary>
        /// Gets the full path of the package settings file.
        /// </summary>
        private static string SettingsPath
        {
            get
            {
                // BaseDirectory is the program's folder, not the current directory. A wizard
                // started from folder X with another working folder still reads and writes
                // X\PackageSettings.xml.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingsFileName);
            }
        }

        /// <summary>
        /// Skips the pages whose Install box is off.
        /// </summary>
        /// <param name="sender">The navigator.</param>
        /// <param name="eventType">The navigator event.</param>
        /// <returns>True if the navigation can proceed.</returns>
        private bool CredentialsEvent(object sender, NavigatorEventType eventType)
        {
            // Enter events pass straight through; the visibility work runs only when the user
            // leaves this page forward.
            if (eventType != NavigatorEventType.Next)
            {
                return true;
            }

            // The four optional pages are recomputed on every Next from this page, so unticking a
            // box and pressing Next again hides its page. The handler always returns true, so it
            // never keeps the user on the page.
            this.tabRce.SetTabVisibility(ToVisibility(this.chkInstallRce));
            this.tabAdInsertion.SetTabVisibility(ToVisibility(this.chkInstallAdInsertion));
            this.tabLiveBroadcasting.SetTabVisibility(ToVisibility(this.chkInstallLiveBroadcasting));
            this.tabScheduleExport.SetTabVisibility(ToVisibility(this.chkInstallScheduleExport));
            return true;
        }

        /// <summary>
        /// Turns the host names into bare names and the shared folders into UNC paths.
        /// </summary>
        /// <param name="sender">The navigator.</param>
        /// <param name="eventType">The navigator event.</param>
        /// <returns>True if the navigation can proceed.</returns>
        private bool TransformManagerEvent(object sender, NavigatorEventType eventType)
        {
            if (eventType != NavigatorEventType.Next)
            {
                return true;
            }

            // The cleaned values are written back into the text boxes, so the user sees them and
            // ReadSettings later reads the changed text rather than what was typed.
            this.txtEncoderHostName.Text = this.txtEncoderHostName.Text.StripHttp();
            this.txtOriginHostName.Text = this.txtOriginHostName.Text.StripHttp();
            // The watch folders are rewritten here even though the Transform Manager validator
            // does not require them; of these four only the origin hosting folder is required.
            foreach (TextBox folder in new[] { this.txtWatchFolderFile, this.txtWatchFolderHosting, this.txtWatchFolderRce, this.txtOriginHostingFolder })
            {
                // Empty folders are left empty, so an optional folder the user skipped is not
                // turned into a non-empty value by EnsureDoubleBar.
                if (folder.Text.Length > 0)
                {
                    folder.Text = folder.Text.EnsureDoubleBar();
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the summary of what will be installed on the last page.
        /// </summary>
        /// <param name="sender">The navigator.</param>
        /// <param name="eventType">The navigator event.</param>
        /// <returns>Always true.</returns>
        private bool FinishEvent(object sender, NavigatorEventType eventType)
        {
            if (eventType == NavigatorEventType.Enter)
            {
                // Index 0 is the line break and indexes 1 to 8 are the values in order, so each
                // field lands on its own line. It runs on every Enter, so going back, changing
                // fields and returning refreshes the summary.
                this.txtSummary.Text = string.Format(
                    CultureInfo.InvariantCulture,
                    "Web application: {1}{0}Site collection: {2}{0}Uninstall only: {3}{0}RCE: {4}{0}Ad insertion: {5}{0}Live broadcasting: {6}{0}Schedule export: {7}{0}{0}Finish writes {8}",
                    Environment.NewLine,
                    this.txtSiteUrl.Text.GetWebApplication(),
                    this.txtSiteUrl.Text.GetSiteCollection(),
                    this.chkUninstallOnly.IsChecked.ToYesOrNo(),
                    this.chkInstallRce.IsChecked.ToYesOrNo(),
                    this.chkInstallAdInsertion.IsChecked.ToYesOrNo(),
                    this.chkInstallLiveBroadcasting.IsChecked.ToYesOrNo(),
                    this.chkInstallScheduleExport.IsChecked.ToYesOrNo(),
                    SettingsPath);
            }

            return true;
        }

        /// <summary>
        /// Writes the package settings file from the fields.
        /// </summary>
        /// <param name="sender">The navigator.</param>
        /// <param name="e">The event arguments.</param>
        private void Finish(object sender, EventArgs e)
        {
            // File.Create replaces any existing settings file, so each Finish overwrites the
            // previous output. The file is created before ReadSettings runs, so an exception while
            // reading the fields leaves an empty or partial file.
            using (FileStream stream = File.Create(SettingsPath))
            {
                // Serializing inside the using block makes sure the stream is flushed and closed
                // before the message box reports the path.
                new XmlSerializer(typeof(PackageSettings)).Serialize(stream, this.ReadSettings());
            }

            // The message names the full path from SettingsPath, the same one the Finish page
            // summary shows.
            MessageBox.Show("The settings were written to " + SettingsPath);
        }

        /// <summary>
        /// Fills the package settings from the fields.
        /// </summary>
        /// <returns>The package settings.</returns>
        private PackageSettings ReadSettings()
        {
            // Read once and copied into every nested parameter object that has an UninstallOnly
            // flag, so they cannot disagree. LiveBroadcasting itself has no such flag; it takes
            // UninstallDashboard from its own box, while its services get this value.
            bool uninstallOnly = IsOn(this.chkUninstallOnly);

            // WebApplication and SiteCollection both come from the one site URL field, split by
            // GetWebApplication and GetSiteCollection. Both passwords go through CDataXml before
            // serialization; other text is copied as typed.
            return new PackageSettings
            {
                UninstallOnly = uninstallOnly,
                Debug = IsOn(this.chkDebug),
                Domain = this.txtDomain.Text,
                Username = this.txtUsername.Text,
                Password = this.pwdPassword.Password.CDataXml(),
                EditHostFile = IsOn(this.chkEditHostFile),
                WebApplication = new SiteCollectionParams { Url = this.txtSiteUrl.Text.GetWebApplication() },
                SiteCollection = new SiteCollectionParams { Url = this.txtSiteUrl.Text.GetSiteCollection() },
                Installer = new InstallerParams
                {
                    SiteTemplate = new SiteTemplateParams
                    {
                        UninstallOnly = uninstallOnly,
                        Overwrite = IsOn(this.chkOverwrite),
                        InstallConferenceSite = IsOn(this.chkInstallConferenceSite),
                        RootSite = Site(this.chkRootSiteCreateEmpty, this.txtRootSiteUrl, this.txtRootSiteName, this.txtRootSiteDescription),
                        ProjectSite = Site(this.chkProjectSiteCreateEmpty, this.txtProjectSiteUrl, this.txtProjectSiteName, this.txtProjectSiteDescription),
                        ConferenceSite = Site(this.chkConferenceSiteCreateEmpty, this.txtConferenceSiteUrl, this.txtConferenceSiteName, this.txtConferenceSiteDescription)
                    },
                    TransformManagerTasks = new TransformManagerTasksParams
                    {
                        SharePoint = new SharePointParams { UninstallOnly = uninstallOnly, InstallAssetService = IsOn(this.chkInstallAssetService) },
                        Encoder = new EncoderParams
                        {
                            UninstallOnly = uninstallOnly,
                            Configure = IsOn(this.chkEncoderConfigure),
                            HostName = this.txtEncoderHostName.Text,
                            Temp = this.txtEncoderTemp.Text,
                            TargetedPlatformsGUIDs = new TargetedPlatformsGUIDsParams { SmoothStreaming = this.txtSmoothStreamingGuid.Text, File = this.txtTargetedPlatformsFile.Text },
                            WatchFolders = new WatchFoldersParams { File = this.txtWatchFolderFile.Text, Hosting = this.txtWatchFolderHosting.Text, RCE = this.txtWatchFolderRce.Text },
                            RCE = new RCEWatchFolderParams { SetMagicFolder = IsOn(this.chkSetMagicFolder), UnsetMagicFolder = IsOn(this.chkUnsetMagicFolder), CreateFolder = IsOn(this.chkCreateRceFolder) }
                        },
                        Origin = new OriginParams
                        {
                            UninstallOnly = uninstallOnly,
                            CreateHostingFolder = IsOn(this.chkCreateHostingFolder),
                            HostName = this.txtOriginHostName.Text,
                            UrlPrefix = this.txtOriginUrlPrefix.Text,
                            HostingFolder = this.txtOriginHostingFolder.Text
                        }
                    },
                    RCE = new RCEParams { UninstallOnly = uninstallOnly, Install = IsOn(this.chkInstallRce), Name = this.txtRceName.Text, Url = this.txtRceUrl.Text },
                    AdInsertion = new AdInsertionParams
                    {
                        UninstallOnly = uninstallOnly,
                        InstallDashboard = IsOn(this.chkInstallAdInsertion),
                        AdToolService = Service(uninstallOnly, this.chkInstallAdToolService, this.txtAdToolServiceName, this.txtAdToolServiceUrl)
                    },
                    LiveBroadcasting = new LiveBroadcastingParams
                    {
                        UninstallDashboard = IsOn(this.chkUninstallDashboard),
                        InstallDashboard = IsOn(this.chkInstallLiveBroadcasting),
                        EncoderAutomationService = Service(uninstallOnly, this.chkInstallEncoderAutomation, this.txtEncoderAutomationName, this.txtEncoderAutomationUrl),
                        EncoderManagerService = new EncoderManagerServiceParams
                        {
                            UninstallOnly = uninstallOnly,
                            Install = IsOn(this.chkInstallEncoderManager),
                            Name = this.txtEncoderManagerName.Text,
                            Url = this.txtEncoderManagerUrl.Text,
                            Archive = this.txtEncoderManagerArchive.Text
                        },
                        LiveStreamingService = Service(uninstallOnly, this.chkInstallLiveStreaming, this.txtLiveStreamingName, this.txtLiveStreamingUrl),
                        EncoderStatusService = Service(uninstallOnly, this.chkInstallEncoderStatus, this.txtEncoderStatusName, this.txtEncoderStatusUrl),
                        PublishingPoints = Service(uninstallOnly, this.chkInstallPublishingPoints, this.txtPublishingPointsName, this.txtPublishingPointsUrl)
                    },
                    ScheduleExport = new ScheduleExportParams
                    {
                        UninstallOnly = uninstallOnly,
                        Install = IsOn(this.chkInstallScheduleExport),
                        FTPServer = new FtpServerParams { Address = this.txtFtpAddress.Text, Username = this.txtFtpUsername.Text, Password = this.pwdFtpPassword.Password.CDataXml() }
                    }
                }
            };
        }

        /// <summary>
        /// Reads a site's parameters from its fields.
        /// </summary>
        /// <param name="createEmpty">The Create empty box.</param>
        /// <param name="url">The URL field.</param>
        /// <param name="name">The name field.</param>
        /// <param name="description">The description field.</param>
        /// <returns>The site parameters.</returns>
        private static SiteParams Site(CheckBox createEmpty, TextBox url, TextBox name, TextBox description)
        {
            // Root, project and conference sites all share this mapping: one Create empty box and
            // three text fields per site.
            return new SiteParams { CreateEmpty = IsOn(createEmpty), Url = url.Text, Name = name.Text, Description = description.Text };
        }

        /// <summary>
        /// Reads a service's parameters from its fields.
        /// </summary>
        /// <param name="uninstallOnly">Whether the package should only be uninstalled.</param>
        /// <param name="install">The Install box.</param>
        /// <param name="name">The name field.</param>
        /// <param name="url">The URL field.</param>
        /// <returns>The service parameters.</returns>
        private static ServiceParams Service(bool uninstallOnly, CheckBox install, TextBox name, TextBox url)
        {
            // The encoder manager service is built inline instead because it also carries an
            // Archive field; the Ad Tool service and the other live broadcasting services use this
            // helper.
            return new ServiceParams { UninstallOnly = uninstallOnly, Install = IsOn(install), Name = name.Text, Url = url.Text };
        }

        /// <summary>
        /// Tells whether a check box is checked.
        /// </summary>
        /// <param name="box">The check box.</param>
        /// <returns>True if checked.</returns>
        private static bool IsOn(CheckBox box)
        {
            // IsChecked is a nullable bool; comparing with true turns both unchecked (false) and
            // indeterminate (null) into false.
            return box.IsChecked == true;
        }

        /// <summary>
        /// Shows a page when its Install box is checked, and hides it otherwise.
        /// </summary>
        /// <param name="install">The Install box.</param>
        /// <returns>The visibility of the page.</returns>
        private static Visibility ToVisibility(CheckBox install)
        {
            // Hidden, unlike Collapsed, keeps the element's layout space in WPF; an indeterminate
            // box counts as off and hides the page.
            return IsOn(install) ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
