using System;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// The equipment (control gear) geometry of a lamp.
    /// </summary>
    [Serializable]
    public class Equipment : Geometry
    {
        /// <summary>
        /// The first file of subtype Photometry, as for LampGeometry.
        /// </summary>
        public File PhotometryFile
        {
            get { return LampGeometry.GetPhotometryFile(Files); }
            set { LampGeometry.SetPhotometryFile(Files, value); }
        }

        /// <summary>
        /// Whether a lamp's own photometry may replace the equipment's; the database keeps no
        /// value for it, so it stays allowed unless set.
        /// </summary>
        public bool LampCanOverridePhotometry { get; set; } = true;

        public Equipment()
        {
            NodeSubType = (int)NodeSubTypes.EquipmentGeometry;
        }
    }
}
