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

        /// <summary>
        /// The rotation of the photometry about the vertical axis, in degrees.
        /// </summary>
        public double LDCRotation
        {
            get { return GetDialDefinedInfoValue(InfoTypes.LdcRotation, 0d); }
            set { SetDialDefinedInfoValue(InfoTypes.LdcRotation, value); }
        }

        /// <summary>
        /// Whether the photometry's sizes replace those of the 3D model.
        /// </summary>
        public bool OverrideModelGeometry
        {
            get { return GetDialDefinedInfoValue(InfoTypes.OverrideModelGeometry, 0d) != 0; }
            set { SetDialDefinedInfoValue(InfoTypes.OverrideModelGeometry, value ? 1d : 0d); }
        }

        public PhotometricGeometry()
        {
            NodeSubType = (int)NodeSubTypes.PhotometricGeometry;
        }
    }
}
