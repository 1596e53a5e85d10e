using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// Base of every node object: the node's ID, type and sub type, and its infos and language
    /// dependent infos. The "dial-defined" entries are those with DialDefined 1, found by their
    /// InformationTypeID; the first match counts.
    /// </summary>
    [Serializable]
    public class BasicObject
    {
        /// <summary>
        /// -1 marks an object that is not yet in the database.
        /// </summary>
        protected int m_ID = -1;
        protected List<Information> m_Infos = new List<Information>();
        protected List<LanguageDependentInformation> m_LangDepInfos = new List<LanguageDependentInformation>();

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public int NodeType { get; set; }
        public int NodeSubType { get; set; }
        public bool LinkOnly { get; set; }
        public int SortNo { get; set; }

        public List<Information> Infos
        {
            get { return m_Infos; }
            set { m_Infos = value; }
        }

        public List<LanguageDependentInformation> LangDepInfos
        {
            get { return m_LangDepInfos; }
            set { m_LangDepInfos = value; }
        }

        public string UpdateGUID
        {
            get { return GetDialDefinedInfoValue(InfoTypes.UpdateGUID, string.Empty); }
            internal set { SetDialDefinedInfoValue(InfoTypes.UpdateGUID, value); }
        }

        /// <summary>
        /// The BasicObjects this object holds in its fields, directly or in a list.
        /// </summary>
        public ArrayList GetSubNodes()
        {
            ArrayList subNodes = new ArrayList();
            for (Type type = GetType(); type != typeof(object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is BasicObject)
                        subNodes.Add(value);
                    else if (value is IEnumerable && !(value is string))
                        foreach (object item in (IEnumerable)value)
                            if (item is BasicObject)
                                subNodes.Add(item);
                }
            return subNodes;
        }

        private Information GetDialDefinedInfo(InfoTypes infoType)
        {
            return m_Infos.Find(info => info.DialDefined == 1 && info.InformationTypeID == (int)infoType);
        }

        private Information GetOrAddDialDefinedInfo(InfoTypes infoType)
        {
            Information info = GetDialDefinedInfo(infoType);
            if (info == null)
            {
                info = new Information { ID = -1, InformationTypeID = (int)infoType };
                m_Infos.Add(info);
            }
            return info;
        }

        public double GetDialDefinedInfoValue(InfoTypes infoType, double defaultValue)
        {
            Information info = GetDialDefinedInfo(infoType);
            return info == null ? defaultValue : info.NumericContent;
        }

        public string GetDialDefinedInfoValue(InfoTypes infoType, string defaultValue)
        {
            Information info = GetDialDefinedInfo(infoType);
            return info == null ? defaultValue : info.Content;
        }

        /// <summary>
        /// A numeric info keeps an empty text and a text info a numeric 0, as in
        /// LUMsearchApplication.
        /// </summary>
        public void SetDialDefinedInfoValue(InfoTypes infoType, double value)
        {
            Information info = GetOrAddDialDefinedInfo(infoType);
            info.NumericContent = value;
            info.Content = string.Empty;
        }

        public void SetDialDefinedInfoValue(InfoTypes infoType, string value)
        {
            Information info = GetOrAddDialDefinedInfo(infoType);
            info.NumericContent = 0;
            info.Content = value;
        }

        /// <summary>
        /// The texts of all dial-defined infos of the type; an info without text gives defaultValue.
        /// </summary>
        public List<string> GetDialDefinedInfoValueList(InfoTypes infoType, string defaultValue)
        {
            return m_Infos.FindAll(info => info.DialDefined == 1 && info.InformationTypeID == (int)infoType)
                .ConvertAll(info => info.Content ?? defaultValue);
        }

        public void ClearDialDefinedInfoList(InfoTypes infoType)
        {
            m_Infos.RemoveAll(info => info.DialDefined == 1 && info.InformationTypeID == (int)infoType);
        }

        public void DeleteDialDefinedInfoFromList(InfoTypes infoType, string value)
        {
            m_Infos.RemoveAll(info => info.DialDefined == 1 && info.InformationTypeID == (int)infoType && info.Content == value);
        }

        /// <summary>
        /// Adds the value as a further info of the type, unless it is there already.
        /// </summary>
        public void AddDialDefinedInfoToList(InfoTypes infoType, string value)
        {
            if (!GetDialDefinedInfoValueList(infoType, null).Contains(value))
                m_Infos.Add(new Information { ID = -1, InformationTypeID = (int)infoType, Content = value });
        }

        /// <summary>
        /// The dial-defined language dependent info of the type, or null.
        /// </summary>
        public LanguageDependentInformation GetDialDefinedLDI(LanguageDependentInfoTypes ldiType)
        {
            return m_LangDepInfos.Find(ldi => ldi.DialDefined == 1 && ldi.InformationTypeID == (int)ldiType);
        }

        /// <summary>
        /// Replaces the dial-defined info of the same type, or adds it.
        /// </summary>
        public void SetDialDefinedLDI(LanguageDependentInformation ldi)
        {
            int index = m_LangDepInfos.FindIndex(l => l.DialDefined == 1 && l.InformationTypeID == ldi.InformationTypeID);
            if (index >= 0)
                m_LangDepInfos[index] = ldi;
            else
                m_LangDepInfos.Add(ldi);
        }

        /// <summary>
        /// The text in the language, or string.Empty.
        /// </summary>
        public string GetDialDefinedLDIString(LanguageDependentInfoTypes ldiType, int langID)
        {
            LanguageDependentInformation ldi = GetDialDefinedLDI(ldiType);
            return ldi == null ? string.Empty : ldi.GetContent(langID);
        }

        /// <summary>
        /// A new info takes the language as its main language; another language becomes a
        /// translation, which is then saved with the info.
        /// </summary>
        public void SetDialDefinedLDIString(LanguageDependentInfoTypes ldiType, int langID, string content)
        {
            LanguageDependentInformation ldi = GetDialDefinedLDI(ldiType);
            if (ldi == null)
                m_LangDepInfos.Add(new LanguageDependentInformation { ID = -1, InformationTypeID = (int)ldiType, LangID = langID, Content = content });
            else if (ldi.LangID == langID)
                ldi.Content = content;
            else
            {
                ldi.Translations[langID] = content;
                ldi.SaveTranslations = true;
            }
        }
    }
}
