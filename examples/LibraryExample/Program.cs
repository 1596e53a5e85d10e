/*
 * A command-line host that runs one library job per verb and returns 0 when the verb ran, 1 when
 * the database update fails, and 2 with the usage text otherwise. Every database job goes through
 * Open, so each step gets a fresh DBA and no connection stays open while the panel window is up.
 * Create and add both end in Store, which turns an EULUMDAT file into a lamp, geometries and an
 * article; create first writes the template database and the manufacturer info.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Landeno.PhotometryTools.Core;
using Landeno.PhotometryTools.LDT;
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using PhotometryExport;
using Structure;
using StructureEnums;
using File = Structure.File;

namespace LibraryExample
{
    /// <summary>
    /// A host of the libraries: each verb does one of their jobs through their public calls (README.md,
    /// "Example: the libraries"). The manufacturer is the name of the folder that holds the database.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Optional arguments are positional, so a range needs a family before it and a mounting
        /// type needs both.
        /// </summary>
        private const string Usage = "LibraryExample create|add <db> <ldt> <picture> <name> <description> [<number> [<family> [<range> [<mounting type>]]]]\n" +
            "               update <db> | panel <db> <articleId> | export <db> <articleId> <folder> [LDT|IES] | zip <db> <articleId> <zipfile>\n" +
            "               rotate <in.ldt> <out.ldt> <90|180|270>";

        /// <summary>
        /// WinForms needs a single-threaded apartment for the panel verb's window.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // With fewer than two arguments the verb is empty and falls through to the usage text;
            // the when guards do the same for verbs with too few arguments, e.g. "zip db 5" has
            // only three.
            switch (args.Length < 2 ? string.Empty : args[0])
            {
                case "create" when args.Length >= 6:
                    // Any file already at that path is overwritten with the template database.
                    System.IO.File.WriteAllBytes(args[1], Resource1.TemplateDatabase);
                    var manufacturer = new ManufacturerInfo();
                    manufacturer.SetName(0, Manufacturer(args[1]));
                    manufacturer.SetDBVersion(0, "1.0.0");
                    Open(args[1], dba => dba.SaveManufacturerInformation(manufacturer, true));
                    return Store(args);
                case "add" when args.Length >= 6:
                    return Store(args);
                case "update":
                    var updater = new DatabaseStructureUpdater();
                    bool updated = updater.UpdateDatabase(args[1]);
                    updater.GetErrors().ForEach(error => Console.WriteLine(error.UserMessage + " " + error.Exception));
                    Console.WriteLine(updated ? "updated" : "update failed");
                    return updated ? 0 : 1;
                case "panel" when args.Length >= 3:
                    Article article = Open(args[1], dba => dba.GetLuminaireUsingFileCache(int.Parse(args[2]), 0));
                    var panel = new AddInfoPanel(args[1]);
                    var form = new PanelForm(true);
                    form.SetPanel(panel);
                    // Content is loaded only once the form is shown, after the panel has been
                    // placed in it.
                    form.Shown += (sender, e) => panel.LoadLuminaireContent(article);
                    Application.Run(form);
                    // Application.Run returns when the window closes; only then are the panel's
                    // edits written into the article and saved through a new connection.
                    if (panel.Changed)
                    {
                        panel.Save(article);
                        Open(args[1], dba => dba.SaveSimpleLuminaire(article, false));
                    }
                    return 0;
                case "export" when args.Length >= 4:
                    article = Open(args[1], dba => dba.GetLuminaireUsingFileCache(int.Parse(args[2]), 0));
                    var exporter = new PhotometryExporter(args[1]);
                    // Parsed case-insensitively, so "ldt" works; without a fifth argument NONE is
                    // passed.
                    var type = args.Length > 4 ? (PhotometryType)Enum.Parse(typeof(PhotometryType), args[4], true) : PhotometryType.NONE;
                    Console.WriteLine(exporter.ExportPhotometries(new List<Article> { article }, 0, args[3], article.Manufacturer, type) + " file(s) written");
                    foreach (KeyValuePair<string, Exception> error in exporter.Errors)
                        Console.WriteLine(error.Key + " " + error.Value);
                    return 0;
                case "zip" when args.Length >= 4:
                    article = Open(args[1], dba => dba.GetLuminaireUsingFileCache(int.Parse(args[2]), 0));
                    new ZipPhotometryExport(article.Manufacturer).Export(new List<Article> { article }, args[3]);
                    return 0;
                case "rotate" when args.Length >= 4:
                    IEulumdat2Writable ldt = LDTFile.Read(args[1]);
                    // Degrees become quarter turns: 90 gives 1, 180 gives 2, 270 gives 3.
                    ldt.Rotate(new Rotation { Degree = (Degree)(int.Parse(args[3]) / 90), Direction = Direction.Clockwise });
                    // the reader multiplied the intensities by the conversion factor; the written file keeps it
                    ldt.ScaleIValues(Convert.ToSingle(1 / ldt.OBFactor));
                    LDTFile.Write(ldt, args[2], null);
                    return 0;
            }
            Console.WriteLine(Usage);
            return 2;
        }

        private static string Manufacturer(string db)
        {
            // The folder directly holding the database, after resolving a relative path:
            // /data/Lights/cat.db gives Lights.
            return Path.GetFileName(Path.GetDirectoryName(Path.GetFullPath(db)));
        }

        private static T Open<T>(string db, Func<DBA, T> job)
        {
            var dba = new DBA(db);
            dba.OpenDBConnection();
            try
            {
                // The finally closes the connection even when the job throws, and the exception
                // still reaches the caller.
                return job(dba);
            }
            finally
            {
                dba.CloseDBConnection();
            }
        }

        /// <summary>
        /// Stores a luminaire made from the LDT file (case and luminous area sizes, lamp set), the picture and the
        /// texts; family, range and mounting type are found by name or made.
        /// </summary>
        private static int Store(string[] args)
        {
            IEulumdat2 ldt = LDTFile.Read(args[2]);
            // Only the first lamp set of the file is used; a file without one makes First throw.
            IEulumdatEquipment set = ldt.StdEquipments.First();
            // The lamp count is made positive and at least one, so the per-lamp division below is
            // defined: -2 gives 2, 0 gives 1.
            int lamps = Math.Max(1, Math.Abs(set.NrLamps));
            int id = Open(args[1], dba =>
            {
                // Power and flux are per lamp, so a 56 W set of 2 lamps gives 28 W each; a colour
                // rendering index that is not a whole number is stored as 0.
                var lamp = new LampGeometry { LampData = new LampDataObj { Power = set.TotalPower / lamps, Flux = set.TotalFlux / lamps, ColorIndex = int.TryParse(set.ColorRenderingIndex, out int cri) ? cri : 0 } };
                lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, set.LampType);
                lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.LampColor, 0, set.LampColor);
                dba.SaveLamp(lamp, true);
                // The sizes are divided by 1000 from EULUMDAT's millimetres, and the LDT file
                // itself becomes the area's photometry file.
                var surface = new PhotometricGeometry { SizeX = ldt.LumLength / 1000, SizeY = ldt.LumWidth / 1000 };
                surface.Files.Add(new File(args[2]) { NodeSubType = (int)NodeSubTypes.PhotometricGeometry });

                // An explicit number argument takes precedence over the luminaire number in the
                // LDT; the number text then copies article.InternalIdentifier.
                var article = new Article(args.Length > 6 ? args[6] : ldt.LumNr) { Manufacturer = Manufacturer(args[1]), Picture = new File(args[3]) };
                article.SetName(0, args[4]);
                article.SetDescription(0, args[5]);
                article.SetNumber(0, article.InternalIdentifier);
                article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase, SizeX = ldt.Width / 1000, SizeY = ldt.Length / 1000, SizeZ = ldt.Height / 1000 });
                // The luminous area sits in an outer combination, and the equipment and lamp sit
                // in a nested one.
                article.GeometryCombis.Add(new GeometryCombi { Geometries = { surface }, GeometryCombis = { new GeometryCombi { Geometries = { new Equipment { NoLamps = lamps, TotalLoad = set.TotalPower }, lamp } } } });
                // Arguments 7 and 8 are family and range, and i - 6 turns their positions into
                // group subtypes 1 and 2.
                for (int i = 7; i < Math.Min(args.Length, 9); i++)
                    article.Groups.Add(new Group { ID = GroupId(dba, i - 6, args[i]), LinkOnly = true });
                if (args.Length > 9)
                    article.MountingNode = new Mounting { MountingType = MountingTypeId(dba, args[9]) };
                int articleId = dba.SaveSimpleLuminaire(article, true);
                // the catalogue builds its search table anew when it finds it empty
                dba.ExecuteDBNonQuery("DELETE FROM SearchTable", null, false);
                return articleId;
            });
            Console.WriteLine("article " + id);
            return 0;
        }

        /// <summary>
        /// The group (subtype 1 family, 2 range) of that name, made if missing.
        /// </summary>
        private static int GroupId(DBA dba, int subType, string name)
        {
            // The first group of that subtype whose language-0 name matches exactly is reused.
            Group group = dba.GetGroupList(subType, 0, false).FirstOrDefault(g => g.GetName(0) == name);
            if (group != null)
                return group.ID;
            group = new Group { NodeSubType = subType };
            group.ContentList.Add(new NumberedObject { Content = new LanguageDependentInformation { InformationTypeID = (int)LanguageDependentInfoTypes.GroupName, LangID = 0, Content = name } });
            // A new group carries its name only as a language-0 GroupName text, and SaveGroup
            // returns its ID.
            return dba.SaveGroup(group, true);
        }

        private static int MountingTypeId(DBA dba, string name)
        {
            // Names are compared exactly; a missing one is saved as a dial-defined type, and the
            // list is read again to get its new key.
            if (!dba.GetMountingTypeListExtended(0, false).Any(m => m.Value == name))
                dba.SaveNewMountingType(name, 0, (int)LDIDialDefinedTypes.Dial, 0, true);
            return dba.GetMountingTypeListExtended(0, false).First(m => m.Value == name).Key;
        }
    }
}
