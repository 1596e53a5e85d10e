/*
 * Holds plain data for a tree of items under a root Hierarchy, plus serializable Information
 * records and a holder for a selected key. A Hierarchy owns the list of top-level HierarchyItem
 * objects. Each item keeps its own child list and references to its parent item and to the root
 * Hierarchy. None of these classes links parents and children when items are added, so callers
 * must set ParentItem and ParentNode themselves. Information trims its text on every read and
 * write.
 */
using StructureEnums;
using System;
using System.Collections.Generic;

namespace Structure
{
    public class Hierarchy : BasicFilesObject
    {
        public int LanguageID
        {
            get
            {
                // The language id is stored as a double through the base class's dial-defined info
                // storage and cast back to int here. The second argument is 0.
                return (int)GetDialDefinedInfoValue(InfoTypes.HIERARCHY_LANGUAGE_ID, 0);
                
            }
            set
            {
                SetDialDefinedInfoValue(InfoTypes.HIERARCHY_LANGUAGE_ID, (double)value);
            }
        }

        //Data 
        private List<HierarchyItem> m_HierarchyTopLevelItems = new List<HierarchyItem>(); 
        /// <summary>
        /// The setter replaces the whole list, so any reference a caller kept to the old list is no
        /// longer tied to this Hierarchy.
        /// </summary>
        public List<HierarchyItem> HierarchyTopLevelItems
        {
            get { return m_HierarchyTopLevelItems; }
            set { m_HierarchyTopLevelItems = value; }
        }


    }

    /// <summary>
    /// Tree node. Adding an item to HierarchyChildItems does not set its ParentItem, ParentNode or
    /// Level; the caller keeps these consistent.
    /// </summary>
    public class HierarchyItem
    {
        private List<HierarchyItem> m_HierarchyChildItems = new List<HierarchyItem>();
        public List<HierarchyItem> HierarchyChildItems
        {
            get { return m_HierarchyChildItems; }
            set { m_HierarchyChildItems = value; }
        }

        HierarchyItem m_ParentItem;
        public HierarchyItem ParentItem
        {
            get { return m_ParentItem; }
            set { m_ParentItem = value; }
        }

        int m_ItemID;
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        int m_Level;
        public int Level
        {
            get { return m_Level; }
            set { m_Level = value; }
        }

        int m_SortNo;
        public int SortNo
        {
            get { return m_SortNo; }
            set { m_SortNo = value; }
        }

        HierarchyItemNode m_ItemNode;
        public HierarchyItemNode ItemNode
        {
            get { return m_ItemNode; }
            set { m_ItemNode = value; }
        }

        /// <summary>
        /// Starts at -1 and keeps that value until a caller assigns one.
        /// </summary>
        int m_GroupID = -1;
        public int GroupID
        {
            get { return m_GroupID; }
            set { m_GroupID = value; }
        }

        Hierarchy m_ParentNode;
        public Hierarchy ParentNode
        {
            get { return m_ParentNode; }
            set { m_ParentNode = value; }
        }

    }

    /// <summary>
    /// Adds no members of its own; it exists only as a distinct BasicFilesObject type.
    /// </summary>
    public class HierarchyItemNode : BasicFilesObject
    {
       
    }

    [Serializable()]
    public class Information
    {

        private string m_Content;
        public int ID { get; set; }
        /// <summary>
        /// The getter returns null unchanged and trims any other value, so padded text set through
        /// the constructor still comes back trimmed. The setter calls Trim on the value, so
        /// assigning null throws NullReferenceException.
        /// </summary>
        public string Content
        {
            get
            {
                if (m_Content == null)
                {
                    return m_Content;
                }
                else
                {
                    return m_Content.Trim();
                } 
            }
            set
            {
                m_Content = value.Trim();
            }
        }
        public double NumericContent { get; set; }
        public int InformationTypeID { get; set; }
        public int DialDefined { get; set; }
        public object Tag { get; set; }

        /// <summary>
        /// DialDefined defaults to 1, which matches the filter used by the lookups in
        /// LUMsearchApplication. ID stays at its default 0 here.
        /// </summary>
        public Information()
        {
            DialDefined = 1;
        }

        /// <summary>
        /// Writes the field directly without trimming and accepts null. Only this constructor sets
        /// ID to -1.
        /// </summary>
        public Information(string content)
        {
            ID = -1;
            m_Content = content;
            DialDefined = 1;
        }
    };

    /// <summary>
    /// SelectedKey is a separate string and is never checked against the entries of Keys.
    /// </summary>
    [Serializable()]
    public class KeyManagement
    {
        private string m_SelectedKey = String.Empty;
        public string SelectedKey
        {
            get { return m_SelectedKey; }
            set
            {
                m_SelectedKey = value;
            }
        }

        private Dictionary<string, object> m_Keys = new Dictionary<string, object>();
        public Dictionary<string, object> Keys
        {
            get { return m_Keys; }
            set { m_Keys = value; }
        }

    }

}
