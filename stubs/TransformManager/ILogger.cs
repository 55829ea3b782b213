// Stand-in for IIS Transform Manager's SDK (Microsoft.Web.Media.TransformManager.Sdk.dll): the job log.
namespace Microsoft.Web.Media.TransformManager
{
    /// <summary>
    /// The level of a line of the job log.
    /// </summary>
    public enum LogLevel
    {
        Error,
        Info
    }

    /// <summary>
    /// The job log a task writes to.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Writes a line to the job log.
        /// </summary>
        void WriteLine(LogLevel level, string message);
    }
}
