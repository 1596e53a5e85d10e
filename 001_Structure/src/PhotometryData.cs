/*
 * A mutable record made only of get/set properties, with no logic. It is [Serializable], as is
 * PhotometricGeometry, which holds one in PhotoData and reads LampCanOverridePhotometry from it.
 */
using System;

namespace Structure
{
    /// <summary>
    /// A row of the table PhotometryData: placement and light data of a light emitting surface.
    /// </summary>
    [Serializable]
    public class PhotometryData
    {
        /// <summary>
        /// Defaults to -1 rather than 0. Every other property starts at its type default: 0, 0.0 or
        /// false.
        /// </summary>
        public int ID { get; set; } = -1;
        public double PosX { get; set; }
        public double PosY { get; set; }
        public double PosZ { get; set; }
        public double RotX { get; set; }
        public double RotY { get; set; }
        public double RotZ { get; set; }
        public int LumDistType { get; set; }
        public double DimValue { get; set; }
        public bool Emergency { get; set; }
        public int CIELightEmittingObjTypeID { get; set; }
        public double ParasiticPower { get; set; }
        public double FluxCorrectionFactor { get; set; }
        public bool LampCanOverridePhotometry { get; set; }
        public int LampUpdateFlag { get; set; }
        public int LDTInsertionSide { get; set; }
    }
}
