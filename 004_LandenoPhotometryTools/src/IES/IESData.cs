/*
 * Plain holder for an IES light distribution that implements both the read-only and the writable
 * distribution interface, so the Core extension methods can reshape it. Each Set method simply
 * stores the given array or value in the matching property, without copying it or checking its
 * length. IValues is expected in plane-by-plane order that matches CPlanes and GAngles.
 */
using System;

namespace Landeno.PhotometryTools.IES
{
    using System;
    using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
    using Landeno.PhotometryTools.Core;

    public class IESData : IBasicLightDistributionWriteable, IBasicLightDistribution
    {
        public float[] CPlanes { get; set; }

        public float[] GAngles { get; set; }

        public bool IsAbsolutePhotometry { get; set; }

        public float[] IValues { get; set; }

        public LdtSymmetry Symmetry { get; set; }

        public double TotalFlux { get; set; }

        public Version Version { get; set; }

        public void SetCPlanes(float[] planes)
        {
            this.CPlanes = planes;
        }

        public void SetGAngles(float[] angles)
        {
            this.GAngles = angles;
        }

        public void SetIValues(float[] values)
        {
            this.IValues = values;
        }

        public void SetSymmetry(LdtSymmetry symmetry)
        {
            this.Symmetry = symmetry;
        }
    }
}
