using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using BackEnd.Tests.Structure;
using Structure;
using StructureEnums;
using CatalogueForm = StandardCatalogue.Catalogue;
using File = Structure.File;

namespace BackEnd.Tests.Catalogue
{
    /// <summary>
    /// Each test gets a catalogue database (QL-100 with family, lamp, photometry, picture and description; QL-200 bare;
    /// the manufacturer's logo and database version 1.0), a design program folder and an update location in temp.
    /// Start() puts the database where the catalogue looks for it and opens the catalogue window; all of it is removed
    /// afterwards, and the error log gets back its former length.
    /// </summary>
    public abstract class CatalogueProgramTest : CatalogueTest, IDisposable
    {
        private static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        // The catalogue's own path strings (CUtilities), backslashes and all: they name the same files with MONO_IOMAP=all or without.
        private static readonly string PlugInsFolder = Path.Combine(CommonData, "DIALux PlugIns");
        private static readonly string CataloguePath = Path.Combine(CommonData, @"DIALux PlugIns\Quendal\Catalogue.dxb");
        private static readonly string ErrorLogFolder = string.Format("{0}\\Dialux", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        private static readonly string ErrorLog = ErrorLogFolder + "\\DIALux PlugIn Error Information.txt";
        private readonly bool _hadPlugInsFolder = Directory.Exists(PlugInsFolder);
        private readonly byte[] _formerCatalogue = System.IO.File.Exists(CataloguePath) ? System.IO.File.ReadAllBytes(CataloguePath) : null;
        private readonly bool _hadErrorLogFolder = Directory.Exists(ErrorLogFolder);
        private readonly long _errorLogLength = System.IO.File.Exists(ErrorLog) ? new FileInfo(ErrorLog).Length : -1;
        private readonly string _temp = Path.Combine(Path.GetTempPath(), "cat-" + Guid.NewGuid());
        private readonly System.Globalization.CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;
        private readonly string[] _settings = { Environment.GetEnvironmentVariable("DESIGN_PROGRAM_FOLDER"), Environment.GetEnvironmentVariable("CATALOGUE_UPDATE_LOCATION") };
        protected readonly string DesignProgram;
        protected CatalogueForm Form;

        protected CatalogueProgramTest()
        {
            DesignProgram = Path.Combine(_temp, "DesignProgram");
            Environment.SetEnvironmentVariable("DESIGN_PROGRAM_FOLDER", DesignProgram);
            // The update check finds a newer database there and shows its badge: Start() waits for that, so the check is done with the database.
            Directory.CreateDirectory(UpdateFolder);
            Write("CatalogueUpdateInformation.bin", new UpdateInformation { Version = "2.0" });
            Environment.SetEnvironmentVariable("CATALOGUE_UPDATE_LOCATION", _temp);

            var lamp = new LampGeometry { LampData = new LampDataObj { Power = 12, Flux = 1500 } };
            lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "LED 12W");
            Dba.SaveLamp(lamp, true);
            var family = new Group { NodeSubType = 1 };
            family.ContentList.Add(new NumberedObject { Content = new LanguageDependentInformation { InformationTypeID = (int)LanguageDependentInfoTypes.GroupName, LangID = 0, Content = "Downlights" } });
            var surface = new PhotometricGeometry { PhotoData = new PhotometryData(), Shape2D = 2, SizeX = 0.15, SizeY = 0.15 };
            surface.Files.Add(new File(Data("sym2.ldt")) { NodeSubType = (int)NodeSubTypes.PhotometricGeometry });
            var article = new Article("QL-100") { Picture = new File(Png(Color.Red)) { FileName = "ql100.png" } };
            article.SetName(0, "Downlight");
            article.SetNumber(0, "QL-100");
            article.SetDescription(0, "Recessed downlight, IP44");
            article.Groups.Add(new Group { ID = Dba.SaveGroup(family, true), LinkOnly = true });
            article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase, SizeX = 0.2 });
            article.GeometryCombis.Add(new GeometryCombi { Geometries = { surface }, GeometryCombis = { new GeometryCombi { Geometries = { new Equipment(), lamp } } } });
            Dba.SaveSimpleLuminaire(article, true);
            SaveArticle("QL-200");
            var manufacturer = new ManufacturerInfo();
            manufacturer.SetDBVersion(0, "1.0");
            manufacturer.SetLogo(0, new File(Png(Color.Blue)) { FileName = "logo.png", FileCategory = (int)FileCategory.Image, NodeSubType = (int)EntryTypeSub.ManufacturerLogo });
            Dba.SaveManufacturerInformation(manufacturer, false);
        }

        void IDisposable.Dispose()
        {
            if (Form != null)
            {
                Form.Close();
                Form.Dispose();
            }
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
            Environment.SetEnvironmentVariable("DESIGN_PROGRAM_FOLDER", _settings[0]);
            Environment.SetEnvironmentVariable("CATALOGUE_UPDATE_LOCATION", _settings[1]);
            Directory.Delete(_temp, true);
            if (_formerCatalogue != null)
                System.IO.File.WriteAllBytes(CataloguePath, _formerCatalogue);
            else
                System.IO.File.Delete(CataloguePath);
            if (!_hadPlugInsFolder && Directory.Exists(PlugInsFolder))
                Directory.Delete(PlugInsFolder, true);
            if (_errorLogLength >= 0)
                using (var log = new FileStream(ErrorLog, FileMode.Open)) log.SetLength(_errorLogLength);
            else
                System.IO.File.Delete(ErrorLog);
            if (!_hadErrorLogFolder && Directory.Exists(ErrorLogFolder))
                Directory.Delete(ErrorLogFolder, true);
            Dispose();
        }

        private static byte[] Png(Color color)
        {
            using (var bitmap = new Bitmap(8, 8))
            using (var stream = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// As Program.Main: the catalogue without arguments, on the database at its place (unless told otherwise), shown and
        /// loaded. Gives the titles of the message boxes it showed, which are clicked away.
        /// </summary>
        protected List<string> Start(bool withDatabase = true)
        {
            Dba.CloseDBConnection();
            if (withDatabase)
            {
                Directory.CreateDirectory(Path.Combine(PlugInsFolder, "Quendal"));
                System.IO.File.Copy(DbPath, CataloguePath, true);
            }
            else
                System.IO.File.Delete(CataloguePath);
            List<string> messageBoxes = ClickingAwayMessageBoxes(() =>
            {
                Form = new CatalogueForm(0, Application.CurrentCulture.LCID);
                Form.Show();
            });
            Pump(() => Form.IsDisposed || Get<Control>("pbNewUpdate").Visible);
            return messageBoxes;
        }

        /// <summary>Lets the window handle its messages (and the watcher's reports) until done, at most 10 s.</summary>
        protected static void Pump(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }

        protected T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        /// <summary>Calls the window's handler as its control's event does (sender: the window unless given).</summary>
        protected void Handle(string handler, Control sender = null, EventArgs args = null)
        {
            try
            {
                typeof(CatalogueForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { sender ?? Form, args ?? EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>What the test added to the error log.</summary>
        protected string NewErrorLogText
        {
            get { return System.IO.File.ReadAllText(ErrorLog).Substring((int)Math.Max(_errorLogLength, 0)); }
        }

        /// <summary>The update location's folder of the manufacturer (holds CatalogueUpdateInformation.bin with version 2.0).</summary>
        protected string UpdateFolder
        {
            get { return Path.Combine(_temp, "Quendal"); }
        }

        /// <summary>Writes an update information file into the update folder.</summary>
        protected void Write(string name, UpdateInformation information)
        {
            using (var stream = System.IO.File.Create(Path.Combine(UpdateFolder, name)))
                new XmlSerializer(typeof(UpdateInformation)).Serialize(stream, information);
        }

        protected DataGridView Grid
        {
            get { return Get<DataGridView>("dgvResult"); }
        }

        protected string[] GridNumbers
        {
            get { return Grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["Article_Number"].Value).ToArray(); }
        }

        /// <summary>Runs the action and closes every message box it shows (a question counts as declined); gives their titles.</summary>
        protected static List<string> ClickingAwayMessageBoxes(Action action)
        {
            var titles = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        titles.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return titles;
        }
    }
}
