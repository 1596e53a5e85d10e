/*
 * Extension methods on IEulumdat2Writable that check and trim the C-plane layout against its
 * symmetry type, turn the data into Eulumdat LDT text lines, and rotate the C-plane data.
 * GetFormatedLines yields pairs of a field label and CRLF-terminated text in file order, and uses
 * Symmetry to pick which slice of IValues to write. Rotate dispatches on LdtSymmetry to private
 * overloads. The full-circle overload re-angles the planes and sorts them together with their
 * curves. The two half-plane overloads reuse it and may swap Symmetry between C0-C180 and
 * C90-C270, while the quadrant overload mirrors planes and curves itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Monads;

using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using Landeno.PhotometryTools.Core;

namespace Landeno.PhotometryTools.LDT
{
    public static class IEulumda2Writeable2Extensions
    {
        /// <summary>
        /// Tests whether NrCPlanes times DeltaC covers the span the symmetry implies: 360 for none,
        /// 180 for either half, 90 for a quadrant, and exactly one plane for isotropic. For
        /// example, 24 planes at 15 degrees pass for None360 but fail for C0ToC180Mirrored. The
        /// tolerance is the smallest positive float, so the product has to match exactly. Unknown
        /// symmetry values give false.
        /// </summary>
        public static bool CheckSymmetry(this IEulumdat2Writable that)
        {
            ArgumentCheck.CheckNull(that, "that");

            switch (that.Symmetry)
            {
                case LdtSymmetry.IsotropicalMirrored:
                    return (that.NrCPlanes == 1);
                case LdtSymmetry.None360:
                    return (Math.Abs(that.NrCPlanes * that.DeltaC - 360.0f) < 1.0E-45f);
                case LdtSymmetry.C0ToC180Mirrored:
                case LdtSymmetry.C90ToC270Mirrored:
                    return (Math.Abs(that.NrCPlanes * that.DeltaC - 180.0f) < 1.0E-45f);
                case LdtSymmetry.Rotation90Mirrored:
                    return (Math.Abs(that.NrCPlanes * that.DeltaC - 90.0f) < 1.0E-45f);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns at once when CheckSymmetry passes. Otherwise only the two half-plane symmetries
        /// are changed, by dropping C-planes and curves past the last index the writer uses.
        /// Isotropic, full-circle and quadrant data stay as they are even when the check fails.
        /// </summary>
        public static void CorrectSymmetry(this IEulumdat2Writable that)
        {
            ArgumentCheck.CheckNull(that, "that");

            if (CheckSymmetry(that))
                return;
            switch (that.Symmetry)
            {
                case LdtSymmetry.IsotropicalMirrored:
                case LdtSymmetry.None360:
                    break;
                case LdtSymmetry.C0ToC180Mirrored:
                case LdtSymmetry.C90ToC270Mirrored:
                    { 
                        // topIndex is the index of the last plane the writer reads: C180 for the
                        // C0-C180 half, C270 for the C90-C270 half, e.g. DeltaC 15 gives 12 or 18,
                        // and the planes and curves from 0 through it are kept. A DeltaC of zero
                        // makes the division infinite and Convert.ToInt16 throws.
                        short topIndex = Convert.ToInt16(Math.Ceiling((that.Symmetry == LdtSymmetry.C90ToC270Mirrored ? 270.0 : 180.0) / that.DeltaC));
                        // Planes and curves are filtered with the same index bound, so each
                        // remaining curve still lines up with its angle.
                        that.CPlanes = that.CPlanes.Where((angle, index) => (index <= topIndex)).ToArray();
                        that.ReplaceCPlaneCurves(that.GetCPlaneCurves().Where((curve, index) => (index <= topIndex)).ToList<List<float>>());
                        break;
                    }
                case LdtSymmetry.Rotation90Mirrored:
                    break;
            }
        }

        /// <summary>
        /// Yields the LDT content lazily, formatting numbers with the invariant culture so the
        /// decimal separator does not follow the machine locale. Because this is an iterator, the
        /// null check and every property read happen only when the sequence is enumerated, not when
        /// the method is called.
        /// </summary>
        public static IEnumerable<Tuple<string, string>> GetFormatedLines(this IEulumdat2Writable that)
        {
            ArgumentCheck.CheckNull(that, "that");

            yield return new Tuple<string, string>("1", that.Manufacturer.AddNewline());
            yield return new Tuple<string, string>("2", that.GetLuminareType().ToString( CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("3", that.GetSymmetryType().ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("4", that.NrCPlanes.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("5", that.DeltaC.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("6", that.NrGAngles.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("7", that.DeltaG.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("8", that.MeasureProtocol.AddNewline());
            yield return new Tuple<string, string>("9", that.LumName.AddNewline());
            yield return new Tuple<string, string>("10", that.LumNr.AddNewline());
            yield return new Tuple<string, string>("11", that.Filename.AddNewline());
            yield return new Tuple<string, string>("12", that.DateOperator.AddNewline());
            yield return new Tuple<string, string>("13", that.Length.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("14", that.Width.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("15", that.Height.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("16", that.LumLength.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("17", that.LumWidth.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("18", that.LumHeightC0.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("19", that.LumHeightC90.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("20", that.LumHeightC180.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("21", that.LumHeightC270.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("22", that.EtaBelow.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("23", that.Eta.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("24", that.OBFactor.ToString(CultureInfo.InvariantCulture).AddNewline());
            yield return new Tuple<string, string>("25", that.MeasureTilt.ToString(CultureInfo.InvariantCulture).AddNewline());
            // The number of 26a-26f blocks follows the items actually in StdEquipments, not the
            // count written on this line.
            yield return new Tuple<string, string>("26", that.NrStdEquipments.ToString(CultureInfo.InvariantCulture).AddNewline());
            foreach (IEulumdatEquipment equipment in that.StdEquipments)
            {
                yield return new Tuple<string, string>("26a", equipment.NrLamps.ToString(CultureInfo.InvariantCulture).AddNewline());
                yield return new Tuple<string, string>("26b", equipment.LampType.AddNewline());
                yield return new Tuple<string, string>("26c", equipment.TotalFlux.ToString(CultureInfo.InvariantCulture).AddNewline());
	            yield return new Tuple<string, string>("26d", equipment.LampColor.AddNewline());
                yield return new Tuple<string, string>("26e", equipment.ColorRenderingIndex.ToString(CultureInfo.InvariantCulture).AddNewline());
                yield return new Tuple<string, string>("26f", equipment.TotalPower.ToString(CultureInfo.InvariantCulture).AddNewline());
            }
            // Fields 27, 28 and 29 repeat once per element of Drr, CPlanes and GAngles, so those
            // collections decide how many lines are written.
            foreach (float drr in that.Drr)
            {
                yield return new Tuple<string, string>("27", drr.ToString(CultureInfo.InvariantCulture).AddNewline());
            }            
            foreach (float cPlane in that.CPlanes)
            {
                yield return new Tuple<string, string>("28", cPlane.ToString(CultureInfo.InvariantCulture).AddNewline());
            }

            foreach (float angle in that.GAngles)
            {
                yield return new Tuple<string, string>("29", angle.ToString(CultureInfo.InvariantCulture).AddNewline());
            }           

            // indexStart, indexStop and step choose which C-plane rows of IValues are written. The
            // loop runs while the index differs from indexStop, so indexStop is exclusive. With
            // NrCPlanes 24 the quarter, half and three-quarter indices are 6, 12 and 18.
            int indexStart = 0;
            int indexStop = 0;
            int step = 1;
            int indexQ1 = that.NrCPlanes / 4;
            int indexQ2 = that.NrCPlanes / 2;
            int indexQ3 = (that.NrCPlanes * 3) / 4;
            switch (that.Symmetry)
            {
                case LdtSymmetry.None360:
                    indexStart = 0;
                    indexStop = that.NrCPlanes;
                    break;
                case LdtSymmetry.IsotropicalMirrored:
                    indexStart = 0;
                    indexStop = 1;
                    break;
                // With 24 planes this writes planes 0 to 12, i.e. C0 through C180 inclusive.
                case LdtSymmetry.C0ToC180Mirrored:
                    indexStart = 0;
                    indexStop = (indexQ2 + 1);
                    break;
                // Walks backwards from the three-quarter index to just above the quarter index.
                // With 24 planes that is planes 18, 17, down to 6, thirteen in all.
                case LdtSymmetry.C90ToC270Mirrored:
                    indexStart = indexQ3;
                    indexStop = indexQ1 - 1;
                    step = -1;
                    break;

                // Quadrant data covers planes 0 to NrCPlanes/4 inclusive, which is 0 to 6 for 24
                // planes.
                case LdtSymmetry.Rotation90Mirrored:
                    indexStart = 0;
                    indexStop = indexQ1 + 1;
                    break;
                // Any other symmetry leaves start and stop both at 0, so no intensity lines are
                // written.
                default:
                    break;
            }

            // IValues is stored row by row, with NrGAngles values per C-plane, so value (c, g)
            // sits at c * NrGAngles + g. For example, 19 angles, plane 2 and angle 3 give index
            // 41.
            for (int cPlane = indexStart; cPlane != indexStop; cPlane += step)
            for (int angle = 0; angle < that.NrGAngles; ++angle)
            {
                yield return new Tuple<string, string>("30", that.IValues[cPlane* that.NrGAngles + angle].ToString(CultureInfo.InvariantCulture).AddNewline());
            }
        }

        /// <summary>
        /// Returns the underlying integer of the Type enum, which is what field 2 holds.
        /// </summary>
        public static int GetLuminareType(this IEulumdat2Writable that)
        {
            ArgumentCheck.CheckNull(that, "that");

            return (int)that.Type;
        }

        /// <summary>
        /// Maps the symmetry to the field-3 digit 0 to 4. An unrecognised value falls back to 0,
        /// the same digit as no symmetry.
        /// </summary>
        public static int GetSymmetryType(this IEulumdat2Writable that)
        {
            ArgumentCheck.CheckNull(that, "that");

            int symmetry = 0;
            switch (that.Symmetry)
            {
                case LdtSymmetry.None360:
                    symmetry = 0;
                    break;
                case LdtSymmetry.IsotropicalMirrored:
                    symmetry = 1;
                    break;
                case LdtSymmetry.C0ToC180Mirrored:
                    symmetry = 2;
                    break;
                case LdtSymmetry.C90ToC270Mirrored:
                    symmetry = 3;
                    break;
                case LdtSymmetry.Rotation90Mirrored:
                    symmetry = 4;
                    break;
                default:
                    break;
            }
            return symmetry;
        }

        /// <summary>
        /// Dispatches on the current LdtSymmetry to a private overload, and the Symmetry marker
        /// passed in selects that overload by its type. Any symmetry value not listed falls through
        /// every branch without effect.
        /// </summary>
        public static void Rotate(this IEulumdat2Writable that, Rotation rotation)
        {
            ArgumentCheck.CheckNull(that, "that");
            ArgumentCheck.CheckNull(rotation, "rotation");

            if (that.Symmetry == LdtSymmetry.None360)
            {
                that.Rotate(Symmetry.None, rotation);
            }
            else if(that.Symmetry == LdtSymmetry.C90ToC270Mirrored)
            {
                that.Rotate(Symmetry.C90ToC270, rotation);
            }
            else if (that.Symmetry == LdtSymmetry.C0ToC180Mirrored)
            {
                that.Rotate(Symmetry.C0ToC180, rotation);
            }
            else if (that.Symmetry == LdtSymmetry.IsotropicalMirrored)
            {
                that.Rotate(Symmetry.Rotation, rotation);
            }
            else if (that.Symmetry == LdtSymmetry.Rotation90Mirrored)
            {
                that.Rotate(Symmetry.C90, rotation);
            }
        }

        public static bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Appends a Windows CRLF line ending; every field GetFormatedLines writes passes through
        /// here, string properties included.
        /// </summary>
        private static string AddNewline(this string text)
        {
            ArgumentCheck.CheckNull(text, "text");

            return text + "\r\n";
        }

        /// <summary>
        /// Adds the rotation angle to each C-plane modulo 360 and pairs each new angle with the
        /// curve at the same position. It then sorts the pairs by angle before writing both back,
        /// so planes stay ascending and each curve keeps its angle. For example, planes 0, 90, 180,
        /// 270 turned by 90 become 90, 180, 270, 0; after sorting, plane 0 holds the curve that was
        /// at 270.
        /// </summary>
        private static void Rotate(this IEulumdat2Writable that, NoSymmetry symmetry, Rotation rotation)
        {
            ArgumentCheck.CheckNull(that, "that");
            ArgumentCheck.CheckNull(rotation, "rotation");

            // Rotate the C-Planes
            IEnumerable<float> angles = that.CPlanes.Select< float, float >( 
                angle => (angle+rotation.Degree.ToFloat()) % 360.0f);

            IEnumerable<List<float>> data = that.GetCPlaneCurves();

            // Zip stops at the shorter sequence, so if the plane and curve counts differ, the
            // extra items are dropped.
            var zipped = angles.Zip(data, ((angle, curve) => new Tuple<float, List<float>> (angle, curve)));

            // OrderBy is stable, so planes that land on equal angles keep their original relative
            // order.
            var sortedZipped = zipped.OrderBy(angleCurve => angleCurve.Item1);

            that.SetCPlanes(sortedZipped.Select(pair => pair.Item1).ToArray());
            that.SetCPlaneCurves(sortedZipped.Select(pair => pair.Item2).ToList());
        }

        /// <summary>
        /// This overload handles rotationally symmetric data: it only checks its arguments and
        /// leaves planes, curves and Symmetry unchanged.
        /// </summary>
        private static void Rotate(this IEulumdat2Writable that, RotationSymmetry symmetry, Rotation rotation)
        {
            ArgumentCheck.CheckNull(that, "that");
            ArgumentCheck.CheckNull(rotation, "rotation");
        }


        /// <summary>
        /// Converts the rotation with ToCcw, then rotates the half-plane data as if it were
        /// full-circle data. A quarter turn moves the C0-C180 half onto C90-C270 (planes 0 to 180
        /// turned by 90 become 90 to 270), so Symmetry is switched. Other turns leave Symmetry
        /// unchanged.
        /// </summary>
        private static void Rotate(this IEulumdat2Writable that, C0ToC180Symmetry symmetry, Rotation rotation)
        {
            ArgumentCheck.CheckNull(that, "that");
            ArgumentCheck.CheckNull(rotation, "rotation");

            var newRotation  = rotation.ToCcw();
            that.Rotate(Symmetry.None, newRotation);

            // Handle its symmetry.
            if (newRotation.Degree == Degree.Degree90 || newRotation.Degree == Degree.Degree270)
            {
                that.Symmetry = LdtSymmetry.C90ToC270Mirrored;
            }
        }

        /// <summary>
        /// Counterpart of the C0ToC180 case: a quarter turn after ToCcw switches Symmetry to
        /// C0ToC180Mirrored. Setting it before the rotation is harmless, because the full-circle
        /// overload reads only planes and curves, not Symmetry.
        /// </summary>
        private static void Rotate(this IEulumdat2Writable that, C90ToC270Symmetry symmetry, Rotation rotation)
        {
            ArgumentCheck.CheckNull(that, "that");
            ArgumentCheck.CheckNull(rotation, "rotation");

            var newRotation = rotation.ToCcw();

            // Handle its symmetry.
            if (newRotation.Degree == Degree.Degree90 || newRotation.Degree == Degree.Degree270)
            {
                that.Symmetry = LdtSymmetry.C0ToC180Mirrored;
            }
            that.Rotate(Symmetry.None, newRotation);
        }


        /// <summary>
        /// For quadrant data, no turn and a half turn return before anything else, even before the
        /// null check on that. The other turns reverse the plane order and map each angle a to the
        /// last angle minus a, so 0, 15, up to 90 comes back as 0, 15, up to 90. The curves are
        /// then reordered below.
        /// </summary>
        private static void Rotate(this IEulumdat2Writable that, C90Symmetry symmetry, Rotation rotation)
        {
            ArgumentCheck.CheckNull(rotation, "rotation");

            if (rotation.Degree == Degree.Degree180 || rotation.Degree == Degree.Degree0)
                return;

            ArgumentCheck.CheckNull(that, "that");

            // The range bounds come from the plane count: with 24 planes, indexQ1 is 6, indexQ2 is
            // 11 and indexQ3 is 16. Enumerable.Last throws on an empty plane array.
            int indexQ1 = that.CPlanes.Length / 4;
            int indexQ2 = indexQ1 + indexQ1 - 1;
            int indexQ3 = indexQ2 + indexQ1 - 1;
            float maxAngle = that.CPlanes.Last();
            that.SetCPlanes(that.CPlanes.Reverse().Select(angle => maxAngle - angle).ToArray());
            
            // Save all curves for the cPlanes.
            var curves = that.GetCPlaneCurves();
            // Curves are cut into four index ranges: 0 to indexQ1, then up to indexQ2, then up to
            // indexQ3, then the rest. Each range is reversed and appended in that order, so with
            // 24 planes the ranges are 0-6, 7-11, 12-16 and 17-23.
            var newCurves = curves.Where((data, index) => index <= indexQ1).Reverse().ToList<List<float>>();
            newCurves.AddRange(curves.Where((data, index) => ((indexQ1 < index) && (index <= indexQ2))).Reverse());
            newCurves.AddRange(curves.Where((data, index) => ((indexQ2 < index) && (index <= indexQ3))).Reverse());
            newCurves.AddRange(curves.Where((data, index) => (indexQ3 < index)).Reverse());

            // replace the cPlanes curves.
            that.SetCPlaneCurves(newCurves);
        }
    }
}
