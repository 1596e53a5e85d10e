/*
 * Tests the photometry export against articles stored in the fresh template database that
 * CatalogueTest opens. Leo builds a light-emitting surface that carries a photometry file from the
 * test data folder and is lit by an equipment of two lamps. Save stores an article with a
 * luminaire case and those surfaces. Exporter closes Dba's connection before it hands the database
 * path to PhotometryExporter, while the tests that pass loaded or unsaved articles give the
 * exporter an empty path. Output goes below a unique temp folder: Files and Lines read it back,
 * and Dispose removes it before the base class closes and deletes the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Landeno.PhotometryTools.LDT;
using Landeno.Ralneren.LuminaireData.LuminaireDataTools;
using PhotometryExport;
using Structure;
using StructureEnums;
using Xunit;
using File = Structure.File;

namespace BackEnd.Tests.PhotometryExport
{
    /// <summary>Job 17: photometry of stored luminaires exported to a folder and a zip, LDT and IES converted.</summary>
    public class PhotometryExportTests : global::BackEnd.Tests.Structure.CatalogueTest, IDisposable
    {
        /// <summary>
        /// Unique per test instance. Each test writes into named subfolders of it, and the zip test
        /// writes a sibling file with .zip appended, which it deletes itself.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pexp-" + Guid.NewGuid());

        /// <summary>A light-emitting surface 0.5 x 0.1 m with the photometry file, lit by 2 lamps of 2000 lm.</summary>
        private GeometryCombi Leo(string photometry, bool absolute = false, double rotation = 0)
        {
            // The absolute flag decides whether Leo saves the lamp itself and how the exported
            // files treat the flux (see the absolute photometry test).
            var lamp = new LampGeometry { LampData = new LampDataObj { Power = 35, Flux = 2000, IsAbsolutePhotometry = absolute } };
            lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "LED");
            if (!absolute)
                Dba.SaveLamp(lamp, true); // SaveSimpleLuminaire saves only the lamps of absolute photometry itself.
            // The surface is 0.1 m in X and 0.5 m in Y. The LDT gives these as a LumWidth of 100
            // and a LumLength of 500 (mm). The unrotated IES header lists them as width 0.5 and
            // length 0.1.
            var surface = new PhotometricGeometry { PhotoData = new PhotometryData(), Shape2D = 1, SizeX = 0.1, SizeY = 0.5, LDCRotation = rotation };
            surface.Files.Add(new File(Data(photometry)) { NodeSubType = (int)NodeSubTypes.PhotometricGeometry });
            // NoLamps = 2 with 2000 lm per lamp gives the 4000 lm total flux that the LDT
            // equipment check expects. In the inner combi, the equipment sits at index 0 and the
            // lamp at index 1, and the module test replaces index 1.
            return new GeometryCombi { Geometries = { surface }, GeometryCombis = { new GeometryCombi { Geometries = { new Equipment { NoLamps = 2 }, lamp } } } };
        }

        /// <summary>
        /// Every article gets the name Downlight and the number 4711 in language 0. Its case depth
        /// of 0.6 m reappears as the LDT Length of 600. Returns the ID that SaveSimpleLuminaire
        /// gives.
        /// </summary>
        private int Save(string identifier, string manufacturer, params GeometryCombi[] leos)
        {
            var article = new Article(identifier) { Manufacturer = manufacturer };
            article.SetName(0, "Downlight");
            article.SetNumber(0, "4711");
            article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase, SizeX = 0.2, SizeY = 0.6, SizeZ = 0.05 });
            article.GeometryCombis.AddRange(leos);
            return Dba.SaveSimpleLuminaire(article, true);
        }

        /// <summary>
        /// Call only after all saving is done, because Dba's connection is closed here.
        /// </summary>
        private PhotometryExporter Exporter()
        {
            Dba.CloseDBConnection();
            return new PhotometryExporter(DbPath);
        }

        /// <summary>
        /// Ordinal sort: '-' sorts before '.', so "4711_Landeno-1.ldt" comes before
        /// "4711_Landeno.ldt", and "NL-c0c180…" comes before "NL-sym2…".
        /// </summary>
        private string[] Files(string folder) => Directory.GetFiles(Path.Combine(_dir, folder)).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();

        private string[] Lines(string folder, string name) => System.IO.File.ReadAllLines(Path.Combine(_dir, folder, name));

        /// <summary>The IES lines from TILT on: [1] lamps, lumens per lamp, multiplier, angle counts, photometric type,
        /// units, width, length, height; [3] vertical, [4] horizontal angles, [5] the first candela values.</summary>
        private string[] Ies(string folder, string name) => Lines(folder, name).SkipWhile(line => line != "TILT=NONE").ToArray();

        /// <summary>
        /// Hides CatalogueTest.Dispose with new. Because the class lists IDisposable again, the
        /// interface maps to this method, so the folder is removed first and the base then closes
        /// and deletes the database.
        /// </summary>
        public new void Dispose()
        {
            // The zip test deletes its own .zip, but the folder tree has to be removed here.
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
            base.Dispose();
        }

        [Fact]
        public void FolderGetsLdtIesRotatedIesAndOriginalWithTheArticleData()
        {
            int id = Save("DL-1", "Landeno", Leo("sym2.ldt"));
            PhotometryExporter exporter = Exporter();
            var ids = new List<int> { id };

            // One exporter runs four times on the same ID: LDT, IES, IES with the rotation flag
            // set, and the overload without type and flag. Each call reports 1.
            Assert.Equal(1, exporter.ExportPhotometries(ids, 0, Path.Combine(_dir, "ldt"), "Landeno", PhotometryType.LDT, false));
            Assert.Equal(1, exporter.ExportPhotometries(ids, 0, Path.Combine(_dir, "ies"), "Landeno", PhotometryType.IES, false));
            Assert.Equal(1, exporter.ExportPhotometries(ids, 0, Path.Combine(_dir, "rotated"), "Landeno", PhotometryType.IES, true));
            Assert.Equal(1, exporter.ExportPhotometries(ids, 0, Path.Combine(_dir, "original"), "Landeno"));

            // The name starts with the identifier and a hyphen; the zip test shows that the
            // surface geometry's ID follows.
            string ldtName = Files("ldt").Single();
            Assert.StartsWith("DL-1-", ldtName);
            // The overload without a type writes a file of the same name as the LDT.
            Assert.Equal(new[] { ldtName }, Files("original"));
            IEulumdat2Writable ldt = LDTFile.Read(Path.Combine(_dir, "ldt", ldtName));
            IEulumdat2Writable source = LDTFile.Read(Data("sym2.ldt"));
            // Manufacturer, name and number come from the article. 600 comes from the case's 0.6
            // m, and 500 and 100 come from the surface's 0.5 m and 0.1 m.
            Assert.Equal(new object[] { "Landeno", "Downlight", "4711", ldtName, 600f, 500f, 100f }, new object[] { ldt.Manufacturer, ldt.LumName, ldt.LumNr, ldt.Filename, ldt.Length, ldt.LumLength, ldt.LumWidth });
            Assert.Equal(new object[] { 2, "LED", 4000.0 }, new object[] { ldt.StdEquipments.Single().NrLamps, ldt.StdEquipments.Single().LampType, ldt.StdEquipments.Single().TotalFlux });
            // The intensities pass through unchanged from sym2.ldt.
            Assert.Equal(source.IValues, ldt.IValues);
            // 100 cd/klm at 2 x 2000 lm give 400 cd; type C (1) in metres (2); the rotated file swaps width and length.
            string[] ies = Ies("ies", Path.ChangeExtension(ldtName, "ies"));
            Assert.Equal(new[] { "2 2000 1.0 3 5 1 2 0.5 0.1 0", "400 320 40" }, new[] { ies[1], ies[5] });
            Assert.Equal("2 2000 1.0 3 5 1 2 0.1 0.5 0", Ies("rotated", Path.ChangeExtension(ldtName, "ies"))[1]);
        }
        [Fact]
        public void ZipHoldsTheLdtAndIesOfEveryArticle()
        {
            // The articles are loaded back as objects, so the exporter with an empty path and
            // ZipPhotometryExport both work on them.
            var articles = new[] { Save("A-1", "Landeno", Leo("sym2.ldt")), Save("B-1", "Landeno", Leo("sym4.ldt")) }.Select(id => Dba.GetLuminaireUsingFileCache(id, 0)).ToList();
            string zip = _dir + ".zip";
            // Writing the LDT to the folder first lets the last assertion compare the zipped LDT
            // with it.
            new PhotometryExporter("").ExportPhotometries(articles, 0, Path.Combine(_dir, "ldt"), "Landeno", PhotometryType.LDT);

            new ZipPhotometryExport("Landeno").Export(articles, zip);

            string[] names;
            string ldt;
            // Entry names are the identifier, a hyphen and the surface geometry ID, and the
            // assertion expects B-1's name to carry an extra -1.
            string a = "A-1-" + articles[0].GeometryCombis[0].Geometries[0].ID, b = "B-1-" + articles[1].GeometryCombis[0].Geometries[0].ID + "-1";
            // The entry is read while the archive is open. The zip lies outside _dir, so it is
            // deleted here after both streams are disposed.
            using (var archive = new ZipArchive(System.IO.File.OpenRead(zip)))
            using (var reader = new StreamReader(archive.GetEntry(a + ".ldt").Open()))
            {
                names = archive.Entries.Select(entry => entry.FullName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
                ldt = reader.ReadToEnd();
            }
            System.IO.File.Delete(zip);
            // The ordinal sort puts each .ies before its .ldt.
            Assert.Equal(new[] { a + ".ies", a + ".ldt", b + ".ies", b + ".ldt" }, names);
            // The IES written first leaves the stored LDT as it was.
            Assert.Equal(System.IO.File.ReadAllText(Path.Combine(_dir, "ldt", a + ".ldt")), ldt);
        }

        [Fact]
        public void IesPhotometryIsConvertedToLdt()
        {
            // The surface carries an IES file, so the LDT export has to convert it.
            int id = Save("IES-1", "Landeno", Leo("c0c180.ies"));

            Assert.Equal(1, Exporter().ExportPhotometries(new List<int> { id }, 0, Path.Combine(_dir, "ldt"), "Landeno", PhotometryType.LDT, false));

            IEulumdat2Writable ldt = LDTFile.Read(Directory.GetFiles(Path.Combine(_dir, "ldt")).Single());
            Assert.Equal(LdtSymmetry.C0ToC180Mirrored, ldt.Symmetry);
            // 12 intensities over 4 C planes are 3 gamma values per plane. The last plane repeats
            // the second one.
            Assert.Equal(new float[] { 0, 90, 180, 270 }, ldt.CPlanes);
            // 100 cd from one lamp of 1000 lm are 100 cd/klm; C270 mirrors C90.
            Assert.Equal(new float[] { 100, 80, 10, 110, 85, 11, 120, 90, 12, 110, 85, 11 }, ldt.IValues);
        }

        [Fact]
        public void EqualContentIsExportedOnceAndAPatternNameGetsTheFileCounter()
        {
            // The first two surfaces share sym2.ldt and the third uses sym4.ldt, yet only 2 files
            // are expected, so identical content is written once.
            int id = Save("TWO", "Landeno", Leo("sym2.ldt"), Leo("sym2.ldt"), Leo("sym4.ldt"));

            // This overload takes a name pattern: <Article_Number> becomes 4711 and
            // <Manufacturer_Name> becomes Landeno.
            Assert.Equal(2, Exporter().ExportPhotometries(new List<int> { id }, 0, Path.Combine(_dir, "ldt"), "<Article_Number>_<Manufacturer_Name>", "Landeno", PhotometryType.LDT));

            // Both distinct photometries produce the same pattern name, so the second one gets -1
            // appended.
            Assert.Equal(new[] { "4711_Landeno-1.ldt", "4711_Landeno.ldt" }, Files("ldt"));
            Assert.Equal(LdtSymmetry.Rotation90Mirrored, LDTFile.Read(Path.Combine(_dir, "ldt", "4711_Landeno-1.ldt")).Symmetry);
        }

        [Fact]
        public void SurfaceLitByAModuleWithoutLampsKeepsTheFilesOwnLampData()
        {
            var articles = new[] { "sym2.ldt", "c0c180.ies" }.Select(photometry =>
            {
                GeometryCombi leo = Leo(photometry);
                // A Module replaces the lamp at index 1, so no lamp lights the surface and the
                // exporter has to keep the lamp data from the file.
                leo.GeometryCombis[0].Geometries[1] = new Module();
                var article = new Article("NL-" + Path.GetFileNameWithoutExtension(photometry)) { Manufacturer = "Landeno", GeometryCombis = { leo } };
                article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase, SizeX = 0.2, SizeY = 0.6 });
                return article;
            }).ToList();
            // The articles are never saved, and the exporter gets an empty path.
            var exporter = new PhotometryExporter("");

            Assert.Equal(2, exporter.ExportPhotometries(articles, 0, Path.Combine(_dir, "ldt"), "Landeno", PhotometryType.LDT, false));
            Assert.Equal(2, exporter.ExportPhotometries(articles, 0, Path.Combine(_dir, "ies"), "Landeno", PhotometryType.IES, false));

            // In ordinal order, index 1 is NL-sym2's file, so 1 lamp of 4000 lm comes from
            // sym2.ldt itself.
            IEulumdat2Writable ldt = LDTFile.Read(Path.Combine(_dir, "ldt", Files("ldt")[1]));
            Assert.Equal(new object[] { 1, "LED", 4000.0 }, new object[] { ldt.StdEquipments.Single().NrLamps, ldt.StdEquipments.Single().LampType, ldt.StdEquipments.Single().TotalFlux });
            // Index 0 is NL-c0c180's file: 1 lamp of 1000 lm, and 100 cd at the first angle,
            // matching the 100 cd/klm read in the IES conversion test.
            string[] ies = Ies("ies", Files("ies")[0]);
            Assert.Equal(new[] { "1 1000 1 3 3 1 2 0.5 0.1 0", "100 80 10" }, new[] { ies[1], ies[5] });
        }

        [Fact]
        public void AbsolutePhotometryHasOneLampSetOfMinusOneLampsAndIesScaledToTheLampFlux()
        {
            int id = Save("ABS", "Landeno", Leo("sym2.ldt", absolute: true));
            PhotometryExporter exporter = Exporter();

            exporter.ExportPhotometries(new List<int> { id }, 0, Path.Combine(_dir, "ldt"), "Landeno", PhotometryType.LDT, false);
            exporter.ExportPhotometries(new List<int> { id }, 0, Path.Combine(_dir, "ies"), "Landeno", PhotometryType.IES, false);

            // The exported LDT has to be recognised as absolute from its bytes alone.
            using (var tools = new AbsolutePhotometryTools())
                Assert.True(tools.IsLDCFileAbsolute(System.IO.File.ReadAllBytes(Directory.GetFiles(Path.Combine(_dir, "ldt")).Single())));
            // 400 cd for the file's 4000 lm, scaled by the lamp's 2000 lm; -1 lumens per lamp marks absolute photometry.
            string[] ies = Ies("ies", Files("ies").Single());
            // The header keeps 2 lamps. The candela values are 400, 320 and 40 scaled by
            // 2000/4000, which gives 200, 160 and 20.
            Assert.Equal(new[] { "2 -1 1.0 3 5 1 2 0.5 0.1 0", "200 160 20" }, new[] { ies[1], ies[5] });
        }

        [Fact]
        public void LdcRotationTurnsLdtAndIesForTheManufacturersThatAllowIt()
        {
            // The surface is turned by 90, and the same manufacturer name is passed to both
            // exports.
            int id = Save("MEL", "Melviza", Leo("sym2.ldt", rotation: 90));
            PhotometryExporter exporter = Exporter();

            exporter.ExportPhotometries(new List<int> { id }, 0, Path.Combine(_dir, "ldt"), "Melviza", PhotometryType.LDT, false);
            exporter.ExportPhotometries(new List<int> { id }, 0, Path.Combine(_dir, "ies"), "Melviza", PhotometryType.IES, false);

            // Turned by 90, sym2's symmetry reads C90 to C270 mirrored.
            Assert.Equal(LdtSymmetry.C90ToC270Mirrored, LDTFile.Read(Directory.GetFiles(Path.Combine(_dir, "ldt")).Single()).Symmetry);
            // The IES goes through LDT and back: C180 (140 cd/klm, 560 cd) now lies at 90.
            string[] ies = Ies("ies", Files("ies").Single());
            // The horizontal angles now start at 90 instead of 0.
            Assert.Equal(new[] { "90 135 180 225 270", "560 400 56" }, new[] { ies[4], ies[5] });
        }
    }
}
