/*
 * Extension methods that read and rewrite the intensity table of a writable light distribution.
 * IValues is treated as one flat array laid out plane by plane: a block of GAngles.Length values
 * for each entry of CPlanes, in the same order. GetCPlaneCurves cuts that array into one list per
 * C-plane, callers edit those lists, and SetCPlaneCurves checks their shape before
 * ReplaceCPlaneCurves flattens them back through SetIValues. The MirrorCPlanes overloads are
 * chosen by the type of a null marker from Symmetry, and each one reverses the planes only when
 * the stored LdtSymmetry matches, otherwise returning false.
 */
using System;

namespace Landeno.PhotometryTools.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Monads;
    using Landeno.Ralneren.LuminaireData.LuminaireDataTools;

    /// <summary>
    /// Defines the <see cref="IBasicLightDistributionWritableExtensions" /> class.
    /// </summary>
    public static class IBasicLightDistributionWritableExtensions
    {
        /// <summary>
        /// The GetCPlaneCurves.
        /// </summary>
        /// <param name="that">The that<see cref="IBasicLightDistributionWriteable"/>.</param>
        /// <returns>The <see cref="List{List{float}}"/>.</returns>
        public static List<List<float>> GetCPlaneCurves(this IBasicLightDistributionWriteable that)
        {
            ArgumentCheck.CheckNull(that, "that");
            var result = new List<List<float>>();
            // The value for plane i and angle j sits at i * GAngles.Length + j; with 3 G angles,
            // plane 2 angle 1 is IValues[7]. IValues must hold at least CPlanes.Length *
            // GAngles.Length values, or the indexer throws.
            for (var i = 0; i < that.CPlanes.Length; i++)
            {
                var list = new List<float>();
                for (var j = 0; j < that.GAngles.Length; j++)
                {
                    var index = i * that.GAngles.Length + j;
                    list.Add(that.IValues[index]);
                }

                result.Add(list);
            }

            return result;
        }

        /// <summary>
        /// The ScaleIValues.
        /// </summary>
        /// <param name="that">The that<see cref="IBasicLightDistributionWriteable"/>.</param>
        /// <param name="scaling">The scaling<see cref="float"/>.</param>
        public static void ScaleIValues(this IBasicLightDistributionWriteable that, float scaling)
        {
            ArgumentCheck.CheckNull(that, "that");
            // The curves are new lists, so scaling them leaves IValues untouched until
            // SetCPlaneCurves writes them back; with scaling 2, a value of 100 becomes 200.
            var curves = that.GetCPlaneCurves();
            foreach (var curve in curves)
            {
                for (var i = 0; i < curve.Count; i++)
                {
                    curve[i] = curve[i] * scaling;
                }
            }

            that.SetCPlaneCurves(curves);
        }

        /// <summary>
        /// The ReverseCPlanes.
        /// </summary>
        /// <param name="that">The that<see cref="IBasicLightDistributionWriteable"/>.</param>
        public static void ReverseCPlanes(this IBasicLightDistributionWriteable that)
        {
            ArgumentCheck.CheckNull(that, "that");
            // Curves at indices 0 through symmetryIndex form the first group reordered below; with
            // 5 planes symmetryIndex is 2.
            var symmetryIndex = that.CPlanes.Length / 2;
            // Enumerable.Last throws InvalidOperationException when CPlanes is empty.
            var maxAngle = that.CPlanes.Last();
            // Each new angle is the last angle minus the old angle, taken in reverse order: [0,
            // 45, 90, 180] becomes [0, 90, 135, 180].
            that.SetCPlanes((from angle in that.CPlanes.Reverse() select maxAngle - angle).ToArray());
            // SetCPlanes only replaced the angles, so these curves are still in the old plane
            // order; the plane count is unchanged, so the split matches.
            var curves = that.GetCPlaneCurves();
            // Each group is reversed in place: curves A B C D E with symmetryIndex 2 become C B A,
            // then E D is appended, giving C B A E D.
            var firstHalf = curves.Where((data, index) => index <= symmetryIndex).Reverse().ToList();
            firstHalf.AddRange(curves.Where((data, index) => index > symmetryIndex).Reverse());
            that.SetCPlaneCurves(firstHalf);
        }

        /// <summary>
        /// The MirrorCPlanes.
        /// </summary>
        /// <param name="that">The that<see cref="IBasicLightDistributionWriteable"/>.</param>
        /// <param name="symmetry">The symmetry<see cref="C90ToC270Symmetry"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public static bool MirrorCPlanes(this IBasicLightDistributionWriteable that, C90ToC270Symmetry symmetry)
        {
            ArgumentCheck.CheckNull(that, "that");
            // The marker argument is never read; it only selects this overload at compile time. On
            // a mismatch nothing is changed.
            if (that.Symmetry != LdtSymmetry.C0ToC180)
            {
                return false;
            }

            that.ReverseCPlanes();
            return true;
        }

        /// <summary>
        /// Same pattern, acting only when the data holds both the C0 to C180 and the C90 to C270
        /// symmetry.
        /// </summary>
        public static bool MirrorCPlanes(this IBasicLightDistributionWriteable that, C90Symmetry symmetry)
        {
            ArgumentCheck.CheckNull(that, "that");
            if (that.Symmetry != LdtSymmetry.C0ToC180C90ToC270)
            {
                return false;
            }

            that.ReverseCPlanes();
            return true;
        }

        /// <summary>
        /// Same pattern, acting only when the data holds C90 to C270 symmetry.
        /// </summary>
        public static bool MirrorCPlanes(this IBasicLightDistributionWriteable that, C0ToC180Symmetry symmetry)
        {
            ArgumentCheck.CheckNull(that, "that");
            if (that.Symmetry != LdtSymmetry.C90ToC270)
            {
                return false;
            }

            that.ReverseCPlanes();
            return true;
        }

        /// <summary>
        /// The SetCPlaneCurves.
        /// </summary>
        /// <param name="that">The that<see cref="IBasicLightDistributionWriteable"/>.</param>
        /// <param name="curves">The curves<see cref="List{List{float}}"/>.</param>
        public static void SetCPlaneCurves(this IBasicLightDistributionWriteable that, List<List<float>> curves)
        {
            ArgumentCheck.CheckNull(that, "that");
            ArgumentCheck.CheckNull(curves, "curves");
            // Only the number of curves and the length of the first curve are compared; on a
            // mismatch InvalidDataException is thrown and IValues stays as it was.
            if (curves.Count != that.CPlanes.Length || curves[0].Count != that.GAngles.Length)
            {
                throw new InvalidDataException("The curves did not match the existing format.");
            }

            that.ReplaceCPlaneCurves(curves);
        }

        /// <summary>
        /// The ReplaceCPlaneCurves.
        /// </summary>
        /// <param name="that">The that<see cref="IBasicLightDistributionWriteable"/>.</param>
        /// <param name="curves">The curves<see cref="List{List{float}}"/>.</param>
        public static void ReplaceCPlaneCurves(this IBasicLightDistributionWriteable that, List<List<float>> curves)
        {
            ArgumentCheck.CheckNull(that, "that");
            ArgumentCheck.CheckNull(curves, "curves");
            // No shape check happens here; the curves are joined in list order, which rebuilds the
            // plane-by-plane layout that GetCPlaneCurves reads.
            that.SetIValues(curves.SelectMany(x => x).ToArray());
        }
    }
}
