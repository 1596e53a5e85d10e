/*
 * Reads the node graph (parent/child links, nodes by type, hierarchy entries, a GUID lookup) and
 * saves or deletes LUMsearch application nodes for the DBA data-access class. Each query builds a
 * parameter collection and goes through ExecuteDBQuery, which opens the connection if it is closed
 * and hands off to _dbi. The code then turns result rows into Node objects by casting the type and
 * subtype IDs to the NodeTypes and NodeSubTypes enums. The save and delete methods wrap a series
 * of information, link and node calls in BeginTransaction, then EndTransaction or
 * RollBackTransaction, and report failure as -1 or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dial.Data.OleDatabases;
using Dial.LuminaireDataTools;
using StructureEnums;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Structure
{
    public partial class DBA
    {
        #region Methods
        
        /// <summary>
        /// Returns all the child nodes of a parent node that have the given node type.
        /// </summary>
        /// <param name="parentNodeId"></param>
        /// <param name="nodeType"></param>
        /// <param name="transaction"></param>
        public List<Node> GetSubNodes(int parentNodeId, int nodeType, bool transaction)
        {
            List<Node> results = new List<Node>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> paramValues = 
                new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param =
                new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, parentNodeId);
            OleDatabaseCommandParameter param2 =
               new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, nodeType);

                paramValues.Add(param);
                paramValues.Add(param2);
            // Inner joins against NodeType and NodeSubType mean a child whose type or subtype ID
            // has no row in those tables is left out of the result. Children come back in
            // NodeLink.SortNo order, and a parent with no matching children yields an empty list,
            // not null.
            DataTable result = ExecuteDBQuery("SELECT Node.ID AS ChildID, Node.NodeTypeID, Node.NodeSubTypeID "
                                              + "FROM NodeLink INNER JOIN ((NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) "
                                              + "INNER JOIN NodeSubType ON Node.NodeSubTypeID = NodeSubType.ID) ON NodeLink.ChildID = Node.ID "
                                              + "WHERE NodeLink.ParentID=[NodeID:] AND Node.NodeTypeID=[NodeTypeID:] ORDER BY NodeLink.SortNo",
                                              paramValues, transaction);
            foreach (DataRow row in result.Rows)
            {
                 int idResult = System.Convert.ToInt32(row["ChildID"]);
                 int typeId = System.Convert.ToInt32(row["NodeTypeID"]);
                 int subTypeId = System.Convert.ToInt32(row["NodeSubTypeID"]);

                 // An int cast to an enum does not check that the value is defined, so an unknown
                 // type ID from the table becomes an unnamed NodeTypes value instead of an error.
                 NodeTypes type = (NodeTypes)typeId;
                 NodeSubTypes subType = (NodeSubTypes)subTypeId;

                 results.Add(new Node(idResult, type, subType));               
            }
            return results;
        }

        /// <summary>
        /// Different from above because it narrows the search income by NodeSubType
        /// </summary>
        public List<Node> GetSubNodes(int parentNodeId, int nodeType, int nodeSubType, bool transaction)
        {
            List<Node> results = new List<Node>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> paramValues =
                new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            // The three named parameters line up with the [NodeID:], [NodeTypeID:] and
            // [NodeSubTypeID:] placeholders in the query below.
            paramValues.Add(new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, parentNodeId));
            paramValues.Add(new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, nodeType));
            paramValues.Add(new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, nodeSubType));

            // Uses the same joins and SortNo ordering as the overload above, with an extra
            // equality test on Node.NodeSubTypeID, so only children matching both type and subtype
            // are returned.
            DataTable result = ExecuteDBQuery("SELECT Node.ID AS ChildID, Node.NodeTypeID, Node.NodeSubTypeID "
                                              + "FROM NodeLink INNER JOIN ((NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) "
                                              + "INNER JOIN NodeSubType ON Node.NodeSubTypeID = NodeSubType.ID) ON NodeLink.ChildID = Node.ID "
                                              + "WHERE NodeLink.ParentID=[NodeID:] AND Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] "
                                              + "ORDER BY NodeLink.SortNo",
                                              paramValues, transaction);

            foreach (DataRow row in result.Rows)
            {
                int idResult = System.Convert.ToInt32(row["ChildID"]);
                int typeId = System.Convert.ToInt32(row["NodeTypeID"]);
                int subTypeId = System.Convert.ToInt32(row["NodeSubTypeID"]);

                NodeTypes type = (NodeTypes)typeId;
                NodeSubTypes subType = (NodeSubTypes)subTypeId;

                results.Add(new Node(idResult, type, subType));
            }
            return results;
        }

        /// <summary>
        /// returns the parent node of the corresponding childID 
        /// </summary>
        public List<Node> GetParentNodes(int childNodeId, bool transaction)
        {
            // Passing -1 for type and subtype turns both filters off, because the query below
            // tests "< 0 OR" before comparing. For example, GetParentNodes(42, true) returns every
            // parent of node 42 whose ID is above 10.
            return GetParentNodes(childNodeId, -1, -1, transaction);
        }

        public List<Node> GetParentNodes(int childNodeId, int nodeType, bool transaction)
        {
            return GetParentNodes(childNodeId, nodeType, -1, transaction);
        }

        /// <summary>
        /// The enum overloads only cast to int and forward, so they end in the same query as the
        /// int overloads.
        /// </summary>
        public List<Node> GetParentNodes(int childNodeId, NodeTypes nodeType, bool transaction)
        {
            return GetParentNodes(childNodeId, (int)nodeType, transaction);
        }

        public List<Node> GetParentNodes(int childNodeId, NodeTypes nodeType, NodeSubTypes nodeSubType, bool transaction)
        {
            return GetParentNodes(childNodeId, (int)nodeType, (int)nodeSubType, transaction);
        }

        public List<Node> GetParentNodes(int childNodeId, int nodeType, int nodeSubType, bool transaction)
        {
            var paramValues = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>
                                        {
                                            new OleDatabaseCommandParameter("id", OleDbType.Integer, childNodeId),
                                            new OleDatabaseCommandParameter("nodeType", OleDbType.Integer, nodeType),
                                            new OleDatabaseCommandParameter("nodeSubType", OleDbType.Integer, nodeSubType)
                                        };

            // A negative nodeType or nodeSubType makes its condition true for every row, so the
            // filter is skipped. Parents with an ID of 10 or less are always left out, whatever
            // the filters are.
            DataTable result = ExecuteDBQuery(
                                    "SELECT l.ParentID, l.ChildID, n.NodeTypeID, n.NodeSubTypeID "
                                    + "FROM NodeLink as l "
                                    + "INNER JOIN Node as n ON l.ParentID = n.ID "
                                    + "WHERE l.ChildID = [id:] AND "
                                    + "\t([nodeType:] < 0 OR n.NodeTypeID = [nodeType:]) AND "
                                    + "\t([nodeSubType:] < 0 OR n.NodeSubTypeID = [nodeSubType:]) AND "
                                    + "   l.ParentID > 10 "
                                    + "ORDER BY l.SortNo;",
                          paramValues,
                          transaction);

            // The Node is built from ParentID, and the type columns come from the parent because
            // the join is on l.ParentID = n.ID. An empty result gives an empty list.
            return result.Rows.Cast<DataRow>()
                .Select(row => new Node(System.Convert.ToInt32(row["ParentID"]),
                                        (NodeTypes)System.Convert.ToInt32(row["NodeTypeID"]),
                                        (NodeSubTypes)System.Convert.ToInt32(row["NodeSubTypeID"])))
                .ToList();
        }

        public List<Node> GetNodeListByType(NodeTypes nodeType, NodeSubTypes nodeSubType, bool transaction)
        {
            return GetNodeListByType((int)nodeType, (int)nodeSubType, transaction);
        }

        public List<Node> GetNodeListByType(int nodeType, int nodeSubType, bool transaction)
        {
            var results = new List<Node>();
            var paramValues = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            // These parameter names include the colon, unlike the other methods in this class.
            // Keep that in mind when matching them to the placeholders.
            paramValues.Add(new OleDatabaseCommandParameter("nodeType:", OleDbType.Integer, nodeType));
            paramValues.Add(new OleDatabaseCommandParameter("nodeSubType:", OleDbType.Integer, nodeSubType));

            // Looks in the Node table directly, without NodeLink, so every node with exactly this
            // type and subtype is returned. There is no ORDER BY, so callers should not depend on
            // the row order.
            var result = ExecuteDBQuery("SELECT ID, NodeTypeID, NodeSubTypeID FROM Node \r\n"
                + "                WHERE NodeTypeID = [nodeType:] AND NodeSubTypeID = [nodeSubType:];", paramValues, transaction);

            foreach (DataRow row in result.Rows)
            {
                int idResult = System.Convert.ToInt32(row["ID"]);
                int typeId = System.Convert.ToInt32(row["NodeTypeID"]);
                int subTypeId = System.Convert.ToInt32(row["NodeSubTypeID"]);

                NodeTypes type = (NodeTypes)typeId;
                NodeSubTypes subType = (NodeSubTypes)subTypeId;

                results.Add(new Node(idResult, type, subType));
            }
            return results;
        }

        public Node GetNodeByUpdateGUID(string UpdateGUID, bool transaction)
        {
            // Set up parameters
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> paramValues =
                new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            OleDatabaseCommandParameter param =
                new OleDatabaseCommandParameter("GUID", OleDbType.VarWChar, UpdateGUID);

            paramValues.Add(param);
            // Finds the node that owns an InformationLink to an Information row whose Content
            // equals the given string. This is how a node is found by its update GUID.
            DataTable result = ExecuteDBQuery("SELECT  Node.ID AS NodeID, Node.NodeTypeID, Node.NodeSubTypeID "
                                                        + "FROM Information INNER JOIN (Node INNER JOIN InformationLink "
                                                        + "ON Node.ID = InformationLink.ParentID) ON Information.ID = InformationLink.ChildID "
                                                        + "WHERE (((Information.Content)=[GUID:]));", paramValues, transaction);

            // Only the first row is used if several nodes share the same GUID content. No match
            // returns null, so callers must check for it.
            if (result.Rows.Count > 0)
            {
                int id = System.Convert.ToInt32(result.Rows[0]["NodeID"].ToString());
                int nodeTypeId = System.Convert.ToInt32(result.Rows[0]["NodeTypeID"].ToString());
                int nodeSubTypeId = System.Convert.ToInt32(result.Rows[0]["NodeSubTypeID"].ToString());

                return new Node(id, (NodeTypes)nodeTypeId, (NodeSubTypes)nodeSubTypeId);
            }
            else
                return null;
           
        }

        public bool GetSearchCriterion (string criterionName, string criterionValue, int langId, bool transaction, out DesignCategory category)
        {
            // Enum.Parse is case-insensitive here, but it throws if criterionName matches no
            // NodeSubTypes name. That exception is not caught in this method.
            NodeSubTypes subType = (NodeSubTypes)Enum.Parse(typeof(NodeSubTypes), criterionName, true);
            // Loads every design category for the language, then searches it in memory for the one
            // whose subtype matches the parsed criterion.
            List<DesignCategory> designCategoryList = GetDesignCategoryList((int)NodeTypes.DesignCategory, langId, transaction);

            category = null;

            foreach (var designCategory in designCategoryList)
            {
                if (designCategory.NodeSubType == (int)subType)
                {
                    foreach (var lang in designCategory.LangDepInfos)
                    {
                        // A category matches only through a language-dependent entry with
                        // InformationTypeID 10 and DialDefined 1 whose Content equals
                        // criterionValue, ignoring case. The first such match wins.
                        if (lang.InformationTypeID == 10 && lang.DialDefined == 1 && String.Equals(lang.Content, criterionValue, StringComparison.InvariantCultureIgnoreCase))
                        {
                            category = designCategory;
                            // LinkOnly is set on the object taken from the loaded list before it
                            // is returned through the out parameter. When nothing matches, the
                            // method returns false and category stays null.
                            category.LinkOnly = true;
                            return true;
                        }  
                    }
                }             
            }

            return false;
        }

        /// <summary>
        /// Executes a query, opening the connection first if it is closed. The parameters list may be null.
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <param name="parameters"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public DataTable ExecuteDBQuery(string sqlQuery, Dial.Data.OleDatabases.OleDatabaseCommandParameterCollection<Dial.Data.OleDatabases.OleDatabaseCommandParameter> parameters = null, bool transaction = false)
        {
            // Only the Closed state triggers OpenDBConnection. Any other state goes straight to
            // _dbi.ExecuteDBQuery.
            if (_dbi.State == ConnectionState.Closed)
            {
                _dbi.OpenDBConnection();
            }
            return _dbi.ExecuteDBQuery(sqlQuery, parameters, transaction);
        }

        /// <summary>
        /// wrapper function 
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <param name="parameters"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public int ExecuteDBNonQuery(string sqlQuery, Dial.Data.OleDatabases.OleDatabaseCommandParameterCollection<Dial.Data.OleDatabases.OleDatabaseCommandParameter> parameters = null, bool transaction = false)
        {
            // Unlike ExecuteDBQuery, this does not check or open the connection, so it relies on
            // the connection already being open.
            return _dbi.ExecuteDBNonQuery(sqlQuery, parameters, transaction);
        }

        
        /// <summary>
        /// Get the info of all Hierarchy points not connected to anything
        /// </summary>
        /// <returns>the list of not connected hierarchy nodeIds</returns>
        public List<int> GetUnassignedHierarchyItems(bool transaction)
        {
            List<int> hierarchyNodeIds = new List<int>();
            // Returns hierarchy entries below level 0 whose PreviousNodeID matches no
            // HierarchyNode.NodeID. The subquery collects every NodeID whose predecessor exists as
            // a hierarchy entry, and the outer query keeps the rest.
            DataTable result = ExecuteDBQuery("SELECT HierarchyNode.NodeID FROM HierarchyNode WHERE " +
                                              "(HierarchyNode.NodeID NOT IN (SELECT DISTINCT H2.NodeID FROM HierarchyNode AS H1 Left JOIN " +
                                              "HierarchyNode AS H2 ON H2.PreviousNodeID = H1.NodeID WHERE H2.NodeID Is Not Null) AND HierarchyNode.HierarchyLevel > 0);", null, transaction);

            // An empty result returns null rather than an empty list. Callers must test for null
            // before iterating.
            if (result.Rows.Count > 0)
            {
                foreach (DataRow row in result.Rows)
                {
                    hierarchyNodeIds.Add(System.Convert.ToInt32(row[0].ToString()));
                }

                return hierarchyNodeIds;
            }
            return null;
        }

        /// <summary>
        /// Get the info of all Hierarchy points not connected to anything
        /// </summary>
        /// <returns>the list of not connected hierarchy nodeIds</returns>
        public List<int> GetUnassignedTopHierarchyItems(bool transaction)
        {
            List<int> hierarchyNodeIds = new List<int>();
            // For level-0 entries, the predecessor is checked against the Node table instead of
            // HierarchyNode. Entries whose PreviousNodeID matches no Node.ID count as unassigned.
            DataTable result = ExecuteDBQuery("SELECT HierarchyNode.NodeID FROM HierarchyNode WHERE " +
                                              "(HierarchyNode.NodeID NOT IN (SELECT DISTINCT " +
                                              "HierarchyNode.NodeID FROM HierarchyNode LEFT JOIN Node ON HierarchyNode.PreviousNodeID = Node.ID WHERE " +
                                              "HierarchyNode.HierarchyLevel = 0 AND Node.ID IS NOT NULL) AND HierarchyNode.HierarchyLevel = 0);", null, transaction);

            if (result.Rows.Count > 0)
            {
                foreach (DataRow row in result.Rows)
                {
                    hierarchyNodeIds.Add(System.Convert.ToInt32(row[0].ToString()));
                }

                return hierarchyNodeIds;
            }
            // Returns null when every top-level entry has a matching node, following the same
            // convention as GetUnassignedHierarchyItems.
            return null;
        }

        /// <summary>
        /// For those hierarchy items that are on the lowest level, these do not have a child ID
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public List<int> GetHierarchyChildIds(int parentId, bool transaction)
        {
            List<int> hierarchyNodeIds = new List<int>();
            var paramValues = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            var param =
                new OleDatabaseCommandParameter("PreviousNodeID", OleDbType.Integer, parentId);

            paramValues.Add(param);

            // DISTINCT removes repeated NodeIDs when several hierarchy rows share the same
            // predecessor.
            DataTable result = ExecuteDBQuery("SELECT DISTINCT HierarchyNode.NodeID FROM HierarchyNode WHERE PreviousNodeID = [PreviousNodeID:];", paramValues, transaction);

            if (result.Rows.Count > 0)
            {
                foreach (DataRow row in result.Rows)
                {
                    hierarchyNodeIds.Add(System.Convert.ToInt32(row[0].ToString()));
                }

                return hierarchyNodeIds;
            }
            // A parent with no successors, such as an entry on the lowest level, gives null rather
            // than an empty list.
            return null;
        }

        public IEnumerable<Tuple<int, int>> GetAbsoluteGeometryPhotometryIDs(bool transaction)
        {
            var paramValues = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // Follows a chain of NodeLink joins from LampData rows flagged IsAbsolutePhotometry
            // through Link and two ancestor nodes of type 2. It then goes down to a child node of
            // type 1, subtype 3, and its child of type 5, subtype 3, and returns each pair of
            // those last two node IDs.
            DataTable result = ExecuteDBQuery(
                      "SELECT Node_2.ID AS PhotometricGeometryID, Node_3.ID AS PhotometricFileNodeID "
                    + "FROM ((((((((LampData INNER JOIN Link ON LampData.ID = Link.ChildID) "
                    + "INNER JOIN NodeLink ON Link.ParentID = NodeLink.ChildID) INNER JOIN Node ON NodeLink.ParentID = Node.ID) "
                    + "INNER JOIN NodeLink AS NodeLink_1 ON Node.ID = NodeLink_1.ChildID) "
                    + "INNER JOIN Node AS Node_1 ON NodeLink_1.ParentID = Node_1.ID) INNER JOIN NodeLink AS NodeLink_2 ON Node_1.ID = NodeLink_2.ParentID) "
                    + "INNER JOIN Node AS Node_2 ON NodeLink_2.ChildID = Node_2.ID) INNER JOIN NodeLink AS NodeLink_3 ON Node_2.ID = NodeLink_3.ParentID) "
                    + "INNER JOIN Node AS Node_3 ON NodeLink_3.ChildID = Node_3.ID "
                    + "WHERE (((LampData.IsAbsolutePhotometry)=1) AND ((Link.ChildTableNameID)=12) AND ((Node.NodeTypeID)=2) AND ((Node_1.NodeTypeID)=2) "
                    + "AND ((Node_2.NodeTypeID)=1) AND ((Node_2.NodeSubTypeID)=3) AND ((Node_3.NodeTypeID)=5) AND ((Node_3.NodeSubTypeID)=3));", paramValues, transaction);

            if (result.Rows.Count > 0)
            {
                // The direct (int) casts need both columns to come back as Int32 values, or they
                // throw InvalidCastException.
                return result.Rows.Cast<DataRow>()
                    .Select(row => new Tuple<int, int>((int)row[0], (int)row[1]))
                    .ToList();
            }

            // Unlike the hierarchy methods, no result gives an empty sequence, not null.
            return Enumerable.Empty<Tuple<int, int>>();

        }

        public int SaveLUMsearchApplication(LUMsearchManufFeatures.Container.LUMsearchApplication lumsearchApplication, bool newApplication, bool transaction)
        {
            // An application without an UpdateGUID gets a fresh one before saving, so both the new
            // and the edit branches always have a value.
            if (lumsearchApplication.UpdateGUID == string.Empty)
                lumsearchApplication.UpdateGUID = Guid.NewGuid().ToString();

            // newApplication chooses between creating a new node with all its links, and clearing
            // and rebuilding the content of the existing node lumsearchApplication.ID.
            if (newApplication)
            {

                // The transaction flag only controls whether this method begins, commits or rolls
                // back. The helper calls inside always pass true.
                if (transaction)
                {
                    BeginTransaction();
                }
                try
                {

                    // Prevent duplicate info items for "GUID"
                    foreach (NumberedObject item in lumsearchApplication.ContentList)
                    {
                        // Only the first DialDefined UpdateGuid information item is looked at. If
                        // CheckInformationInDB returns -1, the item is kept as it is. Otherwise
                        // its content is replaced by a new GUID, so the new application does not
                        // share an already stored GUID entry.
                        if (item.Content is Information && ((Information)item.Content).DialDefined == 1 && ((Information)item.Content).InformationTypeID == (int)DialInformationTypes.UpdateGuid)
                        {
                            if (CheckInformationInDB((Information)item.Content, true) == -1)
                                break;

                            ((Information)item.Content).Content = Guid.NewGuid().ToString();

                            break;
                        }
                    }
                    // At first create a new entry in the node table with the node type Application:	
                    int ApplicationId = CreateNewNode((int)NodeTypes.FolderStructure, (int)NodeSubTypes.PhotometricSearch_Applications, string.Empty, true);
                    // A failed node creation throws so the catch below can roll back and return
                    // -1.
                    if (ApplicationId == -1) throw new Exception();

                    // link the new application node to its parent node
                    CreateLink(3, StructureEnums.TableNames.Node, ApplicationId, StructureEnums.TableNames.Node);

                    // Create links to existing nodes or new ones if not available	

                    foreach (NumberedObject item in lumsearchApplication.ContentList)
                    {
                        // SortNo from the content item is passed to each CreateLink, so the link
                        // order follows the order of the content list.
                        int SortNo = item.SortNo;
                        // Excluding LanguageDependentInformation keeps those items out of this
                        // branch so they reach the language-dependent branch below.
                        if (item.Content is Information && !(item.Content is LanguageDependentInformation))
                        {
                            Information information = (Information)item.Content;
                            // save information and create links	
                            int informationID = CheckInformationInDB(information, true);
                            // A -1 result means no matching row was found. The information gets
                            // the next free Information ID and is saved before it is linked. An
                            // existing row is only linked, reusing its ID.
                            if (informationID == -1)
                            {
                                // New or changed information	
                                // create new unique id	
                                int newid = GetNextFreeID("Information", true);
                                information.ID = newid;
                                // save new entry	
                                SaveInformation(information);
                                // create link 	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information, SortNo);
                                }
                            }
                            else
                            {
                                // Information exists	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, informationID, StructureEnums.TableNames.Information, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, informationID, StructureEnums.TableNames.Information, SortNo);
                                }
                            }
                        }
                        else if (item.Content is LanguageDependentInformation)
                        {
                            LanguageDependentInformation Langdepinfo = (LanguageDependentInformation)item.Content;
                            // An empty or whitespace TypeName is set to "0" before the lookup. The
                            // database check, the link check and the link then all use the same
                            // type name.
                            if (string.IsNullOrWhiteSpace(Langdepinfo.TypeName))
                                Langdepinfo.TypeName = "0";
                            // save language dependent information and create links	
                            int LangdepinfoID = CheckLanguageDependentInformationInDB(Langdepinfo, true);
                            // Works the same way as the plain information branch, but against the
                            // LanguageDependentInfo table. The TypeName is part of both the link
                            // check and the link.
                            if (LangdepinfoID == -1)
                            {
                                // New or changed infomations	
                                // create new unique id	
                                int newid = GetNextFreeID("LanguageDependentInfo", true);
                                Langdepinfo.ID = newid;
                                // save new entry	
                                SaveLanguageDependentInformation(Langdepinfo);
                                // create link 	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, Langdepinfo.ID, StructureEnums.TableNames.LanguageDependentInfo, Langdepinfo.TypeName, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, Langdepinfo.ID, StructureEnums.TableNames.LanguageDependentInfo, SortNo, Langdepinfo.TypeName);
                                }
                            }
                            else
                            {
                                // Information exists	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, LangdepinfoID, StructureEnums.TableNames.LanguageDependentInfo, Langdepinfo.TypeName, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, LangdepinfoID, StructureEnums.TableNames.LanguageDependentInfo, SortNo, Langdepinfo.TypeName);
                                }
                            }
                        }
                        else if (item.Content is File)
                        {
                            // save file newly and create link	
                            File file = (File)item.Content;
                            // The saved file's ID is linked with Node as the child table, so
                            // SaveFile's return value is treated as a node ID. A result of -1
                            // aborts the whole save.
                            int FileId = SaveFile(file, true);
                            if (FileId == -1) throw new Exception("File not saved");
                            CreateLink(ApplicationId, StructureEnums.TableNames.Node, FileId, StructureEnums.TableNames.Node, SortNo);
                        }
                        else
                        {
                            // Any other content type aborts the save. In the catch, this rolls
                            // back only when transaction is true, so without it, the writes
                            // already done stay in place.
                            throw new Exception("Type unknown");
                        }
                    }


                    // The commit happens only after every content item has been stored and linked.
                    if (transaction)
                    {
                        EndTransaction();
                    }

                    return ApplicationId;
                }
                catch
                {
                    // The catch takes every exception and turns it into -1, so callers see only
                    // that the save failed, not why.
                    if (transaction)
                    {
                        RollBackTransaction();
                    }
                    return -1;
                }
            }
            else
            {
                // edit application	
                if (transaction)
                {
                    // The edit branch first deletes everything hanging off the application, then
                    // rebuilds the links from the current content list, all inside the same
                    // optional transaction.
                    BeginTransaction();
                }
                try
                {
                    // remove all links 	
                    List<int> nodeIds = GetFileNodeIDList(lumsearchApplication.ID, true); // Get list of all NodeIds of files
                    // Each file node is deleted along with all of its information,
                    // language-dependent and node links, so no link row points at a deleted node.
                    foreach (int nodeId in nodeIds)
                    {
                        DeleteLinks(nodeId, true); // Delete all other links to NodeId
                        DeleteAllInfoLinks(nodeId, true); // Delete information links of NodeId
                        DeleteAllLangDepInfoLinks(nodeId, true); // Delete langdepinformation links of NodeId
                        DeleteAllNodeLinks(nodeId, true); // Delete all nodelink table entries where the NodeId is child or parent
                        DeleteNode(nodeId, true); // Delete file information node		
                    }
                    // For the application node itself, only its links are deleted. The node row
                    // stays, so its ID can be reused as ApplicationId below.
                    DeleteAllInfoLinks(lumsearchApplication.ID, true); // Delete information links of application node
                    DeleteAllLangDepInfoLinks(lumsearchApplication.ID, true); // Delete langdepinformation links of application node
                    DeleteAllNodeLinks(lumsearchApplication.ID, true); // Delete all nodelink table entries where the application nodeid is child or parent	

                    // insert the new entries
                    int ApplicationId = lumsearchApplication.ID;
                    // create links to existing nodes or new ones if not available	
                    foreach (NumberedObject item in lumsearchApplication.ContentList)
                    {
                        // From here the loop is the same as the new-application loop, except that
                        // file IDs are reset before saving.
                        int SortNo = item.SortNo;
                        if (item.Content is Information && !(item.Content is LanguageDependentInformation))
                        {
                            Information information = (Information)item.Content;
                            // save information and create links	
                            int informationID = CheckInformationInDB(information, true);
                            if (informationID == -1)
                            {
                                // New or changed information	
                                // create new unique id	
                                int newid = GetNextFreeID("Information", true);
                                information.ID = newid;
                                // save new entry	
                                SaveInformation(information);
                                // create link 	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information, SortNo);
                                }
                            }
                            else
                            {
                                // Information exists	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, informationID, StructureEnums.TableNames.Information, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, informationID, StructureEnums.TableNames.Information, SortNo);
                                }
                            }
                        }
                        else if (item.Content is LanguageDependentInformation)
                        {
                            LanguageDependentInformation Langdepinfo = (LanguageDependentInformation)item.Content;
                            // The empty TypeName is set to "0" here for the same reason as in the
                            // new-application branch.
                            if (string.IsNullOrWhiteSpace(Langdepinfo.TypeName))
                                Langdepinfo.TypeName = "0";
                            // save language dependent information and create links	
                            int LangdepinfoID = CheckLanguageDependentInformationInDB(Langdepinfo, true);
                            if (LangdepinfoID == -1)
                            {
                                // New or changed infomations	
                                // create new unique id	
                                int LanDepInfoNewId = GetNextFreeID("LanguageDependentInfo", true);
                                Langdepinfo.ID = LanDepInfoNewId;
                                // save new entry	
                                SaveLanguageDependentInformation(Langdepinfo);
                                // create link 	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, Langdepinfo.ID, StructureEnums.TableNames.LanguageDependentInfo, Langdepinfo.TypeName, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, Langdepinfo.ID, StructureEnums.TableNames.LanguageDependentInfo, SortNo, Langdepinfo.TypeName);
                                }
                            }
                            else
                            {
                                // Information exists	
                                if (!CheckLinkInDB(ApplicationId, StructureEnums.TableNames.Node, LangdepinfoID, StructureEnums.TableNames.LanguageDependentInfo, Langdepinfo.TypeName, true))
                                {
                                    CreateLink(ApplicationId, StructureEnums.TableNames.Node, LangdepinfoID, StructureEnums.TableNames.LanguageDependentInfo, SortNo, Langdepinfo.TypeName);
                                }
                            }
                        }
                        else if (item.Content is File)
                        {
                            // save file newly and create link	
                            File file = (File)item.Content;
                            // The ID is reset to -1 before SaveFile because the file nodes
                            // previously attached to this application were deleted above, so the
                            // old ID may point at a removed node.
                            file.ID = -1;
                            int FileId = SaveFile(file, true);
                            if (FileId == -1) throw new Exception("File not saved");
                            CreateLink(ApplicationId, StructureEnums.TableNames.Node, FileId, StructureEnums.TableNames.Node, SortNo);
                        }
                        else
                        {
                            throw new Exception("Type unknown");
                        }
                    }
                    // Commits only when this method opened the transaction.
                    if (transaction)
                    {
                        EndTransaction();
                    }
                    return ApplicationId;
                }
                catch
                {
                    // As in the new-application branch, any failure is reported as -1, with a
                    // rollback only when transaction is true.
                    if (transaction)
                    {
                        RollBackTransaction();
                    }
                    return -1;
                }
            }
        }
        

        public bool DeleteLUMsearchApplication(int nodeID, bool removeLinks)
        {
            // A transaction is always started here, no matter what the caller passes, and it is
            // committed or rolled back before returning.
            BeginTransaction();
            try
            {
                // The sub nodes are read before DeleteSubNodes runs, so the photometric search
                // file nodes can still be found for the link cleanup further down.
                List<Node> subNodes = GetSubNodes(nodeID, true);

                DeleteSubNodes(nodeID, true);
                
                
                // The node's own links, node links and language-dependent links are removed before
                // the node row. The link from node 3, made by CreateLink(3, ...) when the
                // application was created, is removed afterwards.
                DeleteLinks(nodeID, true);
                DeleteAllNodeLinks(nodeID, true);
                DeleteAllLangDepInfoLinks(nodeID, true);
                DeleteNode(nodeID, true);
                DeleteLink(3, nodeID, StructureEnums.TableNames.Node, true);

                // The filter uses the list read at the start, since those sub nodes no longer
                // exist in the database at this point.
                var files = subNodes.Where(n => n.Type == NodeTypes.Files && n.SubType == NodeSubTypes.PhotometricSearch_File);
                foreach (var file in files)
                {
                    DeleteLinks(file.Id, true);
                }
                

                // removeLinks adds a call to DeleteNodeLinks for the application node. Otherwise
                // that step is skipped.
                if (removeLinks)
                    DeleteNodeLinks(nodeID, true);
                EndTransaction();
                return true;
            }
            catch (Exception)
            {
                // Any exception rolls back everything deleted above and is reported only as false.
                RollBackTransaction();
                return false;
            }
        }


        #endregion
    }
}
