/*
 * Moves a dial-defined language-dependent info link from an equipment node to that equipment's
 * single lamp geometry when the lamp is an absolute photometry. This runs only when the version
 * check passes. FixIssue checks the path and UpdateRequired, then opens a DBA connection. It
 * queries node-to-info link pairs filtered by node type 1, subtype 1, dial-defined and info type
 * 7. For each qualifying equipment it creates the new link and deletes the old one in one
 * transaction. Failures go to the shared error list; a failed pair is rolled back without stopping
 * the loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using StructureEnums;
using Structure.FixTools;

namespace Structure.FixTools
{
    internal class AbsolutePhotometryFixer : IIssueFixer
    {
        private string _pathToDatabase;
        private List<DatabaseStructureUpdater.ErrorItem> _errors;

        public AbsolutePhotometryFixer(List<DatabaseStructureUpdater.ErrorItem> errors)
        {
            _errors = errors;
        }

        /// <summary>
        /// Sets the absolute photometry attribute based upon the existence of the abs. phot LS attribute or files name hinting.
        /// </summary>
        /// <param name="pathToDatabaseToUpdate"></param>
        public void FixIssue(string pathToDatabaseToUpdate)
        {
            // A null, empty or nonexistent path ends the call without touching the database.
            if (string.IsNullOrEmpty(pathToDatabaseToUpdate) ||
                !System.IO.File.Exists(pathToDatabaseToUpdate)) return;
            _pathToDatabase = pathToDatabaseToUpdate;            

            if (!UpdateRequired()) return;

            var dba = new DBA(_pathToDatabase, false);
            try
            {
                dba.OpenDBConnection();
                // Each result row pairs an equipment node ID (ParentID) with the ID of its
                // dial-defined info of type 7 (ChildID).
                using (var sportLampGeosInfo = dba.ExecuteDBQuery(@"SELECT LanguageDependentInfoLink.ParentID, LanguageDependentInfoLink.ChildID FROM LanguageDependentInfo INNER JOIN (Node INNER JOIN LanguageDependentInfoLink ON Node.ID = LanguageDependentInfoLink.ParentID) ON LanguageDependentInfo.ID = LanguageDependentInfoLink.ChildID WHERE (((Node.NodeTypeID)=1) AND ((Node.NodeSubTypeID)=1) AND ((LanguageDependentInfo.DialDefined)=1) AND ((LanguageDependentInfo.LanguageDependentInfoTypeID)=7));", null, false))
                {
                    foreach (DataRow sportInfoRow in sportLampGeosInfo.Rows)
                    {
                        int equipamentId = (int) sportInfoRow["ParentID"];
                        int sportInfoId = (int) sportInfoRow["ChildID"];
                        var csLampGeos = dba.GetEquipmentLamps(equipamentId, false);
                        // Equipment with zero lamps or several lamps is left unchanged, as is
                        // equipment whose single lamp is not absolute photometry.
                        if (csLampGeos.Count == 1 && csLampGeos[0].LampData.IsAbsolutePhotometry)
                        {
                            try
                            {
                                // Creating the new link before deleting the old one, inside one
                                // transaction, means a failure in either call is rolled back
                                // together with the other.
                                dba.BeginTransaction();
                                dba.CreateLink(csLampGeos[0].ID, TableNames.ObjectGeometry, sportInfoId,
                                               TableNames.LanguageDependentInfo, 0, true);
                                dba.DeleteLink(equipamentId, TableNames.ObjectGeometry, sportInfoId,
                                               TableNames.LanguageDependentInfo, true);
                                dba.EndTransaction();
                            }
                            catch (Exception ex)
                            {
                                _errors.Add(new DatabaseStructureUpdater.ErrorItem(ex,"Exception occured in AbsolutePhotometryFixer. While transaction."));
                                dba.RollBackTransaction();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-row transaction, such as a failed open or query, end the
                // whole pass and are recorded here.
                _errors.Add(new DatabaseStructureUpdater.ErrorItem(ex,"Exception occured in AbsolutePhotometryFixer."));
            }
            finally
            {
                // The connection is closed only if it is still open, whether the pass succeeded or
                // not.
                if (dba.State == ConnectionState.Open)
                {
                    dba.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Checks whether the version used the last time lies in the affected range
        /// </summary>
        public bool UpdateRequired()
        {
            // Returns true only when IsSecondVersionBigger holds for the first literal against the
            // last-opened version and fails for the second literal. Outside that window, FixIssue
            // returns before opening the database.
            if (Helper.IsSecondVersionBigger("3.7.99.9", Helper.LastOpenendWithDmsVersion)
                && !Helper.IsSecondVersionBigger("3.8.1.0", Helper.LastOpenendWithDmsVersion))
            {
                return true;
            }
            return false;
        }
    }
}
