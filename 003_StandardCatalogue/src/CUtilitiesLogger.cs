using System;
using Dial.Infrastructure.Logging;

namespace StandardCatalogue
{
  /// <summary>
  /// Logging class using DIAL's Logging Infrastructure
  /// </summary>
  public class CUtilitiesLogger : ILogger
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">Name of the logger</param>
    public CUtilitiesLogger(string name)
    {
      // The name is only stored. None of the methods here write it to the log.
      Name = name;
    }

    /// <summary>
    /// Name of the logger.
    /// </summary>
    public string Name { get; private set; }

    #region ILogger Methods

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debug(string msg)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debug(System.Exception exn)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debug(System.Exception exn, string msg)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debugf(string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debugf(System.Exception exn, string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debug(DebugVerbosity verbosity, string msg)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debug(DebugVerbosity verbosity, System.Exception exn)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debug(DebugVerbosity verbosity, System.Exception exn, string msg)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debugf(DebugVerbosity verbosity, string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a debug statement.
    /// </summary>
    public void Debugf(DebugVerbosity verbosity, System.Exception exn, string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a info statement.
    /// </summary>
    public void Info(string msg)
    {
    }

    /// <summary>
    /// Log a info statement.
    /// </summary>
    public void Infof(string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a warn statement.
    /// </summary>
    public void Warn(string msg)
    {
      // Only the unformatted Warn, Error and Fatal overloads reach the log file. Debug, Info and
      // all the f-suffixed overloads discard their input.
      CUtilities.WritePlugInErrorInformation(string.Empty, string.Empty, "Warning: " + msg);
    }

    /// <summary>
    /// Log a warn statement.
    /// </summary>
    public void Warnf(string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a warn statement.
    /// </summary>
    public void Warn(System.Exception exn, string msg)
    {
      // An exception with no TargetSite, such as one never thrown, leaves the method line empty.
      // Source and TargetSite fill the file and method lines.
      CUtilities.WritePlugInErrorInformation(exn.Source, Convert.ToString(exn.TargetSite), "Warning: " + msg + ": " + exn.Message);
    }

    /// <summary>
    /// Log a warn statement.
    /// </summary>
    public void Warnf(System.Exception exn, string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a error statement.
    /// </summary>
    public void Error(string msg)
    {
      // No file or method is known here, so both lines stay empty and no stack trace is written.
      CUtilities.WritePlugInErrorInformation(string.Empty, string.Empty, "Error: " + msg);
    }

    /// <summary>
    /// Log a error statement.
    /// </summary>
    public void Error(System.Exception exn)
    {
      // The level prefixes the message, for example "Error: " + exn.Message. The stack trace is
      // not written.
      CUtilities.WritePlugInErrorInformation(exn.Source, Convert.ToString(exn.TargetSite), "Error: " + exn.Message);
    }

    /// <summary>
    /// Log a error statement.
    /// </summary>
    public void Error(System.Exception exn, string msg)
    {
      // Example: msg "Load" with exception message "x" gives "Error: Load: x".
      CUtilities.WritePlugInErrorInformation(exn.Source, Convert.ToString(exn.TargetSite), "Error: " + msg + ": " + exn.Message);
    }

    /// <summary>
    /// Log a error statement.
    /// </summary>
    public void Errorf(string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a error statement.
    /// </summary>
    public void Errorf(System.Exception exn, string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a fatal statement.
    /// </summary>
    public void Fatal(string msg)
    {
      // Same layout as Error, with the prefix "Fatal error: ".
      CUtilities.WritePlugInErrorInformation(string.Empty, string.Empty, "Fatal error: " + msg);
    }

    /// <summary>
    /// Log a fatal statement.
    /// </summary>
    public void Fatal(System.Exception exn)
    {
      CUtilities.WritePlugInErrorInformation(exn.Source, Convert.ToString(exn.TargetSite), "Fatal error: " + exn.Message);
    }

    /// <summary>
    /// Log a fatal statement.
    /// </summary>
    public void Fatal(System.Exception exn, string msg)
    {
      CUtilities.WritePlugInErrorInformation(exn.Source, Convert.ToString(exn.TargetSite), "Fatal error: " + msg + ": " + exn.Message);
    }

    /// <summary>
    /// Log a fatal statement.
    /// </summary>
    public void Fatalf(string format, params object[] items)
    {
    }

    /// <summary>
    /// Log a fatal statement.
    /// </summary>
    public void Fatalf(System.Exception exn, string format, params object[] items)
    {
    }

    #endregion // ILogger Methods
  }
}
