/*
 * Reads and writes mounting-type mappings, language-dependent texts, spectra, groups, pictures and
 * node checks in the database, each through a parameterised ExecuteDBQuery or ExecuteDBNonQuery
 * call that receives the method's transaction flag unchanged. Mounting types are resolved through
 * MountingTypeMapping joined to LanguageDependentInfo. Groups are assembled by GetGroup from the
 * node's sub type plus three content lists. GetNodeGroupList can reuse groups from the shared
 * object cache. The UsingFileCache wrappers switch the shared _useFileContentCache flag on for one
 * call and then put the old value back, so nested group and file reads see it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;


using Dial;
using Dial.RTX;
using Dial.Data.OleDatabases;
using Dial.DXF;
using Landeno.Ralneren;
using Dial.IO;
using Dial.Photometry;
using Dial.Security.Cryptography;

using System.Windows;
using Landeno.Ralneren.VR;
using DBI;

namespace Structure {
    public partial class DBA {

        /// <summary>
        /// Looks up the text record linked to a mounting type for one language and DialDefined
        /// value, returning null when the join finds no row and using only the first row when it
        /// finds several.
        /// </summary>
        public LanguageDependentInformation GetMountingTypeLanguageDependentInfo(int mountingTypeID,int dialDefined, int langID, bool transaction) {
            LanguageDependentInformation langDepInfo=null;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, mountingTypeID);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            OleDatabaseCommandParameter par3 = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, dialDefined);
            parList.Add(par1);
            parList.Add(par2);
            parList.Add(par3);
            // The [Name:] markers in the SQL carry the same names as the parameters added above.
            // The join means a text exists here only while its MountingTypeMapping row does.
            DataTable ldiTable = ExecuteDBQuery("SELECT LanguageDependentInfo.ID, LanguageDependentInfo.Content, LanguageDependentInfo.TypeName, LanguageDependentInfo.LanguageDependentInfoTypeID, LanguageDependentInfo.SortNo, LanguageDependentInfo.DialDefined " +
                "FROM MountingTypeMapping INNER JOIN LanguageDependentInfo ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID " +
                "WHERE MountingTypeMapping.ID = [ID:] AND LanguageDependentInfo.LanguageID = [LangID:] AND MountingTypeMapping.DialDefined=[DialDefined:]", parList, transaction);


            int rowCount = ldiTable.Rows.Count;
            if (rowCount > 0) {
                int ldiID = Convert.ToInt32(ldiTable.Rows[0]["ID"]);
                // Content is cast straight to string and then trimmed, so a null Content in the
                // database fails here instead of giving an empty text.
                string content = ((string)ldiTable.Rows[0]["Content"]).Trim();
                // ToString is used so that a null TypeName becomes an empty string instead of
                // throwing.
                string typeName = ldiTable.Rows[0]["TypeName"].ToString();                
                int infoTypeID = Convert.ToInt32(ldiTable.Rows[0]["LanguageDependentInfoTypeID"]);
                int dialDef = Convert.ToInt32(ldiTable.Rows[0]["DialDefined"]);
                langDepInfo = new LanguageDependentInformation();
                langDepInfo.LangID = langID;
                langDepInfo.InformationTypeID = infoTypeID;
                langDepInfo.ID = ldiID;
                langDepInfo.Content = content;
                langDepInfo.TypeName = typeName;
                langDepInfo.DialDefined = dialDef;
            }
            return langDepInfo;
        }

        /// <summary>
        /// Removes every MountingTypeMapping row with this ID and DialDefined value. No
        /// affected-row count is checked, so deleting a missing entry is silently accepted.
        /// </summary>
        public void DeleteMountingTypeMappingEntry(int mountingTypeID, int dialDefined, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, mountingTypeID);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, dialDefined);
            parList.Add(par1);
            parList.Add(par2);
            ExecuteDBNonQuery("DELETE FROM MountingTypeMapping "+
                "WHERE ID=[ID:] AND DialDefined=[DialDefined:]", parList, transaction);
        }

        /// <summary>
        /// Deletes a user-defined mounting type (DialDefined 0) together with its text and link.
        /// The steps run in a fixed order: the text ID must be read while the mapping row still
        /// exists, because the lookup joins through that row.
        /// </summary>
        public void DeleteUserDefinedMountingType(int mountingTypeID, bool transaction) {
            // Language 0 and DialDefined 0 are passed as they stand; only the returned ID is used
            // afterwards.
            LanguageDependentInformation langDepInfo = this.GetMountingTypeLanguageDependentInfo(mountingTypeID, 0, 0, transaction);
            int langDepInfoID = langDepInfo.ID;
            
            // Once this row is gone, GetMountingTypeLanguageDependentInfo can no longer find the
            // text, which is why its ID was captured first.
            this.DeleteMountingTypeMappingEntry(mountingTypeID, 0, transaction);

            List<int> langDepInfoIDs = new List<int>();
            langDepInfoIDs.Add(langDepInfoID);
            // The captured ID is wrapped in a one-element list for DeleteLangDepInformation and
            // then passed to DeleteLink with the fixed arguments 3 and TableNames.Node.
            this.DeleteLangDepInformation(langDepInfoIDs, transaction);
            this.DeleteLink(3, langDepInfoID, StructureEnums.TableNames.Node, transaction);
        }

        /// <summary>
        /// Writes the label and content of an existing spectrum row found by ID.
        /// </summary>
        public bool UpdateSpectrum(Spectrum spec, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("Label", OleDbType.VarWChar, spec.Label);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, spec.Content);
            OleDatabaseCommandParameter par3 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, spec.ID);
            parList.Add(par1);
            parList.Add(par2);
            parList.Add(par3);

            // The update counts as successful only when exactly one row is reported changed; zero
            // rows, for an unknown ID, gives false.
            if (this.ExecuteDBNonQuery("UPDATE Spectrum SET Label=[Label:], [Content]=[Content:] WHERE ID=[ID:]", parList, transaction) != 1) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Points an existing mapping row, keyed by ID and DialDefined, at a different DialuxID. It
        /// returns true only when exactly one row changed.
        /// </summary>
        public bool UpdateMountingTypeMapping(int userDefinedMountingTypeID, int dialuxMountingTypeID, int dialDefined, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("DialuxID", OleDbType.Integer, dialuxMountingTypeID);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, userDefinedMountingTypeID);
            OleDatabaseCommandParameter par3 = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, dialDefined);
            parList.Add(par1);
            parList.Add(par2);
            parList.Add(par3);

            if (this.ExecuteDBNonQuery("UPDATE MountingTypeMapping SET DialuxID=[DialuxID:] WHERE ID=[ID:] AND DialDefined=[DialDefined:]", parList, transaction) != 1) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates the text of one language and, when SaveTranslations is set, updates or inserts
        /// every entry of Translations. Each entry's key is a language ID and its value is the
        /// content. All entries share the record's ID.
        /// </summary>
        public bool UpdateLanguageDependentInfo(LanguageDependentInformation langDepInfo, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, langDepInfo.Content);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, langDepInfo.ID);
            OleDatabaseCommandParameter par3 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langDepInfo.LangID);
            parList.Add(par1);
            parList.Add(par2);
            parList.Add(par3);

            // If the main language row is not updated exactly once, the method returns false at
            // once and no translation is touched.
            if (this.ExecuteDBNonQuery("UPDATE LanguageDependentInfo SET Content=[Content:] WHERE ID=[ID:] AND LanguageID=[LangID:]", parList, transaction) != 1) {
                return false;
            }

            // This stays true unless an insert fails, so the result is also true when
            // SaveTranslations is off or Translations is empty. A translation update that hits
            // exactly one row never lowers it.
            bool updatedTranslations = true;
            if (langDepInfo.SaveTranslations) { // Check all translations if they need to be updated or inserted!
                foreach (KeyValuePair<int, string> kvp in langDepInfo.Translations) {
                    // Check if the translation already exists:
                    parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    par1 = new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, kvp.Value);
                    par2 = new OleDatabaseCommandParameter("ID", OleDbType.Integer, langDepInfo.ID);
                    par3 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, kvp.Key);
                    parList.Add(par1);
                    parList.Add(par2);
                    parList.Add(par3);
                    // Update first and insert only when the update did not hit exactly one row.
                    // For example, with Translations {2:"a", 3:"b"} where only language 2 already
                    // exists, language 2 is updated and language 3 falls through to the insert.
                    int numAffectedRows = this.ExecuteDBNonQuery("UPDATE LanguageDependentInfo SET Content=[Content:] WHERE ID=[ID:] AND LanguageID=[LangID:]", parList, transaction);
                    if (numAffectedRows != 1) { // This entry doesn't exist, yet!
                                                // Then I need to create it!
                        parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        // The new row reuses the main record's ID, DialDefined and information
                        // type, so all languages of one text stay under a single ID.
                        parList.Add(new OleDatabaseCommandParameter("ID", OleDbType.Integer, langDepInfo.ID));
                        parList.Add(new OleDatabaseCommandParameter("LanguageID", OleDbType.Integer, kvp.Key));
                        parList.Add(new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, langDepInfo.DialDefined));
                        parList.Add(new OleDatabaseCommandParameter("LanguageDependentInfoTypeID", OleDbType.Integer, langDepInfo.InformationTypeID));
                        parList.Add(new OleDatabaseCommandParameter("Content", OleDbType.VarWChar, kvp.Value));
                        // The &= folds every insert into the result: one insert reporting anything
                        // other than one row makes the method return false, but the loop still
                        // goes on with the remaining translations.
                        updatedTranslations &= this.ExecuteDBNonQuery("INSERT INTO LanguageDependentInfo (ID, LanguageID, DialDefined, LanguageDependentInfoTypeID, Content) VALUES ([ID:], [LanguageID:], [DialDefined:], [LanguageDependentInfoTypeID:], [Content:])", parList, transaction) == 1;
                    }
                }
            }
            // A false return here means the main text was saved while at least one translation
            // insert did not report one row.
            return updatedTranslations;
        }

        /// <summary>
        /// Returns the raw table of group nodes whose NodeSubTypeID equals groupID. Each row holds
        /// the group's text in one language, a usage count and an optional sort number. Nothing is
        /// converted into Group objects.
        /// </summary>
        public DataTable GetGroupTable(int groupID, int langID, bool transaction) {

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.GroupNode);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, groupID);
            OleDatabaseCommandParameter par3 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            // The fixed values 22 and 9 select the Information type and the LanguageDependentInfo
            // type that the HAVING clause filters on.
            OleDatabaseCommandParameter par4 = new OleDatabaseCommandParameter("InfoType", OleDbType.Integer, 22);
            OleDatabaseCommandParameter par5 = new OleDatabaseCommandParameter("LDIType", OleDbType.Integer, 9);
            parList.Add(par1);
            parList.Add(par2);
            parList.Add(par3);
            parList.Add(par4);
            parList.Add(par5);

            // Used counts the NodeLink rows in which the node is a child, minus one: a group
            // linked under three parents gives 2, and one with a single parent gives 0. Content is
            // cut to its first 65000 characters. Because Information is left-joined, a group with
            // no information row still appears with a null SortNo. A group whose information rows
            // all have another type is filtered out by the HAVING clause.
            DataTable groupTable = this.ExecuteDBQuery("SELECT Node.ID AS NodeID, LanguageDependentInfo.ID AS LangDepInfoID, Left(LanguageDependentInfo.Content,65000) AS Content, Count(NodeLink.ParentID)-1 AS Used, Information.NumericContent AS SortNo " +
            "FROM (((LanguageDependentInfoLink INNER JOIN Node ON LanguageDependentInfoLink.ParentID = Node.ID) INNER JOIN LanguageDependentInfo ON LanguageDependentInfoLink.ChildID = LanguageDependentInfo.ID) INNER JOIN NodeLink ON Node.ID = NodeLink.ChildID) LEFT JOIN (InformationLink LEFT JOIN Information ON Information.ID = InformationLink.ChildID) ON Node.ID = InformationLink.ParentID " +
            "GROUP BY Node.ID, LanguageDependentInfo.ID, Left(LanguageDependentInfo.Content,65000), Information.NumericContent, Node.NodeTypeID, Node.NodeSubTypeID, LanguageDependentInfo.DialDefined, LanguageDependentInfo.LanguageID, Information.DialDefined, Information.InformationTypeID, LanguageDependentInfo.LanguageDependentInfoTypeID " +
            "HAVING (((Node.NodeTypeID)=[NodeTypeID:]) AND ((Node.NodeSubTypeID)=[NodeSubTypeID:]) AND ((LanguageDependentInfo.DialDefined)=1) AND ((LanguageDependentInfo.LanguageID)=[LangID:]) AND ((Information.DialDefined)=1 Or (Information.DialDefined) Is Null) AND ((Information.InformationTypeID)=[InfoType:] OR (Information.InformationTypeID) Is Null) AND ((LanguageDependentInfo.LanguageDependentInfoTypeID)=[LDIType:]));", parList, transaction);

            return groupTable;
        }

        /// <summary>
        /// Builds a Group for every direct child of nodeID whose node type is GroupNode. A group
        /// that GetGroup cannot find arrives as null and is added to the list as it is.
        /// </summary>
        public List<Group> GetNodeGroupList(int nodeID, int langID, bool transaction) {
            List<Group> groupList = new List<Group>();

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, nodeID);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("NodeTypeGroup", OleDbType.Integer, (int)StructureEnums.NodeTypes.GroupNode);
            parList.Add(par1);
            parList.Add(par2);

            // NodeLink is read from parent to child here, so only groups linked directly under
            // nodeID are returned, not deeper ones.
            DataTable groupIDTable = this.ExecuteDBQuery("SELECT GroupNode.ID AS GroupNodeID "+
            "FROM (Node INNER JOIN NodeLink ON Node.ID = NodeLink.ParentID) INNER JOIN Node AS GroupNode ON NodeLink.ChildID = GroupNode.ID "+
            "WHERE Node.ID=[NodeID:] AND GroupNode.NodeTypeID=[NodeTypeGroup:]", parList, transaction);
            int rowCount = groupIDTable.Rows.Count;
            int groupNodeID;
            for (int i=0;i<rowCount;i++) {
                groupNodeID=Convert.ToInt32(groupIDTable.Rows[i]["GroupNodeID"]);
                Group group;
                // With the catalogue cache on, each group node is built once and reused in the same
                // language; slot 0 of the stats counts hits and slot 1 counts misses.
                if (this._useCatalogueCache) {
                    // The cache key combines the group node ID and the language, so the same group
                    // in another language is built and stored separately.
                    if (_objectCache.ContainsKey(CacheKey(groupNodeID, langID))) {
                        _objectCacheStats[0]++;
                        group = (Group)this._objectCache.GetItem(CacheKey(groupNodeID, langID));
                    }
                    else {
                        _objectCacheStats[1]++;
                        // The file-cache variant sets _useFileContentCache itself, so both
                        // branches end up in GetGroup and differ only in how the file list is
                        // read.
                        group = this._useFileContentCache ? this.GetGroupUsingFileCache(groupNodeID, langID, transaction) : this.GetGroup(groupNodeID, langID, transaction);
                        // The freshly built group, null included, is stored under the same key
                        // that was checked above.
                        this._objectCache.Add(CacheKey(groupNodeID, langID), group);

                    }
                }
                else {
                    group = this._useFileContentCache ? this.GetGroupUsingFileCache(groupNodeID, langID, transaction) : this.GetGroup(groupNodeID, langID, transaction);
                }

                // Cached groups are returned as the same instances, so changes a caller makes to a
                // group also show up in later calls that hit the cache.
                groupList.Add(group);
            }

            return groupList;
        }

        /// <summary>
        /// Loads every group node of the given sub type, building each one fully. Unlike
        /// GetNodeGroupList, it never consults the object cache.
        /// </summary>
        [Obsolete("Use GetGroupListUsingFileCache for improved performance")]
        public List<Group> GetGroupList(int groupSubTypeID, int langID, bool transaction) {
            List<Group> groupList = new List<Group>();

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.GroupNode);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, groupSubTypeID);
            parList.Add(par1);
            parList.Add(par2);

            // The query has no ORDER BY, so the list follows whatever order the database returns.
            DataTable groupIDTable = this.ExecuteDBQuery("SELECT Node.ID FROM Node "+
            "WHERE Node.NodeTypeID=[NodeTypeID:] AND Node.NodeSubTypeID=[NodeSubTypeID:]", parList, transaction);
            int rowCount = groupIDTable.Rows.Count;
            int groupNodeID;
            for (int i=0;i<rowCount;i++) {
                groupNodeID=Convert.ToInt32(groupIDTable.Rows[i]["ID"]);
                Group group;
                // A node that GetGroup does not find becomes a null entry in the list.
                group = this._useFileContentCache ? this.GetGroupUsingFileCache(groupNodeID, langID, transaction) : this.GetGroup(groupNodeID, langID, transaction);
                groupList.Add(group);
            }

            return groupList;
        }

        /// <summary>
        /// Builds lightweight groups from GetGroupAssignmentList. Each carries its ID and sub type
        /// and has exactly one content entry, the text itself with sort number 0. Information and
        /// file content are not loaded.
        /// </summary>
        public List<Group> GetIncompleteGroupList(int groupSubTypeID, int langID, bool transaction) {
            List<Group> groupList = new List<Group>();

            List<LanguageDependentInformation> langDepInfoList = this.GetGroupAssignmentList(langID, groupSubTypeID, transaction);
            foreach (LanguageDependentInformation info in langDepInfoList) {
                Group group = new Group();
                // Tag must hold an int array with the group node ID at index 0 and the sub type at
                // index 1; any other Tag makes these casts or index reads throw.
                group.ID = ((int[])info.Tag)[0];
                group.NodeSubType = ((int[])info.Tag)[1];
                NumberedObject nro = new NumberedObject();
                nro.Content = info;
                nro.SortNo = 0;
                group.ContentList.Add(nro);
                groupList.Add(group); // But it is retrieved as an incomplete group, only!
            }
            return groupList;
        }

        /// <summary>
        /// Runs GetGroupList with _useFileContentCache forced on, then restores the flag's previous
        /// value. As a result, every group it builds reads its files through the cache.
        /// </summary>
        public List<Group> GetGroupListUsingFileCache(int groupSubTypeID, int langID, bool transaction) {
            bool oldUseFileCacheValue=this._useFileContentCache;
            // The flag is shared instance state, and GetGroup reads it while building the file
            // list.
            this._useFileContentCache=true;
            List<Group> retVal=this.GetGroupList(groupSubTypeID,langID,transaction);
            this._useFileContentCache=oldUseFileCacheValue;
            return retVal;
        }

        /// <summary>
        /// Builds a complete group: it reads the node's sub type, then appends the
        /// language-dependent texts, the information entries and the files, each with their sort
        /// numbers. It returns null when no node has this ID.
        /// </summary>
        [Obsolete("Use GetGroupUsingFileCache for improved performance")]
        public Group GetGroup(int groupNodeID, int langID, bool transaction) {
            Group group = new Group();


            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("NodeID", OleDbType.Integer, groupNodeID);
            parList.Add(par1);

            // Only the node's sub type is read here. Whether the node really is a group node is
            // not checked.
            DataTable nodeTypeTable = this.ExecuteDBQuery("SELECT Node.NodeSubTypeID "+
            "FROM Node "+
            "WHERE Node.ID=[NodeID:]", parList, transaction);

            int rowCount = nodeTypeTable.Rows.Count;
            int nodeSubType;
            if (rowCount > 0) {
                // A plain unboxing cast, so the column must hold an Int32; other numeric types
                // throw here, unlike the Convert calls used elsewhere.
                nodeSubType = (int)nodeTypeTable.Rows[0]["NodeSubTypeID"];
            }
            else {
                return null; // If the group couldn't be found return null!
            }

            // NodeType is set to the fixed value 19 rather than read from the node row.
            group.NodeType = 19;
            group.ID = groupNodeID;
            group.NodeSubType = nodeSubType;
            // The language only affects the texts; information and files are loaded for the node
            // regardless of language.
            List<NumberedObject> langDepInfo = this.GetLanguageDependentInformationListWithSortNo(groupNodeID, langID, transaction);
            List<NumberedObject> information = this.GetInformationListWithSortNo(groupNodeID, transaction);
            List<NumberedObject> fileService = _useFileContentCache ? this.GetFileListWithSortNoUsingCache(groupNodeID, transaction) : this.GetFileListWithSortNo(groupNodeID, transaction);
            // The content list keeps this order: texts first, then information, then files. Any
            // ordering by SortNo is left to the caller.
            group.ContentList.AddRange(langDepInfo);
            group.ContentList.AddRange(information);
            group.ContentList.AddRange(fileService);
            return group;
        }

        /// <summary>
        /// Runs GetGroup with _useFileContentCache forced on for that call, so the file list comes
        /// from GetFileListWithSortNoUsingCache. The caller's setting is restored afterwards.
        /// </summary>
        public Group GetGroupUsingFileCache(int groupNodeID, int langID, bool transaction) {
            bool oldUseFileCacheValue=this._useFileContentCache;
            this._useFileContentCache=true;
            Group retVal=this.GetGroup(groupNodeID,langID,transaction);
            this._useFileContentCache=oldUseFileCacheValue;
            return retVal;
        }


        /// <summary>
        /// Lists the DialDefined mounting types as items pairing each DialuxID with its text in the
        /// given language. Types without a text in that language are left out by the inner join.
        /// </summary>
        public List<Item> GetDialuxMountingTypeList(int langID, bool transaction) {

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("LangID", OleDbType.Integer, langID);
            parList.Add(par1);

            // Only mappings with DialDefined 1 are listed; user-defined ones (DialDefined 0) never
            // appear here.
            DataTable dataTable = this.ExecuteDBQuery("SELECT Content, DialuxID FROM MountingTypeMapping INNER JOIN LanguageDependentInfo ON MountingTypeMapping.LanguageDependentInfoID=LanguageDependentInfo.ID WHERE LanguageID = [LangID:] AND MountingTypeMapping.DialDefined=1", parList, transaction);

            List<Item> itemList = new List<Item>();
            int rowCount = dataTable.Rows.Count;
            for (int i=0;i<rowCount;i++) {

                string content = (string)dataTable.Rows[i]["Content"];
                int dxID = Convert.ToInt32(dataTable.Rows[i]["DialuxID"]);
                Item item = new Item(dxID, content);
                itemList.Add(item);
            }

            return itemList;
        }

        /// <summary>
        /// Returns the DialuxID mapped to a mounting type, or -1 when no mapping row matches the ID
        /// and DialDefined pair.
        /// </summary>
        public int GetDialuxMountingTypeID(int mountingTypeID, int dialDefined, bool transaction) {

            int dialuxMountingTypeID = -1;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("MTID", OleDbType.Integer, mountingTypeID);
            OleDatabaseCommandParameter par2 = new OleDatabaseCommandParameter("DialDefined", OleDbType.Integer, dialDefined);
            parList.Add(par1);
            parList.Add(par2);

            DataTable dataTable = this.ExecuteDBQuery("SELECT MountingTypeMapping.DialuxID "+
            "FROM MountingTypeMapping "+
            "WHERE MountingTypeMapping.ID=[MTID:] AND MountingTypeMapping.DialDefined=[DialDefined:]", parList, transaction);
            int rowCount = dataTable.Rows.Count;
            if (rowCount > 0) {
                // Unboxes DialuxID directly, so the column must be an Int32. A null value would
                // throw here rather than give -1.
                dialuxMountingTypeID = (int)dataTable.Rows[0]["DialuxID"];
            }

            return dialuxMountingTypeID;
        }


        /// <summary>
        /// Collects the distinct MountingType values used by luminaire types with the given GUI
        /// shape. The result is an empty list when none match.
        /// </summary>
        public List<int> GetDialuxMountingTypeIDs(int guiShapeID, bool transaction) {

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("guiShapeID", OleDbType.Integer, guiShapeID);

            parList.Add(par1);

            // A verbatim string is used, so the line breaks and indentation become whitespace
            // inside the SQL text.
            DataTable dataTable = ExecuteDBQuery(@"SELECT DISTINCT LuminaireTypeInformation.MountingType
                                 FROM LuminaireTypeInformation
                                 WHERE (((LuminaireTypeInformation.GUIShapeID)=[guiShapeID:]))", parList, transaction);

            List<int> dxId = new List<int>();
            int count = dataTable.Rows.Count;

            for (int i=0;i<count;i++) {
                int id = Convert.ToInt32(dataTable.Rows[i]["MountingType"]);
                dxId.Add(id);
            }

            return dxId;
        }

        /// <summary>
        /// Maps a 3D shape ID to a GUI shape ID through LuminaireTypeInformation, returning -1 when
        /// the shape is not used.
        /// </summary>
        public int GetGUIShapeID(int dxShape3DID, bool transaction) {

            int guiShapeID = -1;

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("dxShape3DID", OleDbType.Integer, dxShape3DID);
            parList.Add(par1);

            DataTable dataTable = ExecuteDBQuery(@"SELECT DISTINCT LuminaireTypeInformation.GUIShapeID
                                 FROM LuminaireTypeInformation
                                 WHERE LuminaireTypeInformation.Shape3D=[dxShape3DID:]", parList, transaction);

            int rowCount = dataTable.Rows.Count;
            if (rowCount > 0) {
                // When several GUI shapes share this 3D shape, only the first returned row is
                // used, and without an ORDER BY that choice depends on the database.
                guiShapeID = Convert.ToInt32(dataTable.Rows[0]["GUIShapeID"]);
            }

            return guiShapeID;
        }

        /// <summary>
        /// Loads the binary content of a FileContent row and decodes it as an image. It returns
        /// null when no row has this ID.
        /// </summary>
        public Image GetPicture(int fileContentID, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
            parList.Add(par1);

            DataTable dataTable = this.ExecuteDBQuery("SELECT BinaryContent FROM FileContent WHERE ID=[FileContentID:]", parList, transaction);

            int rowCount = dataTable.Rows.Count;
            byte[] imageBytes;
            if (rowCount > 0) {
                imageBytes=(byte[])dataTable.Rows[0]["BinaryContent"];
            }
            else {
                return null; // If the picture couldn't be found return null!
            }

            // The stream is left open because Image.FromStream needs its stream for the lifetime
            // of the image. Bytes that are not a valid image make FromStream throw.
            MemoryStream memStr = new MemoryStream(imageBytes);
            Image image = Image.FromStream(memStr);

            return image;
        }

        /// <summary>
        /// Same as GetPicture, but reads from the LuminairePictures table by picture ID.
        /// </summary>
        public Image GetLuminairePicture(int pictureID, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parList = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter par1 = new OleDatabaseCommandParameter("pictureID", OleDbType.Integer, pictureID);
            parList.Add(par1);

            DataTable dataTable = this.ExecuteDBQuery("SELECT BinaryContent FROM LuminairePictures WHERE ID=[pictureID:]", parList, transaction);

            int rowCount = dataTable.Rows.Count;
            byte[] imageBytes;
            if (rowCount > 0) {
                imageBytes=(byte[])dataTable.Rows[0]["BinaryContent"];
            }
            else {
                return null; // If the picture couldn't be found return null!
            }

            // As in GetPicture, the stream stays open for the image's lifetime.
            MemoryStream memStr = new MemoryStream(imageBytes);
            Image image = Image.FromStream(memStr);

            return image;
        }

        // Check directory structure: ============================================================
        public CheckInfo CheckUnusedNodes(BackgroundWorker worker) {
            // Convenience overload that runs the check with the transaction flag false.
            return this.CheckUnusedNodes(worker, false);
        }

        /// <summary>
        /// Reports nodes with an ID above 10 that no NodeLink row has as its child. The IDs go into
        /// AdditionalInfo, and Result is true only when the list is empty.
        /// </summary>
        public CheckInfo CheckUnusedNodes(BackgroundWorker worker, bool transaction) {
            CheckInfo retVal = new CheckInfo();
            // When the connection is not open, no query runs and the CheckInfo comes back exactly
            // as its constructor created it.
            if (this._dbi.State == ConnectionState.Open) {

                // The left join with an IS NULL test keeps only nodes that appear in no NodeLink
                // row as a child. Passing null instead of a parameter list is acceptable here
                // because the query has no markers.
                DataTable allNodes = this.ExecuteDBQuery("SELECT Node.ID AS NodeID, NodeType.[Label] AS NodeType "+
                "FROM NodeType INNER JOIN (Node LEFT JOIN NodeLink ON Node.[ID] = NodeLink.[ChildID]) ON NodeType.ID = Node.NodeTypeID "+
                    "WHERE (((Node.ID)>10) AND ((NodeLink.ChildID) Is Null))", null, transaction);


                int allNodesCount = allNodes.Rows.Count;
                List<int> unlinkedNodes = new List<int>();
                if (allNodesCount > 0) {
                    TreeNode node;
                    for (int i=0;i<allNodesCount;i++) {
                        int nodeID = Convert.ToInt32(allNodes.Rows[i]["NodeID"]);
                        string nodeType = (string)allNodes.Rows[i]["NodeType"];
                        node = new TreeNode(nodeType + " (" + nodeID + ")");
                        node.Tag = new NodeInfo(nodeID, nodeType);
                        unlinkedNodes.Add(nodeID);
                    }
                }

                // AdditionalInfo is set in both branches, so callers always get a list, which is
                // empty when the check passes.
                if (allNodesCount==0) { // Worked -> no unlinked nodes!
                    retVal.AdditionalInfo = unlinkedNodes;
                    retVal.Result = true;
                } else {
                    retVal.AdditionalInfo = unlinkedNodes;
                    retVal.Result = false;
                }
            }
            
            return retVal;
        }
    }
}
