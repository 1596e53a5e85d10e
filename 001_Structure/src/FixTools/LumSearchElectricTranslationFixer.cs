/*
 * Sets the same display name on attribute 1299, language 2057, as Dimmable1_10LSFixer, but with no
 * transaction or error list. Any exception from opening or executing propagates to the caller
 * after the finally block closes an open connection.
 */
using System;
using System.Data;
using System.IO;

namespace Structure.FixTools
{
    internal class LumSearchElectricTranslationFixer : IIssueFixer
    {
        string _pathToDatabase;

        public void FixIssue(string pathToDatabaseToUpdate)
        {
            if (String.IsNullOrEmpty(pathToDatabaseToUpdate) ||
                !File.Exists(pathToDatabaseToUpdate)) return;

            _pathToDatabase = pathToDatabaseToUpdate;
            if (!UpdateRequired()) return;

            var dba = new DBA(_pathToDatabase, false);
            try
            {
                dba.OpenDBConnection();
                var sqlQuery = @"UPDATE LS_AttributeText SET DisplayName = 'Dimmable 1..10V' WHERE AttributeID = 1299 AND LanguageID = 2057";
                // The third argument is false here, while the transactional fixers pass true.
                dba.ExecuteDBNonQuery(sqlQuery, null, false);
            }
            finally
            {
                if (dba.State == ConnectionState.Open)
                    dba.CloseDBConnection();
            }

        }

        public bool UpdateRequired()
        {
            // The fix runs whenever IsSecondVersionBigger(last-opened version, the literal)
            // returns true.
            return Helper.IsSecondVersionBigger(Helper.LastOpenendWithDmsVersion, "3.8.3.0");
        }
    }
}
