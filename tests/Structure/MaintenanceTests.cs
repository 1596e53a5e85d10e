/*
 * Runs DatabaseStructureUpdater on a copy of the template database made for each test. Each test
 * first plants old-style or broken rows with raw SQL, runs Update with a chosen last-opened
 * version, and then inspects tables, status entries and rows with raw queries. Sql and Value wrap
 * DBA's non-query and query calls and bind integer IDs as the markers [ID0:], [ID1:] and so on.
 * Update closes the connection before the updater works on the file and reopens it afterwards, so
 * the later queries see the updated database.
 */
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Dial.Data.OleDatabases;
using Structure;
using StructureEnums;
using Xunit;
using File = Structure.File;

namespace BackEnd.Tests.Structure
{
    /// <summary>
    /// Job 13: DatabaseStructureUpdater.UpdateDatabase and the issue fixers it runs. Which fixers run
    /// depends on the DMS version that last opened the database (Helper.LastOpenendWithDmsVersion).
    /// </summary>
    public class MaintenanceTests : CatalogueTest
    {
        private static void Sql(DBA dba, string sql, params int[] ids) => dba.ExecuteDBNonQuery(sql, Ids(ids), false);

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows; several tests
        /// use the null to assert that a table is empty.
        /// </summary>
        private static object Value(DBA dba, string sql, params int[] ids) => dba.ExecuteDBQuery(sql, Ids(ids), false).Rows.Cast<DataRow>().Select(row => row[0]).FirstOrDefault();

        /// <summary>The IDs as the parameters [ID0:], [ID1:], … of the SQL.</summary>
        private static OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> Ids(int[] ids)
        {
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            for (int i = 0; i < ids.Length; i++)
                parameters.Add(new OleDatabaseCommandParameter("ID" + i, OleDbType.Integer, ids[i]));
            return parameters;
        }

        /// <summary>Runs the update on the closed database and opens it again.</summary>
        private static DatabaseStructureUpdater Update(DBA dba, string lastDmsVersion)
        {
            dba.CloseDBConnection();
            // This static setting decides which repair steps run, so it must be set before
            // UpdateDatabase is called.
            Helper.LastOpenendWithDmsVersion = lastDmsVersion;
            var updater = new DatabaseStructureUpdater();
            // UpdateDatabase reports success as a boolean, and false fails the test before the
            // connection is reopened.
            Assert.True(updater.UpdateDatabase(dba.PathToDatabaseFile));
            dba.OpenDBConnection();
            return updater;
        }

