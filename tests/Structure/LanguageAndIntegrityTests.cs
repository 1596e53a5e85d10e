/*
 * Exercises the database maintenance routines on the template database that CatalogueTest opens.
 * LdiTableHelper finds, deletes and refills empty translations, and reads search criterion names
 * from a text file. DBA checks the structure and orphans, cleans up unlinked articles, compacts
 * the file and clears tables. Each test saves its own nodes through Dba and asserts on the counts
 * and results that the routines return.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Structure;
using StructureEnums;
using Xunit;
using File = Structure.File;

namespace BackEnd.Tests.Structure
{
    /// <summary>Job 14: language dependent info maintenance (LdiTableHelper), integrity checks and clean-up.</summary>
    public class LanguageAndIntegrityTests : CatalogueTest
    {
        /// <summary>
        /// Language ID 1 is the language under check; names are set in language 0.
        /// </summary>
        private static readonly List<int> German = new List<int> { 1 };

        [Fact]
        public void EmptyTranslationsAreFoundAndFilledFromTheTemplateLanguage()
        {
            var article = new Article("A-1");
            article.SetName(0, "Downlight");
            // An empty string in language 1 is the empty translation that the helper counts.
            article.SetName(1, string.Empty);
            int id = Dba.SaveSimpleLuminaire(article, true);

            Assert.Equal(1, LdiTableHelper.HasTableEmptyTranslations(German, Dba, out _));
            // Once the empty row is deleted, language 1 counts as incomplete, and filling copies
            // the language 0 name into it.
            Assert.Equal(1, LdiTableHelper.DeleteEmptyTranslations(German, Dba));
            Assert.Equal(1, LdiTableHelper.GetIncompleteLanguages(LdiTableHelper.LanguageDependentTable.LanguageDependentInformation, German, Dba, out _));
            Assert.Equal(1, LdiTableHelper.FillLanguageDependentInfos(German, Dba));
            Assert.Equal(0, LdiTableHelper.HasTableEmptyTranslations(German, Dba, out _));
            // Loaded in language 1, the article shows the copied name.
            Assert.Equal("Downlight", Dba.GetLuminaireUsingFileCache(id, 1).GetName(1));
        }

        [Fact]
        public void SearchCriterionTranslationsAreTakenFromATextFile()
        {
            // Design categories hang below node 6 (NodeTypes.DesignCategory), where DBA.GetSearchCriterion looks.
            var category = new DesignCategory((int)NodeSubTypes.DCIP) { ID = Dba.CreateNewNode((int)NodeTypes.DesignCategory, (int)NodeSubTypes.DCIP, string.Empty, false) };
            category.SetName(0, "IP65");
            Dba.CreateLink((int)NodeTypes.DesignCategory, TableNames.Node, category.ID, TableNames.Node);
            Dba.SaveLangDepInfoList(category, false);
            string file = DbPath + ".txt";
            // The first line gives subtype, name, language ID and translation. The second line has
            // only two fields, and the update count stays 1.
            System.IO.File.WriteAllText(file, "DCIP;IP65;1;IP65 staubdicht\r\nDCIP;IP65\r\n", Encoding.UTF8);

            Assert.Equal(1, LdiTableHelper.UpdateSearchCriteriaFromFile(file, Dba, Encoding.UTF8));
            System.IO.File.Delete(file);
            // The lower-case "ip65" still finds the criterion named IP65.
            Assert.True(Dba.GetSearchCriterion("DCIP", "ip65", 0, false, out DesignCategory read));
            Assert.Equal("IP65 staubdicht", read.GetName(1));
        }

        [Fact]
        public void StructureCheckPassesAnArticleWithGeometryPictureFamilyRangeAndMountingAndCountsALinkTheRulesForbid()
        {
            var article = new Article("A-1") { Picture = new File(new byte[] { 1 }) { FileName = "a.jpg" }, MountingNode = new Mounting { MountingHeight = 2.8 } };
            article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase });
            // Subtype 1 is a family, 2 a range.
            foreach (int subType in new[] { 1, 2 })
                article.Groups.Add(new Group { ID = Dba.SaveGroup(new Group { NodeSubType = subType }, true), LinkOnly = true });
            Dba.SaveSimpleLuminaire(article, true);
            var worker = new BackgroundWorker();
            Assert.True(Dba.CheckDBStructure(worker, new DoWorkEventArgs(null)).Result);

            int geometry = Dba.CreateNewNode((int)NodeTypes.Geometry, (int)NodeSubTypes.LuminaireCase, string.Empty, false);
            // This extra link to a new luminaire case geometry is what makes the second check
            // fail.
            Dba.CreateLink(1, TableNames.Node, geometry, TableNames.Node);
            Assert.False(Dba.CheckDBStructure(worker, new DoWorkEventArgs(null)).Result);
        }

        [Fact]
        public void CleanUpRemovesAnUnlinkedArticleAndItsOrphansAndCompactingKeepsTheRest()
        {
            int kept = SaveArticle("A-1");
            int dropped = SaveArticle("A-2");
            // Deleting this link leaves A-2 unlinked, which the clean-up then removes.
            Dba.DeleteLink(1, dropped, TableNames.Node, false);

            Assert.Equal(2, Dba.CleanUpDatabase(false));
            // The orphan check is false while orphans remain and true once CleanUpUnusedInfos has
            // cleared them.
            Assert.False(Dba.CheckInformationOrphans(false).Result);
            Dba.CleanUpUnusedInfos(false);
            Assert.True(Dba.CheckInformationOrphans(false).Result);
            Assert.True(Dba.CheckLangDepInfoOrphans(false).Result);
            // The connection is closed around RepairAndCompactDatabase and reopened, to confirm
            // that only A-1 survives.
            Dba.CloseDBConnection();
            Dba.RepairAndCompactDatabase();
            Dba.OpenDBConnection();
            Assert.Equal(1, Dba.GetNoNodesByType(NodeTypes.Article, false));
            Assert.Equal("A-1", Dba.GetLuminaireUsingFileCache(kept, 0).InternalIdentifier);

            Assert.Equal(1, Dba.ClearAllTablesInOldDB(false));
            Assert.Equal(0, Dba.GetNoNodesByType(NodeTypes.Article, false));
        }
    }
}
