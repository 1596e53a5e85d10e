/*
 * Marks every Information row with InformationTypeID 51 as dial-defined, using one UPDATE inside a
 * transaction. The path must exist and UpdateRequired must return true before a DBA connection is
 * opened. An exception is rolled back and appended to the shared error list. The finally block
 * ends the transaction and closes an open connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using StructureEnums;
using Structure.FixTools;

namespace Structure.FixTools
{
    public class DialDefinedinfoFixer : IIssueFixer
    {
        string _pathToDatabase;
        private List<DatabaseStructureUpdater.ErrorItem> _errors;

        public DialDefinedinfoFixer(List<DatabaseStructureUpdater.ErrorItem> errors)
        {
            _errors = errors;
        }
        /// <summary>
        /// Fixes the no dial defined info in geometry parts
        /// </summary>
        /// <param name="pathToDatabaseToUpdate"></param>
        public void FixIssue(string pathToDatabaseToUpdate)
        {
            if (string.IsNullOrEmpty(pathToDatabaseToUpdate) ||
                !System.IO.File.Exists(pathToDatabaseToUpdate)) return;
            _pathToDatabase = pathToDatabaseToUpdate;            

            if (!UpdateRequired()) return;

            var dba = new DBA(_pathToDatabase, false);
            try
            {

                dba.OpenDBConnection();
                // All matching rows are updated at once; rows that already hold 1 are written with
                // the same value.
                const string sqlQuery = @"UPDATE Information SET DialDefined = '1' WHERE (InformationTypeID)=51;";

                dba.BeginTransaction();
                dba.ExecuteDBNonQuery(sqlQuery, null, true);
            }
            catch (Exception ex)
            {
                dba.RollBackTransaction();
                _errors.Add(new DatabaseStructureUpdater.ErrorItem(ex, "Exception occured in DialDefinedinfoFixer."));
            }
            finally
            {
                // This runs after both the success path and the catch block, before the connection
                // is closed.
                dba.EndTransaction();

                if (dba.State == ConnectionState.Open)
                    dba.CloseDBConnection();
            }
        }


        public bool UpdateRequired()
        {
            // Here the last-opened version is the first argument, the reverse of
            // AbsolutePhotometryFixer. The result is true only when the check against the first
            // literal holds and the check against the second does not.
            if (Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.8.1.0")
                && !Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.7.2.1"))
            {
                return true;
            }
            return false;
        }
    }
}
