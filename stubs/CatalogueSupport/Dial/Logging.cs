// Stand-in for the logging interface (Dial.Infrastructure.Logging) of the catalogue maker's outside library "Dial".
namespace Dial.Infrastructure.Logging
{
    /// <summary>
    /// A named log. The catalogue's CUtilitiesLogger implements it; only the member called through the interface is here.
    /// </summary>
    public interface ILogger
    {
        void Error(string msg);
    }

    /// <summary>
    /// Detail level of debug messages. The catalogue names the type in its logger's signatures but uses no value.
    /// </summary>
    public enum DebugVerbosity
    {
    }
}
