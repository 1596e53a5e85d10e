/*
 * Loads the part lists for one language (modules, accessories and filters) as DataTables, each
 * through ExecuteDBQuery with named [Name:] placeholders and the caller's transaction flag. Most
 * of the lists join each node to its language-dependent text and count the node's NodeLink rows as
 * Used. Six methods then run one shared query that yields the IDs of nodes carrying a Status
 * information whose content is "0". The plain lists drop those IDs, while the GetDeleted variants
 * keep only them. Rows are collected first and removed afterwards, and each method returns the
 * table its first query produced. GetUsedCountOfAccessory counts combination rows for one
 * accessory, and the GetLampList overload forwards to a four-argument overload with false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Dial.Data.OleDatabases;
using Dial.IO;
using Dial.Data;
using System.Windows.Forms;
using Landeno.Ralneren;


namespace Structure
{
    public partial class DBA
    {
        /// <summary>
        /// Returns ID, Name and Used for each module node that has a DialDefined type 0 text in
        /// langID. Used is changed to 0 for a module whose single link comes from parent node 3.
        /// Nodes flagged by the Status/"0" information are removed. The transaction flag goes
        /// unchanged to every query the method runs.
        /// </summary>
        public DataTable GetModuleList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalModuleInformation = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // Each parameter name matches a [Name:] placeholder in the SQL below; LDIType 0
            // selects the text that is returned under the Name alias.
            OleDatabaseCommandParameter pNodeType_Module = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Module);
            OleDatabaseCommandParameter pNodeSybType_Module = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.Module);
            OleDatabaseCommandParameter pLanguage = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter pLDIType = new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, 0);
            collAll_AdditionalModuleInformation.Add(pNodeType_Module);
            collAll_AdditionalModuleInformation.Add(pNodeSybType_Module);
            collAll_AdditionalModuleInformation.Add(pLanguage);
            collAll_AdditionalModuleInformation.Add(pLDIType);
            DataTable tblRef_All_AdditionalModuleInformation = new DataTable();
            // The RIGHT JOIN keeps nodes that have no NodeLink row, and Count(NodeLink.ChildID)
            // skips the nulls those rows carry, so such a node gets Used 0 while a node linked
            // under two parents gets 2. LEFT(Content, 65000) is written the same way in SELECT and
            // GROUP BY so that the selected expression is a grouped one. The filters can sit in
            // HAVING because every column they test is grouped.
            tblRef_All_AdditionalModuleInformation = this.ExecuteDBQuery(
@"SELECT Node.ID, LEFT(LanguageDependentInfo.Content, 65000) AS Name, Count(NodeLink.ChildID) AS Used
            FROM NodeLink RIGHT JOIN (Node INNER JOIN (LanguageDependentInfo INNER JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) ON NodeLink.ChildID = Node.ID
            GROUP BY Node.ID, LEFT(LanguageDependentInfo.Content, 65000), Node.NodeTypeID, Node.NodeSubTypeID, LanguageDependentInfo.LanguageID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.LanguageDependentInfoTypeID
            HAVING Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] AND LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDIType:]"
            , collAll_AdditionalModuleInformation, transaction);
            #region
            // Gathers the modules whose Used is exactly 1, that is, modules linked under a single
            // parent. Only these can be changed by the adjustment below.
            int num = tblRef_All_AdditionalModuleInformation.Rows.Count;
            List<int> modules = new List<int>();
            for (int i = 0; i < num; i++)
            {
                int id = Convert.ToInt32(tblRef_All_AdditionalModuleInformation.Rows[i]["ID"]);
                int used = Convert.ToInt32(tblRef_All_AdditionalModuleInformation.Rows[i]["Used"]);
                // Modules with 0 links or with two or more links keep their counted Used value.
                if (used == 1)
                {
                    modules.Add(id);
                }
            }
            // Skipped when no module has Used 1, which also keeps the query below from receiving
            // an empty IN () list.
            if (modules.Count > 0)
            {
                // Builds a comma-separated list from the integer IDs. For example, modules [5, 9]
                // produce "5,9," and TrimEnd turns that into "5,9".
                string moduleIds = string.Empty;
                foreach (var mId in modules)
                {
                    moduleIds = moduleIds + mId + ",";
                }
                moduleIds = moduleIds.TrimEnd(new char[] { ',' });
                // Finds which of those modules are linked under parent node 3. Because their Used
                // was 1, that link is their only one. The IDs are concatenated into the text as
                // integers, so no parameter collection is passed.
                string SQL_Allused_ID = @"SELECT NodeLink.ChildID AS ID
                        FROM Node INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID
                        WHERE ((NodeLink.ParentID=3) AND (NodeLink.ChildID In (" + moduleIds + ")))";
                // Null stands in for the parameter collection because this SQL has no
                // placeholders.
                DataTable tblRef_Allused_ID = this.ExecuteDBQuery(SQL_Allused_ID, null, transaction);
                int counter = tblRef_Allused_ID.Rows.Count;
                for (int i = 0; i < counter; i++)
                {
                    int id = Convert.ToInt32(tblRef_Allused_ID.Rows[i]["ID"]);
                    // Each matched ID rescans the whole first table, so a module returned under
                    // several texts gets Used set to 0 on every one of its rows.
                    foreach (DataRow row in tblRef_All_AdditionalModuleInformation.Rows)
                    {
                        if (Convert.ToInt32(row["ID"]) == id)
                        {
                            // Index 2 is the Used column, from the SELECT order ID, Name, Used.
                            // The whole array is read, edited and written back, so reordering the
                            // SELECT columns would change which value gets zeroed.
                            object[] temp = row.ItemArray;
                            temp[2] = 0;
                            row.ItemArray = temp;
                        }
                    }
                }
            }
            #endregion
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalModuleInformation_DELETED = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // StatusDeleted is sent as the string "0" because it is compared with
            // Information.Content as text. Together with the Status information type, it marks a
            // node as flagged.
            OleDatabaseCommandParameter infotype_Status = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            OleDatabaseCommandParameter pContent_DELETED = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            collAll_AdditionalModuleInformation_DELETED.Add(infotype_Status);
            collAll_AdditionalModuleInformation_DELETED.Add(pContent_DELETED);
            #region
            DataTable tblRef_All_AdditionalModuleInformation_DELETED = new DataTable();
            // Returns the parent node ID of each DialDefined Status information whose content is
            // "0". The InformationType join matches on both ID and DialDefined, so an information
            // row without a matching type row is left out. A node may appear more than once in
            // this result.
            tblRef_All_AdditionalModuleInformation_DELETED = this.ExecuteDBQuery(
@"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))"
            , collAll_AdditionalModuleInformation_DELETED, transaction);
            #endregion
            #region
            // Rows are collected first and removed after the loop, because removing from Rows
            // while enumerating it throws InvalidOperationException.
            List<DataRow> toRemove = new List<DataRow>();

            foreach (DataRow row in tblRef_All_AdditionalModuleInformation.Rows)
            {
                foreach (DataRow drDelete in tblRef_All_AdditionalModuleInformation_DELETED.Rows)
                {
                    // Both sides pass through Convert.ToInt32, so the comparison does not depend
                    // on which numeric type the provider returns for each ID column. The break
                    // stops at the first match, so duplicate IDs in the status table add a row
                    // only once.
                    if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(drDelete["ID"]))
                    {
                        toRemove.Add(row);
                        break;
                    }
                }
            }
            foreach (DataRow row in toRemove)
            {
                // Rows.Remove takes the row out of the table, so callers see neither the row nor a
                // Deleted row state.
                tblRef_All_AdditionalModuleInformation.Rows.Remove(row);
            }
            #endregion
            return tblRef_All_AdditionalModuleInformation;
        }
        /// <summary>
        /// Counts the AccessoryCombinations rows whose AccessoryNodeId equals accessoryNodeId.
        /// </summary>
        public Int32 GetUsedCountOfAccessory(Int32 accessoryNodeId, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> pa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pNodeId = new OleDatabaseCommandParameter("AccessoryNodeId", OleDbType.Integer, accessoryNodeId);
            pa.Add(pNodeId);

            DataTable result = this.ExecuteDBQuery("SELECT COUNT(ID) AS Used FROM AccessoryCombinations WHERE AccessoryCombinations.AccessoryNodeId = [AccessoryNodeId:]", pa, transaction);
            // An empty result or a DBNull first cell returns 0, because Convert.ToInt32 would
            // throw InvalidCastException on DBNull.
            if (result.Rows.Count <= 0 || result.Rows[0][0] == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(result.Rows[0][0]);
        }
        /// <summary>
        /// Returns ID, Name, Number and Ean for each node of type 28 that has both a type 0 and a
        /// type 1 DialDefined text in langID. Nodes flagged by the Status/"0" information are
        /// removed. Unlike the lists built from NodeLink, this result has no Used column.
        /// </summary>
        public DataTable GetAccessoryList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> coll = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // Both [LangID:] placeholders in the SQL below refer to this one parameter.
            coll.Add(new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID));
            // The name and number subqueries are inner joins, so a node that lacks either text is
            // dropped. The EAN subquery (information type 31) is a left join, so Ean is DBNull
            // when a node has no such information. A node with several matching texts or EAN rows
            // appears once for each combination. Each join is wrapped in parentheses so that the
            // chain of joins is grouped explicitly.
            string sql = @"
                SELECT node.ID AS ID,
	                name.Content AS Name, num.Content as [Number], ean.Content AS Ean
	
                FROM ((((
	                SELECT *
	                FROM Node
	                WHERE NodeTypeID = 28) as node

                INNER JOIN (
	                SELECT link.ParentID AS ID, info.Content
	                FROM (LanguageDependentInfoLink AS link
	                INNER JOIN LanguageDependentInfo AS info ON
		                link.ChildID = info.ID)
	                WHERE info.DialDefined = 1 
		                AND info.LanguageDependentInfoTypeID = 0 
		                AND info.LanguageID = [LangID:]) as name ON
	                name.ID = node.ID)

                INNER JOIN (
	                SELECT link.ParentID AS ID, info.Content
	                FROM (LanguageDependentInfoLink AS link
	                INNER JOIN LanguageDependentInfo AS info ON
		                link.ChildID = info.ID)
	                WHERE info.DialDefined = 1 
		                AND info.LanguageDependentInfoTypeID = 1 
		                AND info.LanguageID = [LangID:]) as num on
	                num.ID = node.ID)

	
                LEFT JOIN (
	                SELECT link.ParentID AS ID, info.Content
	                FROM (InformationLink AS link
	                INNER JOIN Information AS info ON
		                link.ChildID = info.ID)
	                WHERE info.DialDefined = 1 
		                AND info.InformationTypeID = 31) as ean on
	                ean.ID = node.ID)";
            DataTable accessories = this.ExecuteDBQuery(sql, coll, transaction);

            // get deleted
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> coll_AdditionalModuleInformation_DELETED = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // This is the same status lookup as in GetModuleList: it finds node IDs whose
            // DialDefined Status information has the content "0".
            OleDatabaseCommandParameter infotype_Status = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            OleDatabaseCommandParameter pContent_DELETED = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            coll_AdditionalModuleInformation_DELETED.Add(infotype_Status);
            coll_AdditionalModuleInformation_DELETED.Add(pContent_DELETED);
            DataTable deleted =
                this.ExecuteDBQuery(@"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))"
                , coll_AdditionalModuleInformation_DELETED, transaction);
            // An accessory is dropped when its ID appears in the flagged set. As elsewhere, rows
            // are collected first and removed after the loop.
            List<DataRow> toRemove = new List<DataRow>();
            foreach (DataRow mod in accessories.Rows)
            {
                foreach (DataRow dr in deleted.Rows)
                {
                    if (Convert.ToInt32(mod["ID"]) == Convert.ToInt32(dr["ID"]))
                    {
                        toRemove.Add(mod);
                        break;
                    }
                }
            }
            foreach (DataRow remove in toRemove)
            {
                accessories.Rows.Remove(remove);
            }

            return accessories;
        }


        /// <summary>
        /// Returns ID, Number and Used for filter nodes (Geometry type, Filter subtype) in langID,
        /// leaving out those flagged by the Status/"0" information. LDIType 1 selects the text
        /// returned as Number, whereas the module lists and deleted lists read type 0 as Name.
        /// </summary>
        public DataTable GetFilterList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalInformation = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pNodeType_Filter = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Geometry);
            OleDatabaseCommandParameter pNodeSybType_Filter = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.Filter);
            OleDatabaseCommandParameter pLanguage = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter pLDIType = new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, 1);
            collAll_AdditionalInformation.Add(pNodeType_Filter);
            collAll_AdditionalInformation.Add(pNodeSybType_Filter);
            collAll_AdditionalInformation.Add(pLanguage);
            collAll_AdditionalInformation.Add(pLDIType);
            DataTable tblRef_AdditionalInformation = new DataTable();
            // Used is the link count minus one. A filter linked under three parents gets 2 and one
            // with a single link gets 0. A filter with no link at all gets -1, because the RIGHT
            // JOIN still yields its row and Count skips the null. No adjustment follows this
            // query, unlike in GetModuleList.
            tblRef_AdditionalInformation = this.ExecuteDBQuery(
@"SELECT Node.ID, LEFT(LanguageDependentInfo.Content, 65000) AS [Number], Count(NodeLink.ChildID)-1 AS Used
            FROM NodeLink RIGHT JOIN (Node INNER JOIN (LanguageDependentInfo INNER JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) ON NodeLink.ChildID = Node.ID
            GROUP BY Node.ID, LEFT(LanguageDependentInfo.Content, 65000), Node.NodeTypeID, Node.NodeSubTypeID, LanguageDependentInfo.LanguageID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.LanguageDependentInfoTypeID
            HAVING Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] AND LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDIType:]"
            , collAll_AdditionalInformation, transaction);

            // This is the same flagged-node lookup as in the other lists.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalInformation_DELETED = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pInfoType_Status = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            OleDatabaseCommandParameter pContent_DELETED = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            collAll_AdditionalInformation_DELETED.Add(pInfoType_Status);
            collAll_AdditionalInformation_DELETED.Add(pContent_DELETED);
            DataTable tblRef_AdditionalInformation_DELETED = new DataTable();
            tblRef_AdditionalInformation_DELETED = this.ExecuteDBQuery(
@"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))"
            , collAll_AdditionalInformation_DELETED, transaction);

            // Filters found in the flagged set are collected and then removed after the loop.
            List<DataRow> toRemove = new List<DataRow>();

            foreach (DataRow row in tblRef_AdditionalInformation.Rows)
            {
                foreach (DataRow drDelete in tblRef_AdditionalInformation_DELETED.Rows)
                {
                    if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(drDelete["ID"]))
                    {
                        toRemove.Add(row);
                        break;
                    }
                }
            }

            foreach (DataRow row in toRemove)
            {
                tblRef_AdditionalInformation.Rows.Remove(row);
            }

            return tblRef_AdditionalInformation;
        }
        /// <summary>
        /// Returns ID, Name and Used for filter nodes that are flagged by the Status/"0"
        /// information, which is the reverse of GetFilterList's filter. This method reads the type
        /// 0 text as Name and counts Used without subtracting one. For a filter with three links,
        /// GetFilterList would give 2 while this query gives 3.
        /// </summary>
        public DataTable GetDeletedFilterList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalInformation = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pNodeType_Filter = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Geometry);
            OleDatabaseCommandParameter pNodeSybType_Filter = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.Filter);
            OleDatabaseCommandParameter pLanguage = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            // LDIType 0 here, against 1 in GetFilterList, is why this list carries Name where
            // GetFilterList carries Number.
            OleDatabaseCommandParameter pLDIType = new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, 0);
            collAll_AdditionalInformation.Add(pNodeType_Filter);
            collAll_AdditionalInformation.Add(pNodeSybType_Filter);
            collAll_AdditionalInformation.Add(pLanguage);
            collAll_AdditionalInformation.Add(pLDIType);
            DataTable tblRef_AdditionalInformation = new DataTable();
            tblRef_AdditionalInformation = this.ExecuteDBQuery(
@"SELECT Node.ID, Left(LanguageDependentInfo.Content,65000) AS Name, Count(NodeLink.ChildID) AS Used
            FROM NodeLink RIGHT JOIN (Node INNER JOIN (LanguageDependentInfo INNER JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) ON NodeLink.ChildID = Node.ID
            GROUP BY Node.ID, Left(LanguageDependentInfo.Content,65000), Node.NodeTypeID, Node.NodeSubTypeID, LanguageDependentInfo.LanguageID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.LanguageDependentInfoTypeID
            HAVING Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] AND LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDIType:]"
            , collAll_AdditionalInformation, transaction);

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalInformation_DELETED = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pInfoType_Status = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            OleDatabaseCommandParameter pContent_DELETED = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            collAll_AdditionalInformation_DELETED.Add(pInfoType_Status);
            collAll_AdditionalInformation_DELETED.Add(pContent_DELETED);
            DataTable tblRef_AdditionalInformation_DELETED = new DataTable();
            tblRef_AdditionalInformation_DELETED = this.ExecuteDBQuery(
@"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))"
            , collAll_AdditionalInformation_DELETED, transaction);

            List<DataRow> toRemove = new List<DataRow>();

            foreach (DataRow row in tblRef_AdditionalInformation.Rows)
            {
                // exist records whether the row's ID is in the flagged set, and rows not found
                // there are removed. An empty flagged table therefore empties the whole result.
                bool exist = false;
                foreach (DataRow drDelete in tblRef_AdditionalInformation_DELETED.Rows)
                {
                    if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(drDelete["ID"]))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    toRemove.Add(row);
                }
            }
            foreach (DataRow row in toRemove)
            {
                tblRef_AdditionalInformation.Rows.Remove(row);
            }
            return tblRef_AdditionalInformation;
        }
        /// <summary>
        /// Lists accessory nodes with a type 0 name in langID and a NodeLink count as Used, keeping
        /// only nodes flagged by Status/"0". It uses the grouped query shape of the module list,
        /// not the joined query of GetAccessoryList, so it returns Name and Used but no Number or
        /// Ean.
        /// </summary>
        public DataTable GetDeletedAccessoriesList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pNodeType = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Accessory);
            // The subtype is fixed at 0, so accessory nodes with any other subtype never appear in
            // this list.
            OleDatabaseCommandParameter pNodeSybType = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, 0);
            OleDatabaseCommandParameter pLanguage = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter pLDIType = new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, 0);
            collAll.Add(pNodeType);
            collAll.Add(pNodeSybType);
            collAll.Add(pLanguage);
            collAll.Add(pLDIType);
            DataTable tblRef_All = new DataTable();
            // Used here is the plain link count, so an accessory with no NodeLink row gets 0.
            tblRef_All = this.ExecuteDBQuery(
@"SELECT Node.ID, Left(LanguageDependentInfo.Content,65000) AS Name, Count(NodeLink.ChildID) AS Used
            FROM NodeLink RIGHT JOIN (Node INNER JOIN (LanguageDependentInfo INNER JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) ON NodeLink.ChildID = Node.ID
            GROUP BY Node.ID, Left(LanguageDependentInfo.Content,65000), Node.NodeTypeID, Node.NodeSubTypeID, LanguageDependentInfo.LanguageID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.LanguageDependentInfoTypeID
            HAVING Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] AND LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDIType:]"
            , collAll, transaction);

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_DELETED = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pInfoType_Status = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            OleDatabaseCommandParameter pContent_DELETED = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            collAll_DELETED.Add(pInfoType_Status);
            collAll_DELETED.Add(pContent_DELETED);
            DataTable tblRef_All_DELETED = new DataTable();
            tblRef_All_DELETED = this.ExecuteDBQuery(
@"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))"
            , collAll_DELETED, transaction);

            List<DataRow> toRemove = new List<DataRow>();

            // Inverse filter: only accessories whose ID is in the flagged set stay in the table.
            foreach (DataRow row in tblRef_All.Rows)
            {
                bool exist = false;
                foreach (DataRow drDelete in tblRef_All_DELETED.Rows)
                {
                    if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(drDelete["ID"]))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    toRemove.Add(row);
                }
            }
            foreach (DataRow row in toRemove)
            {
                tblRef_All.Rows.Remove(row);
            }
            return tblRef_All;
        }
        /// <summary>
        /// Uses the same base query as GetModuleList but keeps only flagged modules. It does not
        /// run the parent-3 adjustment, so a module whose single link comes from node 3 keeps Used
        /// 1 here.
        /// </summary>
        public DataTable GetDeletedModuleList(int langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalModuleInformation = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pNodeType_Module = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Module);
            OleDatabaseCommandParameter pNodeSybType_Module = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (int)StructureEnums.NodeSubTypes.Module);
            OleDatabaseCommandParameter pLanguage = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter pLDIType = new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, 0);
            collAll_AdditionalModuleInformation.Add(pNodeType_Module);
            collAll_AdditionalModuleInformation.Add(pNodeSybType_Module);
            collAll_AdditionalModuleInformation.Add(pLanguage);
            collAll_AdditionalModuleInformation.Add(pLDIType);
            DataTable tblRef_All_AdditionalModuleInformation = new DataTable();
            tblRef_All_AdditionalModuleInformation = this.ExecuteDBQuery(
@"SELECT Node.ID, Left(LanguageDependentInfo.Content,65000) AS Name, Count(NodeLink.ChildID) AS Used
            FROM NodeLink RIGHT JOIN (Node INNER JOIN (LanguageDependentInfo INNER JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) ON NodeLink.ChildID = Node.ID
            GROUP BY Node.ID, Left(LanguageDependentInfo.Content,65000), Node.NodeTypeID, Node.NodeSubTypeID, LanguageDependentInfo.LanguageID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.LanguageDependentInfoTypeID
            HAVING Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:] AND LanguageDependentInfo.LanguageID=[LangID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LDIType:]"
            , collAll_AdditionalModuleInformation, transaction);

            // Parameters for the flagged-node lookup: the Status information type and the string
            // content "0".
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> collAll_AdditionalModuleInformation_DELETED = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter pInfoType_Status = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            OleDatabaseCommandParameter pContent_DELETED = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            collAll_AdditionalModuleInformation_DELETED.Add(pInfoType_Status);
            collAll_AdditionalModuleInformation_DELETED.Add(pContent_DELETED);
            DataTable tblRef_All_AdditionalModuleInformation_DELETED = new DataTable();
            #region
            tblRef_All_AdditionalModuleInformation_DELETED = this.ExecuteDBQuery(
@"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))"
            , collAll_AdditionalModuleInformation_DELETED, transaction);
            #endregion
            #region
            List<DataRow> toRemove = new List<DataRow>();

            // Rows whose ID is missing from the flagged set are collected for removal, so the
            // table ends up holding only flagged modules.
            foreach (DataRow row in tblRef_All_AdditionalModuleInformation.Rows)
            {
                bool exist = false;
                foreach (DataRow drDelete in tblRef_All_AdditionalModuleInformation_DELETED.Rows)
                {
                    if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(drDelete["ID"]))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    toRemove.Add(row);
                }
            }
            foreach (DataRow row in toRemove)
            {
                // Removal happens after enumeration has finished, for the same reason as in
                // GetModuleList.
                tblRef_All_AdditionalModuleInformation.Rows.Remove(row);
            }
            #endregion
            return tblRef_All_AdditionalModuleInformation;
        }
        // GETTER

        public DataTable GetLampList(int langID, List<int> lampNodeIDs, bool transaction)
        {
            // Passes false as the fourth argument of the four-argument overload and returns that
            // overload's table unchanged.
            return GetLampList(langID, lampNodeIDs, transaction, false);
        }
    }
}
