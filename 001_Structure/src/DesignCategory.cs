using System;
using System.Runtime.Serialization;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// Design category container, containing DX-Code.
    /// </summary>
    [Serializable]
    public class DesignCategory : BasicObject
    {
        #region private Properties
        /// <summary>
        /// OptionalField lets data serialized without this field still deserialize. The field then
        /// reads 0, so ToString uses language 0.
        /// </summary>
        [OptionalField]
        private int m_DisplayLanguage;
        #endregion private Properties

        #region public Properties
        /// <summary>
        /// Get or sets Dxcode
        /// </summary>
        public int DxID
        {
            get
            {
                // Stored as a double in the dial-defined NameDxCode info; -1 when none is set.
                // Example: DxID = 1234 stores 1234.0.
                return Convert.ToInt32(GetDialDefinedInfoValue(InfoTypes.NameDxCode, -1.0));
            }
            set
            {
                SetDialDefinedInfoValue(InfoTypes.NameDxCode, (double)value);
            }
        } 


        /// <summary>
        /// sets the NameString/Content
        /// </summary>
        /// <param name="langID"> language of the name</param>
        /// <param name="name">name to set</param>
        ///<remarks> if the language doesn't exist the new languages with the given ViewPointID and nametype are created</remarks>
        public void SetName(int langID, string name)
        {
            // Only the first dial-defined NameDxCode entry is examined. If its language matches,
            // its text is replaced; otherwise a new entry with that entry's ID and the given
            // language is appended. With no such entry, a new one with ID -1 is appended.
            LanguageDependentInformation ldi = new LanguageDependentInformation();
            int id = -1;
            bool found = false;
            foreach (LanguageDependentInformation myldi in m_LangDepInfos)
            {
                if (myldi.InformationTypeID == (int)InfoTypes.NameDxCode && myldi.DialDefined == 1)
                {
                    found = true;
                    id = myldi.ID; //store id
                    if (langID == myldi.LangID)
                    {
                        myldi.Content = name;
                        break;
                    }
                    else //add translation -> create new ldi
                    {
                        ldi.Content = name;
                        ldi.ID = id;
                        ldi.DialDefined = 1;
                        ldi.InformationTypeID = (int)InfoTypes.NameDxCode;
                        ldi.LangID = langID;
                        m_LangDepInfos.Add(ldi);
                        break;
                    }
                }
            }
            if (!found)
            {
                //add name
                ldi.Content = name;
                ldi.ID = id;
                ldi.DialDefined = 1;
                ldi.InformationTypeID = (int)InfoTypes.NameDxCode;
                ldi.LangID = langID;
                m_LangDepInfos.Add(ldi);
            }
        }

        /// <summary>
        /// Returns NameString of the design category in appropriate language
        /// </summary>
        /// <param name="langID">ID of the language</param>
        /// <returns>name of the node</returns>
        public string GetName(int langID)
        {
            LanguageDependentInformation ldi = new LanguageDependentInformation();
            string name = string.Empty;

            // Only the first dial-defined NameDxCode entry is consulted: its Content when its
            // LangID matches, else its Translations. The result is string.Empty when neither holds
            // the language.
            foreach (LanguageDependentInformation myldi in m_LangDepInfos)
            {
                if (myldi.InformationTypeID == (int)InfoTypes.NameDxCode && myldi.DialDefined == 1)
                {
                    ldi = myldi;
                    break;
                }
            }
            if (ldi.LangID == langID)
            {
                name = ldi.Content;
            }
            else
            {
                if (ldi.Translations.ContainsKey(langID))
                {
                    name = ldi.Translations[langID];
                }
            }
            return name;
        }

        //Return (NameString or International) 
        public override string ToString()
        {
            // Falls back to language 0 when the display language yields an empty name.
            if (GetName(DisplayLanguage) == string.Empty)
            {
                return GetName(0);
            }
            else
            {
                return GetName(DisplayLanguage);
            }
        }

        /// <summary>
        /// Returns the LanguageDependentInformation holding the name of the design category
        /// </summary>
        /// <returns>name information of the node</returns>
        public LanguageDependentInformation GetNameLDI()
        {
            // When no name entry exists, a new entry that is not held in m_LangDepInfos is
            // returned; changes to it do not reach this category.
            LanguageDependentInformation ldi = new LanguageDependentInformation();

            foreach (LanguageDependentInformation myldi in m_LangDepInfos)
            {
                if (myldi.InformationTypeID == (int)InfoTypes.NameDxCode && myldi.DialDefined == 1)
                {
                    ldi = myldi;
                    break;
                }
            }

            return ldi;
        }

        /// <summary>
        /// Gets/sets the language used by ToString
        /// </summary>
        public int DisplayLanguage
        {
            get
            {
                return m_DisplayLanguage;
            }
            set
            {
                m_DisplayLanguage = value;
            }
        }
        #endregion public Properties


        #region Construction
        /// <summary>
        /// Standard constructor
        /// </summary>
        public DesignCategory()
        {
            NodeType = (int)NodeTypes.DesignCategory;
        }
        /// <summary>
        /// Design category with special Nodesubtype usefull for LDicts and other uses.
        /// </summary>
        /// <param name="nodeSubType">IDof the nodeSubType</param>
        public DesignCategory(int nodeSubType)
        {
            NodeType = (int)NodeTypes.DesignCategory;
            NodeSubType = nodeSubType;
        }
        #endregion Construction

    }
}
