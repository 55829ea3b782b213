// Stand-in for IIS Transform Manager's SDK (Microsoft.Web.Media.TransformManager.Sdk.dll): a job's metadata.
namespace Microsoft.Web.Media.TransformManager
{
    using System.Xml.Linq;

    /// <summary>
    /// What a task knows of its job: the job manifest, its properties and its output folder.
    /// </summary>
    public interface IJobMetadata
    {
        /// <summary>
        /// Gets the job manifest.
        /// </summary>
        XDocument Manifest { get; }

        /// <summary>
        /// Gets the folder the job's output is written to.
        /// </summary>
        string OutputFolder { get; }

        /// <summary>
        /// Gets a property of the job, or null when the job does not have it.
        /// </summary>
        IManifestProperty GetProperty(XName name);
    }

    /// <summary>
    /// A property of a job manifest.
    /// </summary>
    public interface IManifestProperty
    {
        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        string Value { get; }
    }

    /// <summary>
    /// The status of a running task as Transform Manager tracks it.
    /// </summary>
    public interface ITaskStatus
    {
    }
}
