using System;

namespace Structure
{
    /// <summary>
    /// A row of the table GeometryHeightLightEmittingObject: the heights of a light emitting
    /// surface in the C-planes 0, 90, 180 and 270.
    /// </summary>
    [Serializable]
    public class GeometryHeightLEO
    {
        public int ID { get; set; } = -1;
        public double HeightC0 { get; set; }
        public double HeightC90 { get; set; }
        public double HeightC180 { get; set; }
        public double HeightC270 { get; set; }
    }
}
