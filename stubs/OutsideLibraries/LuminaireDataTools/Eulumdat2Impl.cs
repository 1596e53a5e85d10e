// Stand-in for the outside library Landeno.Ralneren.LuminaireData.LuminaireDataTools (EULUMDAT data):
// the data set that LuminaireFileReader fills.
using System.Collections.Generic;
using System.Linq;

namespace Landeno.Ralneren.LuminaireData.LuminaireDataTools
{
    public class Eulumdat2Impl : IEulumdat2
    {
        public string Manufacturer { get; set; }
        public int Type { get; set; }
        public LdtSymmetry Symmetry { get; set; }
        public int NrCPlanes { get; set; }
        public float DeltaC { get; set; }
        public int NrGAngles { get; set; }
        public float DeltaG { get; set; }
        public string MeasureProtocol { get; set; }
        public string LumName { get; set; }
        public string LumNr { get; set; }
        public string Filename { get; set; }
        public string DateOperator { get; set; }
        public float Length { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float LumLength { get; set; }
        public float LumWidth { get; set; }
        public float LumHeightC0 { get; set; }
        public float LumHeightC90 { get; set; }
        public float LumHeightC180 { get; set; }
        public float LumHeightC270 { get; set; }
        public float EtaBelow { get; set; }
        public float Eta { get; set; }
        public float OBFactor { get; set; }
        public float MeasureTilt { get; set; }
        public int NrStdEquipments { get; set; }
        public IEnumerable<IEulumdatEquipment> StdEquipments { get; set; }
        public float[] Drr { get; set; }
        public float[] CPlanes { get; set; }
        public float[] GAngles { get; set; }
        public float[] IValues { get; set; }

        /// <summary>
        /// A negative lamp count (line 26a) marks absolute photometry.
        /// </summary>
        public bool IsAbsolutePhotometry => StdEquipments.Any(set => set.NrLamps < 0);

        /// <summary>
        /// The flux of the first lamp set (line 26c), which the intensities refer to.
        /// </summary>
        public double TotalFlux => StdEquipments.First().TotalFlux;
    }

    internal class EulumdatEquipment : IEulumdatEquipment
    {
        public int NrLamps { get; set; }
        public string LampType { get; set; }
        public double TotalFlux { get; set; }
        public string LampColor { get; set; }
        public string ColorRenderingIndex { get; set; }
        public double TotalPower { get; set; }
    }
}
