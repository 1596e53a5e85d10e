/*
 * Checks the catalogue's start-up and sending branches through the shared test base. Each test
 * changes one precondition, then starts the catalogue and checks what it shows or whether the form
 * closes. The preconditions are the database's recorded structure version, a saved article with a
 * second-language name, the number of selected articles, or the stand-alone resource. The
 * stand-alone test swaps the resource class's cached ResourceManager by reflection and restores it
 * in a finally block, so later tests read the real resources again.
 */
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Dial.Data.OleDatabases;
using Structure;
using StructureEnums;
using Xunit;
using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;

namespace BackEnd.Tests.Catalogue
{
    /// <summary>The branches the catalogue's jobs rest on: database checks, language, confirmation, stand-alone mode.</summary>
    public class CatalogueBranchTests : CatalogueProgramTest
    {
        [Fact]
        public void DatabaseStructureOlderThanRequiredIsReportedAndCloses()
        {
            var value = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            value.Add(new OleDatabaseCommandParameter("Value", OleDbType.VarWChar, "3.0.0.0"));
            Dba.ExecuteDBNonQuery("UPDATE _DatabaseStatus SET [Value]=[Value:] WHERE Property='DBStructure'", value, false);

            // Start is expected to give back only the one string "Severe error:" and to leave the
            // window hidden.
            Assert.Equal(new[] { "Severe error:" }, Start());
            Assert.False(Form.Visible);
        }

        [Fact]
        public void ArticlesShowInTheResourceLanguageWhenTheDatabaseHasItElseInLanguage0()
        {
            // Language 0 and language 2057 get different names, so the name in the grid shows
            // which of the two the catalogue picked.
            var article = new Article("QL-300");
            article.SetNumber(0, "QL-300");
            article.SetName(0, "Strahler");
            article.SetName(2057, "Spotlight");
            article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase });
            Dba.SaveSimpleLuminaire(article, true);

            Start();

            // Grid order: the two articles already in the test database, then the new one, under
            // its 2057 name and not "Strahler".
            Assert.Equal(new[] { "Downlight", "QL-200 name", "Spotlight" }, Grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["Article_Name"].Value));
        }

        [Fact]
        public void SendingMoreThanTenArticlesAsksFirstAndSendsNoneWhenDeclined()
        {
            // i = 3..11 saves nine articles, QL-300 to QL-1100; with the two already in the
            // database that is eleven, one more than ten.
            for (int i = 3; i <= 11; i++)
                SaveArticle("QL-" + i * 100);
            Directory.CreateDirectory(DesignProgram);
            Start();
            Grid.SelectAll();

            // The warning must be the only message box, and once it is clicked away no
            // UserDatabase subfolder may exist.
            Assert.Equal(new[] { CatalogueResource.AddToDXWarningTitle }, ClickingAwayMessageBoxes(() => Handle("btnAddArticleToUserDb_Click")));
            Assert.False(Directory.Exists(Path.Combine(DesignProgram, "UserDatabase")));
        }

        [Fact]
        public void NotStandAloneTheCatalogueClosesWhenTheDesignProgramIsNotRunning()
        {
            // resourceMan is the static field in which the generated resource class caches its
            // ResourceManager; setting it routes every CatalogueResource lookup through
            // NotStandAlone.
            FieldInfo resources = typeof(CatalogueResource).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            resources.SetValue(null, new NotStandAlone());
            try
            {
                Start();
            }
            finally
            {
                // With null, the resource class builds a new ResourceManager on its next lookup,
                // so later tests get the real value back.
                resources.SetValue(null, null);
            }

            // The form may close after Start returns, so messages are pumped until it is disposed.
            Pump(() => Form.IsDisposed);
            Assert.True(Form.IsDisposed);
        }

        /// <summary>The catalogue's resources with constBoolIsStandAlone "false".</summary>
        private class NotStandAlone : ResourceManager
        {
            public NotStandAlone()
                : base(typeof(CatalogueResource))
            {
            }

            public override string GetString(string name, CultureInfo culture)
            {
                // Every other name falls through to the real resources.
                return name == "constBoolIsStandAlone" ? "false" : base.GetString(name, culture);
            }
        }
    }
}
