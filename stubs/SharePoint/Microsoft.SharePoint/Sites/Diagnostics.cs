// Stand-in for Microsoft.SharePoint.Administration.SPDiagnosticsService (SharePoint 2010 server object model):
// the trace log (ULS) is the process's standard error.
namespace Microsoft.SharePoint.Administration
{
    using System;
    using System.Globalization;

    /// <summary>Severity of a trace entry.</summary>
    public enum TraceSeverity
    {
        /// <summary>Unexpected.</summary>
        Unexpected = 10
    }

    /// <summary>Severity of an event log entry.</summary>
    public enum EventSeverity
    {
        /// <summary>Error.</summary>
        Error = 40
    }

    /// <summary>A category of trace entries.</summary>
    public class SPDiagnosticsCategory
    {
        /// <summary>Initializes a new instance of the <see cref="SPDiagnosticsCategory"/> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="traceDefault">The default trace severity (not kept).</param>
        /// <param name="eventDefault">The default event severity (not kept).</param>
        public SPDiagnosticsCategory(string name, TraceSeverity traceDefault, EventSeverity eventDefault)
        {
            this.Name = name;
        }

        /// <summary>Gets the name.</summary>
        public string Name { get; private set; }
    }

    /// <summary>Writes the trace log.</summary>
    public class SPDiagnosticsService
    {
        private static readonly SPDiagnosticsService LocalService = new SPDiagnosticsService();

        /// <summary>Gets the service of this server.</summary>
        public static SPDiagnosticsService Local
        {
            get { return LocalService; }
        }

        /// <summary>Writes a trace entry.</summary>
        /// <param name="id">The entry id.</param>
        /// <param name="category">The category.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="output">The message, a format string of the data (else the data follow it).</param>
        /// <param name="data">The format arguments.</param>
        public void WriteTrace(uint id, SPDiagnosticsCategory category, TraceSeverity severity, string output, params object[] data)
        {
            string message = output;
            if (data != null && data.Length > 0)
            {
                try
                {
                    message = string.Format(CultureInfo.InvariantCulture, output ?? string.Empty, data);
                }
                catch (FormatException)
                {
                    message = output + " " + string.Join(" ", data);
                }
            }

            Console.Error.WriteLine(
                "{0:u}\t{1}\t{2}\t{3}\t{4}",
                DateTime.UtcNow,
                category.Name,
                severity,
                id,
                message);
        }
    }
}
