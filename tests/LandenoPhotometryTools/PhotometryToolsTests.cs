/*
 * Checks the LDT and IES readers and writers against sample files in the Data folder next to the
 * test assembly. The checks are a byte-exact LDT round trip, 90-degree clockwise rotations, IES
 * parsing with and without tilt data, IES rotation and the rejection of a cut-off LDT file. The
 * rotation tests go through RotateAndReread, so the symmetry and curves they assert come from
 * bytes that were written and parsed again, not from the rotated object in memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Landeno.PhotometryTools.Core;
using Landeno.PhotometryTools.IES;
using Landeno.PhotometryTools.LDT;
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using Xunit;

namespace BackEnd.Tests.LandenoPhotometryTools
{
    public class PhotometryToolsTests
    {
        private static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);

        /// <summary>
        /// Rotates the argument in place, writes it to a memory stream and parses the bytes again.
        /// The argument stays rotated, and RotatingC0ToC180By90GivesC90ToC270 relies on that when
        /// it compares IValues and later calls CorrectSymmetry on the same object.
        /// </summary>
        private static IEulumdat2Writable RotateAndReread(IEulumdat2Writable ldt)
        {
            ldt.Rotate(new Rotation { Degree = Degree.Degree90, Direction = Direction.Clockwise });
            var stream = new MemoryStream();
            LDTFile.Write(ldt, stream);
            return LDTFile.Read(stream.ToArray());
        }

        /// <summary>
        /// Takes the first intensity of each C-plane curve, so one value per plane shows where the
        /// planes moved.
        /// </summary>
        private static float[] FirstValues(IEulumdat2Writable ldt) => ldt.GetCPlaneCurves().Select(curve => curve[0]).ToArray();

        [Fact]
        public void LdtReadAndWrittenBackKeepsEveryLine()
        {
            var stream = new MemoryStream();
            LDTFile.Write(LDTFile.Read(Data("sym2.ldt")), stream);
            // The written bytes are compared as ASCII with the file's lines joined by CRLF plus a
            // closing CRLF. The writer must therefore end every line, the last one included, with
            // exactly that line ending.
            Assert.Equal(string.Join("\r\n", File.ReadAllLines(Data("sym2.ldt"))) + "\r\n", Encoding.ASCII.GetString(stream.ToArray()));
        }

        [Fact]
        public void RotatingC0ToC180By90GivesC90ToC270()
        {
            // Joined with bare CRs, as PhotometryExporter hands the lines over.
            var ldt = LDTFile.Read(Encoding.ASCII.GetBytes(string.Join("\r", File.ReadAllLines(Data("sym2.ldt")))));
            var reread = RotateAndReread(ldt);
            Assert.Equal(LdtSymmetry.C90ToC270Mirrored, reread.Symmetry);
            Assert.Equal(new float[] { 120, 130, 140, 130, 120, 110, 100, 110 }, FirstValues(reread));
            // The re-read values equal those of the rotated object, so writing and reading adds no
            // change beyond the rotation itself.
            Assert.Equal(ldt.IValues, reread.IValues);
            // Trimmed to its symmetry, the turned data keeps the planes up to C270 that the writer reads.
            var intensities = ldt.GetFormatedLines().Where(line => line.Item1 == "30").ToList();
            ldt.CorrectSymmetry();
            Assert.Equal(intensities, ldt.GetFormatedLines().Where(line => line.Item1 == "30"));
        }

        [Fact]
        public void RotatingQuarterSymmetryBy90SwapsC0AndC90()
        {
            var reread = RotateAndReread(LDTFile.Read(Data("sym4.ldt")));
            Assert.Equal(LdtSymmetry.Rotation90Mirrored, reread.Symmetry);
            // The first values repeat every four planes and mirror within each group, matching the
            // quarter symmetry that the re-read file reports.
            Assert.Equal(new float[] { 120, 110, 100, 110, 120, 110, 100, 110 }, FirstValues(reread));
        }

        [Fact]
        public void IesReadGivesSymmetryAndValues()
        {
            var ies = IESFile.Read(Data("c0c180.ies"));
            Assert.Equal(LdtSymmetry.C0ToC180Mirrored, ies.Symmetry);
            Assert.Equal(new float[] { 0, 90, 180 }, ies.CPlanes);
            // IValues run plane by plane, three values per plane: C0 first, then C90, then C180.
            Assert.Equal(new float[] { 100, 80, 10, 110, 85, 11, 120, 90, 12 }, ies.IValues);
            // Four lines of tilt data stand between TILT=INCLUDE and the lamp line.
            var tilted = File.ReadAllLines(Data("c0c180.ies")).SelectMany(line => line == "TILT=NONE" ? new[] { "TILT=INCLUDE", "1", "3", "0 45 90", "1 0.9 0.8" } : new[] { line }).ToList();
            IESData read = IESFile.Read(tilted);
            // The tilted copy must give the same planes and values as the plain file, so the
            // reader has to skip the tilt block completely.
            Assert.Equal(new[] { ies.CPlanes, ies.IValues }, new[] { read.CPlanes, read.IValues });
            // Turned by 90 degrees, C0 and C180 take the values of C90 and C90 those of C0.
            var turned = File.ReadAllLines(Data("c0c180.ies")).ToList();
            // RotateBy90 edits the line list in place through ref and reports success as a
            // boolean. The edited lines are parsed again to read the new values.
            Assert.True(new PhotometricIESFunctions().RotateBy90(ref turned));
            Assert.Equal(new float[] { 110, 85, 11, 100, 80, 10, 110, 85, 11 }, IESFile.Read(turned).IValues);
        }

        [Fact]
        public void TruncatedLdtThrows()
        {
            // Only the first 40 lines are kept. The reader runs out of data and must throw
            // InvalidDataException rather than return a partial object.
            var truncated = Encoding.ASCII.GetBytes(string.Join("\r\n", File.ReadAllLines(Data("sym2.ldt")).Take(40)));
            Assert.Throws<InvalidDataException>(() => LDTFile.Read(truncated));
        }
    }
}
