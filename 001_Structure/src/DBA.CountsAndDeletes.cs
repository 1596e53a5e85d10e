/*
 * Counts rows, deletes or detaches catalogue records (nodes, node links, files, information rows),
 * marks lamps as deleted without removing them, and reads luminaire, lamp and photometry data. The
 * queries fill named placeholders written as [Name:] from parameter collections and run through
 * ExecuteDBQuery or ExecuteDBNonQuery. The boolean passed to those calls selects whether they use
 * a transaction. DeleteGroup, DeleteLamp (when its flag is set) and the single-argument
 * UndeleteLamp open their own transaction with BeginTransaction, then close it with EndTransaction
 * or RollBackTransaction. The other methods leave the transaction to the caller through their
 * flag. A lamp is soft-deleted by linking its node to a shared LampDeleted Information row, and
 * undeleting removes that link.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing.Design;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;

using Dial.Data.OleDatabases;

using SecurityUtilities;
using GraphicPlus2D;
using GraphicPlus3D;
using GraphicPlus3Dpanels;
using IES;
using Simple;
using Structure.Converters;
using DBDifferenceManager;
using DBMerger;
using DBTrace;
using Landeno.Ralneren.LuminaireDataTools.DatabaseConstants;
using DBStructureComparer;
using StructureEnums;
using DBA_Exceptions;
using Landeno.Ralneren;

#endregion

namespace Structure
{
    public partial class DBA
    {
        /// <summary>
        /// Returns luminaires that have accessory modifications, with name, exact order number and
        /// status, sorted by the caller's column list, and drops rows whose status already contains
        /// every bit of articleStatus.
        /// </summary>
        public DataTable GetLuminaireWithAccessoryTableWithoutStatusOrderBy(ArticleStatus articleStatus, String orderByField, bool transaction)
        {
            // orderByField is pasted into the SQL text rather than passed as a parameter, so only
            // letters, digits, underscore, period, comma, space and square brackets are accepted,
            // enough for a list such as "ArticleName, [_ArticleStatus].ArticleStatusID DESC". A
            // null value passes this check.
            if (orderByField != null && !orderByField.All(ch => Char.IsLetterOrDigit(ch) || ch == '_' || ch == '.' || ch == ',' || ch == ' ' || ch == '[' || ch == ']'))
            {
                throw new ArgumentException("Invalid order by field.", "orderByField");
            }
            // The same LanguageDependentInfo tables are joined twice under different aliases: once
            // for the luminaire name and once, as LanguageDependentInfoNum, for the exact order
            // identifier. Both joins are limited to language 0 and DialDefined=1. DISTINCT
            // collapses duplicates produced by the joins.
            string commandText = @"SELECT DISTINCT Node.ID AS ArticleNodeID, Article.InternalIdentifier, LanguageDependentInfo.Content AS ArticleName, LanguageDependentInfoNum.Content AS ArticleNumber, [_ArticleStatus].ArticleStatusID
            FROM ArticleAccessoryModifications LEFT JOIN ((((((Node LEFT JOIN (LanguageDependentInfo RIGHT JOIN LanguageDependentInfoLink ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID) ON Node.ID = LanguageDependentInfoLink.ParentID) LEFT JOIN Link ON Node.ID = Link.ParentID) LEFT JOIN Article ON Link.ChildID = Article.ID) LEFT JOIN LanguageDependentInfoLink AS LanguageDependentInfoLinkNum ON Node.ID = LanguageDependentInfoLinkNum.ParentID) LEFT JOIN LanguageDependentInfo AS LanguageDependentInfoNum ON LanguageDependentInfoLinkNum.ChildID = LanguageDependentInfoNum.ID) LEFT JOIN _ArticleStatus ON Node.ID = [_ArticleStatus].ArticleID) ON ArticleAccessoryModifications.ArticleNodeId = Node.ID
            WHERE Node.NodeTypeID=[NodeTypeID:] AND LanguageDependentInfo.DialDefined=1 AND LanguageDependentInfo.LanguageDependentInfoTypeID=[LangDepInfoTypeID:] AND LanguageDependentInfo.LanguageID=0 AND LanguageDependentInfoNum.DialDefined=1 AND LanguageDependentInfoNum.LanguageID=0 AND LanguageDependentInfoNum.LanguageDependentInfoTypeID=[LangDepInfoTypeIDNum:] ORDER BY " + orderByField;
            // Three integer parameters fill the [NodeTypeID:], [LangDepInfoTypeID:] and
            // [LangDepInfoTypeIDNum:] placeholders.
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_nodeTypeID = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)NodeTypes.Luminaire);
            OleDatabaseCommandParameter oleDatabaseCommandParameter_languageDependentInfoTypeID = new OleDatabaseCommandParameter("LangDepInfoTypeID", OleDbType.Integer, (int)LanguageDependentInfoTypes.LuminaireName);
            OleDatabaseCommandParameter oleDatabaseCommandParameter_languageDependentInfoTypeIDForArticNum = new OleDatabaseCommandParameter("LangDepInfoTypeIDNum", OleDbType.Integer, (int)LanguageDependentInfoTypes.ExactOrderIdentifier);

            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_nodeTypeID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_languageDependentInfoTypeID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_languageDependentInfoTypeIDForArticNum);

            //alist with articles where the article status not eq passed value
            DataTable resuts = ExecuteDBQuery(commandText, oleDatabaseCommandParameters, transaction);
            // Runs backwards so that RemoveAt does not shift rows that have not been visited yet.
            for (int i = resuts.Rows.Count - 1; i >= 0; i--)
            {
                // Column 4 is ArticleStatusID from the SELECT list. Rows with no status row are
                // always kept.
                if (resuts.Rows[i][4] != DBNull.Value)
                {
                    // Bitmask test: with articleStatus 2, a status of 6 gives 6 & 2 = 2 and the
                    // row is removed, while a status of 4 gives 0 and the row stays. With
                    // articleStatus 0, every row that has a status is removed, because x & 0 == 0.
                    if ((Convert.ToInt32(resuts.Rows[i][4]) & (int)articleStatus) == (int)articleStatus)
                    {
                        resuts.Rows.RemoveAt(i);
                    }
                }
            }
            return resuts;
        }

        /// <summary>
        /// Counts every row in Node and returns -1 only when the query returns no row at all.
        /// </summary>
        public Int32 GetNoNodes(bool transaction)
        {
            DataTable entriesTable = this.ExecuteDBQuery("SELECT count(ID) AS NoNodes FROM Node", null, transaction);
            if (entriesTable.Rows.Count > 0)
            {
                return Convert.ToInt32(entriesTable.Rows[0]["NoNodes"]);
            }
            else
            {
                return (-1);
            }
        }

        /// <summary>
        /// Compacts the database file at _dbPath with the Jet engine, writing the result to a
        /// ".BAK" file beside it, then swaps that copy in place of the original. Nothing happens if
        /// the file does not exist.
        /// </summary>
        public void RepairAndCompactDatabase()
        {
            if (System.IO.File.Exists(_dbPath))
            {
                var dbEngine = new JRO.JetEngine();
                string originalDBPath = _dbPath;
                dbEngine.CompactDatabase("Data Source=" + originalDBPath, "Data Source=" + originalDBPath + ".BAK");
                // The original is deleted only when the compacted copy exists, so a compaction
                // that produced no output leaves the database untouched.
                if (System.IO.File.Exists(originalDBPath + ".BAK"))
                {
                    System.IO.File.Delete(originalDBPath);
                    System.IO.File.Move(originalDBPath + ".BAK", originalDBPath);
                }
            }
        }

        /// <summary>
        /// Counts Node rows of one NodeTypeID and returns -1 when the query yields no row.
        /// </summary>
        public Int32 GetNoNodesByType(NodeTypes nodeType, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_nodeTypeID = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (Int32)nodeType);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_nodeTypeID);
            DataTable entriesTable = this.ExecuteDBQuery("SELECT count(ID) AS NoNodes FROM Node WHERE NodeTypeID=[NodeTypeID:]", oleDatabaseCommandParameters, transaction);
            if (entriesTable.Rows.Count > 0)
            {
                return Convert.ToInt32(entriesTable.Rows[0]["NoNodes"]);
            }
            else
            {
                return (-1);
            }
        }

        /// <summary>
        /// Like the one-type overload, but also filters on NodeSubTypeID. Both conditions must
        /// match.
        /// </summary>
        public Int32 GetNoNodesByType(NodeTypes nodeType, NodeSubTypes nodeSubType, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_nodeTypeID = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (Int32)nodeType);
            OleDatabaseCommandParameter oleDatabaseCommandParameter_nodeSubTypeID = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (Int32)nodeSubType);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_nodeTypeID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_nodeSubTypeID);
            DataTable entriesTable = this.ExecuteDBQuery("SELECT count(ID) AS NoNodes FROM Node WHERE NodeTypeID=[NodeTypeID:] AND NodeSubTypeID=[NodeSubTypeID:]", oleDatabaseCommandParameters, transaction);
            if (entriesTable.Rows.Count > 0)
            {
                return Convert.ToInt32(entriesTable.Rows[0]["NoNodes"]);
            }
            else
            {
                return (-1);
            }
        }

        /// <summary>
        /// Counts all rows of an arbitrary table. The name becomes part of the SQL text, so it may
        /// hold only letters, digits and underscore; a null name passes the check. The parameter
        /// collection is left empty because nothing else is parameterised.
        /// </summary>
        public Int32 GetNoEntries(String tableName, bool transaction)
        {
            if (tableName != null && !tableName.All(ch => Char.IsLetterOrDigit(ch) || ch == '_'))
            {
                throw new ArgumentException("Invalid table name.", "tableName");
            }
            string commandText = "SELECT count(*) AS NoEntries FROM " + tableName;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            DataTable entriesTable = this.ExecuteDBQuery(commandText, oleDatabaseCommandParameters, transaction);
            if (entriesTable.Rows.Count > 0)
            {
                return Convert.ToInt32(entriesTable.Rows[0]["NoEntries"]);
            }
            else
            {
                return (-1);
            }
        }

        /// <summary>
        /// Deletes a node together with its direct sub-nodes and their link rows, inside its own
        /// transaction. Returns false after rolling back if any step throws; the exception itself
        /// is discarded.
        /// </summary>
        public Boolean DeleteGroup(Int32 nodeID, Boolean removeLinks)
        {
            this.BeginTransaction();
            try
            {
                // The sub-node list has to be read before DeleteSubNodes runs, because afterwards
                // the Node rows that carry Type and SubType are gone and the accessory filter
                // below would find nothing.
                List<Node> subNodes = this.GetSubNodes(nodeID, true);
                this.DeleteSubNodes(nodeID, true);
                this.DeleteLinks(nodeID, true);
                this.DeleteAllNodeLinks(nodeID, true);
                this.DeleteAllInfoLinks(nodeID, true);
                this.DeleteAllLangDepInfoLinks(nodeID, true);

                // Only sub-nodes that are accessory components get their own Link rows removed.
                // Other sub-nodes lose just their Node row.
                IEnumerable<Node> subSubNodes = subNodes.Where(node => node.Type == NodeTypes.Component && node.SubType == NodeSubTypes.Accessory);
                foreach (Node subNode in subSubNodes)
                {
                    this.DeleteLinks(subNode.Id, true);
                }
                this.DeleteNode(nodeID, true);
                this.DeleteLink(3, nodeID, TableNames.Node, true);
                // removeLinks also deletes the NodeLink rows where this node is the child,
                // detaching it from every parent.
                if (removeLinks)
                {
                    this.DeleteNodeLinks(nodeID, true);
                }
                this.EndTransaction();
                return true;
            }
            catch
            {
                this.RollBackTransaction();
                return false;
            }
        }

        /// <summary>
        /// Esborra un fitxer de la base de dades. Si el fitxer no està associat
        /// a cap altra taula, també esborra el seu contingut.
        /// </summary>
        /// <param name="fileNameID">Id del fitxer</param>
        /// <param name="withTopLinks">Indica si volem esborrar també els seus enllaços cap als seus pares.</param>
        /// <param name="transaction">Indica si utilitzem una transacció.</param>
        public void DeleteFile(Int32 fileNameID, Boolean withTopLinks, Boolean transaction)
        {
            // -1 remains when no FileName row exists for fileNameID. The later usage count then
            // finds no content row, used stays 1, and no content is deleted.
            Int32 fileContentID = -1;
            string commandText = "SELECT FileName.FileContentID FROM FileName WHERE FileName.ID=[FileNameID:]";
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_FileNameID = new OleDatabaseCommandParameter("FileNameID", OleDbType.Integer, fileNameID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_FileNameID);
            // The content id must be read before the FileName row is deleted, because that row is
            // its only source.
            DataTable idTable = this.ExecuteDBQuery(commandText, oleDatabaseCommandParameters, transaction);
            if (idTable.Rows.Count > 0)
            {
                fileContentID = Convert.ToInt32(idTable.Rows[0]["FileContentID"]);
            }

            // Borro l'entrada del FileName
            commandText = "DELETE FileName.* FROM FileName WHERE FileName.ID=[FileNameID:]";
            oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            oleDatabaseCommandParameter_FileNameID = new OleDatabaseCommandParameter("FileNameID", OleDbType.Integer, fileNameID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_FileNameID);
            this.ExecuteDBNonQuery(commandText, oleDatabaseCommandParameters, transaction);

            // Top links are Link rows pointing at this FileName as child, identified by
            // ChildTableNameID set to FileName.
            if (withTopLinks)
            {
                // Borro els top links.
                commandText = "DELETE FROM Link WHERE ChildID=[ChildID:] AND ChildTableNameID=[TableNameID:]";
                oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                OleDatabaseCommandParameter oleDatabaseCommandParameter_ChildID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, fileNameID);
                OleDatabaseCommandParameter oleDatabaseCommandParameter_ChildTableNameID = new OleDatabaseCommandParameter("TableNameID", OleDbType.Integer, (Int32)TableNames.FileName);
                oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_ChildID);
                oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_ChildTableNameID);

                this.ExecuteDBNonQuery(commandText, oleDatabaseCommandParameters, transaction);
            }

            // Defaults to 1, so the content is kept unless the count query positively reports zero
            // references.
            Int32 used = 1;
            // The LEFT JOIN counts FileName rows still pointing at this content. It runs after the
            // delete above, so 0 means the content is now orphaned, while for example 2 means
            // other names still share it.
            commandText =
                @"SELECT FileContent.ID, Count(FileName.ID) AS Used FROM FileContent LEFT JOIN FileName ON FileContent.ID = FileName.FileContentID
                GROUP BY FileContent.ID HAVING FileContent.ID=[FileContentID:]";
            oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_FileContentID = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_FileContentID);
            idTable = this.ExecuteDBQuery(commandText, oleDatabaseCommandParameters, transaction);
            if (idTable.Rows.Count > 0)
            {
                used = Convert.ToInt32(idTable.Rows[0]["Used"]);
            }

            if (used == 0)
            {
                // Borro el contingut del File:
                commandText = "DELETE FileContent.* FROM FileContent WHERE FileContent.ID=[FileContentID:]";
                oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                oleDatabaseCommandParameter_FileContentID = new OleDatabaseCommandParameter("FileContentID", OleDbType.Integer, fileContentID);
                oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_FileContentID);
                // Exactly one FileContent row must be removed. Any other affected count throws,
                // leaving the transaction handling to the caller.
                if (this.ExecuteDBNonQuery(commandText, oleDatabaseCommandParameters, transaction) != 1)
                {
                    throw new Exception();
                }
            }
        }

        /// <summary>
        /// Deletes the Node rows of all direct children of parentID, found through NodeLink. Access
        /// needs DELETE DISTINCTROW with a join, while other engines use the DELETE ... USING form.
        /// The NodeLink rows themselves are not touched here.
        /// </summary>
        public void DeleteSubNodes(Int32 parentID, Boolean transaction)
        {
            string commandText;
            if (DBMSType == DatabaseTypes.Access || DBMSType == DatabaseTypes.AccessOld)
            {
                commandText = "DELETE DISTINCTROW Node.* FROM NodeLink INNER JOIN Node ON NodeLink.ChildID = Node.ID WHERE NodeLink.ParentID=[ParentID:]";
            }
            else
            {
                commandText = "DELETE FROM Node USING NodeLink WHERE Node.ID = NodeLink.ChildID AND NodeLink.ParentID=[ParentID:]";
            }
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_nodeID = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_nodeID);
            this.ExecuteDBNonQuery(commandText, oleDatabaseCommandParameters, transaction);
        }

        /// <summary>
        /// Removes the NodeLink rows in which the node is the child, so it is unlinked from all its
        /// parents while its Node row stays.
        /// </summary>
        public void DeleteNodeLinks(Int32 childID, Boolean transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_childID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_childID);
            this.ExecuteDBNonQuery("DELETE FROM NodeLink WHERE ChildID=[ChildID:]", oleDatabaseCommandParameters, transaction);
        }

        /// <summary>
        /// Removes the NodeLink rows in which the node is the parent, unlinking its children
        /// without deleting their Node rows.
        /// </summary>
        public void DeleteSubNodeLinks(Int32 parentID, Boolean transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_parentID = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_parentID);
            this.ExecuteDBNonQuery("DELETE FROM NodeLink WHERE ParentID=[ParentID:]", oleDatabaseCommandParameters, transaction);
        }

        /// <summary>
        /// Marks a lamp as deleted instead of removing its Node row: the node is linked to a shared
        /// Information row of type LampDeleted. A transaction is opened only when the transaction
        /// flag is true.
        /// </summary>
        public Boolean DeleteLamp(Int32 nodeID, Boolean removeLinks = true, bool transaction = true)
        {
            if (transaction)
            {
                this.BeginTransaction();
            }
            try
            {

                // get or create Information
                Information info = new Information();
                // The marker Information row is identified by content "0", DialDefined 1 and the
                // LampDeleted type. UndeleteLamp builds the same values to find the same row.
                info.Content = ((Int32)0).ToString();
                info.DialDefined = 1;
                info.InformationTypeID = (Int32)InformationTypes.LampDeleted;

                Int32 infoID = CheckInformationInDB(info, true);
                info.ID = infoID;
                // CheckInformationInDB returns -1 when no matching row exists. The marker is then
                // created once with the next free Information id and reused by every later call.
                if (infoID == -1)
                {
                    info.ID = this.GetNextFreeID(TableNames.Information.ToString(), true);
                    this.SaveInformation(info);
                }

                // The link is created only when it is missing, so marking the same lamp twice does
                // not add a second link.
                if (!this.CheckLinkInDB(nodeID, TableNames.Node, info.ID, TableNames.Information, true))
                {
                    this.CreateLink(nodeID, TableNames.Node, info.ID, TableNames.Information);
                }

                // Optionally detaches the lamp from all parent nodes. This statement passes true
                // for its own transaction flag regardless of the method's transaction argument.
                if (removeLinks)
                {
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_childID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, nodeID);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_childID);

                    this.ExecuteDBNonQuery("DELETE FROM NodeLink WHERE ChildID=[ChildID:]", oleDatabaseCommandParameters, true);
                }

                if (transaction)
                {
                    this.EndTransaction();
                }
                return true;
            }
            catch (Exception exception)
            {
                // Failures are written to the console and reported as false, after rolling back
                // when this call opened the transaction.
                Console.WriteLine(exception.TargetSite + ": " + exception.Message);
                if (transaction)
                {
                    this.RollBackTransaction();
                }
                return false;
            }
        }

        /// <summary>
        /// Reverses DeleteLamp inside its own transaction by removing the link between the node and
        /// the LampDeleted marker, looked up with the same content, DialDefined and type values.
        /// </summary>
        public Boolean UndeleteLamp(Int32 nodeID)
        {
            this.BeginTransaction();
            try
            {

                Information info = new Information();
                info.Content = ((Int32)0).ToString();
                info.DialDefined = 1;
                info.InformationTypeID = (Int32)InformationTypes.LampDeleted;

                Int32 infoID = CheckInformationInDB(info, true);

                DeleteLink(nodeID, infoID, TableNames.Information, true);

                this.EndTransaction();
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.TargetSite + ": " + exception.Message);
                this.RollBackTransaction();
                return false;
            }
        }

        /// <summary>
        /// Same as the other overload, but opens no transaction: the flag is only passed on to the
        /// lookup and the link deletion. Any exception is swallowed and reported as false.
        /// </summary>
        public Boolean UndeleteLamp(Int32 nodeID, bool transaction)
        {

            try
            {

                Information info = new Information();
                info.Content = ((Int32)0).ToString();
                info.DialDefined = 1;
                info.InformationTypeID = (Int32)InformationTypes.LampDeleted;

                Int32 infoID = CheckInformationInDB(info, transaction);

                DeleteLink(nodeID, infoID, TableNames.Information, transaction);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes Information rows by id in a single statement. For ids [3, 7, 9] the list becomes
        /// "3,7,9" and the SQL ends in "ID In (3,7,9)".
        /// </summary>
        public void DeleteInformation(List<Int32> infoIDs, bool transaction)
        {
            String infoIDsString = String.Empty;
            foreach (Int32 infoID in infoIDs)
            {
                infoIDsString += infoID + ",";
            }
            infoIDsString = infoIDsString.TrimEnd(',');

            // An empty list produces an empty string, and the method returns without running a
            // query, since "In ()" would not be valid SQL.
            if (infoIDsString == String.Empty)
            {
                return;
            }

            String deleteStatement = "DELETE FROM Information WHERE ID In (" + infoIDsString + ")";
            this.ExecuteDBNonQuery(deleteStatement, null, transaction);
        }

        /// <summary>
        /// Deletes LampMF rows by id with the same comma-joined IN list as DeleteInformation. An
        /// empty list is skipped both by the Count check and by the empty-string check.
        /// </summary>
        public void DeleteLampMF(List<int> lampMFIDs, bool transaction)
        {
            if (lampMFIDs.Count > 0)
            {
                //now delete the associated multifile
                String lampMFIDsString = String.Empty;
                foreach (Int32 mfID in lampMFIDs)
                {
                    lampMFIDsString += mfID + ",";
                }
                lampMFIDsString = lampMFIDsString.TrimEnd(',');

                if (lampMFIDsString == String.Empty)
                {
                    return;
                }

                String deleteMFStatement = "DELETE FROM LampMF WHERE ID In (" + lampMFIDsString + ")";
                this.ExecuteDBNonQuery(deleteMFStatement, null, transaction);
            }
        }

        /// <summary>
        /// Dona les bombetes d'un equipament sense ccg.
        /// </summary>
        public IList<LampGeometry> GetEquipmentLamps(int equipmentId, bool useTransaction)
        {
            // Walks two levels below each node returned by GetTopNodes. Normal lamps directly
            // under a top node are loaded, and so are normal lamps under an equipment sub-node.
            // Deeper levels are not searched, and a lamp reachable by two paths is added twice.
            List<LampGeometry> lampList = new List<LampGeometry>();
            List<Node> topNodes = GetTopNodes(equipmentId, useTransaction);
            foreach (Node topNode in topNodes)
            {
                List<Node> subNodes = this.GetSubNodes(topNode.Id, useTransaction);
                foreach (Node subNode in subNodes)
                {
                    if (subNode.Type == NodeTypes.Lamp && subNode.SubType == NodeSubTypes.Normal)
                    {
                        LampGeometry lamp = this.GetLampUsingFileCache(subNode.Id, 0, useTransaction);
                        lampList.Add(lamp);
                    }
                    else if (subNode.Type == NodeTypes.Equipment)
                    {
                        List<Node> subSubNodes = this.GetSubNodes(subNode.Id, useTransaction);
                        foreach (Node subSubNode in subSubNodes)
                        {
                            if (subSubNode.Type == NodeTypes.Lamp && subSubNode.SubType == NodeSubTypes.Normal)
                            {
                                LampGeometry lamp = this.GetLampUsingFileCache(subSubNode.Id, 0, useTransaction);
                                lampList.Add(lamp);
                            }
                        }
                    }
                }
            }
            return lampList;
        }

        /// <summary>
        /// Deletes GeometryHeightLightEmittingObject rows by id through a comma-joined IN list.
        /// Nothing runs for an empty list.
        /// </summary>
        public void DeleteGeometryHeightLEO(List<Int32> geoHeightLEOIDs, bool transaction)
        {
            if (geoHeightLEOIDs.Count > 0)
            {
                //delete the associated geometryHeightLightEmittingObject
                String geoHeightLEOIDsString = String.Empty;
                foreach (Int32 geoID in geoHeightLEOIDs)
                {
                    geoHeightLEOIDsString += geoID + ",";
                }
                geoHeightLEOIDsString = geoHeightLEOIDsString.TrimEnd(',');

                if (geoHeightLEOIDsString == String.Empty)
                {
                    return;
                }

                String deleteMFStatement = "DELETE FROM GeometryHeightLightEmittingObject WHERE ID In (" + geoHeightLEOIDsString + ")";
                this.ExecuteDBNonQuery(deleteMFStatement, null, transaction);
            }
        }

        /// <summary>
        /// Deletes LanguageDependentInfo rows by id using the same IN-list construction. It returns
        /// early when the list is empty.
        /// </summary>
        public void DeleteLangDepInformation(List<Int32> infoIDs, bool transaction)
        {
            String infoIDsString = String.Empty;
            foreach (Int32 infoID in infoIDs)
            {
                infoIDsString += infoID + ",";
            }
            infoIDsString = infoIDsString.TrimEnd(',');

            if (infoIDsString == String.Empty)
            {
                return;
            }

            String deleteStatement = "DELETE FROM LanguageDependentInfo WHERE ID In (" + infoIDsString + ")";
            this.ExecuteDBNonQuery(deleteStatement, null, transaction);
        }

        /// <summary>
        /// Finds the photometry file of a lamp by following three links: the lamp node, a child
        /// node of type Component with sub-type Photometry through NodeLink, a FileName row through
        /// Link, and its FileContent. Returns null when nothing matches.
        /// </summary>
        public File GetLampPhotometry(Int32 lampNodeID, Int32 langID, bool transaction)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            OleDatabaseCommandParameter oleDatabaseCommandParameter_nodeTypeID = new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (Int32)NodeTypes.Component);
            OleDatabaseCommandParameter oleDatabaseCommandParameter_nodeSubTypeID = new OleDatabaseCommandParameter("NodeSubTypeID", OleDbType.Integer, (Int32)NodeSubTypes.Photometry);
            OleDatabaseCommandParameter oleDatabaseCommandParameter_lampID = new OleDatabaseCommandParameter("LampNodeID", OleDbType.Integer, lampNodeID);
            // TableNameID restricts the Link rows to those whose child is in FileName, so links
            // from the file node to other tables are ignored.
            OleDatabaseCommandParameter oleDatabaseCommandParameter_tableNameID = new OleDatabaseCommandParameter("TableNameID", OleDbType.Integer, (Int32)TableNames.FileName);

            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_nodeTypeID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_nodeSubTypeID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_lampID);
            oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_tableNameID);

            DataTable resutsTable = this.ExecuteDBQuery(@"SELECT FileNode.ID AS FileNodeID, FileName.ID AS FileNameID, FileName.Label, FileContent.ID AS FileContentID, FileContent.BinaryContent, FileContent.CheckSum
            FROM (Node INNER JOIN NodeLink ON Node.ID = NodeLink.ParentID) INNER JOIN (((Node AS FileNode INNER JOIN Link ON FileNode.ID = Link.ParentID) INNER JOIN FileName ON Link.ChildID = FileName.ID) INNER JOIN FileContent ON FileName.FileContentID = FileContent.ID) ON NodeLink.ChildID = FileNode.ID
            WHERE (((FileNode.NodeTypeID)=[NodeTypeID:]) AND ((FileNode.NodeSubTypeID)=[NodeSubTypeID:]) AND ((Node.ID)=[LampNodeID:]) AND ((Link.ChildTableNameID)=[TableNameID:]))"
                , oleDatabaseCommandParameters, transaction);

            File file = null;
            // Only the first matching row is used. The direct casts require BinaryContent,
            // CheckSum and Label to be non-null in that row.
            if (resutsTable.Rows.Count > 0)
            {
                Int32 fileNodeID = Convert.ToInt32(resutsTable.Rows[0]["FileNodeID"]);
                Int32 fileNameID = Convert.ToInt32(resutsTable.Rows[0]["FileNameID"]);
                Int32 fileContentID = Convert.ToInt32(resutsTable.Rows[0]["FileContentID"]);
                Byte[] binaryContent = (Byte[])resutsTable.Rows[0]["BinaryContent"];
                String checkSum = (String)resutsTable.Rows[0]["CheckSum"];
                String name = (String)resutsTable.Rows[0]["Label"];
                file = new File(binaryContent);
                file.Checksum = checkSum;
                file.FileNameID = fileNameID;
                file.FileContentID = fileContentID;
                file.ID = fileNodeID;
                file.FileName = name;
                file.NodeType = (Int32)NodeTypes.Component;
                file.NodeSubType = (Int32)NodeSubTypes.Photometry;

                // The file node's information and its language-dependent information for langID
                // are loaded separately and attached to the returned File.
                List<Information> infos = GetInformationList(fileNodeID, transaction);
                file.Infos = infos;
                List<LanguageDependentInformation> langDepInfos = GetLanguageDependentInformationList(fileNodeID, langID, transaction);
                file.LangDepInfos = langDepInfos;
            }
            return file;
        }

        /// <summary>
        /// Comprova si hi ha un enllaç a les taules que toquen.
        /// </summary>
        public bool CheckLinkInDB(Int32 parentID, TableNames parentTable, Int32 childID, TableNames childTable, bool transaction)
        {
            // Uses "0" as the link type name, the same default the other overload substitutes for
            // null or empty.
            return CheckLinkInDB(parentID, parentTable, childID, childTable, "0", transaction);
        }

        /// <summary>
        /// Comprova si hi ha un enllaç.
        /// </summary>
        public bool CheckLinkInDB(Int32 parentID, TableNames parentTable, Int32 childID, TableNames childTable, String typeName, Boolean transaction)
        {
            // Only links whose parent is a node are supported. Any other parent table throws
            // before a query is built.
            if (parentTable != TableNames.Node)
            {
                throw new System.Exception("Invalid parent table.");
            }
            if (String.IsNullOrEmpty(typeName))
            {
                typeName = "0";
            }
            string commandText;
            Int32 intChildTable = (Int32)childTable;
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> oleDatabaseCommandParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            // Each child table has its own link table. InformationLink and NodeLink are matched on
            // parent and child only. LanguageDependentInfoLink is also matched on TypeName. Every
            // other child table goes through the generic Link table, filtered by ChildTableNameID.
            switch (childTable)
            {
                case TableNames.Information:
                    commandText = "SELECT ParentID FROM InformationLink WHERE ParentID=[ParentID:] AND ChildID=[ChildID:]";
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_parentID2 = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_childID2 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_parentID2);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_childID2);
                    break;
                case TableNames.LanguageDependentInformation:
                    commandText = "SELECT ParentID FROM  LanguageDependentInfoLink WHERE ParentID=[ParentID:] AND ChildID=[ChildID:] AND TypeName=[typeName:]";
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_parentID5 = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_childID5 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_typeName = new OleDatabaseCommandParameter("TypeName", OleDbType.Char, typeName);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_parentID5);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_childID5);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_typeName);
                    break;
                case TableNames.Node:
                    commandText = "SELECT ParentID FROM  NodeLink WHERE ParentID=[ParentID:] AND ChildID=[ChildID:]";
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_parentID4 = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_childID4 = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_parentID4);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_childID4);
                    break;
                default:
                    commandText = "SELECT ParentID FROM Link WHERE ChildTableNameID=[ChildTableNameID:] AND ParentID=[ParentID:] AND ChildID=[ChildID:]";
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_childTableNameID = new OleDatabaseCommandParameter("ChildTableNameID", OleDbType.Integer, intChildTable);
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_parentID = new OleDatabaseCommandParameter("ParentID", OleDbType.Integer, parentID);
                    OleDatabaseCommandParameter oleDatabaseCommandParameter_childID = new OleDatabaseCommandParameter("ChildID", OleDbType.Integer, childID);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_childTableNameID);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_parentID);
                    oleDatabaseCommandParameters.Add(oleDatabaseCommandParameter_childID);
                    break;
            }
            DataTable resultTable = this.ExecuteDBQuery(commandText, oleDatabaseCommandParameters, transaction);
            Int32 numRows = resultTable.Rows.Count;
            // Exactly one matching row counts as linked: no rows returns false, and so do two or
            // more duplicate link rows.
            if (numRows != 1)
            {
                return false;
            }
            return true;
        }
    }
}
