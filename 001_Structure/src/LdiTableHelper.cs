using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dial.Data.OleDatabases;
using System.Data.OleDb;
using System.Data;
using System.IO;

namespace Structure
{
    /// <summary>
    /// Supplies methods for operation on the LDITable.
    /// </summary>
    public static class LdiTableHelper
    {
        /// <summary>
        /// The numeric values are explicit, so they stay stable if the members are reordered.
        /// </summary>
        public enum LanguageDependentTable
        {
            LanguageDependentInformation = 0, SearchTable = 1
        }

        /// <summary>
        /// Checks which of the given languages language-dependent information are not
        /// completely translated. 
        /// </summary>
        /// <param name="selectString">
        /// Select string to determine, if a given language misses ldis.
        /// Has to contain a parameter named "LangIdToCheck:".
        /// </param>
        /// <param name="languageIds">Language ids to check for empty translations.</param>
        /// <param name="databaseAccess">database to operate by</param>
        /// <param name="incompleteLanguages">returns list of languages with empty translations</param>
        /// <returns>number of languages with empty translations</returns>
        private static int GetIncompleteLanguages(
            String selectString,
            IEnumerable<int> languageIds,
            DBA databaseAccess,
            out List<int> incompleteLanguages)
        {
            // The connection is opened and closed here only when it was not already open, so a
            // caller's open connection is left open.
            bool wasInitialized = (databaseAccess.State == ConnectionState.Open);
            incompleteLanguages = new List<int>();

            try
            {
                if (!wasInitialized && databaseAccess.State != ConnectionState.Open)
                    databaseAccess.OpenDBConnection();

                foreach (Int32 languageId in languageIds)
                {
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                        new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

                    parameters.Add(new OleDatabaseCommandParameter("LangIdToCheck:", OleDbType.Integer, languageId));

                    DataTable results = databaseAccess.ExecuteDBQuery(selectString, parameters, false);
                    using (results)
                    {
                        // The query must return one row with an "IdCount" column; an empty result
                        // throws on Rows[0].
                        if (Convert.ToInt32(results.Rows[0]["IdCount"]) > 0)
                            incompleteLanguages.Add(languageId);
                    }
                }
            }
            finally
            {
                if (!wasInitialized && databaseAccess.State != ConnectionState.Closed)
                    databaseAccess.CloseDBConnection();
            }

            return incompleteLanguages.Count;
        }


        /// <summary>
        /// Checks for emprty translations relative to default translation of ldis of given languages.
        /// </summary>
        /// <param name="languageIds">Languages to check for empty translations</param>
        /// <param name="database">database connection</param>
        /// <param name="incompleteLanguages">languages with empty translations of ldis</param>
        /// <returns>number of languages whih empty translations</returns>
        public static int HasTableEmptyTranslations(List<int> languageIds, DBA database, out List<int> incompleteLanguages)
        {
            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters;
            bool wasInitialized = (database.State == ConnectionState.Open);
            incompleteLanguages = new List<int>();

            // Counts language-0 entries with content that have no non-empty entry in the checked
            // language.
            string selectString = @" SELECT COUNT(ID) AS IdCount "
                + " FROM LanguageDependentInfo "
                + " WHERE LanguageID=0"
                + "  AND ID NOT IN ("
                + "   SELECT ID FROM LanguageDependentInfo"
                + "   WHERE LanguageID=[LangIdToCheck:]"
                + "    AND Content<>''"
                + "  )"
                + "  AND Content<>''";

            // Opened outside the try, so a failed open skips the finally block.
            if (!wasInitialized)
                database.OpenDBConnection();

            try
            {
                foreach (Int32 languageId in languageIds)
                {
                    parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    parameters.Add(new OleDatabaseCommandParameter("LangIdToCheck:", OleDbType.Integer, languageId));

                    DataTable results = database.ExecuteDBQuery(selectString, parameters, false);
                    using (results)
                    {
                        if (Convert.ToInt32(results.Rows[0]["IdCount"]) > 0)
                            incompleteLanguages.Add(languageId);
                    }
                }
            }
            finally
            {
                if (!wasInitialized && database.State != ConnectionState.Closed)
                    database.CloseDBConnection();
            }

            return incompleteLanguages.Count();
        }

