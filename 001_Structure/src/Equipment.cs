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

        /// <summary>
        /// The number of lamps the equipment drives (1 unless stored).
        /// </summary>
        public int NoLamps
        {
            get { return (int)GetDialDefinedInfoValue(InfoTypes.NumberOfLamps, 1d); }
            set { SetDialDefinedInfoValue(InfoTypes.NumberOfLamps, (double)value); }
        }

        /// <summary>
        /// The total load in W, stored as for a module.
        /// </summary>
        public double TotalLoad
        {
            get { return GetDialDefinedInfoValue(InfoTypes.Light_TotalLoad, 0d); }
            set { SetDialDefinedInfoValue(InfoTypes.Light_TotalLoad, value); }
        }

        public Equipment()
        {
            NodeSubType = (int)NodeSubTypes.EquipmentGeometry;
        }
    }
}
