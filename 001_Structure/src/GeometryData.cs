using System;

namespace Structure
{
    /// <summary>
    /// A row of the table GeometryData: shape, size and colour of a geometry.
    /// </summary>
    [Serializable]
    public class GeometryData
    {
        public int ID { get; set; } = -1;
        public int Color { get; set; }
        public int GeometryTypeID { get; set; }
        public bool IncludedInMeasurement { get; set; }
        public bool Rotatable { get; set; }
        public int Shape2D { get; set; }
        public int Shape3D { get; set; }
        public double SizeX { get; set; }
        public double SizeY { get; set; }
        public double SizeZ { get; set; }
    }
}
