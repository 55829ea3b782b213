/*
 * Writes timestamped, level-tagged lines to a log file opened in append mode, and mirrors audit,
 * warning, error and severe messages to the Windows event log under a fixed source name. The
 * constructor stores the threshold and file name, then OpenLog opens the writer. WriteLine filters
 * file output by that threshold, formats each line, and falls back to the event log when a file
 * write throws an IOException. Close and Dispose share one disposed flag, so the writer is closed
 * at most once and later WriteLine calls skip the file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using System.Security;

namespace LiveStreaming.Infrastructure
{
    /// <summary>
    /// Lower values are more important: a message goes to the file when its level is at or below
    /// the configured threshold, and Off turns file output off.
    /// </summary>
    public enum LogLevel
    {
        Off = 0,
        Audit,
        Severe,
        Error,
        Warning,
        Information,
        Verbose
    }

    public class Logger : IDisposable
    {
        /// <summary>
        /// The timestamp uses the invariant culture and four fractional-second digits, and its
        /// trailing space separates it from the level label.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.ffff ";
        private bool disposed;
        private StreamWriter logFile;
        private string logFileName;
        /// <summary>
        /// Information is the threshold a logger keeps when it is built through the private
        /// constructor.
        /// </summary>
        private LogLevel logLevel = LogLevel.Information;

        /// <summary>
        /// The file is opened here, so a level other than Off with a null or empty file name throws
        /// InvalidOperationException during construction.
        /// </summary>
        public Logger(string logFileName, LogLevel level)
        {
            if (logFile != null)
            {
                throw new NotSupportedException("LiveStreamingLogger already created");
            }
            this.logLevel = level;
            this.logFileName = logFileName;
            OpenLog();
        }

        private Logger()
        {
        }
        
        /// <summary>
        /// Gets or sets the LogFile.
        /// </summary>
        public StreamWriter LogFile
        {
            get { return logFile; }
            set { logFile = value; }
        }

        /// <summary>
        /// Gets or sets the LogFileName.
        /// </summary>
        public string LogFileName
        {
            get { return logFileName; }
            set { logFileName = value; }
        }

        /// <summary>
        /// Gets or sets the LogLevel.
        /// </summary>
        public LogLevel LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        /// <summary>
        /// Close log file
        /// </summary>
        public void Close()
        {
            if (logFile != null)
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Dispose LiveStreamingLogger
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each file line is timestamp, padded level label and message. For example, with threshold
        /// Warning an Error message is written and an Information message is skipped. Event log
        /// output depends only on the message level.
        /// </summary>
        public void WriteLine(LogLevel level, string value)
        {

            string valueToWrite = value;
            if (level == LogLevel.Audit)
            {
                // Audit messages are prefixed with the current Windows account name, and the
                // identity is disposed right after it is read.
                using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
                {
                    string name = currentIdentity != null ? currentIdentity.Name : string.Empty;
                    valueToWrite = name+" "+value;
                }
            }

            // write to file
            if (logLevel != LogLevel.Off && logFile != null)
            {
                // The console echo uses the message without the audit prefix and runs before the
                // level filter, whenever a file is open and logging is not Off.
                Console.WriteLine(value);
                if (logFile != null && level<=logLevel)
                {
                    try
                    {
                        logFile.WriteLine(DateTime.Now.ToString(DateTimeFormat,CultureInfo.InvariantCulture) +  Pad(level) + valueToWrite);
                        // Flushing after every line keeps the file current for other processes
                        // sharing it.
                        logFile.Flush();
                    }
                    catch (System.IO.IOException)
                    {
                        // After a failed file write, a warning naming the file goes to the event
                        // log. Information and Verbose messages are copied there too, since the
                        // switch below covers only Audit, Severe, Error and Warning.
                        string messageToWrite = string.Format(CultureInfo.CurrentCulture, Resources.WriteToLogFileFailed, logFileName, valueToWrite);
                        EventLog.WriteEntry("Live Smooth Streaming", messageToWrite, EventLogEntryType.Warning);
                        if (level >= LogLevel.Information)
                        {
                            // log to event log
                            EventLog.WriteEntry("Live Smooth Streaming", valueToWrite, EventLogEntryType.Information);
                        }
                    }
                }
            }

            // log to event log
            switch (level)
            {
                // This switch runs whatever the threshold is, even when logging is Off, and sends
                // no Information or Verbose messages.
                case LogLevel.Audit:
                    EventLog.WriteEntry("Live Smooth Streaming", valueToWrite, EventLogEntryType.SuccessAudit);
                    break;

                case LogLevel.Error:
                case LogLevel.Severe:
                    EventLog.WriteEntry("Live Smooth Streaming", valueToWrite, EventLogEntryType.Error);
                    break;

                case LogLevel.Warning:
                    EventLog.WriteEntry("Live Smooth Streaming", valueToWrite, EventLogEntryType.Warning);
                    break;

            }
        }

        /// <summary>
        /// Protected dispose.
        /// </summary>
        /// <param name="disposing">True if disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns repeated Dispose or Close calls into no-ops, and the writer
            // is closed only when disposing is true.
            if (!this.disposed)
            {
                if (disposing && logFile != null)
                {
                    logFile.Close();
                    logFile = null;
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Each known level maps to a 13-character label so that messages line up in one column,
        /// and any other value falls back to its name without padding.
        /// </summary>
        private static string Pad(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Off:
                    return " Off         ";
                case LogLevel.Audit:
                    return " Audit       ";
                case LogLevel.Severe:
                    return " Severe      ";
                case LogLevel.Error:
                    return " Error       ";
                case LogLevel.Warning:
                    return " Warning     ";
                case LogLevel.Information:
                    return " Information ";
                case LogLevel.Verbose:
                    return " Verbose     ";
                default:
                    return level.ToString();
            }
        }

        /// <summary>
        /// Open logfile
        /// </summary>
        private void OpenLog()
        {
            // Any writer that is already open is closed before it is replaced.
            if (logFile != null)
            {
                logFile.Close();
            }
            if (this.logLevel != LogLevel.Off)
            {
                if (string.IsNullOrEmpty(logFileName))
                {
                    throw new InvalidOperationException(Resources.NullLogFileName);
                }
                // Append mode keeps earlier entries, and FileShare.ReadWrite lets other processes
                // open the file while this writer holds it.
                logFile = new StreamWriter(new FileStream(logFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
            }
        }
    }
}
