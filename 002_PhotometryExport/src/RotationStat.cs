/*
 * Holds one process-wide rotation value that any code can read or set.
 */
namespace PhotometryExport
{
    public static class RotationStat
    {
        public static int Rotation { get; set; }
    }
}
