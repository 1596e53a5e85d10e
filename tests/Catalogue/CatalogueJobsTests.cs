/*
 * Checks the catalogue window's everyday jobs on a test database holding two articles, QL-100 and
 * QL-200. The jobs are start-up, searching, details and tabs, the manufacturer page, sending to
 * the design program and error logging. Each test calls Start, then invokes the form's private
 * handlers through Handle or sets control properties directly. It asserts on controls fetched by
 * name through Get. Tests that send create the design program's folder before Start, because the
 * send controls follow whether that folder exists.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NewDatabaseSupport;
using Xunit;
using CatalogueForm = StandardCatalogue.Catalogue;
using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;

namespace BackEnd.Tests.Catalogue
{
    /// <summary>Jobs 1-7 and 11: the catalogue window on a test database, driven through its handlers and controls.</summary>
    public class CatalogueJobsTests : CatalogueProgramTest
    {
        [Fact]
        public void StartOpensTheDatabaseAndShowsAllArticlesLogoAndVersion()
        {
            // Failing starts return message titles, so an empty result means start-up raised none.
            Assert.Empty(Start());
            Assert.True(Form.Visible);
            Assert.Equal(CatalogueResource.WindowTitle, Form.Text);
            // GridNumbers is the number column in row order; the second article's number is stored
            // as the text "QL-200 number".
            Assert.Equal(new[] { "QL-100", "QL-200 number" }, GridNumbers);
            // "Found x of y": articles shown against all articles.
            Assert.Equal("Found 2 of 2", Get<Label>("lblFound").Text);
            Assert.Equal("1.0", Get<Label>("lblVersion").Text);
            // The pixel colour at (4,4) identifies which logo image was loaded.
            Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)Get<PictureBox>("pbLogo").Image).GetPixel(4, 4).ToArgb());
        }

        [Fact]
        public void StartWithoutDatabaseShowsTheErrorLogsItAndCloses()
        {
            // Start(false) must yield only the load-failure title and leave the window hidden.
            Assert.Equal(new[] { CatalogueResource.errorLoadFailTitle }, Start(false));
            Assert.False(Form.Visible);
            string log = NewErrorLogText;
            Assert.Contains("Database file not found.", log);
            // The log also carries the manufacturer line, so the report names whose catalogue
            // failed.
            Assert.Contains("Manufacturer: Quendal", log);
        }

        [Fact]
        public void SearchBoxChoiceNarrowsTheGridAndTheOtherBoxes()
        {
            Start();
            var family = Get<SearchBox>("searchBox2");
            var number = Get<SearchBox>("searchBox5");
            // The number box lists an empty entry first, then every number.
            Assert.Equal(new[] { "", "QL-100", "QL-200 number" }, number.Items.Cast<string>());

            // Setting SelectedItem alone applies the filter; no handler is called.
            family.SelectedItem = "Downlights";

            Assert.Equal(new[] { "QL-100" }, GridNumbers);
            Assert.Equal("Found 1 of 2", Get<Label>("lblFound").Text);
            // The other boxes narrow too: after the empty entry only numbers of matching articles
            // remain.
            Assert.Equal(new[] { "", "QL-100" }, number.Items.Cast<string>());
        }

        [Fact]
        public void ClearSearchResetsTheBoxesAndShowsAllArticles()
        {
            Start();
            Get<SearchBox>("searchBox2").SelectedItem = "Downlights";

            Handle("btnClearSearch_Click");

            // IsSelected false means the box holds no choice any more.
            Assert.False(Get<SearchBox>("searchBox2").IsSelected);
            Assert.Equal(new[] { "QL-100", "QL-200 number" }, GridNumbers);
            Assert.Equal("Found 2 of 2", Get<Label>("lblFound").Text);
        }

        [Fact]
        public void SelectedArticleShowsDescriptionPictureAndLdcAndTheTabsSwitch()
        {
            Start();
            // Selecting the second row must leave the detail text empty and both pictures null.
            Grid.CurrentCell = Grid.Rows[1].Cells["Article_Number"];
            Assert.Equal(string.Empty, Get<RichTextBox>("rtbDetail").Text);
            Assert.Null(Get<PictureBox>("pbPicture").Image);
            Assert.Null(Get<PictureBox>("pbLDC").Image);

            Grid.CurrentCell = Grid.Rows[0].Cells["Article_Number"];
            // The first row has text, picture and LDC; the detail tab is opened after the
            // selection moves.
            Handle("tabDetail_Click");

            Assert.Equal("Recessed downlight, IP44", Get<RichTextBox>("rtbDetail").Text);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Get<PictureBox>("pbPicture").Image).GetPixel(4, 4).ToArgb());
            // The LDC image is drawn at the picture box's width.
            Assert.Equal(Get<PictureBox>("pbLDC").Width, Get<PictureBox>("pbLDC").Image.Width);
            Assert.True(Get<RichTextBox>("rtbDetail").Visible);
            Assert.False(Get<SearchContainer>("m_SearchContainer").Visible);
            Handle("tabSearch_Click");
            Assert.True(Get<SearchContainer>("m_SearchContainer").Visible);
            Assert.False(Get<RichTextBox>("rtbDetail").Visible);
        }

        [Fact]
        public void ManufacturerPageShowsTextLinksAndClickAreas()
        {
            Start();

            Handle("tabManuf_Click");

            Assert.True(Get<Panel>("panManuf").Visible);
            Assert.False(Get<Panel>("panSearch").Visible);
            Assert.Equal(CatalogueResource.ManufacturerInformationText, Get<RichTextBox>("rtbManufText").Text);
            Assert.EndsWith(CatalogueResource.constManufMail, Get<LinkLabel>("lblMail").Text);
            Assert.EndsWith(CatalogueResource.constManufWebsite, Get<LinkLabel>("lblWeb").Text);
            var picture = Get<PictureBox>("pbManufPic");
            // MouseEventArgs takes button, clicks, x, y and delta: the point (10, 260) must lie in
            // a click area (hand cursor) and (311, 10) outside one (default cursor).
            Handle("OnContolMouseMove", picture, new MouseEventArgs(MouseButtons.None, 0, 10, 260, 0));
            Assert.Equal(Cursors.Hand, picture.Cursor);
            Handle("OnContolMouseMove", picture, new MouseEventArgs(MouseButtons.None, 0, 311, 10, 0));
            Assert.Equal(Cursors.Default, picture.Cursor);
        }

        [Fact]
        public void SendButtonsFollowTheDesignProgramAndSendTheSelectedArticlesToItsProject()
        {
            Directory.CreateDirectory(DesignProgram);
            Start();
            // The send button follows the design program asynchronously, so messages are pumped
            // until it turns on.
            Pump(() => Get<Button>("btnUseArticleInDx").Enabled);
            Grid.SelectAll();

            Handle("btnUseArticleInDx_Click");

            // OrderBy keeps the check independent of listing order; the file names come from the
            // article numbers.
            Assert.Equal(new[] { "QL-100.uld", "QL-200 number.uld" }, Directory.GetFiles(Path.Combine(DesignProgram, "Project")).Select(Path.GetFileName).OrderBy(n => n));
            Directory.Delete(DesignProgram, true);
            // With the folder gone the design program counts as stopped, and both send controls
            // must turn off.
            Pump(() => !Get<Button>("btnUseArticleInDx").Enabled);
            Assert.False(Get<Label>("lblSendToDialux").Enabled);
            // Stand-alone (constBoolIsStandAlone "true"): the catalogue stays open without the design program.
            Assert.True(Form.Visible);
        }

        [Fact]
        public void AddToUserDatabaseWritesTheSelectedArticleIntoTheDesignProgram()
        {
            Directory.CreateDirectory(DesignProgram);
            Start();

            // With no new selection the current row is the first article, so only QL-100 may be
            // written.
            Handle("btnAddArticleToUserDb_Click");

            Assert.Equal(new[] { "QL-100.uld" }, Directory.GetFiles(Path.Combine(DesignProgram, "UserDatabase")).Select(Path.GetFileName));
        }

        [Fact]
        public void UnhandledExceptionIsWrittenToTheErrorLog()
        {
            Start();
            // Program's private static Application_ThreadException is bound by reflection and
            // attached only for this test; the finally block removes it so the global event is
            // left as it was.
            var handler = (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                typeof(CatalogueForm).Assembly.GetType("StandardCatalogue.Program").GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static));
            Application.ThreadException += handler;
            try
            {
                // Adding to the user database while the design program is not running throws out of the click handler;
                // the message loop hands such an exception to Application.OnThreadException, where Main's handler gets it.
                Application.OnThreadException(Assert.ThrowsAny<InvalidOperationException>(() => Handle("btnAddArticleToUserDb_Click")));
            }
            finally
            {
                Application.ThreadException -= handler;
            }

            string log = NewErrorLogText;
            // The log must hold the message thrown by the design-program bridge, together with its
            // stack trace.
            Assert.Contains("The design program is not running.", log);
            Assert.Contains("Stack Trace:", log);
        }
    }
}
