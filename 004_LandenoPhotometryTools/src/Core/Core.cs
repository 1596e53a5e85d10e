/*
 * Defines shared enums for quarter-turn positions and turning direction, plus a writable
 * light-distribution interface whose setters replace planes, angles, values and symmetry.
 */
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;


namespace Landeno.PhotometryTools.Core
{
    public enum Degree
    {
        /// <summary>
        /// Each C-name aliases the Degree-name on its line, so C0 equals Degree0.
        /// </summary>
        Degree0, C0 = Degree0,
        Degree90, C90 = Degree90,
        Degree180, C180 = Degree180,
        Degree270, C270 = Degree270
    }

    public enum Direction
    {
        Clockwise,
        Counterclockwise
    }


    public interface IBasicLightDistributionWriteable : IBasicLightDistribution
    {
        void SetCPlanes(float[] planes);
        void SetGAngles(float[] angles);
        void SetIValues(float[] values);
        void SetSymmetry(LdtSymmetry symmetry);
    }
}
