/*
 * Rewrites one LS_AttributeText display name to 'Dimmable 1..10V' inside a transaction, for
 * attribute ID 1299 and language ID 2057, when UpdateRequired passes. The DBA is constructed
 * inside the try block. If construction throws, dba stays null, and the catch and finally blocks
 * check for null before they roll back, end the transaction or close. Exceptions are appended to
 * the shared error list rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace Structure.FixTools
{
    /// <summary>
    /// Fixes Dimmable 1..10v. of LightSearch attribute
    /// </summary>
    public class Dimmable1_10LSFixer : IIssueFixer
    {
        string _pathToDatabase;
        List<DatabaseStructureUpdater.ErrorItem> _errors;

        public Dimmable1_10LSFixer(List<DatabaseStructureUpdater.ErrorItem> errors)
        {
            _errors = errors;
        }

        public void FixIssue(string pathToDatabaseToUpdate)
        {
            if (String.IsNullOrEmpty(pathToDatabaseToUpdate) ||
                !File.Exists(pathToDatabaseToUpdate)) return;

            _pathToDatabase = pathToDatabaseToUpdate;
            if (!UpdateRequired()) return;

            DBA dba = null;
            try
            {
                dba = new DBA(_pathToDatabase, false);
                dba.OpenDBConnection();
                // Only rows matching both IDs change. If none match, the statement updates no
                // rows.
                var sqlQuery = @"UPDATE LS_AttributeText SET DisplayName = 'Dimmable 1..10V' WHERE (AttributeID)=1299 AND (LanguageID)=2057;";

                dba.BeginTransaction();
                dba.ExecuteDBNonQuery(sqlQuery, null, true);
            }
            catch (Exception ex)
            {
                if (dba!=null)
                {
                    dba.RollBackTransaction();
                }               
                _errors.Add(new DatabaseStructureUpdater.ErrorItem(ex, "Exception occured in Dimmable1_10LSFixer."));
            }
            finally
            {
                if (dba!=null)
                {
                    dba.EndTransaction();

                    if (dba.State == ConnectionState.Open)
                        dba.CloseDBConnection();
                }
            }
            
            
        }


        public bool UpdateRequired()
        {
            // Returns exactly the result of IsSecondVersionBigger(last-opened version, the
            // literal); the negation and the two returns amount to that.
            if (!Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.8.2.2"))
            {
                return false;
            }
            return true;
        }
    }
}
