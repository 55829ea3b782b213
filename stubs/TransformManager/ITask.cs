// Stand-in for IIS Transform Manager's SDK (Microsoft.Web.Media.TransformManager.Sdk.dll): the task contract.
namespace Microsoft.Web.Media.TransformManager
{
    /// <summary>
    /// A task that Transform Manager runs as one step of a job.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Hands the task its status, the job's metadata and the job's log before it starts.
        /// </summary>
        void Initialize(ITaskStatus taskStatus, IJobMetadata jobMetadata, ILogger logger);

        /// <summary>
        /// Runs the task.
        /// </summary>
        void Start();
    }
}
