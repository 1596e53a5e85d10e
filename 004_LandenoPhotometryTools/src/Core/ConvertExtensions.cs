/*
 * Maps each of the four right-angle Degree values to its angle in degrees as a float, so a
 * rotation held as an enum can be used in arithmetic; any other value of the enum gives NaN
 * instead of an exception.
 */
using System;

namespace Landeno.PhotometryTools.Core
{
    using System;

    public static class ConvertExtensions
    {
        public static float ToFloat(this Degree degree)
        {
            switch (degree)
            {
                case Degree.Degree0:
                    {
                        return 0;
                    }
                case Degree.Degree90:
                    {
                        return 90f;
                    }
                case Degree.Degree180:
                    {
                        return 180f;
                    }
                case Degree.Degree270:
                    {
                        return 270f;
                    }
                default:
                    {
                        // NaN spreads through any later arithmetic, so a caller should test for it
                        // rather than use the result directly.
                        return Single.NaN;
                    }
            }
        }
    }
}
