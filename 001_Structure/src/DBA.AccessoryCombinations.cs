/*
 * Reads and writes rows for light-emitting objects, maintenance factors, information records and
 * accessory combinations through ExecuteDBQuery and ExecuteDBNonQuery, and every method hands its
 * transaction flag straight to them (SaveInformation passes true instead). The Check…InDB methods
 * look for a row whose columns equal a given object's values and return its ID or -1, so a caller
 * can reuse that row rather than insert a duplicate. GetNextFreeID returns one past the largest
 * stored ID. An accessory combination is an ordered list of accessory node IDs: a header row with
 * a hash in AccessoryCombinationData, one row per accessory in AccessoryCombinations, and link
 * rows in ArticleAccessoryModifications that tie article nodes, and optionally a modification, to
 * a combination.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dial.Data.OleDatabases;
using PhotometryExport;
using System.Security.Cryptography;
using System.Linq;

namespace Structure {

    public partial class DBA {

        /// <summary>
        /// Returns the ID of a GeometryHeightLightEmittingObject row whose four heights at C0, C90,
        /// C180 and C270 all equal the given object's values, or -1 when no row matches. The
        /// heights are compared as exact doubles, so a stored 2.5 does not match 2.5000001.
        /// </summary>
        public int CheckGeometryHeightLEOInDB(GeometryHeightLEO geoHeightLEO, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter h0Param = new OleDatabaseCommandParameter("HeightC0", System.Data.OleDb.OleDbType.Double, geoHeightLEO.HeightC0);
            OleDatabaseCommandParameter h90Param = new OleDatabaseCommandParameter("HeightC90", System.Data.OleDb.OleDbType.Double, geoHeightLEO.HeightC90);
            OleDatabaseCommandParameter h180Param = new OleDatabaseCommandParameter("HeightC180", System.Data.OleDb.OleDbType.Double, geoHeightLEO.HeightC180);
            OleDatabaseCommandParameter h270Param = new OleDatabaseCommandParameter("HeightC270", System.Data.OleDb.OleDbType.Double, geoHeightLEO.HeightC270);

            parameters.Add(h0Param);
            parameters.Add(h90Param);
            parameters.Add(h180Param);
            parameters.Add(h270Param);

            // Each bracketed placeholder in the SQL has the same name as one of the parameters
            // added above.
            DataTable dbGeoHeightLEOResults = ExecuteDBQuery("SELECT ID FROM GeometryHeightLightEmittingObject WHERE HeightC0=[HeightC0:] AND HeightC90=[HeightC90:] AND HeightC180=[HeightC180:] AND HeightC270=[HeightC270:]", parameters, transaction);

            // When several rows match, only the ID of the first row returned is used. The query
            // has no ORDER BY, so this code does not decide which matching row comes first.
            if (dbGeoHeightLEOResults.Rows.Count > 0) {
                return Convert.ToInt32(dbGeoHeightLEOResults.Rows[0]["ID"]);
            }
            return -1;
        }

        /// <summary>
        /// Returns the ID of a LightEmittingObjMF row whose maintenance interval and four
        /// maintenance factors (very clean, clean, normal, dirty) all equal the given object's
        /// values, or -1 when none matches. All five are compared as exact doubles.
        /// </summary>
        public int CheckPhotometryMFInDB(PhotometryMF photoMF, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter intervalParm = new OleDatabaseCommandParameter("Interval", System.Data.OleDb.OleDbType.Double, photoMF.MaintenanceInterval);
            OleDatabaseCommandParameter veryCleanParm = new OleDatabaseCommandParameter("MFVeryClean", System.Data.OleDb.OleDbType.Double, photoMF.MFVeryClean);
            OleDatabaseCommandParameter cleanParm = new OleDatabaseCommandParameter("MFClean", System.Data.OleDb.OleDbType.Double, photoMF.MFClean);
            OleDatabaseCommandParameter normalParm = new OleDatabaseCommandParameter("MFNormal", System.Data.OleDb.OleDbType.Double, photoMF.MFNormal);
            OleDatabaseCommandParameter dirtyParm = new OleDatabaseCommandParameter("MFDirty", System.Data.OleDb.OleDbType.Double, photoMF.MFDirty);

            parameters.Add(intervalParm);
            parameters.Add(veryCleanParm);
            parameters.Add(cleanParm);
            parameters.Add(normalParm);
            parameters.Add(dirtyParm);

            DataTable dbPhotMFResults = ExecuteDBQuery("SELECT ID FROM LightEmittingObjMF WHERE MaintenanceInterval=[Interval:] AND MaintenanceFactorVeryClean=[MFVeryClean:] AND MaintenanceFactorClean=[MFClean:] AND MaintenanceFactorNormal=[MFNormal:] AND MaintenanceFactorDirty=[MFDirty:]", parameters, transaction);

            if (dbPhotMFResults.Rows.Count > 0) {
                return Convert.ToInt32(dbPhotMFResults.Rows[0]["ID"]);
            }
            return -1;
        }

        /// <summary>
        /// Returns the ID of an Information row with the same type, DialDefined flag, text content
        /// and numeric content, or -1 when none matches.
        /// </summary>
        public int CheckInformationInDB(Information info, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter infoTypeIDParm = new OleDatabaseCommandParameter("InfoTypeID", System.Data.OleDb.OleDbType.Integer, info.InformationTypeID);
            OleDatabaseCommandParameter dialDef = new OleDatabaseCommandParameter("DialDefined", System.Data.OleDb.OleDbType.Integer, info.DialDefined);
            OleDatabaseCommandParameter content = new OleDatabaseCommandParameter("Content", System.Data.OleDb.OleDbType.VarWChar, info.Content);
            OleDatabaseCommandParameter numContent = new OleDatabaseCommandParameter("NumericContent", System.Data.OleDb.OleDbType.Double, info.NumericContent);

            parameters.Add(infoTypeIDParm);
            parameters.Add(dialDef);
            parameters.Add(content);
            parameters.Add(numContent);

            // StrComp with compare mode 0 is a binary comparison that returns 0 only for equal
            // text, so Content must match case for case. A plain = on text would ignore case, for
            // example "Lamp" = "lamp".
            DataTable dbInfoResults = ExecuteDBQuery("SELECT ID FROM Information WHERE InformationTypeID=[InfoTypeID:] AND DialDefined=[DialDefined:] AND StrComp(Content, [Content:], 0)= 0 AND NumericContent = [NumericContent:]", parameters, transaction);

            if (dbInfoResults.Rows.Count > 0) {
                return Convert.ToInt32(dbInfoResults.Rows[0]["ID"]);
            }
            return -1;
        }

        /// <summary>
        /// Returns the ID of a LampMF row whose burning time, lumen maintenance factor and survival
        /// factor all equal the given values, or -1 when none matches. The three doubles are
        /// compared exactly.
        /// </summary>
        public int CheckLampMFInDB(LampMF lampMF, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter btParam = new OleDatabaseCommandParameter("BurningTime", System.Data.OleDb.OleDbType.Double, lampMF.BurningTime);
            OleDatabaseCommandParameter lmfParam = new OleDatabaseCommandParameter("LMF", System.Data.OleDb.OleDbType.Double, lampMF.LumenMaintenanceFactor);
            OleDatabaseCommandParameter survivalParam = new OleDatabaseCommandParameter("SurvivalFactor", System.Data.OleDb.OleDbType.Double, lampMF.SurvivalFactor);

            parameters.Add(btParam);
            parameters.Add(lmfParam);
            parameters.Add(survivalParam);

            DataTable dbLampMFResults = ExecuteDBQuery("SELECT ID FROM LampMF WHERE BurningTime=[BurningTime:] AND LumenMaintenanceFactor=[LMF:] AND SurvivalFactor = [SurvivalFactor:]", parameters, transaction);

            if (dbLampMFResults.Rows.Count > 0) {
                return Convert.ToInt32(dbLampMFResults.Rows[0]["ID"]);
            }
            return -1;
        }

        /// <summary>
        /// Returns the ID of a LanguageDependentInfo row with the same type, DialDefined flag,
        /// language and exact content, or -1 when none matches. The query selects candidates, and
        /// the final exact match on content is done in memory.
        /// </summary>
        public int CheckLanguageDependentInformationInDB(LanguageDependentInformation info, bool transaction) {
            // A null Content is replaced by an empty string on the caller's own object, so
            // info.Content is never null after this call. The query parameter and the in-memory
            // comparison below both use that value.
            if (info.Content == null) {
                info.Content = string.Empty;
            }
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter infoTypeIDParm = new OleDatabaseCommandParameter("InfoTypeID", System.Data.OleDb.OleDbType.Integer, info.InformationTypeID);
            OleDatabaseCommandParameter dialDef = new OleDatabaseCommandParameter("DialDefined", System.Data.OleDb.OleDbType.Integer, info.DialDefined);
            OleDatabaseCommandParameter content = new OleDatabaseCommandParameter("Content", System.Data.OleDb.OleDbType.VarWChar, info.Content);
            OleDatabaseCommandParameter langID = new OleDatabaseCommandParameter("LangID", System.Data.OleDb.OleDbType.Integer, info.LangID);

            parameters.Add(infoTypeIDParm);
            parameters.Add(dialDef);
            parameters.Add(content);
            parameters.Add(langID);

            // Content is selected as well as ID so that the rows can be checked again below. The =
            // comparison in the SQL ignores case and can return rows whose text differs only in
            // case.
            DataTable dbInfoResults = ExecuteDBQuery("SELECT ID, Content FROM LanguageDependentInfo WHERE LanguageDependentInfoTypeID=[InfoTypeID:] AND DialDefined=[DialDefined:] AND Content=[Content:] AND LanguageID=[LangID:]", parameters, transaction);

            // string.Equals is an ordinal, case-sensitive comparison. If the stored rows hold
            // "Lamp" and "lamp" and info.Content is "lamp", the query returns both rows, and only
            // the "lamp" row passes here. A DBNull content becomes an empty string through
            // ToString.
            DataRow result = dbInfoResults.Rows.OfType<DataRow>().FirstOrDefault(row => row["Content"].ToString().Equals(info.Content));

            if (result != null) {
                return Convert.ToInt32(result["ID"]);
            }
            return -1;
        }

        /// <summary>
        /// Returns one past the largest ID in the named table, or 1 when the table has no rows. For
        /// IDs 3, 7 and 12 it returns 13. Gaps are never filled. The table name is placed directly
        /// into the SQL text, so it must be a valid table name and not a value to bind.
        /// </summary>
        public int GetNextFreeID(string table, bool transaction) {
            int nextFreeID = 1;

            string cmdString = "SELECT MAX(ID) AS MaxID FROM " + table;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            DataTable dbMaxIDResult = ExecuteDBQuery(cmdString, parameters, transaction);

            // MAX over an empty table still returns one row, with NULL in MaxID. The DBNull test
            // makes that case keep the default of 1.
            if (dbMaxIDResult.Rows.Count > 0) {
                if (dbMaxIDResult.Rows[0]["MaxID"] != DBNull.Value) {
                    int maxId = Convert.ToInt32(dbMaxIDResult.Rows[0]["MaxID"]);
                    nextFreeID = maxId + 1;
                }
            }

            return nextFreeID;
        }

        /// <summary>
        /// Works like the overload above but takes the maximum of the column idField, which is also
        /// placed directly into the SQL text. It returns 1 when the table is empty or the column
        /// holds only NULLs.
        /// </summary>
        public int GetNextFreeID(string table, string idField, bool transaction) {
            int nextFreeID = 1;

            string cmdString = "SELECT MAX(" + idField + ") AS MaxID FROM " + table;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

            DataTable dbMaxIDResult = ExecuteDBQuery(cmdString, parameters, transaction);

            if (dbMaxIDResult.Rows.Count > 0) {
                if (dbMaxIDResult.Rows[0]["MaxID"] != DBNull.Value) {
                    int maxId = Convert.ToInt32(dbMaxIDResult.Rows[0]["MaxID"]);
                    nextFreeID = maxId + 1;
                }
            }

            return nextFreeID;
        }

        /// <summary>
        /// Takes the maximum ID only among rows whose DialDefined equals the given value, so IDs in
        /// rows with other DialDefined values do not affect the result. It returns 1 when no row
        /// has that value.
        /// </summary>
        public int GetNextFreeID(string table, int dialDefined, bool transaction) {
            int nextFreeID = 1;

            string cmdString = "SELECT MAX(ID) AS MaxID FROM " + table + " WHERE DialDefined=[DialDefined:]";
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("DialDefined", System.Data.OleDb.OleDbType.Integer, dialDefined);

            parameters.Add(param);

            DataTable dbMaxIDResult = ExecuteDBQuery(cmdString, parameters, transaction);

            if (dbMaxIDResult.Rows.Count > 0) {
                if (dbMaxIDResult.Rows[0]["MaxID"] != DBNull.Value) {
                    int maxId = Convert.ToInt32(dbMaxIDResult.Rows[0]["MaxID"]);
                    nextFreeID = maxId + 1;
                }
            }

            return nextFreeID;
        }

        /// <summary>
        /// Inserts an Information row under the ID already set on info; no ID is generated here. It
        /// always passes true as the transaction flag, whatever flag the caller is using. It
        /// returns true only when exactly one row was inserted.
        /// </summary>
        public bool SaveInformation(Information info) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter idParam = new OleDatabaseCommandParameter("ID", System.Data.OleDb.OleDbType.Integer, info.ID);
            OleDatabaseCommandParameter contentParam = new OleDatabaseCommandParameter("Content", System.Data.OleDb.OleDbType.VarWChar, info.Content);
            OleDatabaseCommandParameter numContentParam = new OleDatabaseCommandParameter("NumericContent", System.Data.OleDb.OleDbType.Double, info.NumericContent);
            OleDatabaseCommandParameter infoTypeIDParam = new OleDatabaseCommandParameter("InformationTypeID", System.Data.OleDb.OleDbType.Integer, info.InformationTypeID);
            OleDatabaseCommandParameter dialDefParam = new OleDatabaseCommandParameter("DialDefined", System.Data.OleDb.OleDbType.Integer, info.DialDefined);

            parameters.Add(idParam);
            parameters.Add(contentParam);
            parameters.Add(numContentParam);
            parameters.Add(infoTypeIDParam);
            parameters.Add(dialDefParam);


            if (ExecuteDBNonQuery("INSERT INTO Information (ID, Content, NumericContent, InformationTypeID, DialDefined) VALUES ([ID:], [Content:], [NumericContent:], [InformationTypeID:], [DialDefined:])", parameters, true) == 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the ModificationId of the link row for the given article and combination. It
        /// returns true only when exactly one row was changed, so it returns false when no link
        /// exists and also when more than one link row matched, even though all matching rows were
        /// changed.
        /// </summary>
        public bool UpdateModificationLink(int articleNodeId, int combiId, int modificationId, bool transaction) {
            string statement = "UPDATE ArticleAccessoryModifications SET ModificationId = [ModificationID:] WHERE ArticleNodeId=[ArticleNodeId:] AND AccessoryCombinationId=[AccessoryCombinationId:]";

            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter modIDParam = new OleDatabaseCommandParameter("ModificationID", System.Data.OleDb.OleDbType.Integer, modificationId);
            OleDatabaseCommandParameter articleNodeIDParam = new OleDatabaseCommandParameter("ArticleNodeId", System.Data.OleDb.OleDbType.Integer, articleNodeId);
            OleDatabaseCommandParameter accessoryCombinationIDParam = new OleDatabaseCommandParameter("AccessoryCombinationId", System.Data.OleDb.OleDbType.Integer, combiId);
            parameters.Add(modIDParam);
            parameters.Add(articleNodeIDParam);
            parameters.Add(accessoryCombinationIDParam);
            if (ExecuteDBNonQuery(statement, parameters, transaction) == 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the ModificationId stored on the first link row for the given article and
        /// combination. It returns -1 when no link exists or when that row's ModificationId is
        /// NULL.
        /// </summary>
        public int GetModificationNodeId(int articleNodeId, int combiId, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter artNodeIDParam = new OleDatabaseCommandParameter("ArticleNodeId", System.Data.OleDb.OleDbType.Integer, articleNodeId);
            OleDatabaseCommandParameter combiIDParam = new OleDatabaseCommandParameter("AccessoryCombinationId", System.Data.OleDb.OleDbType.Integer, combiId);
            parameters.Add(artNodeIDParam);
            parameters.Add(combiIDParam);
            DataTable queryResults = ExecuteDBQuery("SELECT ModificationId FROM ArticleAccessoryModifications WHERE ArticleNodeId=[ArticleNodeId:] AND AccessoryCombinationId=[AccessoryCombinationId:]", parameters, transaction);
            if (queryResults != null && queryResults.Rows.Count > 0) {
                DataRow dr = queryResults.Rows[0];
                if (dr["ModificationId"] != DBNull.Value) {
                    int modificationNodeId = Convert.ToInt32(dr["ModificationId"]);
                    return modificationNodeId;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Returns the ID of every combination linked to one article node, one entry per link row
        /// and in the order the query returns them. If no link exists, the list is empty.
        /// </summary>
        public List<int> GetAccessoryCombinationsFromSelectedLuminaire(int articleNodeId, bool transaction) {
            List<int> accessoryCombiIDs = new List<int>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter idParam = new OleDatabaseCommandParameter("ArticleNodeId", System.Data.OleDb.OleDbType.Integer, articleNodeId);
            parameters.Add(idParam);
            DataTable queryResults = ExecuteDBQuery("SELECT AccessoryCombinationId FROM ArticleAccessoryModifications WHERE ArticleNodeId=[ArticleNodeId:]", parameters, transaction);
            if (queryResults != null) {
                foreach (DataRow dr in queryResults.Rows) {
                    int accessoryCombinationId = Convert.ToInt32(dr["AccessoryCombinationId"]);
                    accessoryCombiIDs.Add(accessoryCombinationId);
                }
            }
            return accessoryCombiIDs;
        }

        /// <summary>
        /// Returns the combinations linked to every given article node, in other words the
        /// intersection of the per-article lists. An empty input list returns an empty list,
        /// because the loop never runs. The order of the result follows the first article's rows.
        /// </summary>
        public List<int> GetAccessoryCombinationsFromSelectedLuminaire(List<int> articleNodeIds, bool transaction) {
            // A single article needs no intersection, so the one-article overload handles it.
            if (articleNodeIds.Count == 1)
                return GetAccessoryCombinationsFromSelectedLuminaire(articleNodeIds[0], transaction);

            List<int> accessoryCombiIDs = new List<int>();

            int i = 0;
            // Example: article A links combinations {1, 2, 3}, B links {2, 3, 4} and C links {3}.
            // After A the list is {1, 2, 3}, after B it is {2, 3}, and after C it is {3}.
            foreach (int articleNodeId in articleNodeIds) {
                List<int> tmpAccessoryCombiIDs = new List<int>();
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter idParam = new OleDatabaseCommandParameter("ArticleNodeId", System.Data.OleDb.OleDbType.Integer, articleNodeId);
                parameters.Add(idParam);
                DataTable queryResults = ExecuteDBQuery("SELECT AccessoryCombinationId FROM ArticleAccessoryModifications WHERE ArticleNodeId=[ArticleNodeId:]", parameters, transaction);
                if (queryResults != null) {                    
                    foreach (DataRow dr in queryResults.Rows) {
                        int accessoryCombinationId = Convert.ToInt32(dr["AccessoryCombinationId"]);
                        tmpAccessoryCombiIDs.Add(accessoryCombinationId);
                    }
                }

                // The first article fills the list, and each later article only removes IDs it
                // does not link. The IDs to remove are collected first because removing items from
                // accessoryCombiIDs while a foreach is running over it throws
                // InvalidOperationException.
                if (i > 0) {
                    List<int> removeIDs = new List<int>();
                    foreach (int combiId in accessoryCombiIDs) {
                        if (!tmpAccessoryCombiIDs.Contains(combiId)) {
                            removeIDs.Add(combiId);                            
                        }
                    }

                    foreach (int removeID in removeIDs) {
                        accessoryCombiIDs.Remove(removeID);
                    }
                }
                else {
                    accessoryCombiIDs.AddRange(tmpAccessoryCombiIDs);
                }

                i++;
                // An empty result cannot grow again, because later articles only remove IDs, so
                // the queries for the remaining articles are skipped.
                if (accessoryCombiIDs.Count == 0)
                    break;
            }

            return accessoryCombiIDs;
        }

        /// <summary>
        /// Returns the accessory node IDs stored for one combination ID, with an empty list for an
        /// unknown ID. The query does not read or sort by OrderNo, so the list follows the order
        /// the database returns the rows in.
        /// </summary>
        public List<int> GetAccessoriesFromCombination(int combiId, bool transaction) {
            List<int> accessoryIds = new List<int>();
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("Id", System.Data.OleDb.OleDbType.Integer, combiId);
            parameters.Add(param);
            DataTable queryResults = ExecuteDBQuery("SELECT AccessoryNodeId FROM AccessoryCombinations WHERE ID=[Id:]", parameters, transaction);
            if (queryResults != null) {
                foreach (DataRow dr in queryResults.Rows) {
                    int accessoryNodeId = Convert.ToInt32(dr["AccessoryNodeId"]);
                    accessoryIds.Add(accessoryNodeId);
                }
            }
            return accessoryIds;
        }

        /// <summary>
        /// Looks up a combination by its hash string and returns its ID, or -1 when no header row
        /// has that hash or its ID is NULL. SaveAccessoryCombination uses it to reuse an existing
        /// combination.
        /// </summary>
        public int GetAccessoryCombination(string hash, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter param = new OleDatabaseCommandParameter("HashValue", System.Data.OleDb.OleDbType.VarWChar, hash);
            parameters.Add(param);
            DataTable queryResults = ExecuteDBQuery("SELECT ID FROM AccessoryCombinationData WHERE HashValue=[HashValue:]", parameters, transaction);
            if (queryResults != null && queryResults.Rows.Count > 0 && queryResults.Rows[0][0] != DBNull.Value) {
                return Convert.ToInt32(queryResults.Rows[0][0]);
            }
            return -1;
        }

        /// <summary>
        /// Adds the number of article link rows to the number of template uses. For example, two
        /// linked articles and one template give 3.
        /// </summary>
        public int GetAccessoryCombinationUseCount(int combiId, bool transaction) {
            int inArticle = GetAccessoryCombinationUseInArticleCount(combiId, transaction);
            int inTemplate = GetAccessoryCombinationUseInTemplateCount(combiId, transaction);
            return inArticle + inTemplate;
        }

        /// <summary>
        /// COUNT always returns one row, so a combination with no links yields 0 from the query
        /// itself. The final return 0 covers only a null table or a NULL value.
        /// </summary>
        private int GetAccessoryCombinationUseInArticleCount(int combiId, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter combiIDParam = new OleDatabaseCommandParameter("AccessoryCombinationId", System.Data.OleDb.OleDbType.Integer, combiId);
            parameters.Add(combiIDParam);
            DataTable queryResults = ExecuteDBQuery("SELECT COUNT(ArticleNodeId) FROM ArticleAccessoryModifications WHERE AccessoryCombinationId=[AccessoryCombinationId:]", parameters, transaction);
            if (queryResults != null && queryResults.Rows.Count > 0 && queryResults.Rows[0][0] != DBNull.Value) {
                return Convert.ToInt32(queryResults.Rows[0][0]);
            }
            return 0;
        }

        /// <summary>
        /// Counts template nodes whose information content contains the combination ID followed by
        /// '#'. The node type, subtype, DialDefined and information-type values in the HAVING
        /// clause are fixed in the SQL text.
        /// </summary>
        private int GetAccessoryCombinationUseInTemplateCount(int combiId, bool transaction) {
            string commandString = "SELECT Count(Node.ID) AS AnzahlvonID FROM Node INNER JOIN (Information INNER JOIN InformationLink ON Information.ID = InformationLink.ChildID) ON Node.ID = InformationLink.ParentID GROUP BY Node.NodeTypeID, Node.NodeSubTypeID, Information.DialDefined, Information.InformationTypeID, Information.Content HAVING (((Node.NodeTypeID)=21) AND ((Node.NodeSubTypeID)=48) AND ((Information.DialDefined)=1) AND ((Information.InformationTypeID)=41) AND ((Information.[Content]) LIKE \"%[ContentToFind:]%\"));";
            // For combiId 7 the search text is "7#", and the condition becomes LIKE "%7#%". The
            // text goes into the SQL by string replacement, so the executor gets null instead of a
            // parameter collection.
            string contentToFind = string.Format("{0}#", combiId);
            commandString = commandString.Replace("[ContentToFind:]", contentToFind);            
            // The query returns one row per distinct group of the GROUP BY columns, and only the
            // count in the first row is returned. The using block disposes the DataTable once the
            // value has been read.
            using (DataTable templateKeyQuery = ExecuteDBQuery(commandString, null, transaction)) {
                if (templateKeyQuery != null && templateKeyQuery.Rows.Count > 0 && templateKeyQuery.Rows[0][0] != DBNull.Value) {
                    return Convert.ToInt32(templateKeyQuery.Rows[0][0]);
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns true when at least one link row joins the given article node to the given
        /// combination, and false when none does.
        /// </summary>
        public bool HasAccessoryCombination(int articleNodeId, int combiId, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter artNodeIDParam = new OleDatabaseCommandParameter("ArticleNodeId", System.Data.OleDb.OleDbType.Integer, articleNodeId);
            OleDatabaseCommandParameter combiIDParam = new OleDatabaseCommandParameter("AccessoryCombinationId", System.Data.OleDb.OleDbType.Integer, combiId);
            parameters.Add(artNodeIDParam);
            parameters.Add(combiIDParam);
            DataTable queryResults = ExecuteDBQuery("SELECT COUNT(ArticleNodeId) FROM ArticleAccessoryModifications WHERE ArticleNodeId=[ArticleNodeId:] AND AccessoryCombinationId=[AccessoryCombinationId:]", parameters, transaction);
            if (queryResults != null && queryResults.Rows.Count > 0 && queryResults.Rows[0][0] != DBNull.Value) {
                if (Convert.ToInt32(queryResults.Rows[0][0]) > 0)
                    return true;
                
            }
            return false;
        }

        /// <summary>
        /// Returns the ID of the combination for this list of accessories and creates it first if
        /// it is new. The hash computed from the list and the order flag is the key: if a header
        /// row already has that hash, its ID is returned and nothing is inserted.
        /// </summary>
        public int SaveAccessoryCombination(List<int> accessoryIds, bool accessoryOrderMatters, bool transaction) {
            string hash = ComputeAccessoryCombinationHash(accessoryIds, accessoryOrderMatters);
            int combinationId = GetAccessoryCombination(hash, transaction);
            if (combinationId == -1) {
                // The new ID is one past the largest ID in AccessoryCombinations or
                // AccessoryCombinationData, and the header row goes into AccessoryCombinationData
                // under that same ID. Both tables therefore share one ID sequence.
                combinationId = Math.Max(GetNextFreeID("AccessoryCombinations", transaction), GetNextFreeID("AccessoryCombinationData", transaction));
                string cmdString = "INSERT INTO AccessoryCombinationData (ID, HashValue) VALUES ([ID:], [HashValue:])";
                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter idParam = new OleDatabaseCommandParameter("ID", System.Data.OleDb.OleDbType.Integer, combinationId);
                OleDatabaseCommandParameter hashParam = new OleDatabaseCommandParameter("HashValue", System.Data.OleDb.OleDbType.VarWChar, hash);
                parameters.Add(idParam);
                parameters.Add(hashParam);
                ExecuteDBNonQuery(cmdString, parameters, transaction);

                // Every accessory row repeats the combination ID, so in AccessoryCombinations one
                // ID spans several rows, and the rows of one combination differ by OrderNo.
                cmdString = "INSERT INTO AccessoryCombinations (ID, AccessoryNodeId, OrderNo) VALUES ([CombinationId:], [AccessoryNodeId:], [OrderNo:])";
                // OrderNo is the accessory's index in accessoryIds, starting at 0. For the list
                // [15, 9, 22] under ID 13 the rows are (13, 15, 0), (13, 9, 1) and (13, 22, 2). An
                // empty list leaves only the header row.
                int i = 0;
                foreach (int accessoryId in accessoryIds) {
                    parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter combiIdParam = new OleDatabaseCommandParameter("CombinationId", System.Data.OleDb.OleDbType.Integer, combinationId);
                    OleDatabaseCommandParameter accNodeIdParam = new OleDatabaseCommandParameter("AccessoryNodeId", System.Data.OleDb.OleDbType.Integer, accessoryId);
                    OleDatabaseCommandParameter orderNoParm = new OleDatabaseCommandParameter("OrderNo", System.Data.OleDb.OleDbType.Integer, i);
                    parameters.Add(combiIdParam);
                    parameters.Add(accNodeIdParam);
                    parameters.Add(orderNoParm);
                    ExecuteDBNonQuery(cmdString, parameters, transaction);
                    i++;
                }
            }
            return combinationId;
        }

        /// <summary>
        /// Adds a link row joining an article node, a combination and a modification. It returns
        /// true when exactly one row was inserted.
        /// </summary>
        public bool SaveAccessoryCombiModification(int articleNodeId, int combiId, int modificationId, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter artNodeParm = new OleDatabaseCommandParameter("ArticleNodeId", System.Data.OleDb.OleDbType.VarWChar, articleNodeId);
            OleDatabaseCommandParameter combiIDParm = new OleDatabaseCommandParameter("AccessoryCombinationId", System.Data.OleDb.OleDbType.Integer, combiId);
            OleDatabaseCommandParameter modIDParm = new OleDatabaseCommandParameter("ModificationId", System.Data.OleDb.OleDbType.Integer, modificationId);
            parameters.Add(artNodeParm);
            parameters.Add(combiIDParm);
            parameters.Add(modIDParm);
            if (ExecuteDBNonQuery("INSERT INTO ArticleAccessoryModifications (ArticleNodeId, AccessoryCombinationId, ModificationId) VALUES ([ArticleNodeId:], [AccessoryCombinationId:], [ModificationId:])", parameters, transaction) == 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a link row without a ModificationId, so that column gets whatever the table gives
        /// it by default. GetModificationNodeId returns -1 for such a row if the column is NULL,
        /// and UpdateModificationLink can set the value later.
        /// </summary>
        public bool SaveAccessoryCombiModification(int articleNodeId, int combiId, bool transaction) {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter artNodeParm = new OleDatabaseCommandParameter("ArticleNodeId", System.Data.OleDb.OleDbType.VarWChar, articleNodeId);
            OleDatabaseCommandParameter combiIDParm = new OleDatabaseCommandParameter("AccessoryCombinationId", System.Data.OleDb.OleDbType.Integer, combiId);
            parameters.Add(artNodeParm);
            parameters.Add(combiIDParm);
            if (ExecuteDBNonQuery("INSERT INTO ArticleAccessoryModifications (ArticleNodeId, AccessoryCombinationId) VALUES ([ArticleNodeId:], [AccessoryCombinationId:])", parameters, transaction) == 1) {
                return true;
            }
            return false;
        }
    } // class
} // namespace Structure
