using System;

namespace PhotometryExport
{
    /// <summary>
    /// Carries one log line to event handlers; marked serializable so the arguments can cross a
    /// serialization boundary.
    /// </summary>
    [Serializable()]
    public class LogEventArgs : EventArgs
    {
        /// <summary>
        /// Determines the line to be added to the log.
        /// </summary>
        public string LogLine { get; set; }
    }
}
