/*
 * Article (luminaire) data is read here through ExecuteDBQuery, with SQL placeholders written as
 * [Name:] and filled from named OleDatabaseCommandParameter objects. Two orphan checks read Link
 * ChildIDs for one child table, inline them as a literal IN list, and report rows of the target
 * table missing from that list in a CheckInfo. The luminaire-table methods run one shared join
 * that yields article node, identifier, name, number and ArticleStatusID. They then drop rows in
 * memory with bit-mask tests on column index 4, walking backwards so RemoveAt never shifts a row
 * still to be visited. GetLuminaireTableForLumSearchImport combines GetNodeIdsWithInformation with
 * GetLuminaireTableWithoutStatus to add a per-row UseInLumSearch flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dial.Data.OleDatabases;
using StructureEnums;

namespace Structure
{
    public partial class DBA
    {
        //check MF tab if orphan exists af MF linkede til en særlig InfoType ikke findes
        public CheckInfo CheckLampMFOrphans(bool transaction)
        {
            CheckInfo info = new CheckInfo();

            // When the connection is not Open, no query runs: only Result=false is set, and
            // Message and AdditionalInfo keep whatever CheckInfo starts with.
            if (_dbi.State == ConnectionState.Open)
            {
                // [ChildTable:] is bound by name to the "ChildTable" parameter built below, so
                // both names must change together.
                string queryChild = "SELECT ChildID FROM Link WHERE Link.ChildTableNameID = [ChildTable:];";

                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parametersChildID = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameterChildTableNameId = new OleDatabaseCommandParameter("ChildTable", System.Data.OleDb.OleDbType.Integer, (int)DataTableNames.LampMF);
                parametersChildID.Add(parameterChildTableNameId);

                var dt = ExecuteDBQuery(queryChild, parametersChildID, transaction);

                int count = dt.Rows.Count;
                // Builds a literal SQL list from the ChildIDs: each ID is appended with a comma,
                // the last comma is dropped and ")" is closed. Example: ChildIDs 4 and 9 give
                // "(4,9," then "(4,9" then "(4,9)". With no rows the list becomes "(-1)", so NOT
                // IN stays valid syntax and every LampMF row whose ID is not -1 is reported.
                var temp = new StringBuilder("(");
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Convert.ToInt32 keeps the list to bare integers before it is spliced
                        // into SQL; repeated ChildIDs only repeat entries and do not change the
                        // result.
                        temp.Append(Convert.ToInt32(dt.Rows[i]["ChildID"]) + ",");
                    }
                    temp.Remove(temp.Length - 1, 1);
                    temp.Append(")");
                }
                else temp.Append("-1)");

                // This second query has no parameters; its length grows by one entry per Link row
                // read above.
                string query = "SELECT ID FROM LampMF WHERE LampMF.ID NOT IN " + temp;

                var orphanRows = ExecuteDBQuery(query, null, transaction);
                int count1 = orphanRows.Rows.Count;

                // The list is created even when empty, so AdditionalInfo is a list in both
                // outcomes whenever the connection was open.
                List<int> orphanIds = new List<int>();
                if (count1 > 0)
                {
                    for (int i = 0; i < count1; i++)
                    {
                        int id = Convert.ToInt32(orphanRows.Rows[i]["ID"]);
                        orphanIds.Add(id);
                    }
                }

                // count1 equals orphanIds.Count here, so an empty list means success.
                if (count1 == 0)
                {
                    info.Result = true;
                    info.AdditionalInfo = orphanIds;
                }
                else
                {
                    info.Message = "Not all lamp MF are linked.!";
                    info.Result = false;
                    info.AdditionalInfo = orphanIds;
                }

            }
            else info.Result = false;

            return info;
        }

        //check GeoHeightLEO toh orphans findes
        public CheckInfo CheckGeoHeightLEOOrphans(bool transaction)
        {
            CheckInfo info = new CheckInfo();

            if (_dbi.State == ConnectionState.Open)
            {
                string queryChild = "SELECT ChildID FROM Link WHERE Link.ChildTableNameID = [ChildTable:];";

                OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parametersChildID = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter parameterChildTableNameId = new OleDatabaseCommandParameter("ChildTable", System.Data.OleDb.OleDbType.Integer, (int)DataTableNames.GeometryHeightLightEmittingObject);
                parametersChildID.Add(parameterChildTableNameId);

                var dt = ExecuteDBQuery(queryChild, parametersChildID, transaction);
                
                int count = dt.Rows.Count;
                // Same literal list construction: "(a,b,...)" from the ChildIDs, or "(-1)" when
                // Link has none for this table.
                var temp = new StringBuilder("(");
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        temp.Append(Convert.ToInt32(dt.Rows[i]["ChildID"]) + ",");
                    }
                    temp.Remove(temp.Length - 1, 1);
                    temp.Append(")");
                }
                else temp.Append("-1)");
                
                // ID is unqualified here, which resolves to GeometryHeightLightEmittingObject.ID
                // because it is the only table in the FROM clause.
                string query = "SELECT ID FROM GeometryHeightLightEmittingObject WHERE ID NOT IN " + temp;
                
                var orphanRows = ExecuteDBQuery(query, null, transaction);
                int count1 = orphanRows.Rows.Count;

                List<int> orphanIds = new List<int>();
                if (count1 > 0)
                {
                    for (int i = 0; i < count1; i++)
                    {
                        int id = Convert.ToInt32(orphanRows.Rows[i]["ID"]);
                        orphanIds.Add(id);
                    }
                }

                if (count1 == 0)
                {
                    info.Result = true;
                    info.AdditionalInfo = orphanIds;
                }
                else
                {
                    info.Message = "Not all geometry height leo entries are linked.!";
                    info.Result = false;
                    info.AdditionalInfo = orphanIds;
                }

            }
            else info.Result = false;

            return info;
        }

        /// <summary>
        /// Reads every article node with its status through a LEFT JOIN, so nodes without an
        /// _ArticleStatus row come back with NULL and are skipped. A node is kept when its status
        /// contains every bit of articleStatus. Example: status 6 with articleStatus 2 gives
        /// 6&amp;2=2, so it is kept; with articleStatus 1 it gives 0, so it is dropped. A node with
        /// several status rows can be added more than once.
        /// </summary>
        public List<Item> GetArticlesByStatus(ArticleStatus articleStatus, bool transaction)
        {
            var arts = new List<Item>();
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            var nodeType = new OleDatabaseCommandParameter("NodeType", System.Data.OleDb.OleDbType.Integer, (int)EntityTypes.Article);
            parameters.Add(nodeType);
            string query = @"SELECT Node.ID, [_ArticleStatus].ArticleStatusID
            FROM Node LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID
            WHERE Node.NodeTypeID=[NodeType:]";
            var dt = ExecuteDBQuery(query, parameters, transaction);
            foreach (DataRow row in dt.Rows)
            {
                if (row[1] != DBNull.Value)
                {
                    // If articleStatus is 0, the test becomes x&0==0, which holds for every
                    // non-null status.
                    if ((((long)Convert.ToUInt64(row[1]) & (int)articleStatus) == (int)articleStatus))
                    {
                        // The Item keeps the full stored status, not just the requested bits, and
                        // an empty string for its text.
                        var art = new Item(Convert.ToInt32(row[0]), string.Empty, Convert.ToUInt64(row[1]));
                        arts.Add(art);
                    }
                }
            }
            return arts;
        }

        /// <summary>
        /// Runs the shared luminaire join and then keeps only rows whose ArticleStatusID is
        /// non-null and contains all bits of articleStatus. Filtering relies on ArticleStatusID
        /// being the fifth selected column (index 4), so the SELECT order must not change.
        /// </summary>
        public DataTable GetLuminaireTableByStatus(ArticleStatus articleStatus, bool transaction)
        {
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            var nodeTypeId = new OleDatabaseCommandParameter("NodeTypeID", System.Data.OleDb.OleDbType.Integer, (int)EntityTypes.Article);
            var langDepInfoTypeIDName = new OleDatabaseCommandParameter("LangDepInfoTypeID", System.Data.OleDb.OleDbType.Integer, LanguageDependentInfoType.ArticleName);
            var langDepInfoTypeIDNum = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", System.Data.OleDb.OleDbType.Integer, LanguageDependentInfoType.ArticleNumber);
            parameters.Add(nodeTypeId);
            parameters.Add(langDepInfoTypeIDName);
            parameters.Add(langDepInfoTypeIDNum);
            
            // The WHERE conditions on both LanguageDependentInfo aliases exclude rows where those
            // joins found nothing, so a node appears only if it has a DialDefined=1, LanguageID=0
            // name entry and number entry. Each extra Link child of a node adds another row.
            string query = @"SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.Content, LanguageDependentInfoNum.Content AS ArticleNumber, [_ArticleStatus].ArticleStatusID
            FROM (((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID) LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:]";

            var dt = ExecuteDBQuery(query, parameters, transaction);

            // Walks from the last row down so that RemoveAt(i) only shifts rows that were already
            // checked.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
                if ((dt.Rows[i][4] == DBNull.Value)
                    || (((long)Convert.ToUInt64(dt.Rows[i][4]) & (int)articleStatus) != (int)articleStatus))
                    dt.Rows.RemoveAt(i);

            return dt;
        }

        /// <summary>
        /// Each list is OR-ed into one mask. A row survives only if its status holds every included
        /// bit and none of the excluded bits. Example: included {1,4} gives mask 5 and excluded {2}
        /// gives mask 2; status 5 is kept, 7 is removed (7&amp;2=2) and 1 is removed (1&amp;5=1,
        /// not 5).
        /// </summary>
        public DataTable GetLuminaireTableByStatus(List<ArticleStatus> articleStatiIncluded, List<ArticleStatus> articleStatiExcluded, bool transaction)
        {
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeTypeId = new OleDatabaseCommandParameter("NodeTypeID", System.Data.OleDb.OleDbType.Integer, (int)EntityTypes.Article);
            OleDatabaseCommandParameter langDepInfoTypeIDName = new OleDatabaseCommandParameter("LangDepInfoTypeID", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleName);
            OleDatabaseCommandParameter langDepInfoTypeIDNum = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleNumber);
            parameters.Add(nodeTypeId);
            parameters.Add(langDepInfoTypeIDName);
            parameters.Add(langDepInfoTypeIDNum);

            int maskIncluded = 0;
            int maskExcluded = 0;

            // An empty list leaves its mask at 0, which turns that half of the filter off.
            foreach (var item in articleStatiIncluded)
            {
                maskIncluded |= ((int)item);
            }

            foreach (var item in articleStatiExcluded)
            {
                maskExcluded |= ((int)item);
            }

            string query = @"SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.Content, LanguageDependentInfoNum.Content AS ArticleNumber, [_ArticleStatus].ArticleStatusID
            FROM (((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID) LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:]";

            var dt = ExecuteDBQuery(query, parameters, transaction);

            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                // Hvis artiklen kun lige mange bits som maskIncluded (inkl. alle 0 bits)
                if ((dt.Rows[i][4] == DBNull.Value && maskIncluded != 0)
                    || (dt.Rows[i][4] != DBNull.Value && (Convert.ToInt32(dt.Rows[i][4]) & maskIncluded) != maskIncluded)) {
                    
                    dt.Rows.RemoveAt(i);                    
                }
 
                // Hvis artiklen o overlapper de artikelstatus som skal ekskluderes.

                else if (dt.Rows[i][4] != DBNull.Value && ((Convert.ToInt32(dt.Rows[i][4]) & maskExcluded) > 0))
                {
                    dt.Rows.RemoveAt(i);
                }
               
            }

            return dt;
        }

        /// <summary>
        /// Filtering is identical to the list overload of GetLuminaireTableByStatus: included
        /// statuses must all be present (AND), and any single excluded status removes the row (OR).
        /// </summary>
        public DataTable GetLuminaireTableByStatusIncANDExcOR(List<ArticleStatus> articleStatiIncluded, List<ArticleStatus> articleStatiExcluded, bool transaction)
        {
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeTypeId = new OleDatabaseCommandParameter("NodeTypeID", System.Data.OleDb.OleDbType.Integer, (int)EntityTypes.Article);
            OleDatabaseCommandParameter langDepInfoTypeIDName = new OleDatabaseCommandParameter("LangDepInfoTypeID", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleName);
            OleDatabaseCommandParameter langDepInfoTypeIDNum = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleNumber);
            parameters.Add(nodeTypeId);
            parameters.Add(langDepInfoTypeIDName);
            parameters.Add(langDepInfoTypeIDNum);

            int maskIncluded = 0;
            int maskExcluded = 0;

            foreach (var item in articleStatiIncluded)
            {
                maskIncluded |= ((int)item);
            }

            foreach (var item in articleStatiExcluded)
            {
                maskExcluded |= ((int)item);
            }

            string query = @"SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.Content, LanguageDependentInfoNum.Content AS ArticleNumber, [_ArticleStatus].ArticleStatusID
            FROM (((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID) LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:]";

            var dt = ExecuteDBQuery(query, parameters, transaction);

            // Backward walk with the same two tests as the list overload of
            // GetLuminaireTableByStatus; the else keeps a row from being removed twice.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                // Hvis artiklen kun lige mange bits som maskIncluded (inkl. alle 0 bits)
                if ((dt.Rows[i][4] == DBNull.Value && maskIncluded != 0)
                    || (dt.Rows[i][4] != DBNull.Value && (Convert.ToInt32(dt.Rows[i][4]) & maskIncluded) != maskIncluded))
                {

                    dt.Rows.RemoveAt(i);
                }

                // Hvis artiklen overlapper de artikelstatus som skal ekskluderes.

                else if (dt.Rows[i][4] != DBNull.Value && ((Convert.ToInt32(dt.Rows[i][4]) & maskExcluded) > 0))
                {
                    dt.Rows.RemoveAt(i);
                }

            }

            return dt;
        }

        /// <summary>
        /// Unlike the AND variant, a row passes the include test if it shares at least one bit with
        /// maskIncluded. Example: mask 5 with status 4 gives 4&amp;5=4, so it is kept; status 2
        /// gives 0, so it is removed. A maskIncluded of 0 disables the include test. Excluded
        /// statuses still remove a row on any overlap.
        /// </summary>
        public DataTable GetLuminaireTableByStatusOR(List<ArticleStatus> articleStatiIncluded, List<ArticleStatus> articleStatiExcluded, bool transaction)
        {
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter nodeTypeId = new OleDatabaseCommandParameter("NodeTypeID", System.Data.OleDb.OleDbType.Integer, (int)EntityTypes.Article);
            OleDatabaseCommandParameter langDepInfoTypeIDName = new OleDatabaseCommandParameter("LangDepInfoTypeID", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleName);
            OleDatabaseCommandParameter langDepInfoTypeIDNum = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleNumber);
            parameters.Add(nodeTypeId);
            parameters.Add(langDepInfoTypeIDName);
            parameters.Add(langDepInfoTypeIDNum);

            int maskIncluded = 0;
            int maskExcluded = 0;

            foreach (var item in articleStatiIncluded)
            {
                maskIncluded |= ((int)item);
            }

            foreach (var item in articleStatiExcluded)
            {
                maskExcluded |= ((int)item);
            }

            string query = @"SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.Content, LanguageDependentInfoNum.Content AS ArticleNumber, [_ArticleStatus].ArticleStatusID
            FROM (((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID) LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:]";

            var dt = ExecuteDBQuery(query, parameters, transaction);

            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                // Hvis artiklen ingeneiste har nogen af de bits som maskIncluded.
                if ((dt.Rows[i][4] == DBNull.Value && maskIncluded != 0)
                    || (dt.Rows[i][4] != DBNull.Value && ((Convert.ToInt32(dt.Rows[i][4]) & maskIncluded) == 0) && maskIncluded != 0) )
                {
                    dt.Rows.RemoveAt(i);
                }

                // Hvis artiklen overlapper de artikelstatus som skal ekskluderes.

                else if (dt.Rows[i][4] != DBNull.Value && ((Convert.ToInt32(dt.Rows[i][4]) & maskExcluded) > 0))
                {
                    dt.Rows.RemoveAt(i);
                }

            }

            return dt;
        }

        /// <summary>
        /// Returns the inverse of the single-status GetLuminaireTableByStatus, ordered by Node.ID.
        /// Rows whose status contains all bits of articleStatus are removed, while NULL-status rows
        /// are kept. An articleStatus of 0 would remove every row with a non-null status, because
        /// x&amp;0==0.
        /// </summary>
        public DataTable GetLuminaireTableWithoutStatus(ArticleStatus articleStatus, bool transaction)
        {
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            var nodeTypeId = new OleDatabaseCommandParameter("NodeTypeID", System.Data.OleDb.OleDbType.Integer, (int)EntityTypes.Article);
            var langDepInfoTypeIDName = new OleDatabaseCommandParameter("LangDepInfoTypeID", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleName);
            var langDepInfoTypeIDNum = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", System.Data.OleDb.OleDbType.Integer, (int)LanguageDependentInfoType.ArticleNumber);
            parameters.Add(nodeTypeId);
            parameters.Add(langDepInfoTypeIDName);
            parameters.Add(langDepInfoTypeIDNum);

            string query = @"SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.Content, LanguageDependentInfoNum.Content AS ArticleNumber, [_ArticleStatus].ArticleStatusID
            FROM (((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID) LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:] ORDER BY Node.ID";

            var dt = ExecuteDBQuery(query, parameters, transaction);

            for (int i = dt.Rows.Count - 1; i >= 0; i--)
                if ((dt.Rows[i][4] != DBNull.Value)
                    && ((Convert.ToInt32(dt.Rows[i][4]) & (int)articleStatus) == (int)articleStatus))
                    dt.Rows.RemoveAt(i);

            return dt;
        }

        /// <summary>
        /// Builds an Information template for the LumSearchExcludingServices flag with Content
        /// "True" and DialDefined 1, and looks up the nodes carrying it. It then takes the
        /// luminaire rows without the lightEmitting status and marks each with UseInLumSearch. When
        /// removeUnusedArticles is true, marked-out rows are dropped.
        /// </summary>
        public DataTable GetLuminaireTableForLumSearchImport(bool removeUnusedArticles, bool useTransaction)
        {
            var lumSearchExcludingServicesInformation = new Information();
            lumSearchExcludingServicesInformation.InformationTypeID = InformationType.LumSearchExcludingServices;
            lumSearchExcludingServicesInformation.DialDefined = 1;
            lumSearchExcludingServicesInformation.Content = Convert.ToString(true);

            // Holds the node IDs that carry the exclusion flag, so being in this list means the
            // article is not used in LumSearch.
            var nodeIdsUsedInLumSearch = GetNodeIdsWithInformation(lumSearchExcludingServicesInformation, useTransaction);

            var luminaireTable =  GetLuminaireTableWithoutStatus(ArticleStatus.lightEmitting, useTransaction);
            // The column is added after the query, so every row starts with DBNull there until the
            // loop assigns a value.
            luminaireTable.Columns.Add("UseInLumSearch", typeof(bool));

            for (var i = luminaireTable.Rows.Count - 1; i >= 0; i--)
            {
                // Rows without a node ID are removed and the loop moves on, because the (int)
                // unboxing below would fail on DBNull.
                if (luminaireTable.Rows[i]["ArticleNodeID"] == DBNull.Value)
                {
                    luminaireTable.Rows.RemoveAt(i);
                    continue;
                }

                // Inverts membership: an article is usable unless it carries the flag.
                // List.Contains scans the list, so the cost is rows times flagged nodes.
                var useInLumSearch = !nodeIdsUsedInLumSearch.Contains((int) luminaireTable.Rows[i]["ArticleNodeID"]);

                luminaireTable.Rows[i]["UseInLumSearch"] = useInLumSearch;

                // The flag is written before removal, so rows that are kept always hold a value in
                // the column.
                if (removeUnusedArticles && !useInLumSearch)
                    luminaireTable.Rows.RemoveAt(i);
            }

            return luminaireTable;
        }

        /// <summary>
        /// Returns InformationLink.ParentID for each Information row that matches the given type,
        /// DialDefined, Content and NumericContent. Content is compared with Like, so pattern
        /// characters in it act as wildcards rather than literal text.
        /// </summary>
        public List<int> GetNodeIdsWithInformation(Information information, bool useTransaction)
        {
            var nodeIds = new List<int>();
            
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            parameters.Add(new OleDatabaseCommandParameter("InformationTypeID:", OleDbType.Integer, information.InformationTypeID));
            parameters.Add(new OleDatabaseCommandParameter("DialDefined:", OleDbType.Integer, information.DialDefined));
            parameters.Add(new OleDatabaseCommandParameter("Content:", OleDbType.VarWChar, information.Content));
            parameters.Add(new OleDatabaseCommandParameter("NumericContent:", OleDbType.Double, information.NumericContent));

            // The using block disposes the DataTable after the IDs have been copied into nodeIds.
            using (DataTable table =
                ExecuteDBQuery(
                    "SELECT InformationLink.ParentID AS NodeID FROM Information INNER JOIN InformationLink " +
                        "ON Information.ID = InformationLink.ChildID " +
                        "WHERE (((Information.InformationTypeID)=[InformationTypeID:]) " +
                        "AND ((Information.DialDefined)=[DialDefined:]) " +
                        "AND ((Information.Content) Like [Content:]) " +
                        "AND ((Information.NumericContent)=[NumericContent:]));", parameters, useTransaction))
            {
                // NULL parent IDs are skipped. A node linked to several matching Information rows
                // appears once per link, so the list can contain duplicates.
                foreach (DataRow row in table.Rows)
                    if (row[0] != DBNull.Value)
                        nodeIds.Add((int) row[0]);
            }

            return nodeIds;
        }

        /// <summary>
        /// Same filter as GetLuminaireTableWithoutStatus, but the caller chooses the ORDER BY and
        /// the name column is aliased ArticleName. orderByField may contain only word characters,
        /// dots, square brackets, whitespace and commas (for example "Node.ID, [ArticleName]").
        /// Anything else throws ArgumentException before any query runs.
        /// </summary>
        public DataTable GetLuminaireTableWithoutStatusOrderBy(ArticleStatus articleStatus, string orderByField, bool transaction)
        {
            if (!string.IsNullOrEmpty(orderByField) && !Regex.IsMatch(orderByField, @"^[\w\.\[\]\s,]+$"))
                throw new ArgumentException("Invalid order by field.", "orderByField");

            // orderByField is concatenated into the SQL text rather than bound, which is why the
            // character check above comes first.
            string query = @"SELECT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.Content AS ArticleName, LanguageDependentInfoNum.Content AS ArticleNumber, [_ArticleStatus].ArticleStatusID
            FROM (((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID) LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:] ORDER BY " + orderByField;

            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            var langDepInfoTypeIdName = new OleDatabaseCommandParameter("LangDepInfoTypeID", System.Data.OleDb.OleDbType.Integer, 0);
            var langDepInfoTypeIdNum = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", System.Data.OleDb.OleDbType.Integer, 1);
            var nodeTypeId = new OleDatabaseCommandParameter("NodeTypeID", System.Data.OleDb.OleDbType.Integer, (int)EntityTypes.Article);
            parameters.Add(nodeTypeId);
            parameters.Add(langDepInfoTypeIdName);
            parameters.Add(langDepInfoTypeIdNum);

            var dt = ExecuteDBQuery(query, parameters, transaction);
            // Backward walk that removes rows whose non-null status contains every bit of
            // articleStatus; NULL-status rows are kept.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
                if ((dt.Rows[i][4] != DBNull.Value) && ((Convert.ToInt32(dt.Rows[i][4]) & (int)articleStatus) == (int)articleStatus))
                    dt.Rows.RemoveAt(i);
            
            return dt;
        }
    }
}
