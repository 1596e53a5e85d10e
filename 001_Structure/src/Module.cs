using System;
using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// Class, which describes a light module, like a pcb or light.
    /// <seealso cref="IModuleData"></seealso>
    /// <seealso cref="Channel"></seealso>
    /// </summary>
    [Serializable]
    public class Module:Geometry
    {

        /// <summary>
        /// Get or set a list of all Geometries, which are used by a light module.
        /// 
        /// <seealso cref="Geometry"></seealso>
        /// </summary>
        public List<Geometry> Geometries
        {
            // Starts as an empty list. The setter accepts any list, including null.
            get { return m_Geometries; }
            set { m_Geometries = value; }
        }

        /// <summary>
        /// Get or set a list of all Channels which are available for a light module.
        /// 
        /// <seealso cref="Channel"></seealso>
        /// </summary>
        public List<Channel> Channels
        {
            get { return m_Channels; }
            set { m_Channels = value; }
        }

        /// <summary>
        /// Get or set the total load of a module.
        /// </summary>
        public double TotalLoad
        {
            get
            {
                // 0 is passed as the default for a module without a stored total load.
                return GetDialDefinedInfoValue(StructureEnums.InfoTypes.Light_TotalLoad, 0d);
            }
            set
            {
                SetDialDefinedInfoValue(StructureEnums.InfoTypes.Light_TotalLoad, value);
            }
        }

        /// <summary>
        /// The setter accepts only a non-null, dial-defined LDI of type Basic_Name and throws
        /// ArgumentException otherwise. Text for a single language goes through GetName and
        /// SetName.
        /// </summary>
        public LanguageDependentInformation Name
        {
            get
            {
                return GetDialDefinedLDI(StructureEnums.LanguageDependentInfoTypes.Basic_Name);
            }
            set
            {
                if (value != null && value.InformationTypeID == (int)StructureEnums.LanguageDependentInfoTypes.Basic_Name
                    && value.DialDefined == (int)StructureEnums.LDIDialDefinedTypes.Dial)
                {
                    SetDialDefinedLDI(value);
                }
                else
                {
                    throw new ArgumentException("The LDI is null, has the wrong information type or is not dialdefined!");
                }
            }
        }

        public string GetName(int langID)
        {
            
            return GetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Basic_Name, langID);
        }

        public void SetName(int langID, string name)
        {
            SetDialDefinedLDIString(StructureEnums.LanguageDependentInfoTypes.Basic_Name, langID, name);
        }

        private List<Channel> m_Channels = new List<Channel>();
        private List<Geometry> m_Geometries = new List<Geometry>();



        /// <summary>
        /// Default Constructor.
        /// </summary>
        public Module()
        {
            // Only NodeType is set here, and NodeSubType keeps its inherited value.
            NodeType = (int)StructureEnums.DataNodeTypes.Module;
        }
    }
}
