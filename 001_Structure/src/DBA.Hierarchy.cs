/*
 * Writes, reads and deletes the tree of hierarchy items kept in the HierarchyNode table, and
 * supplies language-dependent texts and choice lists for lamps and mountings. Saving walks the
 * tree top-down: each new item first gets its optional info node created, then its own
 * HierarchyNode row, and only then its children, because a child's row stores its parent's freshly
 * assigned ItemID as PreviousNodeID. Loading mirrors this: GetHierarchy finds top-level rows
 * through Link rows whose ParentID is the hierarchy node, and GetHierarchyItemChildren recursively
 * gathers rows whose PreviousNodeID is the parent's ID. Deleting removes children before parents,
 * and every method passes its transaction flag on to the query helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using Dial.Data.OleDatabases;

namespace Structure
{
    public partial class DBA
    {
        #region Hierarchy Create and Update

        /// <summary>
        /// Inserts every top-level item of the hierarchy and, through SaveHierarchyItem, its whole
        /// subtree, in the order of HierarchyTopLevelItems. Only items with ItemID -1 are written.
        /// An item that already has an ID, or an info node that already has an ID, raises
        /// NotImplementedException. So this method can save a hierarchy only while all of its items
        /// are new.
        /// </summary>
        private void SaveHierarchyItemList(Hierarchy hierarchy, StructureEnums.NodeSubTypes hierarchyType, bool transaction)
        {
            foreach (HierarchyItem topItem in hierarchy.HierarchyTopLevelItems)
            {
                if (topItem.ItemID == -1)
                {
                    if (topItem.ItemNode != null)
                    {
                        if (topItem.ItemNode.ID == -1)
                        {
                            // The info node is created before the HierarchyNode row is inserted
                            // because its new ID is written into the NodePresentationTypeID column
                            // below.
                            topItem.ItemNode.ID = this.CreateNewNode((int)StructureEnums.NodeTypes.HierarchyItemInfo, (int)hierarchyType, string.Empty, transaction);
                            this.SaveInformationList(topItem.ItemNode, transaction);
                            this.SaveLangDepInfoList(topItem.ItemNode, transaction);
                            this.SaveFileList(topItem.ItemNode.ID, topItem.ItemNode.Files, transaction);
                            // The link with first argument 3 and parent 0 is created only when
                            // CheckLinkInDB returns false for the new node, so it is not added
                            // twice.
                            if (!this.CheckLinkInDB(3, StructureEnums.TableNames.Node, topItem.ItemNode.ID, StructureEnums.TableNames.Node, transaction))
                            {
                                this.CreateLink(3, StructureEnums.TableNames.Node, topItem.ItemNode.ID, StructureEnums.TableNames.Node, 0, transaction);
                            }
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                    // GroupID must name a node already in the database. Any result other than
                    // Success aborts before the HierarchyNode row is written, although the info
                    // node above has already been saved by then.
                    if (this.AssertNodeInDB(topItem.GroupID, (int)StructureEnums.NodeTypes.GeneralError, -1, false, transaction) != DBA.NodeResult.Success)
                    {
                        throw new ArgumentException("The group node is missing in the database");
                    }

                    // The next free NodeID is moved up by one when it equals the hierarchy's ID.
                    // Top-level rows store hierarchy.ID as their PreviousNodeID, so an item
                    // sharing that ID would, on reload, have GetHierarchyItemChildren pick up the
                    // level-0 top rows as its own children and throw. Example: GetNextFreeID
                    // returns 42 and hierarchy.ID is 42, so the item gets 43.
                    int itemID = this.GetNextFreeID("HierarchyNode", "NodeID", transaction);
                    if (itemID == hierarchy.ID)
                    {
                        itemID += 1;
                    }
                    // ItemID is set on the caller's object before the children are saved, which
                    // lets each child read it through ParentItem.ItemID as its PreviousNodeID.
                    topItem.ItemID = itemID;

                    // The bracketed tokens correspond to the parameter names added below.
                    // LanguageID receives the item's GroupID, and PreviousNodeID receives the
                    // hierarchy's ID, which is what marks the row as top-level.
                    string queryText = 
                        @"INSERT INTO HierarchyNode (NodeID, LanguageID, PreviousNodeID, HierarchyLevel, SortNo, NodePresentationTypeID)
                       VALUES ([ItemID:], [GroupID:], [PrevNodeID:], [Level:], [SortNo:], [InfoNodeID:])";

                   OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    #region create necessary parameter
                        OleDatabaseCommandParameter itemParam = new OleDatabaseCommandParameter("ItemID", OleDbType.Integer, topItem.ItemID);
                        OleDatabaseCommandParameter groupParam = new OleDatabaseCommandParameter("GroupID", OleDbType.Integer, topItem.GroupID);
                        OleDatabaseCommandParameter prevParam = new OleDatabaseCommandParameter("PrevNodeID", OleDbType.Integer, hierarchy.ID);
                        OleDatabaseCommandParameter levelParam = new OleDatabaseCommandParameter("Level", OleDbType.Integer, topItem.Level);
                        OleDatabaseCommandParameter sortParam = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, topItem.SortNo);
                        OleDatabaseCommandParameter infoParam;
                        // Without an info node the column is given -1 rather than being left null.
                        if (topItem.ItemNode != null)
                        {
                            infoParam = new OleDatabaseCommandParameter("InfoNodeID", OleDbType.Integer, topItem.ItemNode.ID);
                        }
                        else
                        {
                            infoParam = new OleDatabaseCommandParameter("InfoNodeID", OleDbType.Integer, -1);
                        }

                        parCol.Add(itemParam);
                        parCol.Add(groupParam);
                        parCol.Add(prevParam);
                        parCol.Add(levelParam);
                        parCol.Add(sortParam);
                        parCol.Add(infoParam);
                    #endregion

                    // The row is inserted before any child is visited, so if this statement fails
                    // the whole subtree stays unsaved.
                    this.ExecuteDBNonQuery(queryText, parCol, transaction);
                    
                    // Children are saved only after the parent row exists and the parent's ItemID
                    // is set.
                    foreach (HierarchyItem childHierarchyItem in topItem.HierarchyChildItems)
                    {
                        this.SaveHierarchyItem(childHierarchyItem, hierarchyType, transaction, hierarchy);
                    }

                }
                else
                {
                    throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Recursive counterpart for items below the top level, with the same steps as for
        /// top-level items. The difference is that PreviousNodeID comes from
        /// item.ParentItem.ItemID, so ParentItem must be set and already saved. The hierarchy
        /// argument is used only to avoid handing out the hierarchy's own ID.
        /// </summary>
        private void SaveHierarchyItem(HierarchyItem item, StructureEnums.NodeSubTypes hierarchyType, bool transaction, Hierarchy hierarchy)
        {
            if (item.ItemID == -1)
            {
                #region create node and node information items if not existing
                if (item.ItemNode != null)
                {
                    if (item.ItemNode.ID == -1)
                    {
                        item.ItemNode.ID = this.CreateNewNode((int)StructureEnums.NodeTypes.HierarchyItemInfo, (int)hierarchyType, string.Empty, transaction);
                        this.SaveInformationList(item.ItemNode, transaction);
                        this.SaveLangDepInfoList(item.ItemNode, transaction);
                        this.SaveFileList(item.ItemNode.ID, item.ItemNode.Files, transaction);
                        if (!this.CheckLinkInDB(3, StructureEnums.TableNames.Node, item.ItemNode.ID, StructureEnums.TableNames.Node, transaction))
                        {
                            this.CreateLink(3, StructureEnums.TableNames.Node, item.ItemNode.ID, StructureEnums.TableNames.Node, 0, transaction);
                        }
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                }
                #endregion
                #region check that node groupID exists in the database
                    if (this.AssertNodeInDB(item.GroupID, (int)StructureEnums.NodeTypes.GeneralError, -1, false, transaction) != DBA.NodeResult.Success)
                    {
                        throw new ArgumentException("The group node is missing in the database");
                    }
                #endregion
                #region create entry in table HierarchyNode
                    // Same collision rule as for top-level items: an ID equal to hierarchy.ID is
                    // moved up by one, so an item's children can never be confused with the
                    // hierarchy's top-level rows.
                    int itemID = this.GetNextFreeID("HierarchyNode", "NodeID", transaction);
                    if (itemID == hierarchy.ID)
                    {
                        itemID += 1;
                    }
                    item.ItemID = itemID;

                    string queryText =
                        @"INSERT INTO HierarchyNode (NodeID, LanguageID, PreviousNodeID, HierarchyLevel, SortNo, NodePresentationTypeID)
                   VALUES ([ItemID:], [GroupID:], [PrevNodeID:], [Level:], [SortNo:], [InfoNodeID:])";

                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    #region create needed parameter
                        OleDatabaseCommandParameter itemParam = new OleDatabaseCommandParameter("ItemID", OleDbType.Integer, item.ItemID);
                        OleDatabaseCommandParameter groupParam = new OleDatabaseCommandParameter("GroupID", OleDbType.Integer, item.GroupID);
                        // Reads the parent's ItemID, which the calling level assigned just before
                        // recursing. A null ParentItem throws here.
                        OleDatabaseCommandParameter prevParam = new OleDatabaseCommandParameter("PrevNodeID", OleDbType.Integer, item.ParentItem.ItemID);
                        OleDatabaseCommandParameter levelParam = new OleDatabaseCommandParameter("Level", OleDbType.Integer, item.Level);
                        OleDatabaseCommandParameter sortParam = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, item.SortNo);
                        OleDatabaseCommandParameter infoParam;
                        if (item.ItemNode != null)
                        {
                            infoParam = new OleDatabaseCommandParameter("InfoNodeID", OleDbType.Integer, item.ItemNode.ID);
                        }
                        else
                        {
                            infoParam = new OleDatabaseCommandParameter("InfoNodeID", OleDbType.Integer, -1);
                        }

                        parCol.Add(itemParam);
                        parCol.Add(groupParam);
                        parCol.Add(prevParam);
                        parCol.Add(levelParam);
                        parCol.Add(sortParam);
                        parCol.Add(infoParam);
                    #endregion
                    this.ExecuteDBNonQuery(queryText, parCol, transaction);
               
                #endregion
                #region call SaveHierarchyItem for child items
                    // Recursion is depth first, so a whole branch is written before the next
                    // sibling is started.
                    foreach (HierarchyItem childHierarchyItem in item.HierarchyChildItems)
                    {
                        this.SaveHierarchyItem(childHierarchyItem, hierarchyType, transaction, hierarchy);
                    }
                #endregion
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        #endregion

        #region Get Hierarchy

        /// <summary>
        /// Finds the hierarchy node of the given subtype that carries a DialDefined LanguageID
        /// information whose NumericContent equals langID, then loads it fully with GetHierarchy.
        /// When several nodes match, only the first returned row is used; when none match, the
        /// result is null.
        /// </summary>
        public Hierarchy GetHierarchyByLangID(int langID, StructureEnums.NodeSubTypes hierarchyType, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region create needed parameter objects
            OleDatabaseCommandParameter infoTypeParam = new OleDatabaseCommandParameter("InfoTypeID", OleDbType.Integer, (int)StructureEnums.InfoTypes.LanguageID);
            OleDatabaseCommandParameter langParam = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter nodeTypeParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Hierarchy);
            OleDatabaseCommandParameter nodeSubTypeParam = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)hierarchyType);

            parCol.Add(infoTypeParam);
            parCol.Add(langParam);
            parCol.Add(nodeTypeParam);
            parCol.Add(nodeSubTypeParam);
            #endregion
            string queryText =
                @"SELECT Node.ID FROM Node INNER JOIN (InformationLink INNER JOIN Information ON InformationLink.ChildID = Information.ID) ON InformationLink.ParentID = Node.ID
                  WHERE Information.DialDefined = 1 AND Information.InformationTypeID = [InfoTypeID:] AND Information.NumericContent = [LangID:]
                  AND Node.NodeTypeID = [NodeTypeID:] AND Node.NodeSubTypeID = [NodeSubTypeID:]";

            System.Data.DataTable dt = this.ExecuteDBQuery(queryText, parCol, transaction);
            if (dt.Rows.Count > 0)
            {
                return this.GetHierarchy(Convert.ToInt32(dt.Rows[0]["ID"]), transaction);
            }
            return null;
        }

        /// <summary>
        /// Removes the link rows between an article and an accessory combination. It can optionally
        /// delete the linked modification first and the combination itself afterwards. The
        /// modification ID is read before the DELETE because the ArticleAccessoryModifications row
        /// is the only place it is taken from here.
        /// </summary>
        public void DeleteAccessoryCombination(int articleNodeId, int combiId, bool deleteCombination, bool deleteModifications, bool transaction)
        {
            string queryText;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region param
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("ArticleNodeId", OleDbType.Integer, articleNodeId);
            OleDatabaseCommandParameter p2 = new OleDatabaseCommandParameter("AccessoryCombinationId", OleDbType.Integer, combiId);
            parCol.Add(p1);
            parCol.Add(p2);
            #endregion
            if (deleteModifications)
            {
                queryText =
                    @"SELECT ModificationId FROM ArticleAccessoryModifications WHERE ArticleNodeId =[ArticleNodeId:] AND AccessoryCombinationId=[AccessoryCombinationId:]";
                System.Data.DataTable dt = this.ExecuteDBQuery(queryText, parCol, transaction);
                // Only the first matching row is examined, and a null ModificationId skips the
                // deletion. Example: rows with ModificationId 15 and 16 lead to 15 alone being
                // checked.
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != System.DBNull.Value)
                {
                    int modificationId = Convert.ToInt32(dt.Rows[0][0]);
                    // The modification is deleted only if its node type is Modifications or
                    // AccessoryModification; a node of any other type is left in place.
                    if ( this.GetNodeTypeID(modificationId, transaction) == (int)StructureEnums.NodeTypes.Modifications
                       || this.GetNodeTypeID(modificationId, transaction) == (int)StructureEnums.NodeTypes.AccessoryModification)
                    {
                        this.DeleteModification(modificationId, transaction);
                    }
                }
            }
            queryText =
                @"DELETE FROM ArticleAccessoryModifications WHERE ArticleNodeId =[ArticleNodeId:] AND AccessoryCombinationId=[AccessoryCombinationId:]";
            // The same parameter collection serves both statements because they use the same two
            // parameter names.
            this.ExecuteDBNonQuery(queryText, parCol, transaction);
            if (deleteCombination)
            {
                this.DeleteAccessoryCombination(combiId,transaction);
            }

        }

        /// <summary>
        /// Deletes the AccessoryCombinations row and the AccessoryCombinationData rows with the
        /// given ID. Both statements bind the same single parameter, and an ID with no rows changes
        /// nothing.
        /// </summary>
        public void DeleteAccessoryCombination(int combiId, bool transaction)
        {
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                #region param
                OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("AccessoryCombinationId", OleDbType.Integer, combiId);
                parCol.Add(p1);
                #endregion

                string queryText =
                    @"DELETE FROM AccessoryCombinations WHERE ID =[AccessoryCombinationId:]";
                this.ExecuteDBNonQuery(queryText, parCol, transaction);

                queryText =
                    @"DELETE FROM AccessoryCombinationData WHERE ID =[AccessoryCombinationId:]";
                this.ExecuteDBNonQuery(queryText, parCol, transaction);
        }

        /// <summary>
        /// Deletes a hierarchy in this order: all HierarchyNode rows of its tree, then its links,
        /// information links and language-dependent information links, and finally the node itself.
        /// The tree is loaded with GetHierarchy first, so the rows deleted are exactly those
        /// reachable through the Link and PreviousNodeID paths used for loading.
        /// </summary>
        public void DeleteHierarchy(int hierarchyNodeID, bool transaction)
        {
            Hierarchy hierarchy = this.GetHierarchy(hierarchyNodeID, transaction);
            if (hierarchy.HierarchyTopLevelItems.Count > 0)
            {
                foreach (HierarchyItem topItem in hierarchy.HierarchyTopLevelItems) 
                {
                    this.DeleteHierarchyItems(topItem, transaction);
                }
            }
            else
            {
                 // When no top-level items are found, a stand-alone item carrying the hierarchy's
                 // own ID is deleted instead. This removes any HierarchyNode row whose NodeID
                 // equals the hierarchy ID.
                 HierarchyItem topItem = new HierarchyItem();
                 topItem.ItemID = hierarchyNodeID;
                 this.DeleteHierarchyItems(topItem, transaction);
            }

           // The links to HierarchyNode children are removed after the rows themselves, and the
           // node is deleted last.
           this.DeleteLinkByChildType(hierarchyNodeID, (int)StructureEnums.TableNames.HierarchyNode, transaction);
            this.DeleteAllInfoLinks(hierarchyNodeID, transaction);
            this.DeleteAllLangDepInfoLinks(hierarchyNodeID, transaction);
            this.DeleteNode(hierarchyNodeID, transaction);
        }

        /// <summary>
        /// Deletes an item's subtree in post-order, so each child's row goes before its parent's
        /// row. Only the items already in HierarchyChildItems are visited and nothing is read from
        /// the database here. A null child list deletes just the item's own row.
        /// </summary>
        private void DeleteHierarchyItems(HierarchyItem item, bool transaction)
        {
            if (item.HierarchyChildItems != null)
            {
                foreach (HierarchyItem childItem in item.HierarchyChildItems)
                {
                    this.DeleteHierarchyItems(childItem, transaction);
                }
            }

            string queryText =
                @"DELETE FROM HierarchyNode WHERE NodeID = [ID:]";
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol =
                new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pCol =
                new OleDatabaseCommandParameter("ID", OleDbType.Integer, item.ItemID);
            parCol.Add(pCol);
            this.ExecuteDBNonQuery(queryText, parCol, transaction);
        }

        /// <summary>
        /// Deletes the HierarchyNode rows with the given IDs. Each item is built with only its ID
        /// and no children are loaded from the database, so descendant rows are not removed by this
        /// call. A null list does nothing.
        /// </summary>
        public void DeleteHierarchyItemsByID(List<int> hierarchyItemIDs, bool transaction)
        {
            if (hierarchyItemIDs != null)
            {
                foreach (int id in hierarchyItemIDs)
                {
                    HierarchyItem item = new HierarchyItem();
                    item.ItemID = id;
                    this.DeleteHierarchyItems(item, transaction);
                }
            }
        }

        /// <summary>
        /// Builds a Hierarchy from the database: first its own infos, language-dependent infos and
        /// files, then each top-level item found through a Link row with this ParentID and a
        /// ChildTableNameID of HierarchyNode. Each item's subtree is filled in before the item is
        /// added. An ID with no rows yields a hierarchy with an empty item list, not null.
        /// </summary>
        public Hierarchy GetHierarchy(int hierarchyNodeID, bool transaction)
        {
            Hierarchy hierarchy = new Hierarchy();
            hierarchy.ID = hierarchyNodeID;
            hierarchy.Infos = this.GetInformationList(hierarchyNodeID, transaction);
            // Language 0 is passed, so only rows with LanguageID 0 fill Content; texts in every
            // other language go into Translations, as GetLanguageDependentInformationList merges
            // them.
            hierarchy.LangDepInfos = this.GetLanguageDependentInformationList(hierarchyNodeID, 0, transaction);
            hierarchy.Files= this.GetFileListUsingCache(hierarchyNodeID, transaction);

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region param
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, hierarchyNodeID);
            OleDatabaseCommandParameter p2 = new OleDatabaseCommandParameter("TableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.HierarchyNode);
            parCol.Add(p1);
            parCol.Add(p2);
            #endregion
            string queryText =
                @"SELECT NodeID, LanguageID, PreviousNodeID, HierarchyLevel, HierarchyNode.SortNo, NodePresentationTypeID FROM HierarchyNode INNER JOIN Link
                  ON HierarchyNode.NodeID = Link.ChildID WHERE Link.ParentID = [NodeID:] AND Link.ChildTableNameID = [TableNameID:]";

            System.Data.DataTable dt = this.ExecuteDBQuery(queryText, parCol, transaction);
            foreach (DataRow dr in dt.Rows)
            {
                HierarchyItem item = new HierarchyItem();
                if (dr["NodeID"] != System.DBNull.Value)
                {
                    item.ItemID = Convert.ToInt32(dr["NodeID"]);
                }
                if (dr["LanguageID"] != System.DBNull.Value)
                {
                    item.GroupID = Convert.ToInt32(dr["LanguageID"]);
                }
                // Top-level rows must have HierarchyLevel 0, and any other level throws. When
                // PreviousNodeID or HierarchyLevel is null, the item keeps its default Level and
                // gets no ParentNode.
                if (dr["PreviousNodeID"] != System.DBNull.Value && dr["HierarchyLevel"] != System.DBNull.Value)
                {
                    if (Convert.ToInt32(dr["HierarchyLevel"]) == 0)
                    {
                        item.ParentNode = hierarchy;
                        item.Level = 0;
                    }
                    else
                    {
                        throw new Exception("Hierarchy-Item TopNodes must have Level 0");
                    }
                }
                if (dr["SortNo"] != System.DBNull.Value)
                {
                    item.SortNo = Convert.ToInt32(dr["SortNo"]);
                }
                if (dr["NodePresentationTypeID"] != System.DBNull.Value)
                {
                    // NodePresentationTypeID holds the ID of the item's info node, which is loaded
                    // together with its infos and files.
                    item.ItemNode = this.GetHierarchyItemInfoNode(Convert.ToInt32(dr["NodePresentationTypeID"]), transaction);
                }
                // The item's children are loaded recursively before the item is added, so each
                // top-level entry arrives with its complete branch.
                this.GetHierarchyItemChildren(item, transaction);
                hierarchy.HierarchyTopLevelItems.Add(item);
            }
            return hierarchy;
        }

        /// <summary>
        /// Loads a hierarchy item's info node by ID. It makes the same three lookups GetHierarchy
        /// makes for the hierarchy node: infos, language-dependent infos for language 0, and files.
        /// </summary>
        private HierarchyItemNode GetHierarchyItemInfoNode(int hierarchyItemNodeID, bool transaction)
        {
            HierarchyItemNode node = new HierarchyItemNode();
            node.ID = hierarchyItemNodeID;
            node.Infos = this.GetInformationList(hierarchyItemNodeID, transaction);
            node.LangDepInfos = this.GetLanguageDependentInformationList(hierarchyItemNodeID, 0, transaction);
            node.Files = this.GetFileListUsingCache(hierarchyItemNodeID, transaction);
            return node;
        }

        /// <summary>
        /// Adds to parentItem every row whose PreviousNodeID equals its ItemID, recursing into each
        /// one, so a call on a top-level item fills its entire branch. Children are added in the
        /// order the query returns them; SortNo is only stored, not used for ordering.
        /// </summary>
        private void GetHierarchyItemChildren(HierarchyItem parentItem, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region param
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, parentItem.ItemID);
            parCol.Add(p1);
            #endregion
            string queryText =
                @"SELECT NodeID, LanguageID, PreviousNodeID, HierarchyLevel, SortNo, NodePresentationTypeID FROM HierarchyNode WHERE PreviousNodeID = [NodeID:]";

            System.Data.DataTable dt = this.ExecuteDBQuery(queryText, parCol, transaction);
            foreach (DataRow dr in dt.Rows)
            {
                HierarchyItem item = new HierarchyItem();
                if (dr["NodeID"] != System.DBNull.Value)
                {
                    item.ItemID = Convert.ToInt32(dr["NodeID"]);
                }
                if (dr["LanguageID"] != System.DBNull.Value)
                {
                    item.GroupID = Convert.ToInt32(dr["LanguageID"]);
                }
                // Child rows must have a non-zero HierarchyLevel, and a level of 0 below another
                // item throws. The level is taken from the row as stored, not computed from the
                // parent's level.
                if (dr["PreviousNodeID"] != System.DBNull.Value && dr["HierarchyLevel"] != System.DBNull.Value)
                {
                    if (Convert.ToInt32(dr["HierarchyLevel"]) == 0)
                    {
                        throw new Exception("Hierarchy-Item TopNodes must have Level 0");
                    }
                    else
                    {
                        item.ParentItem = parentItem;
                        item.Level = Convert.ToInt32(dr["HierarchyLevel"]);
                    }
                }
                if (dr["SortNo"] != System.DBNull.Value)
                {
                    item.SortNo = Convert.ToInt32(dr["SortNo"]);
                }
                if (dr["NodePresentationTypeID"] != System.DBNull.Value)
                {
                    item.ItemNode = this.GetHierarchyItemInfoNode(Convert.ToInt32(dr["NodePresentationTypeID"]), transaction);
                }
                this.GetHierarchyItemChildren(item, transaction);
                parentItem.HierarchyChildItems.Add(item);
            }
        }
        #endregion

        #region HierarchyEditor aditional choice lists

        /// <summary>
        /// Returns the language-dependent texts linked to a node, as one object per distinct
        /// DialDefined, ID and TypeName, with rows of different languages merged into it. The row
        /// whose LanguageID equals langID supplies Content, and every other language's text goes
        /// into Translations under its LanguageID. Example with langID 1: rows (ID 7, language 2,
        /// "B") then (ID 7, language 1, "A") give one object with LangID 1, Content "A" and
        /// Translations {2: "B"}.
        /// </summary>
        public List<LanguageDependentInformation> GetLanguageDependentInformationList(int nodeID, int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region param
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            parCol.Add(p1);
            #endregion
            string queryText =
                @"SELECT *
            FROM LanguageDependentInfoLink INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID
            WHERE LanguageDependentInfoLink.ParentID=[NodeID:]";
            System.Data.DataTable dt = this.ExecuteDBQuery(queryText, parCol, transaction);
            List<string> fillHelpList = new List<string>();
            List<LanguageDependentInformation> languageDependentInfos = new List<LanguageDependentInformation>();
            int rowCount = dt.Rows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                int iID = Convert.ToInt32(dt.Rows[i]["ID"]);
                int iDialDefined = Convert.ToInt32(dt.Rows[i]["DialDefined"]);
                int iInformationTypeID = Convert.ToInt32(dt.Rows[i]["LanguageDependentInfoTypeID"]);
                int iLangID = Convert.ToInt32(dt.Rows[i]["LanguageID"]);
                // Content is cast straight to string and trimmed, so a null Content in the
                // database throws here.
                string content = ((string)dt.Rows[i]["Content"]).Trim();
                string typeName=string.Empty;
                try
                {
                    // TypeName is read only when the result has a column of exactly that name.
                    // Otherwise, or on any error while reading it, TypeName stays empty and
                    // objects are told apart only by DialDefined and ID.
                    if (dt.Columns.IndexOf("LanguageDependentInfoLink.TypeName") >= 0)
                    {
                        typeName = dt.Rows[i]["LanguageDependentInfoLink.TypeName"].ToString();
                    }
                }
                catch
                {
                }
                // The key DialDefined_ID_TypeName decides whether this row opens a new object or
                // extends one made by an earlier row.
                if (!fillHelpList.Contains(iDialDefined + "_" + iID + "_" + typeName))
                {
                    if (iLangID == langID)
                    {
                        LanguageDependentInformation langDepInfo = new LanguageDependentInformation();
                        langDepInfo.ID = iID;
                        langDepInfo.Content = content;
                        langDepInfo.InformationTypeID = iInformationTypeID;
                        langDepInfo.DialDefined = iDialDefined;
                        langDepInfo.LangID = iLangID;
                        langDepInfo.TypeName = typeName;
                        languageDependentInfos.Add(langDepInfo);
                        fillHelpList.Add(iDialDefined + "_" + iID + "_" + typeName);
                    }
                    else
                    {
                        LanguageDependentInformation langDepInfo = new LanguageDependentInformation();
                        langDepInfo.ID = iID;
                        langDepInfo.InformationTypeID = iInformationTypeID;
                        langDepInfo.DialDefined = iDialDefined;
                        // When a text's first row is in another language, the object still gets
                        // the requested langID but no Content. Its text is kept only as a
                        // translation until a row in langID arrives.
                        langDepInfo.LangID = langID;
                        langDepInfo.TypeName = typeName;
                        langDepInfo.Translations.Add(iLangID, content);
                        languageDependentInfos.Add(langDepInfo);
                        fillHelpList.Add(iDialDefined + "_" + iID + "_" + typeName);
                        continue;
                    }
                }
                else
                {
                    LanguageDependentInformation langDepInfo = null;
                    // The match uses ID, DialDefined and TypeName, the same parts as the key, so
                    // each TypeName of a text gets its own rows.
                    foreach (LanguageDependentInformation item in languageDependentInfos)
                    {
                        if (item.ID == iID && item.DialDefined == iDialDefined && item.TypeName == typeName)
                        {
                            langDepInfo = item;
                            break;
                        }
                    }
                    // Every key in fillHelpList was added together with a matching object, so the
                    // search above finds one whenever this branch is reached.
                    if (langDepInfo == null)
                    {
                        throw new NullReferenceException("LanguageDependentInformation is null");
                    }

                    // For the requested language a later row overwrites Content, so the last such
                    // row wins.
                    if (iLangID == langID)
                    {
                        langDepInfo.Content = content;
                        continue;
                    }
                    else
                    {
                        // A second text for a language already present in Translations is ignored,
                        // so the first row per other language wins.
                        if (!langDepInfo.Translations.ContainsKey(iLangID))
                        {
                            langDepInfo.Translations.Add(iLangID, content);
                        }
                    }
                }
            }

            return languageDependentInfos;
        }


        /// <summary>
        /// Builds the lamp-type choice list. It starts with a "not assigned" entry whose ID and Tag
        /// are -1, then adds one entry per DialDefined TypeName text in langID attached to a node
        /// of type Lamp and subtype LampType. The list is never empty because that first entry is
        /// always added.
        /// </summary>
        public List<LanguageDependentInformation> GetLampTypeList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region param
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Lamp);
            OleDatabaseCommandParameter p2 = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.LampType);
            OleDatabaseCommandParameter p3 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter p4 = new OleDatabaseCommandParameter("LDITypeID", OleDbType.Integer, (int)StructureEnums.LanguageDependentInfoType.TypeName);
            parCol.Add(p1);
            parCol.Add(p2);
            parCol.Add(p3);
            parCol.Add(p4);
            #endregion
            string queryText =
                        @"SELECT Node.ID, LanguageDependentInfo.ID AS LangDepInfoID, LanguageDependentInfo.Content
            FROM LanguageDependentInfo INNER JOIN (LanguageDependentInfoLink INNER JOIN Node ON LanguageDependentInfoLink.ParentID = Node.ID) ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] AND LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDITypeID:]";

            System.Data.DataTable dtResult = this.ExecuteDBQuery(queryText, parCol, transaction);
            List<LanguageDependentInformation> list = new List<LanguageDependentInformation>();
            LanguageDependentInformation none = new LanguageDependentInformation();
            none.Content = Resource1.NotAssigned;
            none.ID = -1;
            none.Tag = -1;
            list.Add(none);
            int rowCount = dtResult.Rows.Count;
            if (rowCount > 0)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    // ID is the text's own ID, while Tag holds the lamp-type node's ID, matching
                    // the -1 Tag of the leading entry that means no node.
                    int iID = Convert.ToInt32(dtResult.Rows[i]["LangDepInfoID"]);
                    string content = ((string)dtResult.Rows[i]["Content"]).Trim();
                    int iMountingID = Convert.ToInt32(dtResult.Rows[i]["ID"]);
                    LanguageDependentInformation item = new LanguageDependentInformation();
                    item.ID = iID;
                    item.Content = content;
                    item.Tag = iMountingID;
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns every mounting-type mapping that has a name in langID. Each becomes an Item
        /// built from the mapping ID, the untrimmed Content and the RalnerenID. The inner join
        /// leaves out mappings without a text in that language.
        /// </summary>
        public List<Item> GetMountingTypeList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region param
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            parCol.Add(p1);
            #endregion
            string queryText =
            @"SELECT MountingTypeMapping.ID, Content, RalnerenID FROM MountingTypeMapping INNER JOIN LanguageDependentInfo ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID WHERE LanguageDependentInfo.LanguageID = [LangID:]";

            System.Data.DataTable dt = this.ExecuteDBQuery(queryText, parCol, transaction);
            List<Item> mountings = new List<Item>();
            int intRows = dt.Rows.Count;
            for (int i = 0; i < intRows; i++)
            {
                int iMountingID = Convert.ToInt32(dt.Rows[i]["ID"]);
                string mountName = ((string)dt.Rows[i]["Content"]);
                int iMountType = Convert.ToInt32(dt.Rows[i]["RalnerenID"]);
                Item mountType = new Item(iMountingID, mountName, iMountType);
                mountings.Add(mountType);
            }
            return mountings;
        }

        /// <summary>
        /// Returns the mounting-type mappings with DialDefined 0 that are named in langID, as a raw
        /// table with columns No, Name, RalnerenMT and Used. Used counts the MountingInformation
        /// rows that reference the mapping with the same DialDefined value. The right join keeps
        /// unused mappings, and they show a count of 0 because COUNT skips the null values.
        /// </summary>
        public DataTable GetUserDefinedMountingTypes(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parCol = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            #region param
            OleDatabaseCommandParameter p1 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            parCol.Add(p1);
            #endregion

            string queryText =
            @"SELECT MountingTypeMapping.ID AS [No], LanguageDependentInfo.[Content] AS Name, MountingTypeMapping.RalnerenID AS RalnerenMT, Count(MountingInformation.MountingTypeMappingID) AS Used
            FROM MountingInformation RIGHT JOIN (MountingTypeMapping INNER JOIN LanguageDependentInfo ON MountingTypeMapping.LanguageDependentInfoID = LanguageDependentInfo.ID) ON (MountingInformation.MountingTypeMappingID = MountingTypeMapping.ID AND MountingInformation.DialDefined = MountingTypeMapping.DialDefined)
            GROUP BY MountingTypeMapping.ID, LanguageDependentInfo.[Content], MountingTypeMapping.RalnerenID, LanguageDependentInfo.LanguageID, MountingTypeMapping.DialDefined
            HAVING (((LanguageDependentInfo.LanguageID)=[LangID:]) AND ((MountingTypeMapping.DialDefined)=0))";
            System.Data.DataTable dt = this.ExecuteDBQuery(queryText,parCol,transaction);
            return dt;
        }
        #endregion
    }
}
