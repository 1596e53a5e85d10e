using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Structure.FixTools
{
    ///<summary>
    /// A fixer which searches and fixes the error that one fakelamp is used by multiple lampNodes.
    /// Instead of using this one fakelamp, for each use a copy is made.
    ///</summary>
    internal class MultipleUsedFakelampFixer : IIssueFixer
    {
        private string _pathToDatabase;
        private readonly List<DatabaseStructureUpdater.ErrorItem> _errors;

        public MultipleUsedFakelampFixer(List<DatabaseStructureUpdater.ErrorItem> errors)
        {
            _errors = errors;
        }

        /// <summary>
        /// Main interface method to get the fixer work done
        /// </summary>
        /// <param name="pathToDatabaseToUpdate"></param>
        public void FixIssue(string pathToDatabaseToUpdate)
        {
            if (string.IsNullOrEmpty(pathToDatabaseToUpdate) || !File.Exists(pathToDatabaseToUpdate))
            {
                return;
            }

            _pathToDatabase = pathToDatabaseToUpdate;

            // Databases from other versions are left untouched and no connection is opened.
            if (!UpdateRequired()) return;
            DBA dba = new DBA(_pathToDatabase, false);
            try
            {
                dba.OpenDBConnection();
                // The rows are restricted to absolute-photometry lamp data under nodes of type 2
                // and subtype 0, and they are ordered by lamp geometry so that each group's rows
                // are contiguous.
                using (var dt = dba.ExecuteDBQuery("SELECT Node.ID AS ParentGeometry, Link.ParentID AS LampGeometry FROM Node INNER JOIN (NodeLink " + "INNER JOIN (LampData INNER JOIN Link ON LampData.ID = Link.ChildID) " + "ON NodeLink.ChildID = Link.ParentID) ON Node.ID = NodeLink.ParentID " + "WHERE (((Link.ChildTableNameID)=12) AND ((LampData.IsAbsolutePhotometry)=1) AND ((Node.NodeTypeID)=2) AND ((Node.NodeSubTypeID)=0)) ORDER BY Link.ParentID;"))
                {
                    // Only lamp geometries reached from more than one qualifying parent node are
                    // fixed; a group with a single row is already correct.
                    var fakeLampsWithParentNodes =
                        dt.Rows.Cast<DataRow>().GroupBy(row => row["LampGeometry"]).Where(
                                group => group.Count() > 1).ToList();
                   
                    fakeLampsWithParentNodes.ForEach(rows => FixMultipleFakeLamp(rows, dba));
                }
            }
            catch (Exception exception)
            {
                _errors.Add(new DatabaseStructureUpdater.ErrorItem(exception, "Exception occured in MultipleUsedFakelampFixer."));
            }
            finally
            {
                if (dba.State == System.Data.ConnectionState.Open)
                {
                    dba.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Makes a copy of the specified faklelamp, which is used multiple times, for each use.
        /// </summary>
        /// <param name="fakeLampsWithParentNodes">A IGrouping row, where key is the fellampID and the values are rows with the ParentNodeIds which in the linked table link to the fakelampID/lampGeometryID.</param>
        /// <param name="dba">used to save and delete lamps</param>
        private void FixMultipleFakeLamp(IGrouping<object, DataRow> fakeLampsWithParentNodes, DBA dba)
        {
            // The key is the boxed LampGeometry column value, so this cast assumes that column
            // comes back as a 32-bit integer.
            var lampGeomID = (int)fakeLampsWithParentNodes.Key;
            IEnumerable<int> parentNodeIDs = fakeLampsWithParentNodes.ToList().Select(row => int.Parse(row["ParentGeometry"].ToString()));

            try
            {
                var originalLamp = dba.GetLampUsingFileCache(lampGeomID, 0, false);

                // The first parent keeps the original lamp; only the second and later uses get a
                // copy. For three parents, two copies are saved and two links are moved.
                foreach (var parentNodeID in parentNodeIDs.Skip(1))
                {
                    var newLampGeomID = -1;
                    try
                    {
                        // The copy is saved before the transaction begins, so a rollback does not
                        // remove it; the catch block deletes it explicitly when its ID is
                        // positive.
                        newLampGeomID = dba.SaveLamp(originalLamp, true);
                        // SaveLamp reports a failure by -1, not by an exception; without a copy
                        // the parent keeps the shared lamp.
                        if (newLampGeomID == -1)
                            throw new Exception("The fake lamp could not be copied.");
                        dba.BeginTransaction();
                        // The link to the shared lamp is deleted and the new one is created in the
                        // same transaction, so a parent is never left with both links or with
                        // neither.
                        dba.DeleteLink(parentNodeID, lampGeomID, StructureEnums.TableNames.LampGeometry, true);
                        dba.CreateLink(parentNodeID, StructureEnums.TableNames.LampGeometry, newLampGeomID,
                                       StructureEnums.TableNames.LampGeometry);
                        dba.EndTransaction();

                    }
                    catch (Exception exception)
                    {
                        // Each failing parent is recorded separately and the loop goes on with the
                        // next parent.
                        var message = "Exception in MultipleUsedFakelampFixer. Could not fix LampNode " + originalLamp.ID;
                        _errors.Add(new DatabaseStructureUpdater.ErrorItem(exception, message));
                        dba.RollBackTransaction();
                        if (newLampGeomID > 0)
                        {
                            dba.DeleteLamp(newLampGeomID);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _errors.Add(new DatabaseStructureUpdater.ErrorItem(exception, "Exception occured in MultipleUsedFakelampFixer. While transaction."));
            }
        }

        public bool UpdateRequired()
        {
            bool update = Helper.IsSecondVersionBigger("3.7.99.9", Helper.LastOpenendWithDmsVersion) &&
                          !Helper.IsSecondVersionBigger("3.8.1.0", Helper.LastOpenendWithDmsVersion);
            return update;
        }
    }
}
