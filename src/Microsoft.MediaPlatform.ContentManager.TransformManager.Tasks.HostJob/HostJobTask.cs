/*
 * Reads a content message that describes a media asset, copies the asset's files with xcopy into a
 * folder named after the asset under the job's output folder, and then reports the asset to an
 * assets management service over WCF. The task is set up in one of two ways. The file-name
 * constructor is given the message file and service address directly. Initialize, called by the
 * host, reads the service address from manifest properties and loads the message from the
 * manifest's ref elements. Start runs only after either path has finished. An "RC" asset is copied
 * as a whole folder and reported as one content entry; any other type is copied one
 * target-platform folder per file and reported with one entry per file.
 */
namespace Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.Principal;
    using System.ServiceModel;
    using Microsoft.MediaPlatform.ContentManager.Common;
    using Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.Models;
    using Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.SharepointCallback;
    using Microsoft.Web.Media.TransformManager;

       public class HostJobTask : ITask, IDisposable
    {
        #region fields

        /// <summary>
        /// Set only at the end of the file-name constructor or Initialize; Start throws while it is
        /// false.
        /// </summary>
        private bool initialized = false;

        private ILogger transformLogger;

        private IJobMetadata transformMetadata;

        private ITaskStatus transformTaskStatus;

        private ContentMessage message;

        private string urlPattern;

        /// <summary>
        /// Endpoint address used by GetProxy. It comes from the constructor or from the
        /// AssetsManagementService manifest property, after environment variables are expanded.
        /// </summary>
        private string callback;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Leaves the task uninitialized, so Initialize must run before Start.
        /// </summary>
        public HostJobTask()
        {
        }

        /// <summary>
        /// This path never sets transformTaskStatus, and the message comes straight from fileName
        /// instead of from the manifest.
        /// </summary>
        public HostJobTask(string fileName, ILogger logger,
                           IJobMetadata metadataClass, string callback)
        {
            this.callback = callback;

            transformLogger = logger;
            transformMetadata = metadataClass;

            message = SerializerHelper.Deserialize<ContentMessage>(fileName);

            // The comparison is exact and untrimmed: "FI" gets a fresh GUID id, while " FI" or
            // "fi" keeps the id from the file.
            if (message.AssetType.Equals("FI"))
            {
                message.AssetID = Guid.NewGuid().ToString();
            }

            this.initialized = true;
        }
        #endregion

        #region Public Methods and Operators

        public void Initialize(ITaskStatus status, IJobMetadata metadata, ILogger logger)
        {
            if (status == null)
            {
                throw new ArgumentNullException("status");
            }
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            // These must be assigned first, because SetMessageParameters reads transformMetadata
            // and writes to transformLogger.
            transformTaskStatus = status;
            transformMetadata = metadata;
            transformLogger = logger;

            this.SetMessageParameters();

            // With no ref elements, message stays the empty ContentMessage from
            // SetMessageParameters; with several, the last one wins.
            DeserializeMessage();

            // This runs after deserialization so that the generated id is not overwritten. The
            // copy folder and the reported URIs both use this id.
            if (message.AssetType.Equals("FI"))
            {
                message.AssetID = Guid.NewGuid().ToString();
            }
            this.initialized = true;
        }

        /// <summary>
        /// Copying comes before the service call, so a failed copy throws IOException and the
        /// service is never told about the asset.
        /// </summary>
        public void Start()
        {
            if (!this.initialized)
            {   
                throw new TypeInitializationException(
                    "Microsoft.MediaPlatform.ContentManager.TransformManager.Tasks.HostJob", null);
            }

            transformLogger.WriteLine(
        LogLevel.Info,
        "Start Copy...");

            CopyFiles();

            transformLogger.WriteLine(
        LogLevel.Info,
        "Calling service...");

            // The type is trimmed here, so " RC " still selects the single-content form; every
            // other value builds one entry per file.
            Asset asset = this.message.AssetType.Trim().Equals("RC") ? CreateRCMessage() : CreateFIMessage();

            CallSPCallback(asset);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Builds a client with a basic HTTP binding and NTLM transport credentials, without
        /// message security. The method is virtual, so a subclass can supply a different client. It
        /// returns null when the client has no ClientCredentials.
        /// </summary>
        public virtual AssetsManagementServiceClient GetProxy()
        {
            var binding = new BasicHttpBinding();
            binding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;

            // callback must hold an absolute URI at this point.
            var endpoint = new EndpointAddress(callback);

            var proxy = new AssetsManagementServiceClient(binding, endpoint);

            if (proxy.ClientCredentials != null)
            {
                // Lets the service impersonate the calling Windows identity.
                proxy.ClientCredentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
                // Mono's HTTP channel takes Ntlm credentials only for a named user: the current one, as Windows does.
                proxy.ClientCredentials.UserName.UserName = WindowsIdentity.GetCurrent().Name;
                return proxy;
            }

            return null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs xcopy.exe directly, without a shell or a window and without redirected streams. It
        /// blocks with no timeout until xcopy ends, and reports success only for exit code 0.
        /// </summary>
        private static bool ProcessXCopy(string arguments)
        {
            using (var p = new Process())
            {
                var info = new ProcessStartInfo
                {
                    FileName = "xcopy.exe",
                    RedirectStandardError = false,
                    RedirectStandardOutput = false,
                    RedirectStandardInput = false,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = arguments
                };

                p.EnableRaisingEvents = true;
                p.StartInfo = info;
                p.Start();
                p.WaitForExit();

                bool result = p.ExitCode == 0;

                if (!p.HasExited)
                {
                    p.Kill();
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// Removes any embedded double quotes before wrapping the value, so a value cannot end the
        /// quoted argument early. For example, C:\a"b becomes "C:\ab".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + value.Replace("\"", string.Empty) + "\"";
        }

        /// <summary>
        /// The using block closes the client after the single Update call. Service faults propagate
        /// out of Start.
        /// </summary>
        private void CallSPCallback(Asset asset)
        {
            using (var client = GetProxy())
            {
                client.Update(asset);
            }
        }

        /// <summary>
        /// Discards the current message, then reads two properties in the Cms namespace. Each value
        /// gets environment-variable expansion; for example, %TEMP%\x becomes the expanded path.
        /// </summary>
        private void SetMessageParameters()
        {
            message = new ContentMessage();

            IManifestProperty prop = this.transformMetadata.GetProperty(CmsNamespaces.Cms + "URLPattern");

            if (prop != null)
            {
                this.urlPattern = prop.Value;

                if (!string.IsNullOrEmpty(this.urlPattern))
                {
                    this.urlPattern = Environment.ExpandEnvironmentVariables(this.urlPattern);
                    transformLogger.WriteLine(
                    LogLevel.Info,
                    "URL Pattern: " + this.urlPattern);
                }
            }

            prop = this.transformMetadata.GetProperty(CmsNamespaces.Cms + "AssetsManagementService");

            // If the property is missing, callback keeps its earlier value and the method stops
            // here.
            if (prop == null)
            {
                return;
            }

            this.callback = prop.Value;

            if (!string.IsNullOrEmpty(this.callback))
            {
                this.callback = Environment.ExpandEnvironmentVariables(this.callback);
                transformLogger.WriteLine(
                LogLevel.Info,
                "Assets Management Service: " + this.callback);
            }
 
        }

        /// <summary>
        /// /E copies subfolders, including empty ones; /Y overwrites without prompting; /I treats a
        /// missing destination as a folder. For RC with SourcePath S, output folder O and id 42,
        /// the arguments are "S\*" "O\42" /E /Y /I.
        /// </summary>
        private void CopyFiles()
        {
            string args;

            if (message.AssetType.Trim().Equals("RC"))
            {
                transformLogger.WriteLine(
                    LogLevel.Info,
                    "Copying CSM File...");

                args = QuoteArgument(Path.Combine(message.SourcePath, "*")) + " " + QuoteArgument(Path.Combine(transformMetadata.OutputFolder, message.AssetID)) + " /E /Y /I";
                transformLogger.WriteLine(LogLevel.Info, "Arguments: " + args);

                    if (!ProcessXCopy(args))
                    {
                    transformLogger.WriteLine(
                    LogLevel.Info,
                    "Error on Copy ");
                    // The failure is logged at Info level before it is thrown.
                    throw new IOException("Error on Copy " + args);

                    
                }
            }
            else
            {

                transformLogger.WriteLine(
                                LogLevel.Info,
                                "Copying Files Imports...");

                // Each file copies S\Platform\* to O\42\Platform. Files that share a platform copy
                // the same folder again. The first failure stops the loop, and earlier copies stay
                // in place.
                foreach (EncodeFile file in message.FileList)
                {
                    transformLogger.WriteLine(
                    LogLevel.Info,
                    "Copying: " + file.FileName);

                    args = QuoteArgument(Path.Combine(
                        message.SourcePath, file.TargetPlatform, "*")) + 
                        " " + QuoteArgument(Path.Combine(transformMetadata.OutputFolder, message.AssetID, file.TargetPlatform)) + " /E /Y /I";

                    transformLogger.WriteLine(LogLevel.Info, "Arguments: " + args);

                    if (!ProcessXCopy(args))
                    {
                        transformLogger.WriteLine(
                        LogLevel.Info,
                        "Error on Copy ");
                        throw new IOException("Error on Copy " + args);
                    }
                }
            }
        }

        private void DeserializeMessage()
        {
            transformLogger.WriteLine(
                LogLevel.Info,
                "Deserializing...");

            // Finds ref elements at any depth whose namespace matches the manifest root's. The
            // cast yields null when src is absent.
            var referenceElements = transformMetadata.Manifest.Descendants(transformMetadata.Manifest.Root.Name.Namespace + "ref");

            foreach (var referenceElement in referenceElements)
            {
                var source = (string)referenceElement.Attribute("src");
                message =
                    SerializerHelper.Deserialize<ContentMessage>(source);
            }
        }

        /// <summary>
        /// Builds one Content per file, in FileList order, in an array sized by Count(). ProjectUri
        /// must be non-null for ToString.
        /// </summary>
        private SharepointCallback.Asset CreateFIMessage()
        {
            var asset =
                new SharepointCallback.Asset()
                    {
                        AssetName =
                            message.AssetName,
                        ProjectUri =
                            message.ProjectUri.ToString(),
                        AssetId = message.AssetID,
                        Contents =
                            new SharepointCallback.
                            Content[message.FileList.Count()]
                    };

            int i = 0;

            foreach (EncodeFile file in message.FileList)
            {
                transformLogger.WriteLine(
                    LogLevel.Info,
                    "Prefix: " + message.Prefix);
                transformLogger.WriteLine(
                    LogLevel.Info,
                    "Asset ID: " + asset.AssetId);
                transformLogger.WriteLine(
                    LogLevel.Info,
                    "Targeted Platform: " + file.TargetPlatform);
                transformLogger.WriteLine(
                    LogLevel.Info,
                    "FileName: " + file.FileName);

                // The path is combined and then its backslashes become slashes. With Prefix
                // "media", id "42", platform "PC" and file "a.mp4", the result is
                // "media/42/PC/a.mp4", which matches the folder layout CopyFiles writes.
                var content = new SharepointCallback.Content
                    {
                        AssetUri =
                            Path.Combine(
                                message.Prefix,
                                asset.AssetId,
                                file.TargetPlatform,
                                file.FileName).Replace("\\", "/"),
                        Duration = file.Duration,
                        TargetPlatform = file.TargetPlatform
                    };

                // Without a thumbnail, ThumbnailUri stays null. Otherwise it follows the same
                // layout, for example "media/42/PC/t.jpg".
                if (file.Thumbnail != null)
                {
                    content.ThumbnailUri =
                Path.Combine(
                    message.Prefix,
                    asset.AssetId,
                    file.TargetPlatform,
                    file.Thumbnail).Replace(
                    "\\",
                    "/");
                }

                asset.Contents[i] = content;
                i++;
            }

            return asset;
        }

        /// <summary>
        /// Uses only FileList[0], so an empty list throws. The URI leaves out the platform because
        /// the RC copy puts the source contents directly under the id folder, for example
        /// "media/42/a.ism". TargetPlatform is left unset.
        /// </summary>
        private SharepointCallback.Asset CreateRCMessage()
        {
            var asset =
                new SharepointCallback.Asset()
                {
                    AssetName =
                        message.AssetName,
                    ProjectUri =
                        message.ProjectUri.ToString(),
                    AssetId = message.AssetID,
                    Contents =
                        new SharepointCallback.
                        Content[1]
                };

            EncodeFile file = message.FileList[0];

            transformLogger.WriteLine(
                LogLevel.Info,
                "File..." + file.FileName);


            var content = new SharepointCallback.Content
            {
                AssetUri =
                    Path.Combine(
                        message.Prefix,
                        asset.AssetId,
                        file.FileName).Replace("\\", "/"),
                Duration = file.Duration
             };

            asset.Contents[0] = content;

            return asset;
        }
        #endregion
    }
}
