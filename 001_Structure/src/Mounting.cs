using System;

namespace Structure
{
    /// <summary>
    /// Represents a luminaire mounting configuration for the hngning CalculationTask.
    /// Mounting configurations are stored in the tables 'Catalog.dbo.LDI2MountingType' and 'Catalog.dbo.MountingInfo'
    /// </summary>
    [Serializable]
    public class Mounting : BasicObject, IComparable<Mounting>
    {
        /// <summary>
        /// Holds -1 until an ID is assigned.
        /// </summary>
        private int m_MountingInfoID = -1;

        /// <summary>
        /// A new mounting counts as dial defined unless this is changed.
        /// </summary>
        private int m_DialDefined = (int)StructureEnums.LDIDialDefinedTypes.Dial;

        /// <summary>
        /// Get or Set an int valuw which indicates if a MountingInfo entry is Dial or User defined. 
        /// </summary>
        public int DialDefined
        {
            get { return m_DialDefined; }
            set { m_DialDefined = value; }
        }

        /// <summary>
        /// Get or Set an auto-generated ID for a mounting entry.
        /// </summary>
        public int MountingInfoID
        {
            get { return m_MountingInfoID; }
            set { m_MountingInfoID = value; }
        }

        private int m_MountingType = (int)StructureEnums.MountingType.None;
        /// <summary>
        /// Get or Set the mounting type - following the RalneRen mounting object model.
        /// </summary>
        /// <default value="StructureEnums.MountingType.None" />
        public int MountingType
        {
            get { return m_MountingType; }
            set { m_MountingType = value; }
        }

        /// <summary>
        /// Both the height and the distance start at 0 until set.
        /// </summary>
        private double m_MountingHeight = 0;
        /// <summary>
        /// Get or Set the fixture height in meter (coordinate system is zoomed).
        /// See Mounting.dbo.MountingInfo.MountingHeight for detailed informations.
        /// </summary>
        /// <default value="0" />
        public double MountingHeight
        {
            get { return m_MountingHeight; }
            set { m_MountingHeight = value; }
        }

        private double m_DefaultDistance = 0;
        /// <summary>
        /// Get or Set the default distance in meter (coordinate system is zoomed).
        /// See Mounting.dbo.MountingInfo.DefaultDistance for detailed informations.
        /// </summary>
        /// <default value="0" />
        public double DefaultDistance
        {
            get { return m_DefaultDistance; }
            set { m_DefaultDistance = value; }
        }

        /// <summary>
        /// This is independent of MountingType, so the two values must be set separately.
        /// </summary>
        private int m_RalnerenMountingType = 0;
        /// <summary>
        /// Get or Set the mounting type for the RalneRen module. Consider that this is a different value than the MountingType.
        /// </summary>
        /// <default value="StructureEnums.RalnerenMountingType.UserDefined" />
        public int RalnerenMountingType
        {
            get { return m_RalnerenMountingType; }
            set { m_RalnerenMountingType = value; }
        }

        /// <summary>
        /// Orders by SortNo only, and equal values compare as 0. List.Sort is not stable, so the
        /// order of such entries may change. The other argument must not be null.
        /// </summary>
        public int CompareTo(Mounting other)
        {
            return this.SortNo.CompareTo(other.SortNo);
        }
    }
}