        [Fact]
        public void UpdateCreatesLsTablesImportsEnumsAndMovesLsFlagsToInformations()
        {
            DBA dba = Dba;
            // The LS tables are dropped and only an older LS_AttributeValues is recreated, so the
            // update has to add the missing tables and columns itself.
            foreach (string table in new[] { "LS_AttributeGroup", "LS_AttributeGroupText", "LS_AttributeText", "LS_AttributeValues", "LS_AttributeTemplate", "LS_AttributeTemplateValues" })
                Sql(dba, "DROP TABLE " + table);
            Sql(dba, "CREATE TABLE LS_AttributeValues (ArticleNodeId INT, AttributeID INT, TextValue TEXT, MinValue DOUBLE, MaxValue DOUBLE, SingleValue DOUBLE, DataState INT)");
            // With NodeType emptied, the update has to import the enum rows again.
            Sql(dba, "DELETE FROM NodeType");
            // Article 50 has the power supply flag "central" set.
            Sql(dba, "INSERT INTO Node VALUES (50, 0, 0, '')");
            Sql(dba, "INSERT INTO LS_Attribute (AttributeID, ReplicationId) VALUES (7, '93bb104944544ba9a3c6fa5005ed1ad0')");
            // A SingleValue of 1 for article 50 marks the flag as set.
            Sql(dba, "INSERT INTO LS_AttributeValues (ArticleNodeId, AttributeID, SingleValue) VALUES (50, 7, 1)");

            Update(dba, "3.8.3.0");

            // These queries name the new columns and return zero rows. They only succeed if the
            // update added those columns.
            Assert.Equal(0, dba.ExecuteDBQuery("SELECT IsDataMined, DataMinerVersion FROM LS_AttributeValues", null, false).Rows.Count);
            Assert.Equal(0, dba.ExecuteDBQuery("SELECT TemplateId, Name FROM LS_AttributeTemplate", null, false).Rows.Count);
            Assert.NotNull(Value(dba, "SELECT Label FROM NodeType WHERE ID=1"));
            Assert.Equal("Structure", dba.GetDatabaseStatus("EnumDefinitionFileName", false));
            // The Structure status must equal the file version of the assembly that contains DBA.
            Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(DBA).Assembly.Location).FileVersion, dba.GetDatabaseStatus("Structure", false));
            // The flag becomes an information with content Central linked to article 50, and its
            // LS value row is removed.
            Assert.Equal("Central", Value(dba, "SELECT Information.Content FROM InformationLink INNER JOIN Information ON InformationLink.ChildID = Information.ID WHERE ParentID=50 AND InformationTypeID=59"));
            Assert.Null(Value(dba, "SELECT * FROM LS_AttributeValues"));
            // The index check reads sqlite_master, so the database file here is SQLite.
            Assert.Equal("ArticleNodeID", Value(dba, "SELECT name FROM sqlite_master WHERE type='index' AND tbl_name='LS_AttributeValues'"));
        }

        [Fact]
        public void UpdateBringsAnOlderDatabaseUpToDate()
        {
            DBA dba = Dba;
            Sql(dba, "DROP TABLE Spectrum");
            // Version 11 makes the update run the step to 12, which is checked below together with
            // the recreated Spectrum table.
            dba.SetDataBaseStatus("IncrementalDatabaseVersion", "11", false);
            // Enums of DMS 3.4.0.0: the combi 51 holds two combis with an equipment each.
            dba.SetDataBaseStatus("EnumVersion", "3.4.0.0", false);
            Sql(dba, "INSERT INTO Node VALUES (50, 0, 0, ''), (51, 2, 0, ''), (52, 2, 0, ''), (53, 2, 0, ''), (54, 1, 1, ''), (55, 1, 1, '')");
            Sql(dba, "INSERT INTO NodeLink VALUES (1, 50, 0), (50, 51, 0), (51, 52, 0), (51, 53, 1), (52, 54, 0), (53, 55, 0)");

            Update(dba, "3.8.3.0");

            Assert.Null(Value(dba, "SELECT ID, Label, Content, Type FROM Spectrum"));
            Assert.Equal("12", dba.GetDatabaseStatus("IncrementalDatabaseVersion", false));
            // The comparer writes a log row whose description starts with "Comparer result".
            Assert.StartsWith("Comparer result", (string)Value(dba, "SELECT Description FROM _Logging WHERE Description LIKE 'Comparer%'"));
            // The two equipment combis now hang below one new optional combi.
            int optional = (int)Value(dba, "SELECT ChildID FROM NodeLink WHERE ParentID=51");
            Assert.Equal((int)NodeTypes.GeometryCombiOptional, Value(dba, "SELECT NodeTypeID FROM Node WHERE ID=[ID0:]", optional));
            // group_concat must give 52,53, so both old combis now sit below the optional one.
            Assert.Equal("52,53", Value(dba, "SELECT group_concat(ChildID) FROM NodeLink WHERE ParentID=[ID0:]", optional));
        }

        /// <summary>
        /// A database last opened with DMS 3.8.0.0 has every issue the fixers of that version
        /// window name; each one is repaired.
        /// </summary>
        [Fact]
        public void FixersRepairWhatTheyNameInADatabaseLastOpenedWith380()
        {
            DBA dba = Dba;
            var spectrum = new Spectrum(1, "Native", "380;1\r\n780;1", (int)SpectrumTypes.Native);
            var lamp = new LampGeometry { LampData = new LampDataObj { Power = 28 }, SpectrumRef = spectrum };
            lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "T5 28W");
            lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.LampColor, 0, "930");
            int lampId = dba.SaveLamp(lamp, true);
            var fake = new LampGeometry { LampData = new LampDataObj { Power = 20, IsAbsolutePhotometry = true }, SpectrumRef = spectrum };
            fake.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "LED");
            // This second lamp is marked as absolute photometry, and the repair steps treat it as
            // the fake lamp.
            int fakeId = dba.SaveLamp(fake, true);
            var article = new Article("A1") { Manufacturer = "Landeno" };
            article.SetName(0, "Downlight");
            article.SetNumber(0, "4711");
            int articleId = dba.SaveSimpleLuminaire(article, true);
            // Removing the article's information links means the IK, class and design values read
            // back at the end can only come from the LS rows planted below.
            Sql(dba, "DELETE FROM InformationLink WHERE ParentID=[ID0:]", articleId);
            // IK05 (957), class II (858), IP 6 (1034) and 5 (1035); the IP65 design category is node 60.
            Sql(dba, "INSERT INTO LS_AttributeValues (ArticleNodeId, AttributeID, SingleValue) VALUES ([ID0:], 957, 1), ([ID0:], 858, 1), ([ID0:], 1034, 6), ([ID0:], 1035, 5)", articleId);
            Sql(dba, "INSERT INTO Node VALUES (60, 6, 25, '')");
            Sql(dba, "INSERT INTO NodeLink VALUES (2, 60, 0)");
            Sql(dba, "INSERT INTO LanguageDependentInfo VALUES (501, 0, 1, 0, 10, '65', '0', -1)");
            Sql(dba, "INSERT INTO LanguageDependentInfoLink VALUES (60, 501, 0, '0')");
            Sql(dba, "INSERT INTO LS_AttributeText VALUES (1299, 2057, 'Dimmable 1-10V')");
            // Article 50: the combi 51 holds the combi 52 (equipment 54 with the fake lamp) and the
            // light emitting surface 55 with a relative LDT; the combi 53 uses the fake lamp too.
            string[] ldt = System.IO.File.ReadAllLines(Data("sym2.ldt"));
            ldt[22] = "100";
            // SaveFile returns the file's ID, which is bound below as [ID1:].
            int ldcId = dba.SaveFile(new File(System.Text.Encoding.ASCII.GetBytes(string.Join("\r\n", ldt))) { FileName = "leo.ldt", NodeSubType = (int)NodeSubTypes.PhotometricGeometry }, false);
            Sql(dba, "INSERT INTO Node VALUES (50, 0, 0, ''), (51, 2, 0, ''), (52, 2, 0, ''), (53, 2, 0, ''), (54, 1, 1, ''), (55, 1, 3, '')");
            // The fake lamp is linked twice: under combi 52 at sort number 1 and under combi 53.
            Sql(dba, "INSERT INTO NodeLink VALUES (1, 50, 0), (50, 51, 0), (50, 53, 1), (51, 52, 0), (51, 55, 1), (52, 54, 0), (52, [ID0:], 1), (53, [ID0:], 0), (55, [ID1:], 0)", fakeId, ldcId);
            Sql(dba, "INSERT INTO LanguageDependentInfo VALUES (500, 0, 1, 0, 7, 'sports', '0', -1)");
            Sql(dba, "INSERT INTO LanguageDependentInfoLink VALUES (54, 500, 0, '0')");
            // Information 600 is linked to article 50 with DialDefined 0, and the update must
            // change that to 1.
            Sql(dba, "INSERT INTO Information VALUES (600, 0, 0, 51, '', 0)");
            Sql(dba, "INSERT INTO InformationLink VALUES (50, 600, 0)");

            DatabaseStructureUpdater updater = Update(dba, "3.8.0.0");

            // GetErrors collects the failures of the repair steps, and the list must stay empty.
            Assert.Empty(updater.GetErrors());
            // LampColorTemperatureSetter: colour 930 is 3000 K.
            Assert.Equal("3000", Value(dba, "SELECT ColorTemp FROM LampData INNER JOIN Link ON LampData.ID = Link.ChildID WHERE Link.ParentID=[ID0:] AND Link.ChildTableNameID=12", lampId));
            // DialDefinedinfoFixer.
            Assert.Equal(1, Value(dba, "SELECT DialDefined FROM Information WHERE ID=600"));
            // AbsoluteLdcFixForm: the LDT of the surface under the absolute lamp is marked absolute.
            File ldc = dba.GetFile(ldcId, false);
            // The file is renamed with an _abs suffix before its extension.
            Assert.Equal("leo_abs.ldt", ldc.FileName);
            // GetPhotometryType must now report C12 for the rewritten bytes and the new name.
            Assert.Equal(PhotometryMeasurementType.C12, Photometry.GetPhotometryType(ldc.BinaryContent, ldc.FileName));
            // A name without a dot can't take the suffix; the error reaches the caller.
            Assert.ThrowsAny<System.Exception>(() => Photometry.SetAbsoluteLdtIndicator(new File(ldc.BinaryContent) { FileName = "leoldt" }, dba));
            // AbsolutePhotometryFixer: the sports info moves from the equipment to its lamp.
            Assert.Equal(fakeId, Value(dba, "SELECT ParentID FROM LanguageDependentInfoLink WHERE ChildID=500"));
            // MultipleUsedFakelampFixer: combi 53 gets a copy of the fake lamp, 52 keeps it.
            Assert.Equal(fakeId, Value(dba, "SELECT ChildID FROM NodeLink WHERE ParentID=52 AND SortNo=1"));
            int copyId = (int)Value(dba, "SELECT ChildID FROM NodeLink WHERE ParentID=53");
            // The copy is a new lamp, yet it keeps the absolute-photometry flag.
            Assert.NotEqual(fakeId, copyId);
            Assert.True(dba.GetLampUsingFileCache(copyId).LampData.IsAbsolutePhotometry);
            // Dimmable1_10LSFixer and LumSearchElectricTranslationFixer.
            Assert.Equal("Dimmable 1..10V", Value(dba, "SELECT DisplayName FROM LS_AttributeText"));
            // LUMsearchInfoToStructureFixer and MissingArticleUpdateGuidFixer.
            Article read = dba.GetLuminaireUsingFileCache(articleId, 0);
            // IK05, appliance class 2 and design category 60 all come from the LS rows planted
            // above, and the update GUID is now filled in.
            Assert.Equal("IK05", read.IkRating);
            Assert.Equal("2", read.ApplianceClass);
            Assert.Equal(60, read.DesignCategories.Single().ID);
            Assert.NotEqual(string.Empty, read.UpdateGUID);
        }

        [Fact]
        public void FixersLeaveADatabaseLastOpenedWithACurrentVersionAlone()
        {
            DBA dba = Dba;
            Sql(dba, "INSERT INTO Information VALUES (600, 0, 0, 51, '', 0)");
            Sql(dba, "INSERT INTO LS_AttributeText VALUES (1299, 2057, 'Dimmable 1-10V')");

            Update(dba, "3.8.3.0");

            Assert.Equal(0, Value(dba, "SELECT DialDefined FROM Information WHERE ID=600"));
            Assert.Equal("Dimmable 1-10V", Value(dba, "SELECT DisplayName FROM LS_AttributeText"));
        }
    }
}
