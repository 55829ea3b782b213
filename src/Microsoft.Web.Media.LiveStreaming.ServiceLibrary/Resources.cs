namespace Microsoft.Web.Media.LiveStreaming.ServiceLibrary
{
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default, in which case lookups follow the calling thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Every member is static. The suppression keeps the unused instance constructor from
        /// raising the uncalled-code warning.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use and then cached. The check takes no lock, so
                // concurrent first calls may each build a manager. Each one reads the same
                // resources, and the last assignment is the one kept.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the namespace-qualified name of the embedded
                    // resource. If the namespace or resource name changes and this string does
                    // not, no resources are found and every lookup throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Microsoft.Web.Media.LiveStreaming.ServiceLibrary.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // The field is static, so setting it changes the culture for every later lookup on
                // every thread, not only the caller's. Setting null restores the per-thread
                // behaviour.
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application not found..
        /// </summary>
        internal static string ApplicationNotFoundError
        {
            get
            {
                // GetString returns null rather than throwing when the key is absent, so each key
                // literal must match its resource name exactly.
                return ResourceManager.GetString("ApplicationNotFoundError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application pool not found..
        /// </summary>
        internal static string ApplicationPoolNotFound
        {
            get
            {
                return ResourceManager.GetString("ApplicationPoolNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot access WorkerProcess collection..
        /// </summary>
        internal static string CannotAccessWorkerProcessCollection
        {
            get
            {
                return ResourceManager.GetString("CannotAccessWorkerProcessCollection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot edit running publishing point. Set AutoStart to false and stop the publishing point before attempting an edit..
        /// </summary>
        internal static string CannotDeleteRunningPublishingPointError
        {
            get
            {
                return ResourceManager.GetString("CannotDeleteRunningPublishingPointError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot edit running publishing point. Set autostart to false and stop the publishing point before attempting an edit..
        /// </summary>
        internal static string CannotEditRunningPublishingPointError
        {
            get
            {
                return ResourceManager.GetString("CannotEditRunningPublishingPointError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot start Application pool..
        /// </summary>
        internal static string CannotStartAppPoolError
        {
            get
            {
                return ResourceManager.GetString("CannotStartAppPoolError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot start site..
        /// </summary>
        internal static string CannotStartSiteError
        {
            get
            {
                return ResourceManager.GetString("CannotStartSiteError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Publishing point with  same file name already exists..
        /// </summary>
        internal static string DuplicateFileNameError
        {
            get
            {
                return ResourceManager.GetString("DuplicateFileNameError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error starting application pool..
        /// </summary>
        internal static string ErrorStartingAppPool
        {
            get
            {
                return ResourceManager.GetString("ErrorStartingAppPool", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid command for current status..
        /// </summary>
        internal static string InvalidCommandForCurrentStatus
        {
            get
            {
                return ResourceManager.GetString("InvalidCommandForCurrentStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specified publishing point file does not exists..
        /// </summary>
        internal static string PublishingPointFileDoesNotExists
        {
            get
            {
                return ResourceManager.GetString("PublishingPointFileDoesNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;?xml version=&quot;1.0&quot; encoding=&quot;utf-8&quot;?&gt;
        ///&lt;smil xmlns=&quot;http://www.w3.org/2001/SMIL20/Language&quot;&gt;
        ///	&lt;head&gt;
        ///		&lt;meta name=&quot;title&quot; content=&quot;{0}&quot; /&gt;
        ///        &lt;meta name=&quot;publishing&quot; content=&quot;Fragments;Streams&quot; /&gt;
        ///        &lt;meta name=&quot;estimatedTime&quot; content=&quot;{1}&quot; /&gt;
        ///        &lt;meta name=&quot;lookaheadChunks&quot; content=&quot;{2}&quot; /&gt;
        ///        &lt;meta name=&quot;sourceType&quot; content=&quot;{3}&quot; /&gt;
        ///        &lt;meta name=&quot;manifestWindowLength&quot; content=&quot;{4}&quot; /&gt;
        ///        &lt;meta name=&quot;startOnFirstRequest&quot; conten [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string PublishingTemplate
        {
            get
            {
                // When filled with string.Format, every numbered placeholder in the template ({0}
                // for the title, {1} for the estimated time, and on past {4}) needs a matching
                // argument, or FormatException is thrown. Any literal brace in the text must be
                // doubled.
                return ResourceManager.GetString("PublishingTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Site not found..
        /// </summary>
        internal static string SiteNotFoundError
        {
            get
            {
                return ResourceManager.GetString("SiteNotFoundError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Specified publishing point does not exists..
        /// </summary>
        internal static string SpecifiedPublishingPointDoesNotExistsError
        {
            get
            {
                return ResourceManager.GetString("SpecifiedPublishingPointDoesNotExistsError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many worker processes with same PID. Cannot return the list of Input Streams..
        /// </summary>
        internal static string TooManyWorkerProcessesError
        {
            get
            {
                return ResourceManager.GetString("TooManyWorkerProcessesError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Worker process is not running corresponding to the application pool..
        /// </summary>
        internal static string WorkerProcessNotStartedError
        {
            get
            {
                return ResourceManager.GetString("WorkerProcessNotStartedError", resourceCulture);
            }
        }
    }
}
