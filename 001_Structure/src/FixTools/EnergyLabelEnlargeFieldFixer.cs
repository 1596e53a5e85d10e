/*
 * Widens the LampData.EnergyLabel column to TEXT(255) with an ALTER TABLE statement. It uses the
 * same pattern as the other fixers: check the path and version, open, begin a transaction,
 * execute. Errors are rolled back and added to the shared error list. The finally block ends the
 * transaction and closes an open connection.
 */
using System;
using System.Collections.Generic;
using System.Data;



namespace Structure.FixTools
{
    /// <summary>
    /// Enlarges the database field energyLabel to 255 characters
    /// >v3.8
    /// </summary>
    public class EnergyLabelEnlargeFieldFixer : IIssueFixer
    {
        string _pathToDatabase;
        private List<DatabaseStructureUpdater.ErrorItem> _errors;

        public EnergyLabelEnlargeFieldFixer(List<DatabaseStructureUpdater.ErrorItem> errors)
        {
            _errors = errors;
        }

        public void FixIssue(string pathToDatabaseToUpdate)
        {
            if (string.IsNullOrEmpty(pathToDatabaseToUpdate) ||
                !System.IO.File.Exists(pathToDatabaseToUpdate))
            {
                return;
            }

            _pathToDatabase = pathToDatabaseToUpdate;
            if (!UpdateRequired())
            {
                return;
            }

            var dba = new DBA(_pathToDatabase, false);
            try
            {
                dba.OpenDBConnection();
                // Only the column definition is changed; this code reads and writes no rows.
                const string sqlQuery = @"ALTER TABLE LampData ALTER COLUMN EnergyLabel TEXT(255);";

                dba.BeginTransaction();
                dba.ExecuteDBNonQuery(sqlQuery, null, true);
            }
            catch (Exception ex)
            {
                dba.RollBackTransaction();
                _errors.Add(new DatabaseStructureUpdater.ErrorItem(ex, "Exception occured in EnergyLabelEnlargeFieldFixer"));
            }
            finally
            {
                dba.EndTransaction();

                if (dba.State == ConnectionState.Open)
                    dba.CloseDBConnection();
            }

        }

        public bool UpdateRequired()
        {
            // Two IsSecondVersionBigger checks take the last-opened version as the first argument.
            // FixIssue continues only if the first check holds and the second does not.
            if (Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.8.3.0")
                && !Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.8.1.0"))
            {
                return true;
            }
            return false;
        }
    }
}
