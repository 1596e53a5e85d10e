/*
 * Reads and writes the database rows behind lamp data and file nodes for the partial DBA class.
 * Every call goes through ExecuteDBQuery or ExecuteDBNonQuery, using named parameters whose names
 * match the bracketed placeholders in each SQL string. A file is assembled from a Node row of the
 * file node type, linked through the Link table to a FileName row, which points to a FileContent
 * row holding the category, checksum and bytes. The cache-using readers first load files without
 * bytes, then fill BinaryContent from _fileContentCache keyed by checksum, calling GetFileContent
 * and adding the result on a miss. When _deactivateFileCache is set, they fall back to the
 * obsolete readers, which read the bytes straight from the query, and each method passes its
 * transaction flag unchanged to every database call it makes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Dial.Data.OleDatabases;

namespace Structure
{
    /// <summary>
    /// DBA
    /// </summary>
    public partial class DBA
    {
        /// <summary>
        /// Updates lamp data.
        /// </summary>
        /// <param name="lampData">The lamp data.</param>
        public bool UpdateLampData(LampDataObj lampData)
        {
            // A null argument returns false before any query is built, so callers cannot tell it
            // apart from a failed update.
            if (lampData == null) return false;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            #region Checking parent node count

            // Link holds children from several tables (FileName rows are linked through it as
            // well), so ChildTableNameID narrows the count to links whose child is a LampData
            // record with this ID.
            parameters.Add(new OleDatabaseCommandParameter("ChildTableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.LampData));
            parameters.Add(new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, lampData.ID));
            // An aggregate without GROUP BY yields a single row even when nothing matches, in
            // which case the count is 0 and the update proceeds.
            const string SQLSelect = "SELECT Count(ParentID) AS ParentCount FROM Link WHERE ChildTableNameID=[ChildTableNameID:] AND ChildID=[ChildID:]";
            int parentCount = 0;
            // This lookup always runs with the transaction flag set to true, and the using block
            // disposes the table once the count has been read.
            using (DataTable linkDataTable = ExecuteDBQuery(SQLSelect, parameters, true))
            {
                if (linkDataTable.Rows.Count > 0)
                {
                    // Convert.ToInt32 accepts whatever numeric type the provider returns for
                    // Count.
                    parentCount = Convert.ToInt32(linkDataTable.Rows[0][0]);
                }
            }
            #endregion

            // With two or more parents the record is shared, so editing it in place would change
            // the lamp data seen by every parent. Instead the object gets a fresh ID and is saved
            // as a new record. With zero or one parent, the row is updated in place below.
            if (parentCount > 1)
            {
                // create new lamp data object, since we support only one parent for each lamp data object
                lampData.ID = GetNextFreeID("LampData", true);
                // The caller's object now carries the new ID whether or not the save succeeds. On
                // failure the ID becomes -1, so the object no longer refers to any stored record,
                // and the original ID is not restored.
                if (!SaveLampData(lampData))
                {
                    lampData.ID = -1;
                    return false;
                }
                return true;
            }

            #region Updating

            // A null Zvei is written as an empty string, so the ZVEI column receives text rather
            // than a null from this method.
            string newzvei = string.Empty;
            if (lampData.Zvei != null) newzvei = lampData.Zvei;

            // Every listed column is overwritten from the object, so any property left at its
            // default replaces the stored value. LastModified is stamped with the current local
            // time.
            const string SQLUpdate = "UPDATE LampData SET Load=[Load:], Flux=[Flux:], ColorIndex=[ColorIndex:], CorrectionFactor=[CorrectionFactor:], LifeTime=[LifeTime:], CIELampTypeID=[CIELampTypeID:], EmergencyBallastLumenFactor=[EmergencyBallastLumenFactor:], Manufacturer=[Manufacturer:], ILCOS=[ILCOS:], Voltage=[Voltage:], Socket=[Socket:], ControlGearType=[ControlGearType:], LastModified=[LastModified:], IsAbsolutePhotometry=[IsAbsolutePhotometry:], Efficacy=[Efficacy:], IntegratedBallast=[IntegratedBallast:], ZVEI=[ZVEI:], UtilityFrequency=[UtilityFrequency:],RequiredBallast=[RequiredBallast:], BeamAngle=[BeamAngle:], ColorTemp=[ColorTemp:], IsHidden=[IsHidden:], Shape=[Shape:], Length=[Length:], Width=[Width:], Height=[Height:], EnergyLabel=[EnergyLabel:], CurrentType=[CurrentType:]  WHERE ID=[ID:]";

            // These locals only copy the object's values before they are placed in the parameter
            // list.
            int ballast = lampData.IntegratedBallast;
            int reqBallast = lampData.RequiredBallast;
            int shape = lampData.Shape;
            string energylabel = lampData.EnergyLabel;

            // The fresh collection replaces the two parameters used by the count query. Entries
            // follow the same order as the placeholders in SQLUpdate, with ID last to match the
            // WHERE clause, so a new column needs both a placeholder and a parameter in the
            // matching position. IsAbsolutePhotometry is sent as an integer 1 or 0, while IsHidden
            // is sent as a Boolean.
            parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>
                             {
                                 new OleDatabaseCommandParameter("Load", OleDbType.Double,                       lampData.Power),
                                 new OleDatabaseCommandParameter("Flux", OleDbType.Double,                       lampData.Flux),
                                 new OleDatabaseCommandParameter("ColorIndex", OleDbType.Integer,                lampData.ColorIndex),
                                 new OleDatabaseCommandParameter("CorrectionFactor", OleDbType.Double,           lampData.CorrectionFactor),
                                 new OleDatabaseCommandParameter("LifeTime", OleDbType.Double,                   lampData.LifeTime),
                                 new OleDatabaseCommandParameter("CIELampTypeID", OleDbType.Integer,             lampData.CIELampType),
                                 new OleDatabaseCommandParameter("EmergencyBallastLumenFactor", OleDbType.Double,lampData.EmergencyBallastLumenFactor),
                                 new OleDatabaseCommandParameter("Manufacturer", OleDbType.VarWChar,             lampData.Manufacturer),
                                 new OleDatabaseCommandParameter("ILCOS", OleDbType.VarWChar,                    lampData.ILCOS),
                                 new OleDatabaseCommandParameter("Voltage", OleDbType.Double,                    lampData.Voltage),
                                 new OleDatabaseCommandParameter("Socket", OleDbType.VarWChar,                   lampData.SocketType),
                                 new OleDatabaseCommandParameter("ControlGearType", OleDbType.VarWChar,          lampData.ControlGearType),
                                 new OleDatabaseCommandParameter("LastModified", OleDbType.Date,                 DateTime.Now),
                                 new OleDatabaseCommandParameter("IsAbsolutePhotometry", OleDbType.Integer,      (lampData.IsAbsolutePhotometry ? 1 : 0)),
                                 new OleDatabaseCommandParameter("Efficacy", OleDbType.Double,                   lampData.Efficacy),
                                 new OleDatabaseCommandParameter("IntegratedBallast", OleDbType.Integer,         ballast),
                                 new OleDatabaseCommandParameter("ZVEI", OleDbType.VarWChar,                     newzvei),
                                 new OleDatabaseCommandParameter("UtilityFrequency", OleDbType.VarWChar,         lampData.UtilityFrequency),
                                 new OleDatabaseCommandParameter("RequiredBallast", OleDbType.Integer,           reqBallast),
                                 new OleDatabaseCommandParameter("BeamAngle", OleDbType.Double,                  lampData.BeamAngle),
                                 new OleDatabaseCommandParameter("ColorTemp", OleDbType.VarWChar,                lampData.ColorTemperature),
                                 new OleDatabaseCommandParameter("IsHidden", OleDbType.Boolean,                  lampData.IsHidden),
                                 new OleDatabaseCommandParameter("Shape", OleDbType.Integer,                     shape),
                                 new OleDatabaseCommandParameter("Length", OleDbType.Double,                     lampData.Length),
                                 new OleDatabaseCommandParameter("Width", OleDbType.Double,                      lampData.Width),
                                 new OleDatabaseCommandParameter("Height", OleDbType.Double,                     lampData.Height),
                                 new OleDatabaseCommandParameter("EnergyLabel", OleDbType.VarWChar,              energylabel),
                                 new OleDatabaseCommandParameter("CurrentType", OleDbType.Integer,               lampData.CurrentType),
                                 new OleDatabaseCommandParameter("ID", OleDbType.Integer,                        lampData.ID)
                             };

            // Success means exactly one row changed. An ID with no matching row gives 0 and so
            // false, and the update always runs with the transaction flag set to true.
            bool ret = ExecuteDBNonQuery(SQLUpdate, parameters, true) == 1;

            #endregion
            return ret;
        }

        /// <summary>
        /// Deletes all information links.
        /// </summary>
        /// <param name="nodeID">The node ID.</param>
        /// <param name="transaction">if set to <c>true</c> [transaction].</param>
        public void DeleteAllInfoLinks(int nodeID, bool transaction)
        {
            // The nodeID is bound to the NodeID placeholder in the DELETE below.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            parameters.Add(nodeIDParam);

            const string SQL = "DELETE FROM InformationLink WHERE ParentID=[NodeID:]";
            // All InformationLink rows with this parent are removed. The affected-row count is
            // ignored, so a node without links is not treated as an error.
            ExecuteDBNonQuery(SQL, parameters, transaction);
        }


        /// <summary>
        /// Deletes all language dep. information links.
        /// </summary>
        /// <param name="nodeID">The node ID.</param>
        /// <param name="transaction">if set to <c>true</c> [transaction].</param>
        public void DeleteAllLangDepInfoLinks(int nodeID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeIDParam = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            // Same pattern as DeleteAllInfoLinks, but against the LanguageDependentInfoLink table.
            parameters.Add(nodeIDParam);

            const string SQL = "DELETE FROM LanguageDependentInfoLink WHERE ParentID=[NodeID:]";
            // The result is discarded, so zero deleted rows and many deleted rows look the same to
            // the caller.
            ExecuteDBNonQuery(SQL, parameters, transaction);
        }

        /// <summary>
        /// Returns the file content table id, if the checksum is found in databasetable
        /// </summary>
        public int CheckFileContentInDB(File file, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The lookup is by checksum only, so file must be non-null. Two files with identical
            // checksums resolve to the same FileContent row.
            OleDatabaseCommandParameter checkSumParam = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.Checksum);
            parameters.Add(checkSumParam);

            const string SQL = "SELECT ID FROM FileContent WHERE CheckSum=[CheckSum:]";
            // A checksum that appears in several rows still yields only the first row's ID, in
            // whatever order the database returns them.
            DataTable dt = ExecuteDBQuery(SQL, parameters, transaction);
            if (dt.Rows.Count > 0)
            {
                // Convert.ToInt32 copes with the provider's numeric type for ID. When no row
                // matches, the method returns -1 instead, which callers can test to decide whether
                // new content must be stored.
                return Convert.ToInt32(dt.Rows[0]["ID"]);
            }
            return -1;
        }

        /// <summary>
        /// Gets the file nodes and sortnos.
        /// </summary>
        /// <param name="parentNodeID">The parent node ID.</param>
        /// <param name="transaction">if set to <c>true</c> [transaction].</param>
        public DataTable GetFileNodesWithSortNo(int parentNodeID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parentNodeIDParam = new OleDatabaseCommandParameter ("ParentNodeID", OleDbType.Integer, parentNodeID);
            // Restricting the child node type to File keeps other kinds of child nodes under the
            // same parent out of the result.
            OleDatabaseCommandParameter nodeTypeIDParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.File);
            parameters.Add(parentNodeIDParam);
            parameters.Add(nodeTypeIDParam);

            // Joins the parent node to its NodeLink rows and then to the child node, returning one
            // row per file child with its SortNo, its node ID aliased as FileNodeID, and its
            // NodeSubTypeID. Rows are ordered by SortNo ascending.
            const string SQL = @"SELECT NodeLink.SortNo, FileNode.ID AS FileNodeID, FileNode.NodeSubTypeID
            FROM (Node AS ParentNode INNER JOIN NodeLink ON ParentNode.ID = NodeLink.ParentID)" +
            " INNER JOIN Node AS FileNode ON NodeLink.ChildID = FileNode.ID" + @"
            WHERE ParentNode.ID=[ParentNodeID:] AND FileNode.NodeTypeID=[NodeTypeID:] ORDER BY NodeLink.SortNo";

            // The table is handed to the caller without being disposed. An unknown parent or one
            // without file children gives an empty table rather than null.
            DataTable ret = ExecuteDBQuery(SQL, parameters, transaction);
            return ret;
        }

        /// <summary>
        /// Gets the file nodeIDs.
        /// </summary>
        /// <param name="parentID">The parent ID.</param>
        /// <param name="transaction">if set to <c>true</c> [transaction].</param>
        public List<int> GetFileNodeIDList(int parentID, bool transaction)
        {
            List<int> ret = new List<int>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parentNodeIDParam = new OleDatabaseCommandParameter("ParentNodeID", OleDbType.Integer, parentID);
            OleDatabaseCommandParameter fileNodeTypeIDParam = new OleDatabaseCommandParameter("FileNodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.File);
            parameters.Add(parentNodeIDParam);
            parameters.Add(fileNodeTypeIDParam);
            // This returns only the IDs of file-type children. Unlike GetFileNodesWithSortNo,
            // there is no ORDER BY, so the list order is whatever the database returns.
            const string SQL = @"SELECT Node.ID
            FROM Node INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID
            WHERE NodeLink.ParentID=[ParentNodeID:] AND Node.NodeTypeID=[FileNodeTypeID:]";

            DataTable dt = ExecuteDBQuery(SQL, parameters, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                // The unboxing cast relies on ID arriving as a boxed Int32, whereas the other
                // readers here use Convert.ToInt32.
                ret.Add((Int32)dt.Rows[i]["ID"]);
            }
            return ret;
        }
               

        /// <summary>
        /// Gets all Files and their Sortno from the parentNode
        /// This method is not making use of the fileContentcache
        /// </summary>
        /// <param name="parentNodeID">The parent node ID.</param>
        /// <param name="transaction">if set to <c>true</c> a transaction will be used.</param>
        [Obsolete("Use GetFileListWithSortNoUsingCache for improved performance")]
        public List<NumberedObject> GetFileListWithSortNo(int parentNodeID, bool transaction)
        {
            List<NumberedObject> ret = new List<NumberedObject>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter fileNodeTypeIDParam = new OleDatabaseCommandParameter("FileNodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.File);
            OleDatabaseCommandParameter fileNameTableIDParam = new OleDatabaseCommandParameter("FileNameTableID", OleDbType.Integer, (int)StructureEnums.TableNames.FileName);
            OleDatabaseCommandParameter parentNodeIDParam = new OleDatabaseCommandParameter("ParentNodeID", OleDbType.Integer, parentNodeID);
            parameters.Add(fileNodeTypeIDParam);
            parameters.Add(fileNameTableIDParam);
            parameters.Add(parentNodeIDParam);
            // Walks from the parent through NodeLink to each file node, then through Link to its
            // FileName row (ChildTableNameID restricted to FileName) and on to FileContent. The
            // BinaryContent column is included. A file node linked to two FileName rows yields two
            // entries. With no ORDER BY, the SortNo stored in each NumberedObject is the only
            // ordering information.
            const string SQL = @"SELECT FileName.ID AS FileNameID, FileName.Label, FileContent.ID AS FileContentID, FileContent.FileCategory, FileContent.BinaryContent, FileContent.CheckSum, FileNode.NodeSubTypeID, FileNode.Label AS NodeLabel, NodeLink.SortNo, FileNode.ID AS FileNodeID
            FROM (NodeLink INNER JOIN (Node AS FileNode INNER JOIN (Link INNER JOIN (FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID) ON Link.ChildID = FileName.ID) ON FileNode.ID = Link.ParentID) ON NodeLink.ChildID = FileNode.ID) INNER JOIN Node AS ParentNode ON NodeLink.ParentID = ParentNode.ID
            WHERE FileNode.NodeTypeID=[FileNodeTypeID:] AND Link.ChildTableNameID=[FileNameTableID:] AND ParentNode.ID=[ParentNodeID:]";
            DataTable dt = ExecuteDBQuery(SQL, parameters, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int sortNo = Convert.ToInt32(dt.Rows[i]["SortNo"]);
                int fileNodeID = Convert.ToInt32(dt.Rows[i]["FileNodeID"]);
                int fileNameID = Convert.ToInt32(dt.Rows[i]["FileNameID"]);
                int contentID = Convert.ToInt32(dt.Rows[i]["FileContentID"]);
                string label = (string)dt.Rows[i]["Label"];
                int fileNodeSubTypeID = Convert.ToInt32(dt.Rows[i]["NodeSubTypeID"]);
                int category;
                // FileCategory falls back to 0 whenever conversion throws, for example when the
                // column holds DBNull, because Convert.ToInt32 rejects DBNull.
                try
                {
                    category = Convert.ToInt32(dt.Rows[i]["FileCategory"]);
                }
                catch
                {
                    category = 0;
                }
                // The direct casts for BinaryContent and CheckSum need non-null column values,
                // since a DBNull here throws instead of defaulting.
                byte[] cont = (byte[])dt.Rows[i]["BinaryContent"];
                string checkSum = (string)dt.Rows[i]["CheckSum"];
                File file = new File();
                file.FileNameID = fileNameID;
                file.FileContentID = contentID;
                file.FileName = label;
                file.FileCategory = category;
                file.BinaryContent = cont;
                file.Checksum = checkSum;
                file.ID = fileNodeID;
                // NodeType is set from the enum rather than read from the row, which is consistent
                // because the WHERE clause already filtered on the file node type.
                file.NodeType = (int)StructureEnums.NodeTypes.File;
                file.NodeSubType = fileNodeSubTypeID;
                // Each row triggers two more queries, one for the information list and one for the
                // language-dependent list with 0 as the second argument. A parent with ten files
                // therefore costs one list query plus twenty follow-up queries.
                file.Infos = GetInformationList(file.ID, transaction);
                file.LangDepInfos = GetLanguageDependentInformationList(file.ID, 0, transaction);
                // Each file is wrapped together with its SortNo, so callers can order or renumber
                // the files without another query.
                NumberedObject no = new NumberedObject();
                no.SortNo = sortNo;
                no.Content = file;
                ret.Add(no);
            }
            return ret;
        }

        /// <summary>
        /// Gets all files with their sortno from the parentnode
        /// The contents will be cached to the filecache if not already available.
        /// </summary>
        /// <param name="parentNodeID">The parent node ID.</param>
        /// <param name="transaction">if set to <c>true</c> a transaction will be used.</param>
        public List<NumberedObject> GetFileListWithSortNoUsingCache(int parentNodeID, bool transaction)
        {
            //search in database
            List<NumberedObject> ret;
            // With the cache active, files are loaded without bytes and then filled from the
            // cache. Otherwise the obsolete reader loads every file's bytes straight from the
            // database.
            if (!_deactivateFileCache)
            {
                ret = GetIncompleteFileListWithSortNo(parentNodeID, transaction);

                for (int i = 0; i < ret.Count; i++)
                {
                    // The cache is keyed by checksum, so files with identical content are fetched
                    // from the database only once. For example, three files where two share a
                    // checksum cost at most two GetFileContent calls when the cache starts empty.
                    if (_fileContentCache.ContainsKey(((File)ret[i].Content).Checksum))
                        ((File)ret[i].Content).BinaryContent = _fileContentCache.GetItem(((File)ret[i].Content).Checksum);
                    else
                    {
                        ((File)ret[i].Content).BinaryContent = GetFileContent(((File)ret[i].Content).Checksum, transaction);
                        // On a miss, the bytes loaded for this checksum are stored so that later
                        // lookups for the same checksum, in this loop or in later calls, are
                        // served from the cache.
                        _fileContentCache.Add(((File)ret[i].Content).Checksum, ((File)ret[i].Content).BinaryContent);
                    }
                }
            }
            else ret = GetFileListWithSortNo(parentNodeID, transaction);
            // Both branches return the same shape of list: NumberedObjects holding File instances
            // with BinaryContent filled in.
            return ret;
        }

        /// <summary>
        /// Gets all Files with their sortno from the parentnode without BinaryContent
        /// </summary>
        /// <param name="parentNodeID">The parent node ID.</param>
        /// <param name="transaction">if set to <c>true</c> a transaction will be used.</param>
        public List<NumberedObject> GetIncompleteFileListWithSortNo(int parentNodeID, bool transaction)
        {
            List<NumberedObject> ret = new List<NumberedObject>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter fileNodeTypeIDParam = new OleDatabaseCommandParameter("FileNodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.File);
            OleDatabaseCommandParameter fileNameTableIDParam = new OleDatabaseCommandParameter("FileNameTableID", OleDbType.Integer, (int)StructureEnums.TableNames.FileName);
            OleDatabaseCommandParameter parentNodeIDParam = new OleDatabaseCommandParameter("ParentNodeID", OleDbType.Integer, parentNodeID);
            parameters.Add(fileNodeTypeIDParam);
            parameters.Add(fileNameTableIDParam);
            parameters.Add(parentNodeIDParam);
            // This is the same join as GetFileListWithSortNo without the BinaryContent column, so
            // large blobs are not transferred when only metadata is needed.
            const string SQL = @"SELECT FileName.ID AS FileNameID, FileName.Label, FileContent.ID AS FileContentID, FileContent.FileCategory, FileContent.CheckSum, FileNode.NodeSubTypeID, FileNode.Label AS NodeLabel, NodeLink.SortNo, FileNode.ID AS FileNodeID
            FROM (NodeLink INNER JOIN (Node AS FileNode INNER JOIN (Link INNER JOIN (FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID) ON Link.ChildID = FileName.ID) ON FileNode.ID = Link.ParentID) ON NodeLink.ChildID = FileNode.ID) INNER JOIN Node AS ParentNode ON NodeLink.ParentID = ParentNode.ID
            WHERE FileNode.NodeTypeID=[FileNodeTypeID:] AND Link.ChildTableNameID=[FileNameTableID:] AND ParentNode.ID=[ParentNodeID:]";
            DataTable dt = ExecuteDBQuery(SQL, parameters, transaction);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int sortNo = Convert.ToInt32(dt.Rows[i]["SortNo"]);
                int fileNodeID = Convert.ToInt32(dt.Rows[i]["FileNodeID"]);
                int fileNameID = Convert.ToInt32(dt.Rows[i]["FileNameID"]);
                int contentID = Convert.ToInt32(dt.Rows[i]["FileContentID"]);
                string label = (string)dt.Rows[i]["Label"];
                int fileNodeSubTypeID = Convert.ToInt32(dt.Rows[i]["NodeSubTypeID"]);
                int category;
                try
                {
                    category = Convert.ToInt32(dt.Rows[i]["FileCategory"]);
                }
                catch
                {
                    // As in the other readers, a FileCategory that cannot be converted becomes 0.
                    category = 0;
                }
                string checkSum = (string)dt.Rows[i]["CheckSum"];
                File file = new File();
                file.FileNameID = fileNameID;
                file.FileContentID = contentID;
                file.FileName = label;
                file.FileCategory = category;
                // A null BinaryContent marks content that still has to be supplied, which
                // GetFileListWithSortNoUsingCache does by checksum.
                file.BinaryContent = null;
                file.Checksum = checkSum;
                file.ID = fileNodeID;
                file.NodeType = (int)StructureEnums.NodeTypes.File;
                file.NodeSubType = fileNodeSubTypeID;
                // Information and language-dependent information are still loaded per file, so the
                // saving covers only the blob transfer and not the number of queries.
                file.Infos = GetInformationList(file.ID, transaction);
                file.LangDepInfos = GetLanguageDependentInformationList(file.ID, 0, transaction);
                NumberedObject no = new NumberedObject();
                no.SortNo = sortNo;
                no.Content = file;
                ret.Add(no);
            }
            return ret;
        }

        /// <summary>
        /// Gets the file with the selected node ID.
        /// This method does not make use of the filecache and has been replaced by GetFile(fileNodeID, true, transaction) for improved performance.
        /// </summary>
        /// <param name="fileNodeID">The file node ID.</param>
        /// <param name="transaction">if set to <c>true</c> [transaction].</param>
        [Obsolete("Use GetFile(fileNodeID, true, transaction) for improved performance")]
        public File GetFile(int fileNodeID, bool transaction)
        {
            File ret = null;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter fileNameTableIDParam = new OleDatabaseCommandParameter("FileNameTableID", OleDbType.Integer, (int)StructureEnums.TableNames.FileName);
            OleDatabaseCommandParameter fileNodeIDParam = new OleDatabaseCommandParameter("FileNodeID", OleDbType.Integer, fileNodeID);
            OleDatabaseCommandParameter nodeTypeIDParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.File);
            parameters.Add(fileNameTableIDParam);
            parameters.Add(fileNodeIDParam);
            parameters.Add(nodeTypeIDParam);

            // Joins Link to the node with the given ID and file type, and the FileName row to its
            // FileContent row, including the bytes. Only the first row is used even if the node
            // has several FileName links.
            const string SQL = @"SELECT FileName.ID AS FileNameID, FileName.[Label], FileContent.ID AS FileContentID, Node.NodeSubTypeID, Node.[Label] AS NodeLabel, FileContent.FileCategory, FileContent.BinaryContent, FileContent.CheckSum
            FROM (Link INNER JOIN Node ON Link.ParentID = Node.ID) INNER JOIN (FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID) ON Link.ChildID = FileName.ID
            WHERE Link.ChildTableNameID=[FileNameTableID:] AND Node.ID=[FileNodeID:] AND Node.NodeTypeID=[NodeTypeID:]";

            DataTable dt = ExecuteDBQuery(SQL, parameters, transaction);
            // No matching row leaves ret null, so an unknown ID or a node of another type returns
            // null rather than throwing.
            if (dt.Rows.Count > 0)
            {
                int fileNameID = Convert.ToInt32(dt.Rows[0]["FileNameID"]);
                int contentID = Convert.ToInt32(dt.Rows[0]["FileContentID"]);
                string label = (string)dt.Rows[0]["Label"];
                int subTypeID = Convert.ToInt32(dt.Rows[0]["NodeSubTypeID"]);
                int category;
                try
                {
                    category = Convert.ToInt32(dt.Rows[0]["FileCategory"]);
                }
                catch
                {
                    category = 0;
                }
                // Bytes and checksum are cast directly, so a DBNull in either column throws.
                byte[] cont = (byte[])dt.Rows[0]["BinaryContent"];
                string checkSum = (string)dt.Rows[0]["CheckSum"];
                ret = new File();
                ret.FileNameID = fileNameID;
                ret.FileContentID = contentID;
                ret.FileName = label;
                ret.FileCategory = category;
                ret.BinaryContent = cont;
                ret.Checksum = checkSum;
                ret.ID = fileNodeID;
                ret.NodeType = (int)StructureEnums.NodeTypes.File;
                ret.NodeSubType = subTypeID;
                // Only the information list is loaded here. LangDepInfos is not set by this
                // method, unlike the list readers above.
                ret.Infos = GetInformationList(fileNodeID, transaction);
            }
            return ret;
        }

        /// <summary>
        /// Gets the file with the selected node ID.
        /// The filecontent will be cached if not already exists.
        /// </summary>
        public File GetFile(int fileNodeID, bool usingCache, bool transaction)
        {
            // With usingCache false, this overload behaves exactly like the obsolete two-argument
            // GetFile.
            if (usingCache)
            {
                File ret;
                if (!_deactivateFileCache)
                {
                    // Metadata is loaded first so the checksum is known before deciding where the
                    // bytes come from.
                    ret = GetFileWithoutContent(fileNodeID, transaction);
                    // A missing node returns null without touching the cache.
                    if (ret != null)
                    {
                        // A checksum found in the cache supplies the bytes without a database
                        // read.
                        if (_fileContentCache.ContainsKey(ret.Checksum))
                            ret.BinaryContent = _fileContentCache.GetItem(ret.Checksum);
                        else
                        {
                            // On a miss the bytes are read by checksum and cached, so another file
                            // node sharing this content is served from the cache next time.
                            ret.BinaryContent = GetFileContent(ret.Checksum, transaction);
                            _fileContentCache.Add(ret.Checksum, ret.BinaryContent);
                        }
                    }
                }
                else ret = GetFile(fileNodeID, transaction);

                return ret;
            }
            return GetFile(fileNodeID, transaction);
        }

        /// <summary>
        /// Gets the file with the selected node ID.
        /// The content will not be set.
        /// </summary>
        public File GetFileWithoutContent(int fileNodeID, bool transaction)
        {
            File ret = null;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter fileNameTableIDParam = new OleDatabaseCommandParameter("FileNameTableID", OleDbType.Integer, (int)StructureEnums.TableNames.FileName);
            OleDatabaseCommandParameter fileNodeIDParam = new OleDatabaseCommandParameter("FileNodeID", OleDbType.Integer, fileNodeID);
            OleDatabaseCommandParameter nodeTypeIDParam = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.File);
            parameters.Add(fileNameTableIDParam);
            parameters.Add(fileNodeIDParam);
            parameters.Add(nodeTypeIDParam);

            // This is the same query as the obsolete GetFile without BinaryContent. The result is
            // null when no file node with this ID exists.
            const string SQL = @"SELECT FileName.ID AS FileNameID, FileName.[Label], FileContent.ID AS FileContentID, Node.NodeSubTypeID, Node.[Label] AS NodeLabel, FileContent.FileCategory, FileContent.CheckSum
            FROM (Link INNER JOIN Node ON Link.ParentID = Node.ID) INNER JOIN (FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID) ON Link.ChildID = FileName.ID
            WHERE Link.ChildTableNameID=[FileNameTableID:] AND Node.ID=[FileNodeID:] AND Node.NodeTypeID=[NodeTypeID:]";

            DataTable dt = ExecuteDBQuery(SQL, parameters, transaction);
            if (dt.Rows.Count > 0)
            {
                int fileNameID = Convert.ToInt32(dt.Rows[0]["FileNameID"]);
                int contentID = Convert.ToInt32(dt.Rows[0]["FileContentID"]);
                string label = (string)dt.Rows[0]["Label"];
                int subTypeID = Convert.ToInt32(dt.Rows[0]["NodeSubTypeID"]);
                int category;
                try
                {
                    category = Convert.ToInt32(dt.Rows[0]["FileCategory"]);
                }
                catch
                {
                    // A FileCategory that cannot be converted falls back to 0 here too.
                    category = 0;
                }
                string checkSum = (string)dt.Rows[0]["CheckSum"];
                ret = new File();
                ret.FileNameID = fileNameID;
                ret.FileContentID = contentID;
                ret.FileName = label;
                ret.FileCategory = category;
                // BinaryContent stays null, and the cache-aware GetFile fills it from the
                // checksum.
                ret.BinaryContent = null;
                ret.Checksum = checkSum;
                ret.ID = fileNodeID;
                ret.NodeType = (int)StructureEnums.NodeTypes.File;
                ret.NodeSubType = subTypeID;
                // As with the obsolete GetFile, only the information list is filled and
                // LangDepInfos is left unset.
                ret.Infos = GetInformationList(fileNodeID, transaction);
            }
            return ret;
        }

        /// <summary>
        /// Gets a new File deduced from the current File
        /// </summary>
        /// <param name="fileNameID">FileName ID of the current file</param>
        /// <param name="nodeSubType">SubTyde of the new File</param>
        /// <param name="transaction">if set to <c>true</c> a transaction will be used.</param>
        /// <returns>new File</returns>
        public File GetNewFileNodeByFileNameID(int fileNameID, StructureEnums.NodeSubTypes nodeSubType, bool transaction)
        {
            File ret = null;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter fileNameIDParam = new OleDatabaseCommandParameter("FileNameID:", OleDbType.Integer, fileNameID);
            parameters.Add(fileNameIDParam);

            // Looks up content through the FileName ID alone, with no node involved, so the result
            // describes existing file data that can be attached to a new node.
            const string SQL = @"SELECT FileName.ID AS FileNameID, FileName.[Label], FileContent.ID AS FileContentID, FileContent.FileCategory, FileContent.BinaryContent, FileContent.CheckSum
            FROM FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID
            WHERE FileName.ID = [FileNameID:]";

            DataTable dt = ExecuteDBQuery(SQL, parameters, transaction);
            // An unknown FileName ID gives no row, and the method returns null.
            if (dt.Rows.Count > 0)
            {
                int _fileNameID = Convert.ToInt32(dt.Rows[0]["FileNameID"]);
                int contentID = Convert.ToInt32(dt.Rows[0]["FileContentID"]);
                string label = (string)dt.Rows[0]["Label"];
                int category;
                try
                {
                    category = Convert.ToInt32(dt.Rows[0]["FileCategory"]);
                }
                catch
                {
                    category = 0;
                }
                // The bytes come straight from the query, not from the file cache.
                byte[] cont = (byte[])dt.Rows[0]["BinaryContent"];
                string checkSum = (string)dt.Rows[0]["CheckSum"];
                ret = new File();
                ret.FileNameID = _fileNameID;
                ret.FileContentID = contentID;
                ret.FileName = label;
                ret.FileCategory = category;
                ret.BinaryContent = cont;
                ret.Checksum = checkSum;
                // The ID is set to -1, the same value UpdateLampData leaves on an object with no
                // stored record, so the returned File is not tied to any existing node. It reuses
                // the existing FileName and FileContent IDs.
                ret.ID = -1;
                ret.NodeType = (int)StructureEnums.NodeTypes.File;
                // The subtype comes from the argument rather than from the database. No
                // information lists are loaded, so a File built here carries none.
                ret.NodeSubType = (int)nodeSubType;
            }
            return ret;
        }
    }
}
