/*
 * Reads and links application nodes of the LUMsearchApplication node type, and declares
 * cache-related enums for DBA. GetNodeLUMsearchApplicationList finds application nodes linked as
 * children of a node and gets each one through GetLUMseachApplication, optionally via the object
 * cache. GetLUMseachApplication builds one application from its node row plus its
 * language-dependent information, information and file lists.
 * GetLUMseachApplicationsAsAssignmentList lists the dial-defined names of such applications, with
 * node IDs in each Tag. SaveLUMsearchApplicationForArticle uses those tags to link a luminaire
 * directly to application nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Security.Cryptography;

using Dial.Data.OleDatabases;
using Dial.Graphics;
using StructureEnums;
using Structure.LUMsearchManufFeatures.Container;
using Landeno.Ralneren;
using Structure;

namespace Structure
{
    public partial class DBA
    {
        /// <summary>
        /// Speichern aller mit diesem Leuchten assoziierten LUMsearchApplications
        /// </summary>
        /// 
        #region private LUMsearchApplication Functions
        private void SaveLUMsearchApplicationForArticle(Article luminaire, bool transaction)
        {
            // Collects the node IDs taken from the tags of info type 39 entries; the second loop
            // consults this list when it selects applications.
            List<int> foundLdiForLsApplication = new List<int>();
            foreach (LanguageDependentInformation ldi in luminaire.LangDepInfos)
            {
                if (ldi.InformationTypeID == 39)
                {
                    // The tag is expected to be an int array whose first element is the
                    // application node ID, which is the {nodeID, nodeSubType} layout that
                    // GetLUMseachApplicationsAsAssignmentList produces; entries without such a tag
                    // are skipped.
                    int[] nodeInfo = ldi.Tag as int[];
                    if (nodeInfo != null)
                    {
                        foundLdiForLsApplication.Add(nodeInfo[0]);
                        // CreateLink runs only when CheckLinkInDB reports no existing link between
                        // the luminaire and the application node.
                        if (!CheckLinkInDB(luminaire.ID, TableNames.structure_Node, nodeInfo[0], TableNames.structure_Node, transaction))
                        {
                            CreateLink(luminaire.ID, TableNames.structure_Node, nodeInfo[0], TableNames.structure_Node);
                        }
                        // After the node link is in place, the luminaire's link to this
                        // language-dependent entry itself is deleted.
                        DeleteLink(luminaire.ID, TableNames.structure_Node, ldi.ID, TableNames.structure_LanguageDependentInfo, transaction);
                    }
                }
            }

            //Create new ones ...
            foreach (LUMsearchApplication lsApplication in luminaire.LUMSearchApplications.Where(application => application.ID == -1 && !foundLdiForLsApplication.Contains(application.ID)))
            {
                // Only applications with ID -1 reach this point. The full assignment list, in
                // language 0, is queried again for each of them.
                List<LanguageDependentInformation> ldiApplications = GetLUMseachApplicationsAsAssignmentList(0, transaction);
                // Matching is by exact equality of the application's NameString with an entry's
                // Content. Several entries can share that text, and each match is linked, so one
                // name may link the luminaire to more than one node.
                List<LanguageDependentInformation> foundApplications = ldiApplications.Where(ldi => ldi.DialDefined == 1 && ldi.InformationTypeID == 39 && lsApplication.NameString == ldi.Content).ToList();
                foundApplications.ForEach(ldi =>
                {
                    int[] nodeInfo = ldi.Tag as int[];
                    // Same guard as in the first loop: a link is created only if the tag is
                    // present and CheckLinkInDB finds no existing link.
                    if (nodeInfo != null && !CheckLinkInDB(luminaire.ID, TableNames.structure_Node, nodeInfo[0], TableNames.structure_Node, transaction))
                    {
                        CreateLink(luminaire.ID, TableNames.structure_Node, nodeInfo[0], TableNames.structure_Node);
                    }
                });
            }
        }
        #endregion


        #region Enums
        /// <summary>
        /// CacheStrategy used for the objectCache property
        /// </summary>
        public enum CacheStrategy
        {
            /// <summary>
            /// FIFO evicts the key inserted earliest.
            /// </summary>
            FIFO,
            /// <summary>
            /// LRU evicts the key least recently added or read; it is the ObjectCache default.
            /// </summary>
            LRU,
            /// <summary>
            /// LFU evicts the key with the lowest GetItem count.
            /// </summary>
            LFU,
            /// <summary>
            /// Random evicts a key picked by a generator seeded with the current millisecond.
            /// </summary>
            Random
        }
        #endregion

        #region LuminaireFamilyNodeList
        /// <summary>
        /// Returns the applications linked as children of the given node, one per NodeLink row.
        /// With the catalogue cache on, each is loaded once and later served from the object cache,
        /// keyed by node ID and language.
        /// </summary>
        public List<LUMsearchApplication> GetNodeLUMsearchApplicationList(int nodeID, int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters2 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            OleDatabaseCommandParameter param5 = new OleDatabaseCommandParameter("NodeTypeLUMsearchApplication", OleDbType.Integer, (int)StructureEnums.NodeTypes.LUMsearchApplication);

            parameters2.Add(param2);
            parameters2.Add(param5);

            List<LUMsearchApplication> returnList = new List<LUMsearchApplication>();
            // Follows NodeLink from the given parent to its children and keeps only children whose
            // NodeTypeID is the application type. Each link row yields one child ID, so a child
            // linked twice appears twice in the result.
            DataTable linkedNodesTable2 = ExecuteDBQuery("SELECT LUMsearchApplicationNode.ID AS LUMsearchApplicationNodeID\r\n            FROM (Node INNER JOIN NodeLink ON Node.ID = NodeLink.ParentID) INNER JOIN Node AS LUMsearchApplicationNode ON NodeLink.ChildID = LUMsearchApplicationNode.ID\r\n            WHERE Node.ID=[NodeID:] AND LUMsearchApplicationNode.NodeTypeID=[NodeTypeLUMsearchApplication:]", parameters2, transaction);
            for (int i = 0; i < linkedNodesTable2.Rows.Count; i++)
            {
                int lsApplicationNodeID = Convert.ToInt32(linkedNodesTable2.Rows[i]["LUMsearchApplicationNodeID"]);
                LUMsearchApplication application;
                if (this._useCatalogueCache)
                {
                    if (this._objectCache.ContainsKey(CacheKey(lsApplicationNodeID, langID)))
                    {
                        // Slot 0 counts hits. The stored object is cast back, so an object of
                        // another type under the same key would throw InvalidCastException.
                        this._objectCacheStats[0]++;
                        application = (LUMsearchApplication)this._objectCache.GetItem(CacheKey(lsApplicationNodeID, langID));
                    }
                    else
                    {
                        // Slot 1 counts misses; the loaded object is stored under its node ID and
                        // language for later calls.
                        this._objectCacheStats[1]++;
                        application = GetLUMseachApplication(lsApplicationNodeID, langID, transaction);
                        // A null result, which is returned when the node row is missing, is cached
                        // and added to the list as well.
                        this._objectCache.Add(CacheKey(lsApplicationNodeID, langID), application);
                    }
                }
                else
                {
                    // Without the catalogue cache, every call reloads each application from the
                    // database.
                    application = GetLUMseachApplication(lsApplicationNodeID, langID, transaction);
                }
                returnList.Add(application);
            }

            return returnList;
        }
        #endregion

        #region LUMSeach Application
        public LUMsearchApplication GetLUMseachApplication(int applicationNodeID, int langID, bool transaction)
        {
            LUMsearchApplication application = new LUMsearchApplication();

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, applicationNodeID);

            parameters.Add(param);

            // Only the subtype is read here; the node type is set from the enum below, not from
            // the row.
            DataTable nodeTable = ExecuteDBQuery("SELECT Node.NodeSubTypeID\r\n            FROM Node\r\n            WHERE Node.ID=[NodeID:]", parameters, transaction);
            int nRecord = nodeTable.Rows.Count;
            int nodeSubTypeID;
            if (nRecord > 0)
            {
                // This is a direct unboxing cast, so the column must hold a 32-bit integer; a
                // DBNull value throws InvalidCastException.
                nodeSubTypeID = (int)nodeTable.Rows[0]["NodeSubTypeID"];
            }
            else
            {
                // An unknown node ID yields null rather than an empty application.
                return null;
            }

            //Application node
            application.NodeType = (int)NodeTypes.LUMsearchApplication;
            application.ID = applicationNodeID;
            application.NodeSubType = nodeSubTypeID;

            List<NumberedObject> sortedLDIList = GetLanguageDependentInformationListWithSortNo(applicationNodeID, langID, transaction);
            List<NumberedObject> sortedIList = GetInformationListWithSortNo(applicationNodeID, transaction);
            List<NumberedObject> sortedFList;
            if (this._useFileContentCache == false)
            {
                sortedFList = GetFileListWithSortNo(applicationNodeID, transaction);
            }
            else
            {
                sortedFList = GetFileListWithSortNoUsingCache(applicationNodeID, transaction);
            }

            // The three lists are appended in turn (language-dependent entries, then information,
            // then files), so ContentList is grouped by kind and not merged by sort number across
            // kinds.
            application.ContentList.AddRange(sortedLDIList);
            application.ContentList.AddRange(sortedIList);
            application.ContentList.AddRange(sortedFList);

            return application;
        }
        #endregion

        #region Textbox Application
        public List<LanguageDependentInformation> GetLUMseachApplicationsAsAssignmentList(int langID, bool transaction)
        {
            List<LanguageDependentInformation> ldiApplications = new List<LanguageDependentInformation>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.LUMsearchApplication);
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, StructureEnums.NodeSubTypes.LUMsearch2_0Application);
            OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter param4 = new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, (int)StructureEnums.InfoTypes.LanguageDependentContent);
            parameters.Add(param1);
            parameters.Add(param2);
            parameters.Add(param3);
            parameters.Add(param4);
            // The inner join on NodeLink drops application nodes that are not a child of any node.
            // Used is the count of NodeLink rows with the node as child, minus one, and Left cuts
            // Content to 65000 characters. HAVING keeps dial-defined entries of the given language
            // and LDI type on nodes of the application type and the LUMsearch2_0Application
            // subtype.
            DataTable nodeTable = ExecuteDBQuery("SELECT Node.ID AS NodeID, LanguageDependentInfo.ID AS LangDepInfoID, Left(LanguageDependentInfo.Content,65000) AS Content, Count(NodeLink.ParentID)-1 AS Used\r\n            FROM ((LanguageDependentInfoLink INNER JOIN Node ON LanguageDependentInfoLink.ParentID = Node.ID) INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID) INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID\r\n            GROUP BY Node.ID, LanguageDependentInfo.ID, Left(LanguageDependentInfo.Content,65000), Node.NodeTypeID, Node.NodeSubTypeID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.LanguageID, LanguageDependentInfo.LanguageDependentInfoTypeID\r\n            HAVING ((Node.NodeTypeID=[NodeTypeID:]) AND (Node.NodeSubTypeID=[NodeSubTypeID:]) AND (LanguageDependentInfo.DialDefined=1) AND (LanguageDependentInfo.LanguageID=[LangID:]) AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDIType:])", parameters, transaction);

            int n = nodeTable.Rows.Count;
            for (int i = 0; i < n; i++)
            {
                int langDepInfoID = Convert.ToInt32(nodeTable.Rows[i]["LangDepInfoID"]);
                // The cast to string needs a non-null Content; a DBNull value throws
                // InvalidCastException.
                string text = (string)nodeTable.Rows[i]["Content"];
                int nodeID = Convert.ToInt32(nodeTable.Rows[i]["NodeID"]);
                // The subtype is taken from the constant the query filtered on, not from the row.
                int nodeSubType = (int)NodeSubTypes.LUMsearch2_0Application;
                // The tag layout is {nodeID, nodeSubType}; SaveLUMsearchApplicationForArticle
                // reads element 0 as the node to link.
                int[] tag = new int[]{nodeID, nodeSubType};
                LanguageDependentInformation ldi = new LanguageDependentInformation();
                ldi.ID = langDepInfoID;
                ldi.Content = text;
                ldi.LangID = langID;
                ldi.InformationTypeID = (int)StructureEnums.InfoTypes.LanguageDependentContent;
                ldi.DialDefined = 1;
                ldi.Tag = tag;
                ldiApplications.Add(ldi);
            }

            return ldiApplications;
        }
        #endregion

        #region Error Code
        /// <summary>
        /// Flag definitions for the functions to evalate search results
        /// </summary>
        [FlagsAttribute]
        public enum NodeResult
        {
            /// <summary>
            /// Values are distinct powers of two, so results combine bitwise; for example,
            /// NodeNotFound | NodeMarkedDeleted is 18, and HasFlag tests each part.
            /// </summary>
            Success = 1,
            NodeNotFound = 2,
            NodeTypeMismatch = 4,
            NodeSubTypeMismatch = 8,
            NodeMarkedDeleted = 16,
            NodeIDNotUnique = 32,
            NodeTypeNull = 64,
            NodeSubTypeNull = 128,
            ArticleStatusMissing = 256,
            ArticleStatusNull = 512
        }
        #endregion


        /// <summary>
        /// Cache to store loaded files lists and the file contents
        /// </summary>
        private static ContentCache _fileContentCache = new ContentCache();

        #region Events

        /// <summary>
        /// Handler signature for DBA events: the sender and a DBAEventArgs payload.
        /// </summary>
        public delegate void DBAEventHandler(object sender, DBAEventArgs e);
        
        #endregion Events
    }
}
