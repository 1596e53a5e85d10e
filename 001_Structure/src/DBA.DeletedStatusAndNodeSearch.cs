/*
 * Reads lamp lists, deletion status, parent and child links, and key/value database status from an
 * OLE DB library database. Each method passes its transaction flag straight to ExecuteDBQuery or
 * ExecuteDBNonQuery, and values are bound through named placeholders such as [LangID:]. Lamp lists
 * come from one grouped query and are then filtered in memory against the set of node IDs whose
 * status Information content is "0". Hierarchy walks use GetSubNodes to go down and GetTopNodes to
 * go up through NodeLink, and run one query per visited node. A node counts as deleted by that
 * status row or by bit 16 of GetArticleStatus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using StructureEnums;
using System.Data.OleDb;
using Dial.Data.OleDatabases;

namespace Structure
{
    public partial class DBA
    {
        /* G E N E R A L */

        /// <summary>
        /// Lists all lamps in library.
        /// </summary>
        /// <param name="langId"></param>
        /// <returns></returns>
        public DataTable GetLampList(int langID, List<int> lampNodeIDs, bool transaction, bool includeFakeLamps)
        {
            // An IN clause with nothing in its brackets is invalid SQL, so -1 is added as an ID
            // that matches no node. The -1 goes into the caller's own list, so the caller sees it
            // after the call.
            if (lampNodeIDs.Count == 0)
            {//if empty list add an index that does not exist
                //otherwise query won't work
                lampNodeIDs.Add(-1);
            }
            //build list of lamps
            StringBuilder whereClause = new StringBuilder("( ");
            // Each ID is followed by ", ". For example, [5, 9] builds "( 5, 9, ", which the next
            // lines turn into "( 5, 9 )".
            foreach (int nodeID in lampNodeIDs)
            {
                whereClause.Append(nodeID + ", ");
            }
            string clause = whereClause.ToString();
            // TrimEnd removes any trailing run of commas and spaces, not just one pair. That cuts
            // "( 5, 9, " back to "( 5, 9" before the closing bracket is added.
            clause = clause.TrimEnd(',',' ');
            clause += " )";

            // Joins each Geometry/Lamp node to its LampData row through Link and to its Name text
            // through LanguageDependentInfo. It counts the NodeLink rows in which the node is a
            // child, so Used is the number of parent links. The GROUP BY lists every selected
            // column so that the count is per lamp and name row. {0} is the ID list, and {1} adds
            // a filter that drops rows with IsAbsolutePhotometry = 1 unless includeFakeLamps is
            // true.
            string Query = string.Format(@"SELECT Left(LanguageDependentInfo.Content,65000) AS Name, LampData.Load AS Power, LampData.IsAbsolutePhotometry, Count(NodeLink.ParentID) AS Used, LampData.Flux AS Flux, LampData.ColorIndex AS ColorIndex, LampData.LifeTime AS LifeTime, LampData.CIELampTypeID, LampData.EmergencyBallastLumenFactor, LampData.Manufacturer, LampData.ILCOS AS ILCOS, LanguageDependentInfo.DialDefined, LanguageDependentInfoType.[Label], Node.ID, LampData.ID AS LampDataID, LanguageDependentInfo.ID AS NameID, LampData.CorrectionFactor, LampData.Voltage, LampData.Socket, LampData.ControlGearType, LampData.Efficacy, LampData.IntegratedBallast, LampData.ZVEI, LampData.UtilityFrequency, LampData.RequiredBallast, LampData.BeamAngle, LampData.ColorTemp, LampData.IsHidden, LampData.Shape, LampData.Length, LampData.Width, LampData.Height, LampData.EnergyLabel, LampData.CurrentType
            FROM LanguageDependentInfoType INNER JOIN ((LanguageDependentInfoLink INNER JOIN ((NodeSubType INNER JOIN (((Link INNER JOIN (NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) ON Link.ParentID = Node.ID) INNER JOIN LampData ON Link.ChildID = LampData.ID) INNER JOIN TableName ON Link.ChildTableNameID = TableName.ID) ON NodeSubType.ID = Node.NodeSubTypeID) INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID) ON LanguageDependentInfoLink.ParentID = Node.ID) INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID) ON (LanguageDependentInfoType.ID = LanguageDependentInfo.LanguageDependentInfoTypeID) AND (LanguageDependentInfoType.DialDefined = LanguageDependentInfo.DialDefined)
            GROUP BY Left(LanguageDependentInfo.Content,65000), LanguageDependentInfo.ID, LampData.Load, LampData.IsAbsolutePhotometry, LampData.Flux, LampData.ColorIndex, LampData.CorrectionFactor, LampData.LifeTime, LampData.CIELampTypeID, LampData.EmergencyBallastLumenFactor, LampData.Manufacturer, LampData.ILCOS, LanguageDependentInfo.DialDefined, LanguageDependentInfoType.[Label], TableName.Content, NodeType.[Label], NodeSubType.[Label], LanguageDependentInfo.LanguageID, Node.ID, LampData.ID, LampData.CorrectionFactor, LampData.Voltage, LampData.Socket, LampData.ControlGearType, LampData.Efficacy, LampData.IntegratedBallast, LampData.ZVEI, LampData.UtilityFrequency, LampData.RequiredBallast, LampData.BeamAngle, LampData.ColorTemp, LampData.IsHidden, LampData.Shape, LampData.Length, LampData.Width, LampData.Height, LampData.EnergyLabel, LampData.CurrentType
            HAVING (((LanguageDependentInfo.DialDefined)=1) AND ((LanguageDependentInfoType.[Label])=""Name"") AND ((TableName.Content)=""LampData"") AND ((NodeType.[Label])=""Geometry"") AND ((NodeSubType.[Label])=""Lamp"") AND ((LanguageDependentInfo.LanguageID)=[LangID:]) AND (Node.ID IN {0})){1}"
            , clause, includeFakeLamps ? string.Empty : " AND ((LampData.IsAbsolutePhotometry IS NULL) OR (LampData.IsAbsolutePhotometry <> 1))");
            // Binds langID to the [LangID:] placeholder in the HAVING clause. Only the language
            // filter is a parameter; the ID list is formatted into the text.
            OleDatabaseCommandParameter Language = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            Parameters.Add(Language);
            DataTable UsedLamps = this.ExecuteDBQuery(Query, Parameters, transaction);

            int count = UsedLamps.Rows.Count;
            List<int> usedLampIDs = new List<int>();
            int id, used;
            for (int i = 0; i < count; i++)
            {
                id = Convert.ToInt32(UsedLamps.Rows[i]["ID"]);
                used = Convert.ToInt32(UsedLamps.Rows[i]["Used"]);
                if (used == 1)
                {
                    usedLampIDs.Add(id);
                }
            }

            /* GET LAMPS WITH STATUS "DELETED" */

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Params = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The Status member of InfoTypes, cast to int, selects which Information rows are
            // status entries.
            OleDatabaseCommandParameter InfoTypeParam = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            // The value is the string "0" typed as VarWChar, as in the other two places that use
            // the same status.
            OleDatabaseCommandParameter StatusParam = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            Params.Add(InfoTypeParam);
            Params.Add(StatusParam);
            // Returns the parent node ID of every status Information row whose content is "0",
            // across all nodes and not only the lamps read above. A node with several such rows
            // appears several times.
            DataTable DeleteTable = ExecuteDBQuery(
            @"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))", Params, transaction);


            //build list
            List<DataRow> RowsToDelete = new List<DataRow>();

            // For each lamp row, the inner loop scans the whole status table, so the cost grows as
            // lamps times status rows.
            foreach (DataRow row in UsedLamps.Rows)
            {
                foreach (DataRow row2 in DeleteTable.Rows)
                {
                    // Compares Node.ID from the lamp row with InformationLink.ParentID. The break
                    // adds a row at most once even if its node has several matching status rows.
                    if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(row2["ID"]))
                    {
                        RowsToDelete.Add(row);
                        break;
                    }
                }
            }
            // Rows are collected first and removed afterwards, because removing from a
            // DataRowCollection while a foreach is running over it throws
            // InvalidOperationException.
            foreach (DataRow row in RowsToDelete)
            {
                UsedLamps.Rows.Remove(row);
            }
            // The result keeps the query's row order, minus lamps marked deleted by a status row.
            // Bit 16 of the article status is not checked here.
            return UsedLamps;
        }

        /// <summary>
        /// Runs two checks in order: first a status Information row with content "0" linked to this
        /// node, then bit 16 of GetArticleStatus. The second query runs only when the first finds
        /// nothing.
        /// </summary>
        public bool IsNodeMarkedDeleted(int nodeId, bool transaction)
        {
            //is node info set to status deleted?
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Params = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter NodeParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeId);
            OleDatabaseCommandParameter StatusParam = new OleDatabaseCommandParameter("Status", OleDbType.VarWChar, Convert.ToString(0));
            OleDatabaseCommandParameter InfoTypeParam = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            Params.Add(NodeParam);
            Params.Add(StatusParam);
            Params.Add(InfoTypeParam);
            // The joins restrict the search to Information rows linked to this exact node, so one
            // row means the node itself carries the status.
            DataTable IsDeleted = ExecuteDBQuery(
            @"SELECT Node.ID, Node.NodeTypeID
            FROM Information INNER JOIN (Node INNER JOIN InformationLink ON Node.ID = InformationLink.ParentID) ON Information.ID = InformationLink.ChildID
            WHERE Node.ID=[NodeID:] AND Information.Content=[Status:] AND Information.DialDefined=1 AND Information.InformationTypeID=[InfoType:]", Params, transaction);
            // Any match counts, whatever NodeTypeID the node has.
            if (IsDeleted.Rows.Count > 0)
            {
                return true;
            }
            //is it article and status is deleted?
            int Status = this.GetArticleStatus(nodeId, transaction);
            // Tests a single bit, so other bits are ignored. For example, status 20 (16 + 4) gives
            // 20 & 16 = 16 and returns true, while status 8 gives 0 and falls through to false.
            if ((Status & 16) == 16)
            {//16 = deleted
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works the opposite way to GetLampList. It reads every Geometry/Lamp node with a Name in
        /// the given language, with no ID list and no IsAbsolutePhotometry filter, then keeps only
        /// the lamps that a status row marks as deleted.
        /// </summary>
        public DataTable GetDeletedLampList(int langID, bool transaction)
            {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Params = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter Language = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            Params.Add(Language);
            // This is the same join and grouping as the lamp query in GetLampList, without the
            // IsAbsolutePhotometry column and without the Node.ID IN filter. Used is again the
            // count of parent links per lamp and name row.
            DataTable DeletedLamps = this.ExecuteDBQuery(@"SELECT Left(LanguageDependentInfo.Content,65000) AS Name, LampData.Load AS Power, Count(NodeLink.ParentID) AS Used, LampData.Flux AS Flux, LampData.ColorIndex AS ColorIndex, LampData.LifeTime AS LifeTime, LampData.CIELampTypeID, LampData.EmergencyBallastLumenFactor, LampData.Manufacturer, LampData.ILCOS AS ILCOS, LanguageDependentInfo.DialDefined, LanguageDependentInfoType.[Label], Node.ID, LampData.ID AS LampDataID, LanguageDependentInfo.ID AS NameID, LampData.CorrectionFactor, LampData.Voltage, LampData.Socket, LampData.ControlGearType, LampData.Efficacy, LampData.IntegratedBallast, LampData.ZVEI, LampData.UtilityFrequency, LampData.RequiredBallast, LampData.BeamAngle, LampData.ColorTemp, LampData.IsHidden, LampData.Shape, LampData.Length, LampData.Width, LampData.Height, LampData.EnergyLabel, LampData.CurrentType
            FROM LanguageDependentInfoType INNER JOIN ((LanguageDependentInfoLink INNER JOIN ((NodeSubType INNER JOIN (((Link INNER JOIN (NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) ON Link.ParentID = Node.ID) INNER JOIN LampData ON Link.ChildID = LampData.ID) INNER JOIN TableName ON Link.ChildTableNameID = TableName.ID) ON NodeSubType.ID = Node.NodeSubTypeID) INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID) ON LanguageDependentInfoLink.ParentID = Node.ID) INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID) ON (LanguageDependentInfoType.ID = LanguageDependentInfo.LanguageDependentInfoTypeID) AND (LanguageDependentInfoType.DialDefined = LanguageDependentInfo.DialDefined)
            GROUP BY Left(LanguageDependentInfo.Content,65000), LanguageDependentInfo.ID, LampData.Load, LampData.Flux, LampData.ColorIndex, LampData.CorrectionFactor, LampData.LifeTime, LampData.CIELampTypeID, LampData.EmergencyBallastLumenFactor, LampData.Manufacturer, LampData.ILCOS, LanguageDependentInfo.DialDefined, LanguageDependentInfoType.[Label], TableName.Content, NodeType.[Label], NodeSubType.[Label], LanguageDependentInfo.LanguageID, Node.ID, LampData.ID, LampData.CorrectionFactor, LampData.Voltage, LampData.Socket, LampData.ControlGearType, LampData.Efficacy, LampData.IntegratedBallast, LampData.ZVEI, LampData.UtilityFrequency, LampData.RequiredBallast, LampData.BeamAngle, LampData.ColorTemp, LampData.IsHidden, LampData.Shape, LampData.Length, LampData.Width, LampData.Height, LampData.EnergyLabel, LampData.CurrentType
            HAVING (((LanguageDependentInfo.DialDefined)=1) AND ((LanguageDependentInfoType.[Label])=""Name"") AND ((TableName.Content)=""LampData"") AND ((NodeType.[Label])=""Geometry"") AND ((NodeSubType.[Label])=""Lamp"") AND ((LanguageDependentInfo.LanguageID)=[LangID:]))"
                , Params, transaction);
            
            /* GET LAMPS WITH STATUS "DELETED" */

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Params2 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter InfoTypeParam = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, (int)StructureEnums.InfoTypes.Status);
            OleDatabaseCommandParameter StatusParam = new OleDatabaseCommandParameter("StatusDeleted", OleDbType.VarWChar, Convert.ToString(0));
            Params2.Add(InfoTypeParam);
            Params2.Add(StatusParam);
            // This is the same status query as in GetLampList, returning the parent IDs of status
            // rows with content "0".
            DataTable DeleteTable = ExecuteDBQuery(
            @"SELECT InformationLink.ParentID AS ID
            FROM (InformationType INNER JOIN Information ON (InformationType.DialDefined = Information.DialDefined) AND (InformationType.ID = Information.InformationTypeID)) INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID
            WHERE (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoType:]) AND ((Information.Content)=[StatusDeleted:]))", Params2, transaction);

            //build list
            List<DataRow> RowsToDelete = new List<DataRow>();
            
            foreach (DataRow row in DeletedLamps.Rows)
            {
                // Valid becomes true when the lamp's node ID appears among the status parents.
                // Rows left false are the ones removed.
                bool Valid = false;
                foreach (DataRow row2 in DeleteTable.Rows)
                {
                    if (Convert.ToInt32(row["ID"]) == Convert.ToInt32(row2["ID"]))
                    {
                        Valid = true;
                        break;
                    }
                }
                if (!Valid)
                {
                    RowsToDelete.Add(row);
                }
            }
            // As in GetLampList, removal is deferred until after the enumeration has finished.
            foreach (DataRow row in RowsToDelete)
            {
                DeletedLamps.Rows.Remove(row);
            }
            // Only lamps with a status row of content "0" remain. A lamp deleted only through bit
            // 16 of the article status is not included.
            return DeletedLamps;
        }

        /// <summary>
        /// Sets, adds or reads database status information
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        public void SetDataBaseStatus(string property, string value, bool transaction)
        {
            // Works as an upsert in two steps: it looks for the property first, then runs either
            // UPDATE or INSERT. Both steps run with the same transaction flag.
            string Query = @"SELECT [Property], [Value] FROM [_DatabaseStatus] WHERE [Property]=[Property:]";
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter Param = new OleDatabaseCommandParameter("Property", OleDbType.VarWChar, property);
            Parameters.Add(Param);

            DataTable DBStatusTable = ExecuteDBQuery(Query, Parameters, transaction);
            // If rows exist, the UPDATE below rewrites Value on every row with this Property, so
            // duplicate keys all receive the new value.
            if (DBStatusTable.Rows.Count > 0)
            {//update
                Query = "UPDATE [_DatabaseStatus] SET [Value]=[Value:] WHERE [Property]=[Property:]";
                Parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                // Param is reused for the Value parameter. Both placeholders are named, and each
                // is bound to its own parameter.
                Param = new OleDatabaseCommandParameter("Value", OleDbType.VarWChar, value);
                OleDatabaseCommandParameter Param2 = new OleDatabaseCommandParameter("Property", OleDbType.VarWChar, property);
                Parameters.Add(Param);
                Parameters.Add(Param2);
                this.ExecuteDBNonQuery(Query, Parameters, transaction);
            }
            else
            {//insert
                // Reached only when no row has this Property, so each property is inserted once
                // through this method.
                Query = @"INSERT INTO [_DatabaseStatus] ([Property], [Value]) VALUES ([Property:],[Value:])";
                Parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                Param = new OleDatabaseCommandParameter("Property", OleDbType.VarWChar, property);
                OleDatabaseCommandParameter Param2 = new OleDatabaseCommandParameter("Value", OleDbType.VarWChar, value);
                Parameters.Add(Param);
                Parameters.Add(Param2);
                this.ExecuteDBNonQuery(Query, Parameters, transaction);
            }
        }

        public string GetDatabaseStatus(string property, bool transaction)
        {
            // Gives null both when the property is missing and when its Value is DBNull, so a
            // caller cannot tell the two cases apart.
            string Query = @"SELECT [Property], [Value] FROM [_DatabaseStatus] WHERE [Property]=[Property:]";
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter Param = new OleDatabaseCommandParameter("Property", OleDbType.VarWChar, property);
            Parameters.Add(Param);

            DataTable DBStatusTable = this.ExecuteDBQuery(Query, Parameters, transaction);
            if (DBStatusTable.Rows.Count > 0)
            {
                // Only the first row is read if several rows share the property.
                if (DBStatusTable.Rows[0]["Value"] != DBNull.Value)
                {
                    // The direct cast needs the Value column to come back as a string. A value of
                    // another type would throw InvalidCastException.
                    return (string)DBStatusTable.Rows[0]["Value"];
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        //Compiled Method
        public List<int> SearchLampNodes(int NodeID, bool transaction)
        {
            // Works depth first through GetSubNodes, in SortNo order at each level. Children that
            // are not lamp nodes are searched recursively, and lamp nodes are leaves that are
            // never descended into. The result is in first-found order, without duplicates. There
            // is no visited set, so the hierarchy must have no cycles for the recursion to end.
            List<int> LampList = new List<int>();
            //get the subnodes
            List<Node> Assemblies = this.GetSubNodes(NodeID, transaction);
            foreach (var a in Assemblies)
            {
                if (a.Type != NodeTypes.Lamp)
                {
                    // Each nested result is merged with a Contains check, so a lamp reached
                    // through several assemblies is listed once. The check scans the list, so cost
                    // grows with the square of the result size.
                    List<int> Temp = this.SearchLampNodes(a.Id, transaction);
                    foreach (int n in Temp)
                    {
                        if (!LampList.Contains(n))
                            LampList.Add(n);
                    }
                }
                else
                {
                    // A node of lamp type is added only if its subtype is also Lamp. A lamp-type
                    // node with another subtype is neither added nor searched further.
                    if (a.Type == NodeTypes.Lamp && a.SubType == NodeSubTypes.Lamp && !LampList.Contains(a.Id))
                        LampList.Add(a.Id);
                }
            }

            return LampList;
        }

        //Compiled Method
        /// <summary>
        /// for given luminaire assembly/article get list of modules nodeids in it
        /// note: is recursive
        /// </summary>
        /// <param name="NodeID"></param>
        /// <returns></returns>
        public List<int> SearchModuleNodes(int NodeID, bool transaction)
        {
            // Uses the same depth-first walk as SearchLampNodes, with no subtype test. Module
            // nodes end their branch, so a module nested inside another module is not reported.
            // Non-module children of any type are searched recursively, which needs an acyclic
            // hierarchy.
            List<int> ModuleList = new List<int>();
            //get the subnodes
            List<Node> Assemblies = this.GetSubNodes(NodeID, transaction);
            foreach (var a in Assemblies)
            {
                if (a.Type != NodeTypes.Module)
                {
                    List<int> Temp = this.SearchModuleNodes(a.Id, transaction);
                    foreach (int n in Temp)
                    {
                        if (!ModuleList.Contains(n))
                            ModuleList.Add(n);
                    }
                }
                else
                {
                    // The first occurrence of a module ID is kept, and later ones are skipped.
                    if (a.Type == NodeTypes.Module && !ModuleList.Contains(a.Id))
                        ModuleList.Add(a.Id);
                }
            }

            return ModuleList;
        }

        /// <summary>
        /// check for a given lamp node id (one level down, lamp name, we only need one info for this)
        /// if this lamp is in any assembly
        /// </summary>
        /// <param name="lampNodeID"></param>
        /// <returns></returns>
        public bool IsLampUsed(int lampNodeID, bool transaction)
        {
            // Walks upward through GetTopNodes instead of downward. Parents that are neither
            // Assembly nor Module are searched recursively. An Assembly counts as a use when bit
            // 16 of its article status is clear, and a Module counts when IsNodeMarkedDeleted
            // returns false. The first such live parent returns true at once. A deleted Assembly
            // or Module does not end the search, but its own parents are not explored.
            bool IsUsed = false;
            List<Node> nodes = this.GetTopNodes(lampNodeID, transaction);
            foreach (Node n in nodes)
            {
                if (n.Type != NodeTypes.Assembly && n.Type != NodeTypes.Module)
                {//check if n is used anywhere
                    // Reuses this same method on the intermediate node, so any number of
                    // non-assembly, non-module levels can sit between the lamp and its assembly.
                    if (IsLampUsed(n.Id, transaction))
                        return true;
                }
                else if (n.Type == NodeTypes.Assembly || n.Type == NodeTypes.Module)
                {//check if n has other potential parents
                    if (n.Type == NodeTypes.Assembly)//check for assembly status
                    {
                        // For example, an assembly with status 17 gives 17 & 16 = 16, so it is
                        // skipped. Status 1 gives 0, so the lamp counts as used.
                        int assemblyStatus = this.GetArticleStatus(n.Id, transaction);
                        if ((assemblyStatus & 16) != 16) // "16" means deleted
                            return true;
                    }
                    if (n.Type == NodeTypes.Module)//check for node status
                    {
                        if (!this.IsNodeMarkedDeleted(n.Id, transaction))
                            return true;
                    }
                }
            }
            // Reached only if no path up the hierarchy leads to a live Assembly or Module. IsUsed
            // is never changed, so the method returns false here.
            return IsUsed;
        }

        /// <summary>
        /// method determines luminaire assemblies and direct sub assemblies the given lamp is used in
        /// </summary>
        /// <param name="lampNodeID"></param>
        /// <returns></returns>
        public List<int> LampUsedInProducts(int lampNodeID, bool transaction)
        {
            // Collects the live Assembly parents reachable upward from the node. Any non-assembly
            // parent, modules included, is searched recursively, and assemblies end their branch.
            // Results from recursive calls are appended with AddRange without a Contains check, so
            // an assembly reachable along several paths can appear more than once.
            List<int> Output = new List<int>();
            List<Node> nodes = this.GetTopNodes(lampNodeID, transaction);
            foreach (Node n in nodes)
            {
                if (n.Type != NodeTypes.Assembly)
                {//check if n is used anywhere
                    Output.AddRange(this.LampUsedInProducts(n.Id, transaction));
                }
                else if (n.Type == NodeTypes.Assembly)
                {//check if n is a product
                    // Deleted assemblies, those with bit 16 set, are left out, and their own
                    // parents are not explored.
                    int assemblyStatus = this.GetArticleStatus(n.Id, transaction);
                    if ((assemblyStatus & 16) != 16) // "16" means deleted
                        if (!Output.Contains(n.Id))
                            Output.Add(n.Id);
                }
            }
            return Output;
        }

        /// <summary>
        /// method determines groups used in hierarchies
        /// </summary>
        /// <returns>list of group ids</returns>
        public List<int> GetGroupsUsedInHierarchies(bool transaction)
        {
            List<int> Output = new List<int>();
            // Reads the distinct LanguageID values of HierarchyNode and returns them as group IDs.
            // No parameters are needed, so null is passed for the collection.
            DataTable tChainTableQueryResult = this.ExecuteDBQuery(@"SELECT DISTINCT LanguageID FROM HierarchyNode", null, transaction);
            for (int i = 0; i < tChainTableQueryResult.Rows.Count; i++)
            {
                // Null LanguageID values are skipped, so a null never reaches Convert.ToInt32.
                if (tChainTableQueryResult.Rows[i][0] != DBNull.Value)
                {
                    int groupId = Convert.ToInt32(tChainTableQueryResult.Rows[i][0]);
                    if (!Output.Contains(groupId))
                    {
                        Output.Add(groupId);
                    }
                }
            }
            return Output;
        }

        /// <summary>
        /// method determines node ids of luminaire assemblies and direct sub assemblies the given ldc is used in
        /// </summary>
        /// <param name="lampNodeID"></param>
        /// <returns></returns>
        public List<int> LampUsedInModules(int lampNodeID, bool transaction)
        {
            // Walks upward like LampUsedInProducts, but stops at Module nodes instead of Assembly
            // nodes. Every other parent type, assemblies included, is searched recursively.
            // Modules marked deleted by IsNodeMarkedDeleted are left out, and their parents are
            // not explored. Both direct and nested results pass a Contains check, so each ID
            // appears once.
            List<int> Output = new List<int>();
            List<Node> nodes = this.GetTopNodes(lampNodeID, transaction);
            foreach (Node n in nodes)
            {
                if (n.Type != NodeTypes.Module)
                {//check if n is used anywhere
                    List<int> Temp = this.LampUsedInModules(n.Id, transaction);
                    foreach (int i in Temp)
                    {
                        if (!Output.Contains(i))
                            Output.Add(i);
                    }
                }
                else if (n.Type == NodeTypes.Module)
                {//check if n is a module
                    if (!this.IsNodeMarkedDeleted(n.Id, transaction))
                    {
                        if (!Output.Contains(n.Id))
                        {
                            Output.Add(n.Id);
                        }
                    }
                }
            }
            return Output;
        }

        /// <summary>
        /// Gets the parent nodes (error prone, as multiple parents are possible. this method returns all of the above)
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public List<Node> GetTopNodes(int nodeId, bool transaction)
        {
            // Returns every parent of the node through NodeLink, ordered by SortNo, each as a Node
            // carrying its type and subtype. The inner joins to NodeType and NodeSubType drop any
            // parent whose type IDs have no matching row in those tables.
            List<Node> Output = new List<Node>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> ParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The parameter name here includes the trailing colon, "NodeID:", unlike the names
            // used in the methods above.
            OleDatabaseCommandParameter NodeIDParameter = new OleDatabaseCommandParameter("NodeID:", OleDbType.Integer, nodeId);
            ParameterCollection.Add(NodeIDParameter);
            string Query = @"SELECT Node.ID AS ParentID, Node.NodeTypeID, Node.NodeSubTypeID
            FROM ((NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) INNER JOIN NodeSubType ON Node.NodeSubTypeID = NodeSubType.ID) INNER JOIN NodeLink ON Node.ID = NodeLink.ParentID
            WHERE NodeLink.ChildID=[NodeID:]
            ORDER BY NodeLink.SortNo";

            DataTable Table = this.ExecuteDBQuery(Query, ParameterCollection, transaction);
            foreach (DataRow row in Table.Rows)
            {
                int ParentID = Convert.ToInt32(row["ParentID"]);
                int TypeID = Convert.ToInt32(row["NodeTypeID"]);
                int SubTypeID = Convert.ToInt32(row["NodeSubTypeID"]);
                // Casting an int to an enum never fails, so an ID with no matching member is kept
                // as a numeric enum value.
                StructureEnums.NodeTypes Type = (StructureEnums.NodeTypes)TypeID;
                StructureEnums.NodeSubTypes SubType = (StructureEnums.NodeSubTypes)SubTypeID;
                Output.Add(new Node(ParentID, Type, SubType));
            }
            return Output;
        }

        /// <summary>
        /// Gets the parent nodes (error prone, as multiple parents are possible. this method returns all of the above)
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public List<Node> GetTopNodes(int id, int tableId, bool transaction)
        {
            // Finds the parents of a record that sits in another table, through the Link table.
            // The record is identified by its ID in that table together with the table's TableName
            // ID, which ChildTableNameID is matched against. Results are ordered by Link.SortNo.
            List<Node> Output = new List<Node>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> ParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter NodeIDParameter = new OleDatabaseCommandParameter("NodeID:", OleDbType.Integer, id);
            OleDatabaseCommandParameter TableNameIDParameter = new OleDatabaseCommandParameter("TableNameID:", OleDbType.Integer, tableId);
            ParameterCollection.Add(NodeIDParameter);
            ParameterCollection.Add(TableNameIDParameter);
            string Query = @"SELECT Node.ID AS ParentID, Node.NodeTypeID, Node.NodeSubTypeID
            FROM ((NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) INNER JOIN NodeSubType ON Node.NodeSubTypeID = NodeSubType.ID) INNER JOIN [Link] ON Node.ID = [Link].ParentID
            WHERE [Link].ChildID=[NodeID:] AND [Link].ChildTableNameID=[TableNameID:]
            ORDER BY [Link].SortNo";

            DataTable Table = this.ExecuteDBQuery(Query, ParameterCollection, transaction);
            foreach (DataRow row in Table.Rows)
            {
                int ParentID = Convert.ToInt32(row["ParentID"]);
                int TypeID = Convert.ToInt32(row["NodeTypeID"]);
                int SubTypeID = Convert.ToInt32(row["NodeSubTypeID"]);
                StructureEnums.NodeTypes Type = (StructureEnums.NodeTypes)TypeID;
                StructureEnums.NodeSubTypes SubType = (StructureEnums.NodeSubTypes)SubTypeID;
                Output.Add(new Node(ParentID, Type, SubType));
            }
            return Output;
        }

        /// <summary>
        /// returns child articles of a given parent node id (that is because we're using infinite node hierarchies
        /// and don't want to hardcode the mesh level evry time we use the structure in dialux)
        /// </summary>
        /// <param name="parentNodeId"></param>
        /// <returns></returns>
        public List<Node> GetSubNodes(int parentNodeId, bool transaction)
        {
            // Returns the direct children of a node through NodeLink, ordered by SortNo. The
            // recursive searches above call this once for every node they visit.
            List<Node> Output = new List<Node>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> ParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter ParameterType_Geometry = new OleDatabaseCommandParameter("NodeID:", OleDbType.Integer, parentNodeId);
            ParameterCollection.Add(ParameterType_Geometry);
            string Query = @"SELECT Node.ID AS ChildID, Node.NodeTypeID, Node.NodeSubTypeID FROM NodeLink INNER JOIN ((NodeType INNER JOIN Node ON NodeType.ID = Node.NodeTypeID) INNER JOIN NodeSubType ON Node.NodeSubTypeID = NodeSubType.ID) ON NodeLink.ChildID = Node.ID WHERE (((NodeLink.ParentID)=[NodeID:])) ORDER BY NodeLink.SortNo";
            DataTable Table = this.ExecuteDBQuery(Query, ParameterCollection, transaction);
            foreach (DataRow row in Table.Rows)
            {
                // ParentID here holds the child's node ID, read from the ChildID column.
                int ParentID = Convert.ToInt32(row["ChildID"]);
                int TypeID = Convert.ToInt32(row["NodeTypeID"]);
                int SubTypeID = Convert.ToInt32(row["NodeSubTypeID"]);
                StructureEnums.NodeTypes Type = (StructureEnums.NodeTypes)TypeID;
                StructureEnums.NodeSubTypes SubType = (StructureEnums.NodeSubTypes)SubTypeID;
                Output.Add(new Node(ParentID, Type, SubType));
            }
            return Output;
        }
    }
}
