// Stand-in for Microsoft.SharePoint.Administration.SPDiagnosticsService (SharePoint 2010 server object model):
// the trace log (ULS) is the process's standard error.
namespace Microsoft.SharePoint.Administration
{
    using System;
    using System.Globalization;

    /// <summary>Severity of a trace entry.</summary>
    public enum TraceSeverity
    {
        /// <summary>No trace.</summary>
        None = 0,

        /// <summary>Verbose.</summary>
        Verbose = 100,

        /// <summary>Unexpected.</summary>
        Unexpected = 10,

        /// <summary>Monitorable.</summary>
        Monitorable = 15,

        /// <summary>High.</summary>
        High = 20,

        /// <summary>Medium.</summary>
        Medium = 50
    }

    /// <summary>Severity of an event log entry.</summary>
    public enum EventSeverity
    {
        /// <summary>No event.</summary>
        None = 0,

        /// <summary>Error.</summary>
        Error = 40,

        /// <summary>Warning.</summary>
        Warning = 50,

        /// <summary>Information.</summary>
        Information = 80
    }

    /// <summary>A category of trace entries.</summary>
    public class SPDiagnosticsCategory
    {
        /// <summary>Initializes a new instance of the <see cref="SPDiagnosticsCategory"/> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="traceDefault">The default trace severity.</param>
        /// <param name="eventDefault">The default event severity.</param>
        public SPDiagnosticsCategory(string name, TraceSeverity traceDefault, EventSeverity eventDefault)
        {
            this.Name = name;
            this.TraceSeverity = traceDefault;
            this.EventSeverity = eventDefault;
        }

        /// <summary>Gets the name.</summary>
        public string Name { get; private set; }

        /// <summary>Gets the default trace severity.</summary>
        public TraceSeverity TraceSeverity { get; private set; }

        /// <summary>Gets the default event severity.</summary>
        public EventSeverity EventSeverity { get; private set; }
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
                category == null ? string.Empty : category.Name,
                severity,
                id,
                message);
        }
    }
}