        /// <summary>
        /// Deletes all empty translations for the given languages.
        /// </summary>
        /// <param name="languages">languages to delete empty translations from</param>
        /// <param name="database">database</param>
        /// <returns>number of deleted entries</returns>
        public static int DeleteEmptyTranslations(List<int> languages, DBA database)
        {
            bool wasInitialized = (database.State == ConnectionState.Open);
            int delCnt = 0;

            try
            {
                if (!wasInitialized)
                    database.OpenDBConnection();

                // The placeholder here is "LangID:", while the parameter added below is named
                // "LangId"; how they are bound depends on ExecuteDBNonQuery.
                string delete = @"DELETE"
                + " FROM LanguageDependentInfo"
                + " WHERE LanguageID = [LangID:]"
                + " AND Content = ''";

                foreach (Int32 languageId in languages)
                {
                    // The id is narrowed to a char, so values above 65535 wrap around.
                    char langid = (char)languageId;
                    OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters =
                        new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

                    parameters.Add(new OleDatabaseCommandParameter("LangId", OleDbType.Integer, langid));

                    delCnt += database.ExecuteDBNonQuery(delete, parameters, false);
                }
            }
            finally
            {
                if (!wasInitialized && database.State != ConnectionState.Closed)
                    database.CloseDBConnection();
            }

            return delCnt;
        }

        /// <summary>
        /// Synonym to the FillLanguageDependentInfos(List(Int32), 0, databaseAccess) method.
        /// </summary>
        /// <param name="languageIds">
        /// <see cref="FillLanguageDependentInfos(List(Int32), Int32, DBA)"/>
        /// </param>
        /// <param name="databaseAccess">
        /// <see cref="FillLanguageDependentInfos(List(Int32), Int32, DBA)"/>
        /// </param>
        /// <returns>
        /// <see cref="FillLanguageDependentInfos(List(Int32), Int32, DBA)"/>
        /// </returns>
        public static int FillLanguageDependentInfos(List<Int32> languageIds, DBA databaseAccess)
        {
            // Language 0 is used as the template.
            return FillLanguageDependentInfos(languageIds, 0, databaseAccess);
        }

        /// <summary>
        /// Filles the language dependent infos by copying them from a given template language.
        /// Only missing entries are inserted. Missing language dependent infos will be filled.
        /// </summary>
        /// <param name="languageIds">Languages to fill missing language-dependent info with</param>
        /// <param name="databaseAccess">database conenction.</param>
        /// <returns>The number of inserted language dependent infos.</returns>
        public static int FillLanguageDependentInfos(List<Int32> languageIds,
            Int32 templateLangId,
            DBA databaseAccess)
        {
            bool wasInitialized = (databaseAccess.State == ConnectionState.Open);
            // Each placeholder appears once in the SQL, so the template and target ids are each
            // passed as two separate parameters.
            string insert = @" INSERT INTO LanguageDependentInfo"
                + @"  (ID, LanguageID, DialDefined, SortNo, LanguageDependentInfoTypeID, Content, CopiedFrom)" +
                  @" SELECT LanguageDependentInfo.ID, [MissingLanguageID1:] AS LanguageID,"
                + @"  LanguageDependentInfo.DialDefined, LanguageDependentInfo.SortNo, "
                + @"  LanguageDependentInfo.LanguageDependentInfoTypeID, LanguageDependentInfo.[Content],"
                + @"  [TemplateLangID1:] As CopiedFrom"
                + @"  FROM LanguageDependentInfo"
                + @"  WHERE LanguageDependentInfo.LanguageID=[TemplateLangID2:]"
                + @"  AND ID NOT IN "
                + @"  (SELECT DISTINCT LanguageDependentInfo.ID FROM LanguageDependentInfo"
                + "   WHERE LanguageDependentInfo.LanguageID=[MissingLanguageID2:]);";


            OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters;
            int insertedRows = 0;

            try
            {
                if (!wasInitialized && databaseAccess.State != ConnectionState.Open)
                    databaseAccess.OpenDBConnection();

                // Only ids that are missing for a language are inserted, so running this again for
                // the same language adds no rows.
                foreach (Int32 languageId in languageIds)
                {
                    parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    parameters.Add(new OleDatabaseCommandParameter("MissingLanguageID1:", OleDbType.Integer, languageId));
                    parameters.Add(new OleDatabaseCommandParameter("MissingLanguageID2:", OleDbType.Integer, languageId));

                    parameters.Add(new OleDatabaseCommandParameter("TemplateLangID1:", OleDbType.Integer, templateLangId));
                    parameters.Add(new OleDatabaseCommandParameter("TemplateLangID2:", OleDbType.Integer, templateLangId));

                    int numRows = databaseAccess.ExecuteDBNonQuery(insert, parameters, false);
                    insertedRows += numRows;
                }
            }
            finally
            {
                if (!wasInitialized && databaseAccess.State != ConnectionState.Closed)
                    databaseAccess.CloseDBConnection();
            }

            return insertedRows;
        }

