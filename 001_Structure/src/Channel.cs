/*
 * Models a serializable channel node whose Geometries list holds its lamp and equipment entries.
 * Its internal name and per-language display name are kept through inherited info helpers rather
 * than in fields. Lamp and Equipment each treat the list as having one slot per type, found as the
 * first entry of that type and either replaced in place or appended. Channels order by SortNo.
 */
using System;
using System.Collections.Generic;
using DBI;

namespace Structure
{
    [Serializable]
    public class Channel : BasicFilesObject, IComparable<Channel>
    {
        #region Public members
        /// <summary>
        /// Lamp and Equipment read and change the same list that this property exposes.
        /// </summary>
        public List<Geometry> Geometries { get { return m_Geometries; } set { m_Geometries = value; } }
        private List<Geometry> m_Geometries = new List<Geometry>();
        public Channel()
            : base()
        {
            this.NodeType = (int)StructureEnums.NodeTypes.Channel;
        }

        public string InternalName
        {
            get
            {
                return GetDialDefinedInfoValue(StructureEnums.InfoTypes.ChannelInternalName,"");
            }
            set
            {
                SetDialDefinedInfoValue(StructureEnums.InfoTypes.ChannelInternalName, value);
            }
        }

        public void SetDisplayName(int langID, string name)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Name, langID, name);
        }

        public string GetDisplayName(int langID)
        {
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Name, langID);
        }
        #endregion //Public members
        
        #region IComparable<Channel> Members

        /// <summary>
        /// Orders by SortNo, ascending; any exception, such as one from a null other, is caught and
        /// the two channels count as equal.
        /// </summary>
        public int CompareTo(Channel other)
        {
            try
            {
              return this.SortNo.CompareTo(other.SortNo);
            }
            catch
            {
              return 0;
            }
        }
        #endregion

        /// <summary>
        /// Returns the first non-null LampGeometry in the list, or null when there is none.
        /// </summary>
        public LampGeometry Lamp
        {
            get
            {
                foreach (Geometry geo in m_Geometries)
                    if (geo != null && geo is LampGeometry)
                        return (LampGeometry)geo;
                return null;
            }
            // Assigning replaces the first LampGeometry at its index, or else appends the value;
            // fileIsNull is set true only when a slot was replaced. Assigning null overwrites that
            // slot with null, after which the getter skips it and returns a later lamp or null.
            set
            {
                bool fileIsNull = false;
                for (int i = 0; i < m_Geometries.Count; i++)
                {
                    if (m_Geometries[i] != null && m_Geometries[i] is LampGeometry)
                    {
                        m_Geometries[i] = value;
                        fileIsNull = true;
                        break;
                    }
                }
                if (!fileIsNull)
                {
                    if (m_Geometries == null)
                        m_Geometries = new List<Geometry>();
                    m_Geometries.Add(value);
                }
            }
        }

        /// <summary>
        /// Same one-slot pattern as Lamp, keyed on Equipment: the getter returns the first non-null
        /// Equipment, and the setter replaces it in place or appends the value.
        /// </summary>
        public Equipment Equipment
        {
            get
            {
                foreach (Geometry geo in m_Geometries)
                    if (geo != null && geo is Equipment)
                        return (Equipment)geo;
                return null;
            }
            set
            {
                bool fileIsNull = false;
                for (int i = 0; i < m_Geometries.Count; i++)
                {
                    if (m_Geometries[i] != null && m_Geometries[i] is Equipment)
                    {
                        m_Geometries[i] = value;
                        fileIsNull = true;
                        break;
                    }
                }
                if (!fileIsNull)
                {
                    if (m_Geometries == null)
                        m_Geometries = new List<Geometry>();
                    m_Geometries.Add(value);
                }
            }
        }
    }
}
