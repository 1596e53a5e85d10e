/*
 * Declares a sink that takes text lines one at a time and can be emptied.
 */
namespace PhotometryExport
{
    public interface ILoggingContainer
    {
        void AddString(string line);
        void Clear();
    }
}
