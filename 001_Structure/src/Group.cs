using System;
using System.Collections.Generic;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// A group node (type 19). DBA loads and saves its texts, infos and files as the numbered
    /// entries of ContentList.
    /// </summary>
    [Serializable]
    public class Group : BasicFilesObject
    {
        public List<NumberedObject> ContentList { get; set; } = new List<NumberedObject>();

        public Group()
        {
            NodeType = (int)NodeTypes.GroupNode;
        }

        /// <summary>
        /// The group name (language dependent info type 9, as in DBA.GetGroupTable) in the
        /// language, or string.Empty.
        /// </summary>
        public string GetName(int langID)
        {
            NumberedObject entry = ContentList.Find(n => n.Content is LanguageDependentInformation
                && ((LanguageDependentInformation)n.Content).DialDefined == 1
                && ((LanguageDependentInformation)n.Content).InformationTypeID == (int)LanguageDependentInfoTypes.GroupName);
            return entry == null ? string.Empty : ((LanguageDependentInformation)entry.Content).GetContent(langID);
        }

        /// <summary>
        /// Kept in ContentList, which is what DBA.SaveGroup writes.
        /// </summary>
        public new string UpdateGUID
        {
            get
            {
                Information info = GetUpdateGuidInfo();
                return info == null ? string.Empty : info.Content;
            }
            internal set
            {
                Information info = GetUpdateGuidInfo();
                if (info == null)
                    ContentList.Add(new NumberedObject { Content = new Information { ID = -1, InformationTypeID = (int)InfoTypes.UpdateGUID, Content = value } });
                else
                    info.Content = value;
            }
        }

        private Information GetUpdateGuidInfo()
        {
            NumberedObject entry = ContentList.Find(n => n.Content is Information && !(n.Content is LanguageDependentInformation)
                && ((Information)n.Content).DialDefined == 1 && ((Information)n.Content).InformationTypeID == (int)InfoTypes.UpdateGUID);
            return entry == null ? null : (Information)entry.Content;
        }
    }
}
