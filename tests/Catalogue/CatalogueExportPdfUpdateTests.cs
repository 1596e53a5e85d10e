/*
 * Drives the export, PDF, update-check and updater paths on the shared test database. Dialogs are
 * answered by a polling WinForms timer. The timed update check runs inline on the test thread
 * through a custom TaskScheduler. The updater is called through its Main with the argument list
 * the catalogue builds. Update sources are files written into the update folder. The updater tests
 * work on a copy of the database placed in that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;
using Structure;
using Xunit;
using CatalogueForm = StandardCatalogue.Catalogue;
using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;

namespace BackEnd.Tests.Catalogue
{
    /// <summary>Jobs 8-10: photometry export, PDF datasheet, update check and updater.</summary>
    public class CatalogueExportPdfUpdateTests : CatalogueProgramTest
    {
        [Fact]
        public void ExportWritesThePhotometryOfTheSelectedArticleInTheFormatChosenInTheDialog()
        {
            Start();
            // The folder does not exist yet; after the export it must hold exactly one file.
            string folder = Path.Combine(UpdateFolder, "Export");

            // As a user: type a new folder, choose IES, press OK.
            Answering(CatalogueResource.PhotometryExportTitle, dialog =>
            {
                // Single() fails if the dialog ever gains a second text box or combo box.
                dialog.Controls.OfType<TextBox>().Single().Text = folder;
                dialog.Controls.OfType<ComboBox>().Single().SelectedItem = "IES";
                ((Button)dialog.AcceptButton).PerformClick();
            }, () => Handle("btnExportLdt_Click"));

            string file = Directory.GetFiles(folder).Single();
            Assert.Equal(".ies", Path.GetExtension(file));
            // IES LM-63 files begin with the IESNA header line, so this tells IES from EULUMDAT
            // output.
            Assert.StartsWith("IESNA", System.IO.File.ReadAllText(file));
        }

        [Fact]
        public void PdfDatasheetOfTheSelectedArticlesIsWrittenWithAPageEach()
        {
            Start();
            Grid.SelectAll();

            // No PDF viewer here: the catalogue writes the file, shows no error and goes on.
            Assert.Empty(ClickingAwayMessageBoxes(() => Handle("CreatePdfDocument")));

            // _pdfFiles is read by reflection; Single() requires both selected articles in one
            // file, and the page count then shows one page each.
            string pdf = ((List<string>)typeof(CatalogueForm).GetField("_pdfFiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form)).Single();
            Assert.StartsWith("%PDF", System.IO.File.ReadAllText(pdf));
            Assert.Equal(2, PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount);
        }

        [Fact]
        public void UpdateCheckShowsTheBadgeOnlyWhenTheLocationHasANewerDatabase()
        {
            Start();
            // Start already ran one check, which turned both controls on; they are reset so the
            // assertions below see only what the two further checks set.
            var badge = Get<PictureBox>("pbNewUpdate");
            var download = Get<Button>("btnDownloadUpd");
            Assert.True(badge.Visible && download.Enabled);
            badge.Visible = download.Enabled = false;

            // Version 1.0 equals the version label shown after Start in the start-up test, so this
            // location offers nothing newer.
            Write("CatalogueUpdateInformation.bin", new UpdateInformation { Version = "1.0" });
            CheckForUpdates();
            // Points the second check at a folder that does not exist; it must fail and log, yet
            // still leave the badge off.
            Environment.SetEnvironmentVariable("CATALOGUE_UPDATE_LOCATION", Path.Combine(UpdateFolder, "missing"));
            CheckForUpdates();

            Assert.False(badge.Visible || download.Enabled);
            // Only the unreachable location failed.
            Assert.Single(Regex.Matches(NewErrorLogText, "Update check failed").Cast<Match>());
        }

        [Fact]
        public void UpdaterPutsTheIndexedDatabaseInPlaceOfTheCatalogueDatabaseAndKeepsTheOldOne()
        {
            string[] args = UpdaterArguments();
            byte[] old = System.IO.File.ReadAllBytes(args[2]);
            byte[] update = Encoding.UTF8.GetBytes("Catalogue 2.0");
            System.IO.File.WriteAllBytes(Path.Combine(UpdateFolder, "Catalogue.dxb"), update);
            // The checksum is the MD5 of the update as upper-case hex without dashes; for example,
            // bytes 0x0A 0xFF give "0AFF".
            Write("CatalogueDatabaseUpdateIndex.bin", new UpdateInformation { Version = "2.0", UpdateURL = "Catalogue.dxb", CheckSum = BitConverter.ToString(MD5.Create().ComputeHash(update)).Replace("-", "") });

            // 0 is the success code here; the checksum test below expects 1 for a refused update.
            Assert.Equal(0, CatalogueUpdater.Program.Main(args));

            Assert.Equal(update, System.IO.File.ReadAllBytes(args[2]));
            // The replaced database is kept beside it under its name with .bak appended.
            Assert.Equal(old, System.IO.File.ReadAllBytes(args[2] + ".bak"));
        }

        [Fact]
        public void UpdaterKeepsTheDatabaseAndLogsWhenTheChecksumDiffers()
        {
            string[] args = UpdaterArguments();
            byte[] old = System.IO.File.ReadAllBytes(args[2]);
            System.IO.File.WriteAllText(Path.Combine(UpdateFolder, "Catalogue.dxb"), "Catalogue 2.0");
            // "00" can match no 32-digit MD5 hex string, so the update must be refused.
            Write("CatalogueDatabaseUpdateIndex.bin", new UpdateInformation { Version = "2.0", UpdateURL = "Catalogue.dxb", CheckSum = "00" });

            Assert.Equal(1, CatalogueUpdater.Program.Main(args));

            Assert.Equal(old, System.IO.File.ReadAllBytes(args[2]));
            Assert.False(System.IO.File.Exists(args[2] + ".bak"));
            // args[11] is the error log path set in UpdaterArguments.
            Assert.Contains("checksum", System.IO.File.ReadAllText(args[11]));
        }

        /// <summary>
        /// Catalogue.StartUpdater's fourteen arguments, with the catalogue's database copied into the update folder. (The
        /// catalogue starts the updater at Application.StartupPath, which in the test host is the SDK's: Main is called here.)
        /// </summary>
        private string[] UpdaterArguments()
        {
            // The connection is closed so the database file is copied with no connection open on
            // it.
            Dba.CloseDBConnection();
            string installed = Path.Combine(UpdateFolder, "Installed");
            Directory.CreateDirectory(installed);
            System.IO.File.Copy(DbPath, Path.Combine(installed, "Catalogue.dxb"));
            // Index 2 (the copied database) and index 11 (the error log) are the ones the tests
            // read back; the order must match what the updater's Main expects.
            return new[] { "StandardCatalogue.exe", "0 1033", installed + "\\Catalogue.dxb", installed + "\\Updates",
                "http://www.plugin-updates.example/Quendal/CatalogueUpdateInformation.bin", "http://www.plugin-updates.example/Quendal/CatalogueDatabaseUpdateIndex.bin",
                "", "3", "0", "1", "1", installed + "\\Logs\\UpdateErrors.log", "1", "4000" };
        }

        /// <summary>The catalogue's timed update check, run to its end: the task it starts runs at once on this thread.</summary>
        private void CheckForUpdates()
        {
            // Inside the task TaskScheduler.Current is InlineScheduler, so a task the handler
            // starts on the current scheduler goes to QueueTask and runs before this call returns.
            new Task(() => Handle("CheckForUpdates")).RunSynchronously(new InlineScheduler());
            // Processes any messages queued meanwhile before the assertions read the controls.
            Application.DoEvents();
        }

        private class InlineScheduler : TaskScheduler
        {
            /// <summary>
            /// Queuing runs the task at once instead of deferring it.
            /// </summary>
            protected override void QueueTask(Task task) => TryExecuteTask(task);

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => TryExecuteTask(task);

            /// <summary>
            /// No task is ever held back, so there are none to report.
            /// </summary>
            protected override IEnumerable<Task> GetScheduledTasks() => Enumerable.Empty<Task>();
        }

        /// <summary>Runs the action; when the dialog with the title shows, answer does what the user does in it.</summary>
        private static void Answering(string title, Action<Form> answer, Action action)
        {
            // A WinForms timer ticks on this thread's message loop, so it fires while the modal
            // dialog runs its own loop; it polls every 50 ms.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
                    if (dialog != null)
                    {
                        // Stopping first makes sure the answer runs only once.
                        timer.Stop();
                        answer(dialog);
                    }
                };
                timer.Start();
                // The action blocks while the dialog is modal; the using disposes the timer once
                // the action returns.
                action();
            }
        }
    }
}
