using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// ULD view of an article part: the luminaire body geometry and its light emitting objects.
    /// </summary>
    public class DataItem
    {
        public Geometry Geo { get; set; }
        public List<LEO> LEOList { get; set; } = new List<LEO>();
    }
}
