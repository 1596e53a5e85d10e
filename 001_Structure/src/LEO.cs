using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// ULD view of a light emitting object: its surface, filters and lamp data.
    /// </summary>
    public class LEO
    {
        public PhotometricGeometry LightEmittingSurface { get; set; }
        public Filter Filter { get; set; }
        public List<Filter> FilterOptionals { get; set; } = new List<Filter>();
        public LampData LampData { get; set; }
        public List<LampData> LampDataOptionals { get; set; } = new List<LampData>();
    }
}
