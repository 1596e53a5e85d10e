// Stand-in for the outside library Landeno.Ralneren.LuminaireData.LuminaireDataTools (EULUMDAT data):
// the reader of EULUMDAT (.ldt) text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Landeno.Ralneren.LuminaireData.LuminaireDataTools
{
    public static class LuminaireFileReader
    {
        public static void LoadLuminaireFile(string path, IEulumdat2 target)
        {
            LoadLuminaireStream(File.ReadAllBytes(path), target);
        }

        /// <summary>
        /// Fills target, which must be an Eulumdat2Impl, from EULUMDAT text with CR, LF or CRLF line
        /// ends, or from an IES file (PhotometryExporter reads the IES it writes), which is taken as
        /// its EULUMDAT conversion. The intensities are multiplied by the conversion factor of line
        /// 24 and expanded by the symmetry to all Mc C-planes. A malformed file throws.
        /// </summary>
        public static void LoadLuminaireStream(byte[] data, IEulumdat2 target)
        {
            var ldt = (Eulumdat2Impl)target;
            var lines = Encoding.GetEncoding("ISO-8859-1").GetString(UnifiedLuminaireData.Eulumdat.FromPhotometry(data)).Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            int next = 0;
            string Text() => next < lines.Length ? lines[next++] : throw new InvalidDataException("The EULUMDAT file ends before line " + (next + 1) + ".");
            float Number() => float.Parse(Text(), CultureInfo.InvariantCulture);
            int Count() => int.Parse(Text(), CultureInfo.InvariantCulture);
            float[] Numbers(int n) => Enumerable.Range(0, n).Select(i => Number()).ToArray();

            ldt.Manufacturer = Text();
            ldt.Type = Count();
            ldt.Symmetry = (LdtSymmetry)Count();
            if (ldt.Symmetry < LdtSymmetry.None360 || ldt.Symmetry > LdtSymmetry.Rotation90Mirrored)
                throw new InvalidDataException("Unknown EULUMDAT symmetry " + (int)ldt.Symmetry + ".");
            ldt.NrCPlanes = Count();
            ldt.DeltaC = Number();
            ldt.NrGAngles = Count();
            ldt.DeltaG = Number();
            ldt.MeasureProtocol = Text();
            ldt.LumName = Text();
            ldt.LumNr = Text();
            ldt.Filename = Text();
            ldt.DateOperator = Text();
            ldt.Length = Number();
            ldt.Width = Number();
            ldt.Height = Number();
            ldt.LumLength = Number();
            ldt.LumWidth = Number();
            ldt.LumHeightC0 = Number();
            ldt.LumHeightC90 = Number();
            ldt.LumHeightC180 = Number();
            ldt.LumHeightC270 = Number();
            ldt.EtaBelow = Number();
            ldt.Eta = Number();
            ldt.OBFactor = Number();
            ldt.MeasureTilt = Number();
            ldt.NrStdEquipments = Count();
            var sets = new List<IEulumdatEquipment>();
            for (int i = 0; i < ldt.NrStdEquipments; i++)
            {
                sets.Add(new EulumdatEquipment { NrLamps = Count(), LampType = Text(), TotalFlux = Number(), LampColor = Text(), ColorRenderingIndex = Text(), TotalPower = Number() });
            }
            ldt.StdEquipments = sets;
            ldt.Drr = Numbers(10);
            ldt.CPlanes = Numbers(ldt.NrCPlanes);
            ldt.GAngles = Numbers(ldt.NrGAngles);

            // The file holds only the planes that the symmetry needs: Mc, 1, Mc/2+1 (C0-C180),
            // Mc/2+1 (C270 over C0 to C90) or Mc/4+1 (C0-C90).
            int mc = ldt.NrCPlanes, ng = ldt.NrGAngles;
            int stored = new[] { mc, 1, mc / 2 + 1, mc / 2 + 1, mc / 4 + 1 }[(int)ldt.Symmetry];
            float[] values = Numbers(stored * ng).Select(value => value * ldt.OBFactor).ToArray();
            ldt.IValues = new float[mc * ng];
            for (int c = 0; c < mc; c++)
            {
                Array.Copy(values, StoredPlane(ldt.Symmetry, c, mc) * ng, ldt.IValues, c * ng, ng);
            }
        }

        /// <summary>
        /// The index among the stored planes that holds the curve of full-circle plane c.
        /// </summary>
        private static int StoredPlane(LdtSymmetry symmetry, int c, int mc)
        {
            switch (symmetry)
            {
                case LdtSymmetry.IsotropicalMirrored:
                    return 0;
                case LdtSymmetry.C0ToC180Mirrored:
                    return c <= mc / 2 ? c : mc - c;
                case LdtSymmetry.C90ToC270Mirrored:
                    // Counted from C270, mirrored about C90-C270: with 24 planes C180 (12) gives C0 (6).
                    c = (c + mc / 4) % mc;
                    return c <= mc / 2 ? c : mc - c;
                case LdtSymmetry.Rotation90Mirrored:
                    c %= mc / 2;
                    return c <= mc / 4 ? c : mc / 2 - c;
                default:
                    return c;
            }
        }
    }
}