        /// <summary>
        /// Checks the given <paramref name="languages"/> for incomplete <paramref name="languageDependentTable">tables</paramref>
        /// and returns their ids as int-array bye reference. This means, all given languages are checked wether every
        /// <paramref name="languageDependentTable"/>-entry has a entry in the requested languages. If there is a language
        /// missing some entries, it is marked as <paramref name="incompleteLanguages">incomplete</paramref>.
        /// </summary>
        /// <param name="languageDependentTable">
        /// the name of the <see cref="LanguageDependentTable"/> to use for checking
        /// </param>
        /// <param name="languageIds">the ids of the languages to check for completeness</param>
        /// <param name="databaseAccess">an active <see cref="DBAOleDb"/> connection</param>
        /// <param name="incompleteLanguages">returns a collection of ids of the incomplete languages</param>
        /// <returns>number of incomplete languages</returns>
        public static int GetIncompleteLanguages(
            LanguageDependentTable languageDependentTable,
            List<Int32> languageIds,
            DBA databaseAccess,
            out List<int> incompleteLanguages)
        {
            String selectString;
            switch (languageDependentTable)
            {
                case LanguageDependentTable.LanguageDependentInformation:
                    selectString =
                        @"SELECT COUNT(ID) AS IdCount FROM LanguageDependentInfo WHERE LanguageID=0"
                        + " AND ID NOT IN (SELECT ID FROM LanguageDependentInfo WHERE LanguageID=[LangIdToCheck:])";
                    break;
                case LanguageDependentTable.SearchTable:
                    // This branch counts ArticleNodeID but compares ID in the subquery; both
                    // columns must exist in SearchTable.
                    selectString =
                        @"SELECT COUNT(ArticleNodeID) AS IdCount FROM SearchTable WHERE LanguageID=0"
                        + " AND ID NOT IN (SELECT ID FROM SearchTable WHERE LanguageID=[LangIdToCheck:])";
                    break;
                default:
                    throw new ArgumentException();
            }

            return GetIncompleteLanguages
            (
                selectString,
                languageIds,
                databaseAccess,
                out incompleteLanguages
            );
        }

        /// <summary>
        /// Operates on LDITable the Raw data in search criterion lists.
        /// Updates the default value of some search criterion.
        /// </summary>
        private static bool UpdateSearchCriterion(DBA database,
            string dcName,
            string dcValueDefault,
            string dcValueTranslation,
            Int32 languageId)
        {
            // A negative language id is rejected before any connection is opened.
            if (languageId < 0)
                return false;

            bool wasInitialized = (database.State == ConnectionState.Open);

            if (!wasInitialized)
                database.OpenDBConnection();

            try
            {
                DesignCategory dcr;
                // The criterion is looked up by its default-language (0) name and value.
                if (database.GetSearchCriterion(dcName, dcValueDefault, 0, false, out dcr))
                {
                    LanguageDependentInformation ldi = dcr.GetNameLDI();

                    if (ldi.Translations.ContainsKey(languageId))
                    {
                        // An existing translation for this language is overwritten.
                        ldi.Translations[languageId] = dcValueTranslation;
                    }
                    else
                    {
                        ldi.Translations.Add(languageId, dcValueTranslation);
                    }

                    ldi.SaveTranslations = true;
                    // Update is tried first, and save is only attempted when the update fails;
                    // false is returned only if both fail.
                    if (!(database.UpdateLanguageDependentInfo(ldi, false) || database.SaveLanguageDependentInformation(ldi)))
                    {
                        return false;
                    }
                }
            }
            finally
            {
                if (!wasInitialized && database.State != ConnectionState.Closed)
                    database.CloseDBConnection();
            }

            // Also returns true when no matching criterion is found, so "found" is not verified
            // here.
            return true;
        }

