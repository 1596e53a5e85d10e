/*
 * Reads and writes files, log entries and templates through the DBA's OLE DB query helpers.
 * Reading files takes one of three paths, chosen by instance flags: a full query that returns the
 * binary content, a query that returns only metadata, or a metadata query whose content is then
 * filled from a cache keyed by checksum, with the database as fallback. SaveFile also adds to that
 * cache and avoids storing data twice: all files with the same checksum share one FileContent row,
 * and all nodes with the same label and content share one FileName row. Templates and existing
 * files are updated by deleting their outgoing links and writing them again from the in-memory
 * object. The logging method appends one row and throws unless exactly one row was inserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Dial.Data.OleDatabases;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// This class performs all Database-actions in the CSTool. 
    /// </summary>
    public partial class DBA
    {
        #region FILE METHODS
        /// <summary>
        /// Returned die gesamte Dateiliste.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Use GetFileListUsingCache for improved performance")]
        public List<File> GetFileList(int nodeID, bool transaction)
        {
            // When the instance is set up only for building a search table, content bytes are not
            // loaded here, so callers get File objects whose BinaryContent is never assigned by
            // this path.
            if (_forSearchTableBuilderOnly)
            {
                return GetFileListWithoutContent(nodeID, transaction);
            }

            // When caching is enabled and not switched off, content comes from the checksum cache
            // instead of this query. GetFileListUsingCache calls back into this method when the
            // cache is deactivated, and that call cannot loop, because this branch then does not
            // match.
            if (_useFileContentCache && !_deactivateFileCache)
            {
                return GetFileListUsingCache(nodeID, transaction);
            }

            List<File> fileList = new List<File>();
            
            //Datensätze in der Node suchen, welche auch in der FileName Tabelle existieren.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // The three named parameters fill the [Name:] placeholders in the query below: the
            // table id that marks Link rows pointing at FileName, the parent node, and the FILE
            // node type.
            OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("FileNameTableID", OleDbType.Integer, (int)TableNames.FileName);
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("TopNodeID", OleDbType.Integer, nodeID);
            OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)NodeTypes.FILE);
            commandParameterCollection.Add(param1);
            commandParameterCollection.Add(param2);
            commandParameterCollection.Add(param3);
            // The joins go from TopNode through NodeLink to the file Node, then through Link to
            // FileName and on to FileContent. The result is one row per FILE node linked directly
            // under nodeID whose Link child is a FileName. Every join is inner, so a file node
            // without its FileName or FileContent row is left out rather than returned with empty
            // columns.
            DataTable fromLinkTable = ExecuteDBQuery(
                             "SELECT FileName.ID AS FileNameID, FileName.Label, FileContent.ID AS FileContentID, Node.NodeSubTypeID, Node.Label AS NodeLabel, FileContent.FileCategory, FileContent.BinaryContent, FileContent.CheckSum, Node.ID AS FileNodeID\r\n" +
                             "            FROM (NodeLink INNER JOIN Node AS TopNode ON NodeLink.ParentID = TopNode.ID) INNER JOIN ((Link INNER JOIN Node ON Link.ParentID = Node.ID) INNER JOIN (FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID) ON Link.ChildID = FileName.ID) ON NodeLink.ChildID = Node.ID\r\n" +
                             "            WHERE Link.ChildTableNameID=[FileNameTableID:] AND TopNode.ID=[TopNodeID:] AND Node.NodeTypeID=[NodeTypeID:]",
                             commandParameterCollection, transaction);

            for (int i = 0; i < fromLinkTable.Rows.Count; i++)
            {
                // Columns are read by their SQL aliases (FileNodeID, FileNameID, FileContentID),
                // so renaming an alias in the query requires changing these lookups too.
                int nodeId = Convert.ToInt32(fromLinkTable.Rows[i]["FileNodeID"]);
                int fileNameId = Convert.ToInt32(fromLinkTable.Rows[i]["FileNameID"]);
                int fileContentId = Convert.ToInt32(fromLinkTable.Rows[i]["FileContentID"]);
                string fileName = ((string)fromLinkTable.Rows[i]["Label"]);
                int nodesubtypeId = Convert.ToInt32(fromLinkTable.Rows[i]["NodeSubTypeID"]);
                // FileCategory may be null or not numeric. Convert.ToInt32 then throws, for
                // example on DBNull, and the category falls back to 0, so one bad row does not
                // stop the whole list from loading.
                int filecategory;
                try
                {
                    filecategory = Convert.ToInt32(fromLinkTable.Rows[i]["FileCategory"]);
                }
                catch
                {
                    filecategory = 0;
                }
                
                // These direct casts expect BinaryContent and CheckSum to be non-null in every
                // row; a DBNull value makes the cast throw InvalidCastException.
                byte[] content = (byte[])fromLinkTable.Rows[i]["BinaryContent"];
                string checksum = ((string)fromLinkTable.Rows[i]["CheckSum"]);
                File file = new File();

                // The File's ID is the node id, not the FileName or FileContent id. Those two are
                // kept in their own properties so that a later save can find and reuse the shared
                // rows.
                file.ID = nodeId;
                file.FileNameID = fileNameId;
                file.FileContentID = fileContentId;
                file.FileName = fileName;
                file.FileCategory = filecategory;
                file.BinaryContent = content;
                file.Checksum = checksum;

                file.ID = nodeId;
                file.NodeType = (int)NodeTypes.FILE; // always FILE
                // Each row triggers two more queries for its parameter lists, so loading N files
                // costs 1 + 2N database calls, all with the same transaction flag.
                file.NodeSubType = nodesubtypeId;
                
                //Kommunikationsgerätparameterliste der Datei zuweisen.
                file.Infos = GetInformationList(nodeId, transaction);
                
                //Sprachenabhängige Kommunikationsgerätparameterliste der Datei zuweisen.
                file.LangDepInfos = GetLanguageDependentInformationList(nodeId, 0, transaction);

                //Datei der Dateiliste hinzufügen.
                fileList.Add(file);
            }
            // Returns an empty list, not null, when the node has no matching files.
            return fileList;
        }

        /// <summary>
        /// Builds the list from the metadata-only query, then fills each file's BinaryContent by
        /// checksum. A cache hit needs no database access; a miss reads the bytes with
        /// GetFileContent and stores them for later calls. For example, ten files that share one
        /// checksum cost one content read when the cache is empty, and none once that checksum is
        /// cached.
        /// </summary>
        private List<File> GetFileListUsingCache(int nodeID, bool transaction)
        {
            if (!_deactivateFileCache)
            {
                List<File> fileList = this.GetFileListWithoutContent(nodeID, transaction);

                for (int i = 0; i < fileList.Count; i++)
                {
                    // Checking ContainsKey before GetItem means a checksum seen in this call or an
                    // earlier one is never read from the database again.
                    if (_fileContentCache.ContainsKey(fileList[i].Checksum))
                    {
                        fileList[i].BinaryContent = _fileContentCache.GetItem(fileList[i].Checksum);
                    }
                    else
                    {
                        // Content is fetched by checksum, not by FileContentID, which matches the
                        // cache key, so the bytes stored here are the ones later hits return.
                        byte[] content = GetFileContent(fileList[i].Checksum, transaction);
                        _fileContentCache.Add(fileList[i].Checksum, content);
                        fileList[i].BinaryContent = content;
                    }
                }

                return fileList;
            }
            else
            {
                // With the cache switched off, the full query in GetFileList is used. That method
                // checks the same flag and returns its own direct result instead of coming back
                // here.
                return this.GetFileList(nodeID, transaction);
            }
        }

        /// <summary>
        /// Same query and row mapping as GetFileList without the BinaryContent column, so only
        /// metadata, the checksum and the two parameter lists are loaded. GetFileListUsingCache
        /// later uses the checksum to fetch the bytes.
        /// </summary>
        private List<File> GetFileListWithoutContent(int nodeID, bool transaction)
        {
            List<File> fileList = new List<File>();

            //Datensätze in der Node suchen, welche auch in der FileName Tabelle existieren.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("FileNameTableID", OleDbType.Integer, (int)TableNames.FileName);
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("TopNodeID", OleDbType.Integer, nodeID);
            OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)NodeTypes.FILE);
            commandParameterCollection.Add(param1);
            commandParameterCollection.Add(param2);
            commandParameterCollection.Add(param3);
            // The join path and filters match the full query exactly, so both methods return the
            // same set of file nodes for a given nodeID.
            DataTable fromLinkTable = ExecuteDBQuery(
                             "SELECT FileName.ID AS FileNameID, FileName.Label, FileContent.ID AS FileContentID, Node.NodeSubTypeID, Node.Label AS NodeLabel, FileContent.FileCategory, FileContent.CheckSum, Node.ID AS FileNodeID\r\n" +
                             "            FROM (NodeLink INNER JOIN Node AS TopNode ON NodeLink.ParentID = TopNode.ID) INNER JOIN ((Link INNER JOIN Node ON Link.ParentID = Node.ID) INNER JOIN (FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID) ON Link.ChildID = FileName.ID) ON NodeLink.ChildID = Node.ID\r\n" +
                             "            WHERE Link.ChildTableNameID=[FileNameTableID:] AND TopNode.ID=[TopNodeID:] AND Node.NodeTypeID=[NodeTypeID:]",
                             commandParameterCollection, transaction);

            for (int i = 0; i < fromLinkTable.Rows.Count; i++)
            {
                int nodeId = Convert.ToInt32(fromLinkTable.Rows[i]["FileNodeID"]);
                int fileNameId = Convert.ToInt32(fromLinkTable.Rows[i]["FileNameID"]);
                int fileContentId = Convert.ToInt32(fromLinkTable.Rows[i]["FileContentID"]);
                string fileName = ((string)fromLinkTable.Rows[i]["Label"]);
                int nodesubtypeId = Convert.ToInt32(fromLinkTable.Rows[i]["NodeSubTypeID"]);
                int filecategory;
                try
                {
                    filecategory = Convert.ToInt32(fromLinkTable.Rows[i]["FileCategory"]);
                }
                catch
                {
                    filecategory = 0;
                }
            
                // The checksum is cast directly, so it must be non-null; it becomes the cache key
                // in GetFileListUsingCache.
                string checksum = ((string)fromLinkTable.Rows[i]["CheckSum"]);
                File file = new File();

                file.ID = nodeId;
                file.FileNameID = fileNameId;
                file.FileContentID = fileContentId;
                file.FileName = fileName;
                file.FileCategory = filecategory;
                file.Checksum = checksum;

                file.ID = nodeId;
                file.NodeType = (int)NodeTypes.FILE; // always FILE
                file.NodeSubType = nodesubtypeId;

                //Communication device parameter list is assinged to file.
                file.Infos = GetInformationList(nodeId, transaction);
                
                //Language dependent communication device parameter list is assinged to file.
                file.LangDepInfos = GetLanguageDependentInformationList(nodeId, 0, transaction);

                //Adding file to file list.
                fileList.Add(file);
            }
            return fileList;
        }

        /// <summary>
        /// Lists every stored file name with its content row and adds a computed Used column: the
        /// number of Link rows whose child is that FileName ID. Rows are sorted by file category,
        /// then by label.
        /// </summary>
        public DataTable GetFileTable(bool transaction)
        {
            // Grouping by the name and content columns, with First(CheckSum) as the aggregate,
            // gives one row per FileName; First is the Access SQL aggregate that takes one value
            // from each group.
            string queryString = @"SELECT FileName.ID AS FileNameID, FileName.Label, FileContent.ID AS FileContentID, FileContent.FileCategory, First(FileContent.CheckSum) AS CheckSum
                                FROM FileContent INNER JOIN FileName ON FileContent.ID = FileName.FileContentID
                                GROUP BY FileName.ID, FileName.Label, FileContent.ID, FileContent.FileCategory
                                ORDER BY FileContent.FileCategory, FileName.Label;
                                ";
            // This query has no placeholders, so an empty parameter collection is passed.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            DataTable fileTable = ExecuteDBQuery(queryString, commandParameterCollection, transaction);

            // Counts links per child id. HAVING keeps only links whose child table is FileName, so
            // ids that belong to other tables never match in the loop below.
            queryString = @"SELECT Link.ChildID, Count(Link.ChildID) AS Used FROM Link
            GROUP BY Link.ChildID, Link.ChildTableNameID
            HAVING Link.ChildTableNameID=[FileNameTableID:]";
            commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("FileNameTableID", OleDbType.Integer, (int)TableNames.FileName);
            commandParameterCollection.Add(param1);
            DataTable tempTable = ExecuteDBQuery(queryString, commandParameterCollection, transaction);

            // The Used column is added to the returned table after the query, so it exists only in
            // memory and is never written back.
            fileTable.Columns.Add("Used", Type.GetType("System.Int32"));
            // For each file row, the inner loop looks for its FileNameID among the count rows and
            // stops at the first match. For example, if FileName 7 is the child of three Link
            // rows, the count row reads ChildID 7 and Used 3, and the file row gets Used = 3. A
            // name with no links gets 0. The work grows with the number of files times the number
            // of count rows.
            for(int i=0; i < fileTable.Rows.Count; i++)
            {
                bool isFound = false;
                for (int j = 0; j < tempTable.Rows.Count; j++)
                {
                    // Both ids are converted to UInt32 before comparing, so the check compares
                    // values even if the two queries return different numeric column types.
                    if (Convert.ToUInt32(tempTable.Rows[j]["ChildID"]) == Convert.ToUInt32(fileTable.Rows[i]["FileNameID"]))
                    {
                        fileTable.Rows[i]["Used"] = Convert.ToUInt32(tempTable.Rows[j]["Used"]);
                        isFound = true;
                        break;
                    }
                }
                if(!isFound)
                {
                    fileTable.Rows[i]["Used"] = 0;
                }
            }
           
            return fileTable;
        }

        /// <summary>
        /// Returns the distinct nodes that link to the given language-dependent info through
        /// LanguageDependentInfoLink, with their type and subtype; an unknown id gives an empty
        /// table.
        /// </summary>
        public DataTable GetLangDepInfoTopNodes(Int32 langDepInfoID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("LangDepInfoID", OleDbType.Integer, langDepInfoID);
            commandParameterCollection.Add(param);
            DataTable topNodesTable = ExecuteDBQuery(
               "SELECT DISTINCT Node.ID, Node.NodeTypeID, Node.NodeSubTypeID\r\n" +
               "            FROM LanguageDependentInfo INNER JOIN (LanguageDependentInfoLink INNER JOIN Node ON LanguageDependentInfoLink.ParentID = Node.ID) ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID\r\n" +
               "            WHERE LanguageDependentInfo.ID=[LangDepInfoID:]",
               commandParameterCollection, transaction);

            return topNodesTable;
        }

        /// <summary>
        /// Collects the IDs of the MountingTypeMapping rows that refer to the given
        /// language-dependent info, and returns an empty list when there are none.
        /// </summary>
        public List<int> GetMountingTypeIDs(Int32 langDepInfoID, bool transaction)
        {
            List<int> mtList = new List<int>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("LDIID", OleDbType.Integer, langDepInfoID);
            commandParameterCollection.Add(param);
            DataTable mtList_Table = ExecuteDBQuery(
               "SELECT MountingTypeMapping.ID\r\n" +
               "            FROM MountingTypeMapping\r\n" +
               "            WHERE MountingTypeMapping.LanguageDependentInfoID=[LDIID:]",
               commandParameterCollection, transaction);

            foreach (DataRow dr in mtList_Table.Rows)
            {
                // Casts ID straight to int, which requires the provider to return the column as
                // Int32; any other numeric type throws InvalidCastException.
                mtList.Add((int)dr["ID"]);
            }
            
            return mtList;
        }

        /// <summary>
        /// Same query as the overload above, with an extra filter on the link row's SortNo, so only
        /// nodes that link the info at that position are returned.
        /// </summary>
        public DataTable GetLangDepInfoTopNodes(Int32 langDepInfoID, Int32 sortNo, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("LangDepInfoID", OleDbType.Integer, langDepInfoID);
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("SortNo", OleDbType.Integer, sortNo);
            commandParameterCollection.Add(param);
            commandParameterCollection.Add(param2);
            DataTable topNodesTable = ExecuteDBQuery(
               "SELECT DISTINCT Node.ID, Node.NodeTypeID, Node.NodeSubTypeID\r\n" +
               "            FROM LanguageDependentInfo INNER JOIN (LanguageDependentInfoLink INNER JOIN Node ON LanguageDependentInfoLink.ParentID = Node.ID) ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID\r\n" +
               "            WHERE LanguageDependentInfo.ID=[LangDepInfoID:] AND LanguageDependentInfoLink.SortNo=[SortNo:]",
               commandParameterCollection, transaction);

            return topNodesTable;
        }

        /// <summary>
        /// Looks up a FileName row that matches both the label and the content id, and returns the
        /// first match or -1. A name is reused only together with the same content: "a.txt" stored
        /// with content 5 and again with content 9 gives two separate FileName rows. SaveFile
        /// treats -1 as the signal to insert a new row.
        /// </summary>
        public int GetFileNameID(string fileName, int fileContentID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("FileName", OleDbType.VarWChar, fileName);
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
            commandParameterCollection.Add(param1);
            commandParameterCollection.Add(param2);
            DataTable checkIDTable = ExecuteDBQuery(
               "SELECT FileName.ID AS FileNameID\r\n" +
               "            FROM FileName INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID\r\n" +
               "            WHERE (((FileName.Label)=[FileName:]) AND ((FileContent.ID)=[FileContentID:]))",
               commandParameterCollection, transaction);

            // Only the first matching row is used; if several rows match, which one comes first
            // depends on the unordered query result.
            if (checkIDTable.Rows.Count > 0)
            {
                return Convert.ToInt32(checkIDTable.Rows[0]["FileNameID"]);
            }
            else
            {
                return -1;
            }

        }
        #endregion

        #region LOGGING METHODS
        /// <summary>
        /// Appends one row to _Logging, stamped with the local clock time (DateTime.Now), with the
        /// event stored as its integer value.
        /// </summary>
        public void AddLoggingInformation(LoggingEvent logEvent, string toolVersion, string manufacturer, string description, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("TimeStamp", OleDbType.Date, DateTime.Now);
            OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("Action", OleDbType.Integer, (int)logEvent);
            OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("ToolVersion", OleDbType.VarWChar, toolVersion);
            OleDatabaseCommandParameter param4 = new OleDatabaseCommandParameter("Manufacturer", OleDbType.VarWChar, manufacturer);
            OleDatabaseCommandParameter param5 = new OleDatabaseCommandParameter("Description", OleDbType.VarWChar, description);
            commandParameterCollection.Add(param1);
            commandParameterCollection.Add(param2);
            commandParameterCollection.Add(param3);
            commandParameterCollection.Add(param4);
            commandParameterCollection.Add(param5);

            // Executes Query
            int affectedRows = ExecuteDBNonQuery("INSERT INTO _Logging ([TimeStamp], [Action], [ToolVersion], [Manufacturer], [Description]) VALUES ([TimeStamp:], [Action:], [ToolVersion:], [Manufacturer:], [Description:])", commandParameterCollection, transaction);

            // Any affected-row count other than one throws a general Exception with a fixed
            // message.
            if (affectedRows != 1)
            {
                throw new Exception("Adding log entry failed");
            }
        }
        #endregion

        #region TEMPLATE METHODS
        /// <summary>
        /// Creates or updates a template node and returns its node id. An ID of -1 marks a new
        /// template: a node is created, its information lists are saved, its subnodes are linked,
        /// and the node is linked under the preset template collection. For an existing template,
        /// its info, language-dependent and node links are deleted and then rebuilt from the
        /// object, so any link the object no longer holds is gone afterwards.
        /// </summary>
        public int SaveTemplate(Template template, bool transaction)
        {
            if (template.ID == -1)
            {
                // A subtype of 0 counts as unset and becomes CP_TEMPLATE before the node is
                // created; the update path never changes the subtype.
                if (template.NodeSubType == 0)
                {
                    template.NodeSubType = (int)NodeSubTypes.CP_TEMPLATE;
                }
                // The new id is written back into the template first, because the subnode and
                // collection links below use template.ID as their parent.
                template.ID = CreateNewNode((int)NodeTypes.TEMPLATE, template.NodeSubType, String.Empty, transaction);

                SaveInformationList(template, transaction);

                SaveLangDepInfoList(template, transaction);

                foreach (Node subnode in template.SubNodes)
                {
                    // Each link is checked before it is created, so a subnode that is already
                    // linked, or listed twice, does not get a second Link row.
                    if (!CheckLinkInDB(template.ID, TableNames.NODE, subnode.Id, TableNames.NODE, transaction))
                    {
                        CreateLink(template.ID, TableNames.NODE, subnode.Id, TableNames.NODE);
                    }
                }

                // Only the create path links the template to the preset TEMPLATECOLLECTION node;
                // the update path does not touch that link here.
                if (!CheckLinkInDB((int)PresetNodeIDs.TEMPLATECOLLECTION, TableNames.NODE, template.ID, TableNames.NODE, transaction))
                {
                    CreateLink((int)PresetNodeIDs.TEMPLATECOLLECTION, TableNames.NODE, template.ID, TableNames.NODE);
                }
            }
            else
            {
                // All three link sets are removed before saving again, so the saves below rebuild
                // the links from exactly what the template object currently holds.
                DeleteAllInfoLinks(template.ID, transaction);
                DeleteAllLangDepInfoLinks(template.ID, transaction);
                DeleteAllNodeLinks(template.ID, transaction);

                SaveInformationList(template, transaction);

                SaveLangDepInfoList(template, transaction);

                // After the delete, this check mainly prevents a duplicate link when the same
                // subnode appears twice in SubNodes.
                foreach (Node subnode in template.SubNodes)
                {
                    if (!CheckLinkInDB(template.ID, TableNames.NODE, subnode.Id, TableNames.NODE, transaction))
                    {
                        CreateLink(template.ID, TableNames.NODE, subnode.Id, TableNames.NODE);
                    }
                }
            }

            return template.ID;
        }

        /// <summary>
        /// Removes a template by deleting its info, language-dependent and node links first, and
        /// deletes the node row itself only after that.
        /// </summary>
        public void DeleteTemplate(Int32 nodeID, bool transaction)
        {
            DeleteAllInfoLinks(nodeID, transaction);

            DeleteAllLangDepInfoLinks(nodeID, transaction);

            DeleteAllNodeLinks(nodeID, transaction);

            DeleteNodeLinks(nodeID, transaction);

            DeleteNode(nodeID, transaction);
        }
        #endregion

        /// <summary>
        /// Saves the given file to the database. Returns the ID of the FileNode
        /// </summary>
        /// <param name="file"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public Int32 SaveFile(File file, bool transaction)
        {
            // The content is cached by checksum before anything is written, so later cached list
            // reads get these bytes without a database read. An existing cache entry for the same
            // checksum is kept, not replaced.
            if(!_deactivateFileCache && !_fileContentCache.ContainsKey(file.Checksum))
            {
                _fileContentCache.Add(file.Checksum, file.BinaryContent);
            }

            // An ID of -1 marks a new file node; any other value updates the existing node and
            // keeps its id.
            if (file.ID == -1)
            {
                //Überprüfen, ob eine Datei mit der selben Checksumme bereits auf dem System vorhanden ist.
                file.FileContentID = CheckFileContentInDB(file, transaction);
                // -1 means no FileContent row holds this content yet, so a new row is inserted
                // under the next free id. Otherwise the found row is shared and the bytes are not
                // written again; for example, saving the same bytes under two names stores them
                // once.
                if (file.FileContentID == -1)
                {
                    // The id comes from GetNextFreeID because the INSERT writes the ID column
                    // explicitly.
                    file.FileContentID = GetNextFreeID("FileContent", transaction);
                    
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileContentID);
                    OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.Binary, file.BinaryContent);
                    OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.Checksum);
                    OleDatabaseCommandParameter param4 = new OleDatabaseCommandParameter("FileCategory", OleDbType.Integer, file.FileCategory);
                    commandParameterCollection.Add(param1);
                    commandParameterCollection.Add(param2);
                    commandParameterCollection.Add(param3);
                    commandParameterCollection.Add(param4);

                    // Executes Query
                    int affectedRows = ExecuteDBNonQuery("INSERT INTO FileContent (ID, BinaryContent, CheckSum, FileCategory) VALUES ([ID:], [BinaryContent:], [CheckSum:], [FileCategory:])", commandParameterCollection, transaction);

                    // Any count other than one throws, which stops the save before the FileName
                    // and Node rows are written.
                    if (affectedRows != 1)
                    {
                        throw new Exception();
                    }
                }

                //Überprüfen, ob ein Dateiname bereits vorhanden ist.
                file.FileNameID = GetFileNameID(file.FileName, file.FileContentID, transaction);
                // A new FileName row is inserted only when no row has this label together with
                // this content id. In this INSERT the placeholders [BinaryContent:] and
                // [CheckSum:] carry the label into Label and the content id into FileContentID.
                if (file.FileNameID == -1)
                {
                    file.FileNameID = GetNextFreeID("FileName", transaction);

                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileNameID);
                    OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.VarWChar, file.FileName);
                    OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.FileContentID);
                    commandParameterCollection.Add(param1);
                    commandParameterCollection.Add(param2);
                    commandParameterCollection.Add(param3);

                    // Executes Query
                    int affectedRows = ExecuteDBNonQuery("INSERT INTO FileName (ID, Label, FileContentID) VALUES ([ID:], [BinaryContent:], [CheckSum:])", commandParameterCollection, transaction);

                    if (affectedRows != 1)
                    {
                        throw new Exception();
                    }
                }

                //Next free ID für Knoten der Datei holen.
                file.ID = GetNextFreeID("Node", transaction);

                // The node row gets no label here; its type is always FILE and its subtype comes
                // from the File object.
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection2 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter param5 = new OleDatabaseCommandParameter("FileNodeID", OleDbType.Integer, file.ID);
                OleDatabaseCommandParameter param6 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)NodeTypes.FILE);
                OleDatabaseCommandParameter param7 = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, file.NodeSubType);
                commandParameterCollection2.Add(param5);
                commandParameterCollection2.Add(param6);
                commandParameterCollection2.Add(param7);

                // Executes Query
                int affectedRows2 = ExecuteDBNonQuery("INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID) VALUES ([FileNodeID:], [NodeTypeID:], [NodeSubTypeID:])", commandParameterCollection2, transaction);

                if (affectedRows2 != 1)
                {
                    throw new Exception();
                }

                // Links the new file node to its FileName row; GetFileList follows this link
                // through Link.ChildID to find the file again.
                if (!CheckLinkInDB(file.ID, TableNames.NODE, file.FileNameID, TableNames.FileName, transaction))
                {
                    CreateLink(file.ID, TableNames.NODE, file.FileNameID, TableNames.FileName);
                }

                // Each language-dependent info is reused when
                // CheckLanguageDependentInformationInDB finds an equal one (checkID not -1), and
                // inserted under a fresh id otherwise. Either way, the node ends up linked to it
                // once.
                int checkID;
                foreach (LanguageDependentInformation langDepInfo in file.LangDepInfos)
                {
                    //Überprüft, ob die sprachenabhängige Kommunikationsgerätparameter bereits im System vorhanden ist.
                    checkID = CheckLanguageDependentInformationInDB(langDepInfo, transaction);
                    if (checkID == -1)
                    {
                        //Neuen Key für SprachenabhängigeInformation holen.
                        int currentKey = GetNextFreeID("LanguageDependentInfo", transaction);
                        // The new id is stored on the object before it is saved, so the in-memory
                        // info carries its stored id afterwards.
                        langDepInfo.ID = currentKey;

                        //Sprachenabhängige Information in Tabelle LanguageDependentInfo speichern.
                        SaveLanguageDependentInformation(langDepInfo);

                        //Einträge in der LanguageDependentInfoLink machen.
                        if (!CheckLinkInDB(file.ID, TableNames.NODE, langDepInfo.ID, TableNames.LanguageDependentInfo, transaction))
                        {
                            CreateLink(file.ID, TableNames.NODE, langDepInfo.ID, TableNames.LanguageDependentInfo);
                        }
                    }
                    else
                    {
                        if (!CheckLinkInDB(file.ID, TableNames.NODE, checkID, TableNames.LanguageDependentInfo, transaction))
                        {
                            CreateLink(file.ID, TableNames.NODE, checkID, TableNames.LanguageDependentInfo);
                        }
                    }
                }


                // Plain information entries follow the same reuse-or-insert pattern as the
                // language-dependent ones above, linking the node to the found id or to the newly
                // inserted one.
                int checkID2;
                foreach (Information info in file.Infos)
                {
                    //Überprüft, ob die Kommunikationsgerätparameter bereits im System vorhanden ist.
                    checkID2 = CheckInformationInDB(info, transaction);
                    if (checkID2 == -1)
                    {
                        //Neuen Key für Information holen.
                        int currentKey = GetNextFreeID("Information", transaction);
                        info.ID = currentKey;

                        //Information in Tabelle Information speichern.
                        SaveInformation(info);

                        //Link auf die Information herstellen.
                        if (!CheckLinkInDB(file.ID, TableNames.NODE, info.ID, TableNames.Information, transaction))
                        {
                            CreateLink(file.ID, TableNames.NODE, info.ID, TableNames.Information);
                        }
                    }
                    else
                    {
                        if (!CheckLinkInDB(file.ID, TableNames.NODE, checkID2, TableNames.Information, transaction))
                        {
                            CreateLink(file.ID, TableNames.NODE, checkID2, TableNames.Information);
                        }
                    }
                }
                
                // Returns the newly allocated node id, which has also been written into file.ID.
                return file.ID;
            }
            else
            {
                //Löschen der Datei Link Eintrag von der Link Tabelle.
                DeleteLinkByChildType(file.ID, (int)TableNames.FileName, transaction);

                //Überprüfen, ob eine Datei mit der selben Checksumme bereits auf dem System vorhanden ist.
                file.FileContentID = CheckFileContentInDB(file, transaction);
                // In the update path the old FileName link has just been removed. Content and name
                // are then resolved exactly as for a new file, so changing the bytes or the name
                // points the node at a matching row or a new one. This method does not delete the
                // previous FileContent or FileName rows.
                if (file.FileContentID == -1)
                {
                    file.FileContentID = GetNextFreeID("FileContent", transaction);

                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileContentID);
                    OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.Binary, file.BinaryContent);
                    OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.Checksum);
                    OleDatabaseCommandParameter param4 = new OleDatabaseCommandParameter("FileCategory", OleDbType.Integer, file.FileCategory);
                    commandParameterCollection.Add(param1);
                    commandParameterCollection.Add(param2);
                    commandParameterCollection.Add(param3);
                    commandParameterCollection.Add(param4);

                    // Executes Query
                    int affectedRows = ExecuteDBNonQuery("INSERT INTO FileContent (ID, BinaryContent, CheckSum, FileCategory) VALUES ([ID:], [BinaryContent:], [CheckSum:], [FileCategory:])", commandParameterCollection, transaction);

                    if (affectedRows != 1)
                    {
                        throw new Exception();
                    }
                }

                //Überprüfen, ob ein Dateiname bereits vorhanden ist.
                file.FileNameID = GetFileNameID(file.FileName, file.FileContentID, transaction);
                if (file.FileNameID == -1)
                {
                    file.FileNameID = GetNextFreeID("FileName", transaction);

                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter param1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileNameID);
                    OleDatabaseCommandParameter param2 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.VarWChar, file.FileName);
                    OleDatabaseCommandParameter param3 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.FileContentID);
                    commandParameterCollection.Add(param1);
                    commandParameterCollection.Add(param2);
                    commandParameterCollection.Add(param3);

                    // Executes Query
                    int affectedRows = ExecuteDBNonQuery("INSERT INTO FileName (ID, Label, FileContentID) VALUES ([ID:], [BinaryContent:], [CheckSum:])", commandParameterCollection, transaction);

                    if (affectedRows != 1)
                    {
                        throw new Exception();
                    }
                }

                // Links the node to the resolved FileName, replacing the link that
                // DeleteLinkByChildType removed above.
                if (!CheckLinkInDB(file.ID, TableNames.NODE, file.FileNameID, TableNames.FileName, transaction))
                {
                    CreateLink(file.ID, TableNames.NODE, file.FileNameID, TableNames.FileName);
                }

                // Parameter links are cleared and rebuilt from the object through the shared
                // list-saving methods, unlike the new-file path, which saves each entry inline.
                DeleteAllInfoLinks(file.ID, transaction);
                DeleteAllLangDepInfoLinks(file.ID, transaction);

                //Überprüfen, ob Kommunikationsgerätparameter schon in der DB vorhanden sind. Wenn nein, dann INSERT ansonsten wird der Link hergestellt.
                SaveLangDepInfoList(file, transaction);

                //Überprüfen, ob Kommunikationsgerätparameter schon in der DB vorhanden sind. Wenn nein, dann INSERT ansonsten wird der Link hergestellt.
                SaveInformationList(file, transaction);

                // Returns the node id unchanged, since updating never allocates a new node.
                return file.ID;
            }
        }
    }
}
