using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using Landeno.PhotometryTools.Core;

namespace Landeno.PhotometryTools.LDT
{
    /// <summary>
    /// An EULUMDAT data set whose planes, curves and symmetry can be changed in place.
    /// </summary>
    public interface IEulumdat2Writable : IEulumdat2, IBasicLightDistributionWriteable
    {
        new float[] CPlanes { get; set; }

        new LdtSymmetry Symmetry { get; set; }
    }
}
