/*
 * Stores files, information records, language-dependent information and groups in an OLE DB
 * database of Node rows joined by link rows, and repairs update-GUID information records. Each
 * save first looks for an identical existing row (CheckFileContentInDB, CheckInformationInDB,
 * CheckLanguageDependentInformationInDB). It reserves a new ID with GetNextFreeID only when the
 * lookup returns -1, and it adds a link from the owning node only when CheckLinkInDB finds none,
 * so identical rows are shared rather than copied. SaveGroup and SetMissingArticleUpdateGuids open
 * a transaction, run the helpers with the transaction flag set, and roll back on any exception.
 * The GUID repair methods give every node its own update-GUID record wherever one record is linked
 * from several nodes or a node has none.
 */
using Dial.Data.OleDatabases;
using Dial.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Structure
{
    public partial class DBA
    {
        #region Save

        /// <summary>
        /// Writes a file's content and name rows and returns the FileName ID. When update is false
        /// it reuses or inserts rows. When update is true it also moves links from the old name row
        /// to the new one and deletes rows left unreferenced. It returns -2 when the file already
        /// points at the rows it would get. A row count other than one on an insert throws, so the
        /// caller must be ready to roll back.
        /// </summary>
        public int SaveFileWithoutNode(File file, bool update, bool transaction)
        {
            #region Add in cache
            // The cache is keyed by checksum, and the first content stored for a checksum stays
            // there; later files with the same checksum do not replace it. Nothing is cached while
            // _deactivateFileCache is set.
            if (!_deactivateFileCache && !_fileContentCache.ContainsKey(file.Checksum))
            {
                _fileContentCache.Add(file.Checksum, file.BinaryContent);
            }
            #endregion
            // Insert path: a content row with matching data is reused. Only a -1 from the lookup
            // leads to a new FileContent row.
            if (!update)
            {
                file.FileContentID = this.CheckFileContentInDB(file, transaction);
                if (file.FileContentID == -1)
                {
                    file.FileContentID = this.GetNextFreeID("FileContent", transaction);
                    // Parameters are bound by name to the [Name:] placeholders in the query text,
                    // so each parameter name must match its placeholder exactly.
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter parameter = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileContentID);
                    OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.Binary, file.BinaryContent);
                    OleDatabaseCommandParameter parameter3 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.Checksum);
                    OleDatabaseCommandParameter parameter4 = new OleDatabaseCommandParameter("FileCategory", OleDbType.Integer, file.FileCategory);
                    commandParameterCollection.Add(parameter);
                    commandParameterCollection.Add(parameter2);
                    commandParameterCollection.Add(parameter3);
                    commandParameterCollection.Add(parameter4);
                    // The insert must affect exactly one row; any other count throws a bare
                    // Exception and leaves the open transaction for the caller to roll back.
                    if (this.ExecuteDBNonQuery("INSERT INTO FileContent (ID, BinaryContent, CheckSum, FileCategory) VALUES ([ID:], [BinaryContent:], [CheckSum:], [FileCategory:])", commandParameterCollection, transaction) != 1)
                    {
                        throw new Exception();
                    }
                }
                // A name row is matched on both label and content ID. The same file name attached
                // to different content therefore gets its own FileName row.
                file.FileNameID = this.GetFileNameID(file.FileName, file.FileContentID, transaction);
                if (file.FileNameID == -1)
                {
                    file.FileNameID = this.GetNextFreeID("FileName", transaction);
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection2 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter parameter5 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileNameID);
                    // The parameter names BinaryContent and CheckSum are only placeholder keys
                    // here; the query binds them to the Label and FileContentID columns.
                    OleDatabaseCommandParameter parameter6 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.VarWChar, file.FileName);
                    OleDatabaseCommandParameter parameter7 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.FileContentID);
                    commandParameterCollection2.Add(parameter5);
                    commandParameterCollection2.Add(parameter6);
                    commandParameterCollection2.Add(parameter7);
                    if (this.ExecuteDBNonQuery("INSERT INTO FileName (ID, Label, FileContentID) VALUES ([ID:], [BinaryContent:], [CheckSum:])", commandParameterCollection2, transaction) != 1)
                    {
                        throw new Exception();
                    }
                }
                return file.FileNameID;
            }
            // Update path: the IDs the file held before this call are kept so the method can tell
            // whether anything changed and which old rows to retire afterwards.
            int fileContentID = file.FileContentID;
            file.FileContentID = this.CheckFileContentInDB(file, transaction);
            if (file.FileContentID == -1)
            {
                file.FileContentID = this.GetNextFreeID("FileContent", transaction);
                string query = "INSERT INTO FileContent (ID, BinaryContent, CheckSum, FileCategory) VALUES ([ID:], [BinaryContent:], [CheckSum:], [FileCategory:])";
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection3 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameter8 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileContentID);
                OleDatabaseCommandParameter parameter9 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.Binary, file.BinaryContent);
                OleDatabaseCommandParameter parameter10 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.Checksum);
                OleDatabaseCommandParameter parameter11 = new OleDatabaseCommandParameter("FileCategory", OleDbType.Integer, file.FileCategory);
                commandParameterCollection3.Add(parameter8);
                commandParameterCollection3.Add(parameter9);
                commandParameterCollection3.Add(parameter10);
                commandParameterCollection3.Add(parameter11);
                if (this.ExecuteDBNonQuery(query, commandParameterCollection3, transaction) != 1)
                {
                    throw new Exception();
                }
            }
            int fileNameID = file.FileNameID;
            file.FileNameID = this.GetFileNameID(file.FileName, file.FileContentID, transaction);
            // Example: the file held name 7 and content 4, and the lookups return content 4 and
            // name 7 again. Nothing changed, so the method calls RollBackTransaction and returns
            // -2, which is distinct from the -1 used as "not found".
            if (file.FileNameID == fileNameID && file.FileContentID == fileContentID)
            {
                this.RollBackTransaction();
                return -2;
            }
            if (file.FileNameID == -1)
            {
                file.FileNameID = this.GetNextFreeID("FileName", transaction);
                string query = "INSERT INTO FileName (ID, Label, FileContentID) VALUES ([ID:], [BinaryContent:], [CheckSum:])";
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection4 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameter12 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, file.FileNameID);
                OleDatabaseCommandParameter parameter13 = new OleDatabaseCommandParameter("BinaryContent", OleDbType.VarWChar, file.FileName);
                OleDatabaseCommandParameter parameter14 = new OleDatabaseCommandParameter("CheckSum", OleDbType.VarWChar, file.FileContentID);
                commandParameterCollection4.Add(parameter12);
                commandParameterCollection4.Add(parameter13);
                commandParameterCollection4.Add(parameter14);
                if (this.ExecuteDBNonQuery(query, commandParameterCollection4, transaction) != 1)
                {
                    throw new Exception();
                }
            }
            // When the file had a name row before, every Link row whose child is the old FileName
            // ID is repointed to the new ID. Only then is the old FileName row deleted, so no link
            // is left pointing at a removed row. Neither statement's row count is checked.
            if (fileNameID != -1)
            {
                string query = "UPDATE Link SET ChildID=[NewChildID:] WHERE ChildTableNameID=[ChildTableNameID:] AND ChildID=[ChildID:]";
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection5 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameter15 = new OleDatabaseCommandParameter("NewChildID", OleDbType.Integer, file.FileNameID);
                OleDatabaseCommandParameter parameter16 = new OleDatabaseCommandParameter("ChildTableNameID", OleDbType.Integer, (int)StructureEnums.TableNames.FileName);
                OleDatabaseCommandParameter parameter17 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, fileNameID);
                commandParameterCollection5.Add(parameter15);
                commandParameterCollection5.Add(parameter16);
                commandParameterCollection5.Add(parameter17);
                this.ExecuteDBNonQuery(query, commandParameterCollection5, transaction);
                query = "DELETE FileName.* FROM FileName WHERE ID=[OldFileNameID:]";
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection6 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameter18 = new OleDatabaseCommandParameter("OldFileNameID", OleDbType.Integer, fileNameID);
                commandParameterCollection6.Add(parameter18);
                this.ExecuteDBNonQuery(query, commandParameterCollection6, transaction);
            }
            // The old content row is deleted only if no FileName row references it any longer. num
            // starts at 1, so when the grouping query returns no row for that ID nothing is
            // deleted.
            if (fileContentID != -1)
            {
                int num = 1;
                // The LEFT JOIN keeps a content row that has no name rows, and Count then yields 0
                // for it. Example: old name 7 was the only user of content 4; after row 7 is
                // deleted, Used is 0 and content 4 is removed. If the file kept content 4 but got
                // a new name row, that row references 4, Used is 1, and content 4 stays.
                string query = "SELECT FileContent.ID, Count(FileName.ID) AS Used FROM FileContent LEFT JOIN FileName ON FileContent.ID = FileName.FileContentID\r\n                    GROUP BY FileContent.ID HAVING FileContent.ID=[FileContentID:]";
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection7 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameter19 = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
                commandParameterCollection7.Add(parameter19);
                DataTable dataTable = this.ExecuteDBQuery(query, commandParameterCollection7, transaction);
                if (dataTable.Rows.Count > 0)
                {
                    num = Convert.ToInt32(dataTable.Rows[0]["Used"]);
                }
                if (num == 0)
                {
                    query = "DELETE FileContent.* FROM FileContent WHERE FileContent.ID=[FileContentID:]";
                    commandParameterCollection7 = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    parameter19 = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
                    commandParameterCollection7.Add(parameter19);
                    // This delete must remove exactly one row, otherwise the method throws.
                    if (this.ExecuteDBNonQuery(query, commandParameterCollection7, transaction) != 1)
                    {
                        throw new Exception();
                    }
                }
            }
            return file.FileNameID;
        }

        /// <summary>
        /// For every information record in baseObj.Infos, the record is matched against the
        /// database. A fresh ID and row are created when there is no match. A Node-to-Information
        /// link from baseObj.ID is then added if it is not already present. Records already linked
        /// produce no change, so the method can be called repeatedly.
        /// </summary>
        public void SaveInformationList(BasicObject baseObj, bool transaction)
        {
            foreach (Information information in baseObj.Infos)
            {
                int num = this.CheckInformationInDB(information, transaction);
                if (num == -1)
                {
                    int nextFreeID = this.GetNextFreeID("Information", transaction);
                    // The new ID is written back into the in-memory object before saving, so the
                    // link below and the caller both see the stored ID.
                    information.ID = nextFreeID;
                    this.SaveInformation(information);
                    if (!this.CheckLinkInDB(baseObj.ID, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information, transaction))
                    {
                        this.CreateLink(baseObj.ID, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information);
                    }
                }
                else if (!this.CheckLinkInDB(baseObj.ID, StructureEnums.TableNames.Node, num, StructureEnums.TableNames.Information, transaction))
                {
                    this.CreateLink(baseObj.ID, StructureEnums.TableNames.Node, num, StructureEnums.TableNames.Information);
                }
            }
        }

        /// <summary>
        /// Same reuse-or-create pattern as SaveInformationList for language-dependent records,
        /// except that TypeName is part of both the record lookup and the link lookup.
        /// </summary>
        public void SaveLangDepInfoList(BasicObject baseObj, bool transaction)
        {
            foreach (LanguageDependentInformation existing in baseObj.LangDepInfos)
            {
                // A blank or whitespace TypeName is replaced with "0" before the lookup. The
                // check, the save and the link then all use the same value.
                if (string.IsNullOrWhiteSpace(existing.TypeName))
                {
                    existing.TypeName = "0";
                }
                int num = this.CheckLanguageDependentInformationInDB(existing, transaction);
                if (num == -1)
                {
                    int nextFreeID = this.GetNextFreeID("LanguageDependentInfo", transaction);
                    existing.ID = nextFreeID;
                    this.SaveLanguageDependentInformation(existing);
                    if (!this.CheckLinkInDB(baseObj.ID, StructureEnums.TableNames.Node, existing.ID, StructureEnums.TableNames.LanguageDependentInfo, existing.TypeName, transaction))
                    {
                        this.CreateLink(baseObj.ID, StructureEnums.TableNames.Node, existing.ID, StructureEnums.TableNames.LanguageDependentInfo, existing.TypeName);
                    }
                }
                else if (!this.CheckLinkInDB(baseObj.ID, StructureEnums.TableNames.Node, num, StructureEnums.TableNames.LanguageDependentInfo, existing.TypeName, transaction))
                {
                    this.CreateLink(baseObj.ID, StructureEnums.TableNames.Node, num, StructureEnums.TableNames.LanguageDependentInfo, existing.TypeName);
                }
            }
        }

        /// <summary>
        /// Saves a group and returns its node ID, or -1 after rolling back when any step throws.
        /// With newGroup set, a new node is created and linked. Otherwise the existing group node
        /// keeps its ID, and its links and file nodes are torn down and rebuilt from ContentList.
        /// Each content item's SortNo is stored on its link.
        /// </summary>
        public int SaveGroup(Group groupItem, bool newGroup)
        {
            // Only an empty string triggers a new GUID; a null UpdateGUID is left as it is.
            if (groupItem.UpdateGUID == string.Empty)
            {
                groupItem.UpdateGUID = Guid.NewGuid().ToString();
            }
            if (newGroup)
            {
                this.BeginTransaction();
                try
                {
                    // Scans for the first information item with DialDefined 1 and
                    // InformationTypeID 25. If an identical row already exists, that item's
                    // content is replaced with a new GUID so the new group gets its own record
                    // instead of linking to an existing one. The loop stops at the first such item
                    // whether or not it was replaced.
                    foreach (NumberedObject numberedObject in groupItem.ContentList)
                    {
                        if (numberedObject.Content is Information)
                        {
                            var temp = (Information)numberedObject.Content;
                            if (temp.DialDefined == 1 && temp.InformationTypeID == 25)
                            {
                                if (CheckInformationInDB((Information)numberedObject.Content, true) != -1)
                                {
                                    temp.Content = Guid.NewGuid().ToString();
                                }
                                break;
                            }
                        }
                    }
                    // The new group node gets node type 19, the group's subtype and an empty
                    // label.
                    int newID = this.CreateNewNode(19, groupItem.NodeSubType, string.Empty, true);
                    if (newID == -1)
                    {
                        // Throwing here jumps to the catch below, which rolls back and returns -1.
                        throw new Exception();
                    }
                    // Attaches the new group node as a child of node 3.
                    this.CreateLink(3, StructureEnums.TableNames.Node, newID, StructureEnums.TableNames.Node);
                    foreach (NumberedObject numberedObject2 in groupItem.ContentList)
                    {
                        int sortNo = numberedObject2.SortNo;
                        // The exclusion sends LanguageDependentInformation items to their own
                        // branch below instead of saving them as plain information.
                        if (numberedObject2.Content is Information && !(numberedObject2.Content is LanguageDependentInformation))
                        {
                            Information information = (Information)numberedObject2.Content;
                            int num = this.CheckInformationInDB(information, true);
                            if (num == -1)
                            {
                                int nextFreeID = this.GetNextFreeID("Information", true);
                                information.ID = nextFreeID;
                                this.SaveInformation(information);
                                if (!this.CheckLinkInDB(newID, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information, true))
                                {
                                    this.CreateLink(newID, StructureEnums.TableNames.Node, information.ID, StructureEnums.TableNames.Information, sortNo);
                                }
                            }
                            else if (!this.CheckLinkInDB(newID, StructureEnums.TableNames.Node, num, StructureEnums.TableNames.Information, true))
                            {
                                this.CreateLink(newID, StructureEnums.TableNames.Node, num, StructureEnums.TableNames.Information, sortNo);
                            }
                        }
                        else if (numberedObject2.Content is LanguageDependentInformation)
                        {
                            var languageDependentInformation = (LanguageDependentInformation)numberedObject2.Content;
                            if (string.IsNullOrWhiteSpace(languageDependentInformation.TypeName))
                            {
                                languageDependentInformation.TypeName = "0";
                            }
                            int num2 = this.CheckLanguageDependentInformationInDB(languageDependentInformation, true);
                            if (num2 == -1)
                            {
                                int nextFreeID2 = this.GetNextFreeID("LanguageDependentInfo", true);
                                languageDependentInformation.ID = nextFreeID2;
                                this.SaveLanguageDependentInformation(languageDependentInformation);
                                if (!this.CheckLinkInDB(newID, StructureEnums.TableNames.Node, languageDependentInformation.ID, StructureEnums.TableNames.LanguageDependentInfo, languageDependentInformation.TypeName, true))
                                {
                                    this.CreateLink(newID, StructureEnums.TableNames.Node, languageDependentInformation.ID, StructureEnums.TableNames.LanguageDependentInfo, sortNo, languageDependentInformation.TypeName);
                                }
                            }
                            else if (!this.CheckLinkInDB(newID, StructureEnums.TableNames.Node, num2, StructureEnums.TableNames.LanguageDependentInfo, languageDependentInformation.TypeName, true))
                            {
                                this.CreateLink(newID, StructureEnums.TableNames.Node, num2, StructureEnums.TableNames.LanguageDependentInfo, sortNo, languageDependentInformation.TypeName);
                            }
                        }
                        else if (numberedObject2.Content is File)
                        {
                            File file = (File)numberedObject2.Content;
                            // A -1 from SaveFile aborts the whole group. Any other value is linked
                            // from the group as a child in the Node table, keeping the item's sort
                            // number.
                            int num3 = this.SaveFile(file, true);
                            if (num3 == -1)
                            {
                                throw new Exception("File not saved");
                            }
                            this.CreateLink(newID, StructureEnums.TableNames.Node, num3, StructureEnums.TableNames.Node, sortNo);
                        }
                        else
                        {
                            // Any content type other than the three handled here aborts the group
                            // save and rolls everything back.
                            throw new Exception("Type unknown");
                        }
                    }
                    this.EndTransaction();
                    return newID;
                }
                catch
                {
                    this.RollBackTransaction();
                    return -1;
                }
            }

            // Existing group: every file node under the group is fully removed, with its links
            // deleted before the node itself. The group's own outgoing links are then cleared. The
            // loop below recreates links for the current ContentList, so items no longer in the
            // list end up unlinked.
            this.BeginTransaction();
            try
            {
                List<int> fileNodeIDList = this.GetFileNodeIDList(groupItem.ID, true);
                foreach (int num4 in fileNodeIDList)
                {
                    this.DeleteLinks(num4, true);
                    this.DeleteAllInfoLinks(num4, true);
                    this.DeleteAllLangDepInfoLinks(num4, true);
                    this.DeleteAllNodeLinks(num4, true);
                    this.DeleteNode(num4, true);
                }
                // Only the group's links are removed here. Information and language-dependent rows
                // stay in the database and are matched and relinked by the lookups below.
                this.DeleteAllInfoLinks(groupItem.ID, true);
                this.DeleteAllLangDepInfoLinks(groupItem.ID, true);
                this.DeleteAllNodeLinks(groupItem.ID, true);
                int id = groupItem.ID;
                foreach (NumberedObject numberedObject3 in groupItem.ContentList)
                {
                    int sortNo2 = numberedObject3.SortNo;
                    if (numberedObject3.Content is Information && !(numberedObject3.Content is LanguageDependentInformation))
                    {
                        Information information2 = (Information)numberedObject3.Content;
                        int num5 = this.CheckInformationInDB(information2, true);
                        if (num5 == -1)
                        {
                            int nextFreeID3 = this.GetNextFreeID("Information", true);
                            information2.ID = nextFreeID3;
                            this.SaveInformation(information2);
                            if (!this.CheckLinkInDB(id, StructureEnums.TableNames.Node, information2.ID, StructureEnums.TableNames.Information, true))
                            {
                                this.CreateLink(id, StructureEnums.TableNames.Node, information2.ID, StructureEnums.TableNames.Information, sortNo2);
                            }
                        }
                        else if (!this.CheckLinkInDB(id, StructureEnums.TableNames.Node, num5, StructureEnums.TableNames.Information, true))
                        {
                            this.CreateLink(id, StructureEnums.TableNames.Node, num5, StructureEnums.TableNames.Information, sortNo2);
                        }
                    }
                    else if (numberedObject3.Content is LanguageDependentInformation)
                    {
                        var languageDependentInformation2 = (LanguageDependentInformation)numberedObject3.Content;
                        if (string.IsNullOrWhiteSpace(languageDependentInformation2.TypeName))
                        {
                            languageDependentInformation2.TypeName = "0";
                        }
                        int num6 = this.CheckLanguageDependentInformationInDB(languageDependentInformation2, true);
                        if (num6 == -1)
                        {
                            int nextFreeID4 = this.GetNextFreeID("LanguageDependentInfo", true);
                            languageDependentInformation2.ID = nextFreeID4;
                            this.SaveLanguageDependentInformation(languageDependentInformation2);
                            if (!this.CheckLinkInDB(id, StructureEnums.TableNames.Node, languageDependentInformation2.ID, StructureEnums.TableNames.LanguageDependentInfo, languageDependentInformation2.TypeName, true))
                            {
                                this.CreateLink(id, StructureEnums.TableNames.Node, languageDependentInformation2.ID, StructureEnums.TableNames.LanguageDependentInfo, sortNo2, languageDependentInformation2.TypeName);
                            }
                        }
                        else if (!this.CheckLinkInDB(id, StructureEnums.TableNames.Node, num6, StructureEnums.TableNames.LanguageDependentInfo, languageDependentInformation2.TypeName, true))
                        {
                            this.CreateLink(id, StructureEnums.TableNames.Node, num6, StructureEnums.TableNames.LanguageDependentInfo, sortNo2, languageDependentInformation2.TypeName);
                        }
                    }
                    else if (numberedObject3.Content is File)
                    {
                        File file2 = (File)numberedObject3.Content;
                        // The ID is reset because the file node this item pointed to was deleted
                        // above.
                        file2.ID = -1;
                        int num7 = this.SaveFile(file2, true);
                        if (num7 == -1)
                        {
                            throw new Exception("File not saved");
                        }
                        this.CreateLink(id, StructureEnums.TableNames.Node, num7, StructureEnums.TableNames.Node, sortNo2);
                    }
                    else
                    {
                        throw new Exception("Type unknown");
                    }
                }
                this.EndTransaction();
                return id;
            }
            catch
            {
                this.RollBackTransaction();
                return -1;
            }
        }

        /// <summary>
        /// Collects the language-dependent records of a node and of all nodes below it, found by
        /// recursing through GetSubNodes. Each record is tagged with the type and subtype of the
        /// node it was read from. The result holds one entry per record ID.
        /// </summary>
        public List<LanguageDependentInformationInstance> GetAllLDI(int nodeID, bool transaction)
        {
            List<LanguageDependentInformationInstance> result = new List<LanguageDependentInformationInstance>();
            List<LanguageDependentInformation> languageDependentInformationList = this.GetLanguageDependentInformationList(nodeID, 0, transaction);
            int nodeType = this.GetNodeTypeID(nodeID, transaction);
            int nodeSubType = this.GetNodeSubTypeID(nodeID, transaction);
            foreach (LanguageDependentInformation langDepInfo in languageDependentInformationList)
            {
                LanguageDependentInformationInstance languageDependentInformationInstance = new LanguageDependentInformationInstance();
                languageDependentInformationInstance.FillFromObject(langDepInfo);
                languageDependentInformationInstance.NodeType = nodeType;
                languageDependentInformationInstance.NodeSubType = nodeSubType;
                result.Add(languageDependentInformationInstance);
            }
            List<Node> subNodes = this.GetSubNodes(nodeID, transaction);
            foreach (Node node in subNodes)
            {
                // Results from sub-nodes are appended after the node's own records. The list is
                // therefore ordered parent first, then descendants depth-first.
                result.AddRange(this.GetAllLDI(node.Id, transaction));
            }
            List<int> list = new List<int>();
            // Duplicates are removed scanning from the end, so the last occurrence of each ID
            // survives. Removing at i while walking backwards keeps the unvisited indices valid.
            // Example: IDs [5, 8, 5] keep index 2 and index 1 and drop index 0, giving [8, 5]. A
            // record shared by a parent and a child keeps the child's NodeType and NodeSubType.
            for (int i = result.Count - 1; i >= 0; i--)
            {
                if (list.Contains(result[i].ID))
                {
                    result.RemoveAt(i);
                }
                else
                {
                    list.Add(result[i].ID);
                }
            }
            return result;
        }

        #endregion

        #region Check and correct IDs

        /// <summary>
        /// Finds update-GUID information records linked from more than one node and gives each
        /// linking node a new record of its own. It then calls CleanUpUnusedInfos. It returns the
        /// number of nodes relinked, or -1 if anything throws; it opens no transaction of its own.
        /// </summary>
        public int CheckAndCorrectUpdateGUIDs(bool transaction)
        {
            try
            {
                int num = 0;
                // The LEFT JOIN counts InformationLink rows per Information row, giving 0 for
                // unlinked rows. The HAVING clause restricts the result to DialDefined 1 and the
                // UpdateGUID information type.
                string query = "SELECT Information.ID, Count(InformationLink.ParentID) AS ItemCount\r\nFROM Information LEFT JOIN InformationLink ON Information.ID = InformationLink.ChildID\r\nGROUP BY Information.ID, Information.DialDefined, Information.InformationTypeID\r\nHAVING (((Information.DialDefined)=1) AND ((Information.InformationTypeID)=[InfoTypeID:]));";
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameter = new OleDatabaseCommandParameter("InfoTypeID", OleDbType.Integer, (int)StructureEnums.InfoTypes.UpdateGUID);
                commandParameterCollection.Add(parameter);
                DataTable dataTable = this.ExecuteDBQuery(query, commandParameterCollection, transaction);
                List<int> list = new List<int>();
                foreach (object obj in dataTable.Rows)
                {
                    DataRow dataRow = (DataRow)obj;
                    int num2 = Convert.ToInt32(dataRow["ID"]);
                    int num3 = Convert.ToInt32(dataRow["ItemCount"]);
                    // Only records with more than one link are shared and need correcting; a count
                    // of 0 or 1 is left alone.
                    if (num3 > 1)
                    {
                        list.Add(num2);
                    }
                }
                foreach (int num4 in list)
                {
                    query = "SELECT Node.ID\r\nFROM Information INNER JOIN (Node INNER JOIN InformationLink ON Node.ID = InformationLink.ParentID) ON Information.ID = InformationLink.ChildID\r\nWHERE (((Information.ID)=[ID:]));";
                    commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    parameter = new OleDatabaseCommandParameter("ID", OleDbType.Integer, num4);
                    commandParameterCollection.Add(parameter);
                    dataTable = this.ExecuteDBQuery(query, commandParameterCollection, transaction);
                    List<int> list2 = new List<int>();
                    foreach (object obj2 in dataTable.Rows)
                    {
                        DataRow dataRow2 = (DataRow)obj2;
                        int num5 = Convert.ToInt32(dataRow2["ID"]);
                        list2.Add(num5);
                    }
                    // Every linking node gets a new record, so the count grows by the number of
                    // linking nodes. Example: record 40 linked from nodes 10, 11 and 12 adds 3,
                    // and record 40 is left with no links before CleanUpUnusedInfos runs.
                    num += list2.Count;
                    this.CorrectUpdatedGuidsForNodes(list2, num4, transaction);
                }
                this.CleanUpUnusedInfos(transaction);
                return num;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// For each node, creates and saves a new update-GUID record. It then repoints that node's
        /// InformationLink row from the old record to the new one. A null sequence does nothing.
        /// </summary>
        private void CorrectUpdatedGuidsForNodes(IEnumerable<int> nodeIds, int oldGuidId, bool useTransaction)
        {
            if (nodeIds == null)
            {
                return;
            }
            foreach (var id in nodeIds)
            {
                var newUpdateGuid = CreateUpdateGuid(useTransaction);
                // A failed save throws and stops the loop; nodes already handled keep their new
                // links unless the caller's transaction is rolled back.
                if (!SaveInformation(newUpdateGuid, useTransaction))
                {
                    throw new Exception("Failed to save new UpdateGUID.");
                };
                var arguments = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                var pNewChildId = new OleDatabaseCommandParameter("NewChildID", OleDbType.Integer, newUpdateGuid.ID);
                var pParentId = new OleDatabaseCommandParameter("ParentID",  OleDbType.Integer, id);
                var pChildId = new OleDatabaseCommandParameter("ChildID",  OleDbType.Integer, oldGuidId);
                arguments.Add(pNewChildId);
                arguments.Add(pParentId);
                arguments.Add(pChildId);
                // Only the link with this exact parent and old child is changed, so other nodes
                // still linked to the old record are handled in their own iteration. The
                // affected-row count is not checked.
                ExecuteDBNonQuery("UPDATE InformationLink SET ChildID=[NewChildID:] WHERE ParentID=[ParentID:] AND ChildID=[ChildID:]", arguments, useTransaction);
            }
       }

        /// <summary>
        /// Gives every node with NodeTypeID 0 that has no update-GUID link a new record. It returns
        /// LightingSetupSaveDatabaseCorrected when no node is missing one. It returns
        /// DatabaseCorruptionResolved after a committed repair, or DatabaseCorrupted with the
        /// exception message after a rollback.
        /// </summary>
        public StructureEnums.LoggingEvent SetMissingArticleUpdateGuids(out string exceptionMessage)
        {
            var result = StructureEnums.LoggingEvent.LightingSetupSaveDatabaseCorrected;
            exceptionMessage = string.Empty;
            var articleIds = GetAllArticleIds(true);
            var idsWithUpdateGuid = GetArticleIdsWithUpdateGuid(true);
            // Except is evaluated lazily and removes duplicate IDs, so a node linked to several
            // GUID records still counts as having one. The sequence is enumerated once by Count
            // and again inside AddUpdateGuidsToNodeIds.
            var idsWithoutUpdateGuid = articleIds.Except(idsWithUpdateGuid);
            if (idsWithoutUpdateGuid.Count() > 0)
            {
                // The two reads above run before this transaction begins; only the writes are
                // inside it.
                BeginTransaction();
                try
                {
                    AddUpdateGuidsToNodeIds(idsWithoutUpdateGuid, true);
                    EndTransaction();
                    result = StructureEnums.LoggingEvent.DatabaseCorruptionResolved;
                }
                catch (Exception exc)
                {
                    RollBackTransaction();
                    exceptionMessage = exc.Message;
                    result = StructureEnums.LoggingEvent.DatabaseCorrupted;
                }
            }
            return result;
        }

        /// <summary>
        /// Creates, saves and links a new update-GUID record for each node ID given. A null
        /// sequence does nothing, and a failed save throws so the caller can roll back.
        /// </summary>
        private void AddUpdateGuidsToNodeIds(IEnumerable<int> nodeIdsWithoutUpdateGuid, bool useTransaction)
        {
            if (nodeIdsWithoutUpdateGuid == null)
            {
                return;
            }
            foreach (var nodeId in nodeIdsWithoutUpdateGuid)
            {
                var newGuid = CreateUpdateGuid(useTransaction);
                if (!SaveInformation(newGuid, useTransaction))
                {
                    throw new Exception("Failed to save new UpdateGUID.");
                };
                CreateLink(nodeId, StructureEnums.TableNames.Node, newGuid.ID, StructureEnums.TableNames.Information);
            }            
        }

        /// <summary>
        /// Returns the IDs of NodeTypeID 0 nodes linked to an information record with DialDefined 1
        /// and InformationTypeID 25. A node appears once per such link, so the list can contain
        /// duplicates.
        /// </summary>
        private List<int> GetArticleIdsWithUpdateGuid(bool useTransaction)
        {
            List<int> result = new List<int>();
            var sql = "SELECT Node.ID "
                            + "FROM Node INNER JOIN (Information INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID) ON Node.ID = InformationLink.ParentID "
                            + "WHERE (((Information.[DialDefined])=1) AND ((Information.[InformationTypeID])=25) AND ((Node.[NodeTypeID])=0));";
            // Columns are read by position, and the using block disposes the DataTable once its
            // rows are copied.
            using (var dt = ExecuteDBQuery(sql, null, useTransaction))
            {
                foreach (DataRow row in dt.Rows)
                {
                    result.Add(Convert.ToInt32(row[0]));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the ID of every node whose NodeTypeID is 0, in the order the query yields them.
        /// </summary>
        private List<int> GetAllArticleIds(bool useTransaction)
        {
            List<int> result = new List<int>();
            var sql = "SELECT ID " 
                            + "FROM Node "
                            + "WHERE NodeTypeID=0";
            using (var dt = ExecuteDBQuery(sql, null, useTransaction))
            {
                foreach (DataRow row in dt.Rows)
                {
                    result.Add(Convert.ToInt32(row[0]));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds an update-GUID record in memory with a reserved ID, DialDefined 1,
        /// InformationTypeID 25 and a new random GUID as content. Nothing is written here; callers
        /// save it with SaveInformation and then link it.
        /// </summary>
        public Information CreateUpdateGuid(bool useTransaction)
        {
            return new Information {ID = GetNextFreeID("Information", useTransaction), DialDefined = 1, InformationTypeID = 25,
                Content = Guid.NewGuid().ToString()};
        }

        #endregion

        #region Create Node

        /// <summary>
        /// Inserts a Node row with the next free ID and the given type, subtype and label. It
        /// returns that ID, or -1 when the insert does not affect exactly one row.
        /// </summary>
        public int CreateNewNode(int nodeTypeID, int nodeSubTypeID, string label, bool transaction)
        {
            int nextFreeID = this.GetNextFreeID("Node", true);
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> commandParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter parameter = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nextFreeID);
            OleDatabaseCommandParameter parameter2 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, nodeTypeID);
            OleDatabaseCommandParameter parameter3 = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, nodeSubTypeID);
            OleDatabaseCommandParameter parameter4 = new OleDatabaseCommandParameter("Label", OleDbType.VarWChar, label);
            commandParameterCollection.Add(parameter);
            commandParameterCollection.Add(parameter2);
            commandParameterCollection.Add(parameter3);
            commandParameterCollection.Add(parameter4);
            if (this.ExecuteDBNonQuery("INSERT INTO Node (ID, NodeTypeID, NodeSubTypeID, Label) VALUES ([NodeID:], [NodeTypeID:], [NodeSubTypeID:], [Label:])", commandParameterCollection, transaction) != 1)
            {
                return -1;
            }
            return nextFreeID;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Checks every parent and child pair and deletes the link only when CheckLinkInDB finds a
        /// Node-parent link to that child table. Example: parents [1, 2] and children [9] check (1,
        /// 9) and (2, 9). If either list is empty, nothing is checked or deleted.
        /// </summary>
        public void DeleteLinks(List<int> parentIDs, List<int> childIDs, StructureEnums.TableNames childTableNameID, bool transaction)
        {
            foreach (int parentID in parentIDs)
            {
                foreach (int childID in childIDs)
                {
                    if (this.CheckLinkInDB(parentID, StructureEnums.TableNames.Node, childID, childTableNameID, transaction))
                    {
                        this.DeleteLink(parentID, childID, childTableNameID, transaction);
                    }
                }
            }
        }

        #endregion
    }
}
