using System;
using System.Collections.Generic;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// The light emitting surface: a geometry with its photometry file, photometry data, C-plane
    /// heights and maintenance factors.
    /// </summary>
    [Serializable]
    public class PhotometricGeometry : Geometry
    {
        public GeometryHeightLEO CHeights { get; set; }
        public PhotometryData PhotoData { get; set; }
        public List<PhotometryMF> PhotometryMFs { get; set; } = new List<PhotometryMF>();

        /// <summary>
        /// The first file of the photometric subtype 3 (the file node under a type 1/subtype 3
        /// geometry in DBA.GetAbsoluteGeometryPhotometryIDs).
        /// </summary>
        public File LDC
        {
            get { return Files.Find(f => f != null && f.NodeSubType == (int)NodeSubTypes.PhotometricGeometry); }
        }

        public bool LampCanOverridePhotometry
        {
            get { return PhotoData != null && PhotoData.LampCanOverridePhotometry; }
        }

        public PhotometricGeometry()
        {
            NodeSubType = (int)NodeSubTypes.PhotometricGeometry;
        }
    }
}
