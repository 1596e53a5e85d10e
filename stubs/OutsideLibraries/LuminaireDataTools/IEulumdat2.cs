// Stand-in for the outside library Landeno.Ralneren.LuminaireData.LuminaireDataTools (EULUMDAT data):
// the interfaces of a light distribution and of an EULUMDAT data set.
using System.Collections.Generic;

namespace Landeno.Ralneren.LuminaireData.LuminaireDataTools
{
    public interface IEulumdat
    {
    }

    /// <summary>
    /// IValues holds all C-planes, plane-major: plane c, gamma g at c * GAngles.Length + g.
    /// </summary>
    public interface IBasicLightDistribution
    {
        float[] CPlanes { get; }
        float[] GAngles { get; }
        float[] IValues { get; }
        LdtSymmetry Symmetry { get; }
    }

    /// <summary>
    /// The fields of an EULUMDAT file; the comments give the line numbers.
    /// </summary>
    public interface IEulumdat2 : IEulumdat, IBasicLightDistribution
    {
        string Manufacturer { get; }            // 1
        int Type { get; }                       // 2, Ityp
        int NrCPlanes { get; }                  // 4, Mc
        float DeltaC { get; }                   // 5
        int NrGAngles { get; }                  // 6, Ng
        float DeltaG { get; }                   // 7
        string MeasureProtocol { get; }         // 8
        string LumName { get; }                 // 9
        string LumNr { get; }                   // 10
        string Filename { get; }                // 11
        string DateOperator { get; }            // 12
        float Length { get; }                   // 13-21 in mm
        float Width { get; }
        float Height { get; }
        float LumLength { get; }
        float LumWidth { get; }
        float LumHeightC0 { get; }
        float LumHeightC90 { get; }
        float LumHeightC180 { get; }
        float LumHeightC270 { get; }
        float EtaBelow { get; }                 // 22
        float Eta { get; }                      // 23
        float OBFactor { get; }                 // 24
        float MeasureTilt { get; }              // 25
        int NrStdEquipments { get; }            // 26
        IEnumerable<IEulumdatEquipment> StdEquipments { get; } // 26a-f
        float[] Drr { get; }                    // 27
    }

    /// <summary>
    /// One lamp set, lines 26a-f.
    /// </summary>
    public interface IEulumdatEquipment
    {
        int NrLamps { get; }
        string LampType { get; }
        double TotalFlux { get; }
        string LampColor { get; }
        string ColorRenderingIndex { get; }
        double TotalPower { get; }
    }
}
