using System;

namespace Structure
{
    /// <summary>
    /// A row of the table LightEmittingObjMF: maintenance factors of a light emitting surface.
    /// </summary>
    [Serializable]
    public class PhotometryMF
    {
        public int ID { get; set; } = -1;
        public double MaintenanceInterval { get; set; }
        public double MFVeryClean { get; set; }
        public double MFClean { get; set; }
        public double MFNormal { get; set; }
        public double MFDirty { get; set; }
    }
}