        /// <summary>
        /// updates search criterion from a given "raw" textline
        /// </summary>
        /// <param name="database">Database to operate on</param>
        /// <param name="textLine">Textline to extract data from</param>
        /// <returns>True, if the search criterion was found and successfully updated.
        /// False otherwise or of the line is not valid</returns>
        private static bool UpdateSearchCriterionFromTextLine(DBA database, string textLine)
        {
            // this method expects a textline containing at least
            // 4 columns seperated by a ";", the 4.th column contains the translation
            // 1. column - name id, must be integer
            // 2. column - Name/default name
            // 3. column - language id - .i.e. 2052 for chinese
            // 4. column - translation
            string[] columns = textLine.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops empty columns, so an empty field shifts the following
            // columns to the left.
            if (columns.Length < 4)
                return false;

            int langId = 0;

            string nameId = columns[0].Trim();
            string defaultName = columns[1].Trim();
            string translation = columns[3].Trim();

            if (string.IsNullOrEmpty(translation))
                return false;

            // The language id is parsed without Trim; int.TryParse accepts surrounding spaces.
            if (!int.TryParse(columns[2], out langId))
                return false;

            return UpdateSearchCriterion(database, nameId, defaultName, translation, langId);
        }

        /// <summary>
        /// Reads translations from a file an updates the search criteria accordingly.
        /// </summary>
        /// <param name="templateFilePath">filepath to open and read from</param>
        /// <param name="database">database to operate on</param>
        /// <param name="encoding">encoding the file ues</param>
        /// <returns>the number of affected rows</returns>
        public static int UpdateSearchCriteriaFromFile(string templateFilePath,
            DBA database,
            Encoding encoding)
        {
            bool wasInitialized = (database.State == ConnectionState.Open);

            int result = 0;

            if (!wasInitialized)
                database.OpenDBConnection();

            try
            {
                string line;
                StreamReader sr = new StreamReader(templateFilePath, encoding);
                using (sr)
                {
                    // The count covers lines that were accepted, not database rows.
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (UpdateSearchCriterionFromTextLine(database, line))
                        {
                            result++;
                        }
                    }
                }
            }
            finally
            {
                if (!wasInitialized && database.State != ConnectionState.Closed)
                    database.CloseDBConnection();
            }

            return result;
        }
        /// <summary>
        /// Reads translations from a file in the default encoding and updates the search criteria accordingly.
        /// </summary>
        /// <param name="templateFilePath">filepath to open and read from</param>
        /// <param name="database">database to operate on</param>
        /// <returns>the number of affected rows</returns>
        public static int UpdateSearchCriteriaFromFile(string templateFilePath, DBA database)
        {
            // Encoding.Default is the system ANSI code page, so the result depends on the machine.
            Encoding encoding = Encoding.Default;
            return UpdateSearchCriteriaFromFile(templateFilePath, database, encoding);
        }

        /// <summary>
        /// Updates the rows accordingly to the search criteria to the given text block.
        /// </summary>
        /// <param name="textBlock">block to read search criteria from</param>
        /// <param name="database">database to operate on</param>
        /// <returns>the number of updated search criteria</returns>
        public static int UpdateSearchCriteriaFromText(string textBlock, DBA database)
        {
            int updateCount = 0;
            // Splitting on both '\r' and '\n' gives empty entries between CRLF pairs; these fail
            // the column check and are skipped.
            string[] lines = textBlock.Split(Environment.NewLine.ToCharArray());

            foreach (string line in lines)
            {
                if (UpdateSearchCriterionFromTextLine(database, line))
                {
                    updateCount++;
                }
            }

            return updateCount;
        }
    }
}
