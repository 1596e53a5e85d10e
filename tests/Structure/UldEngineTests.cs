/*
 * Stores a lamp, a red filter and a luminaire whose photometric surface carries sym2.ldt, then
 * writes that luminaire as a ULD file and parses the bytes back. The checks cover the stored id
 * and article number, byte-equal photometry and the single filter with its spectrum.
 */
using System;
using System.IO;
using Landeno.Ralneren.LuminaireDataTools;
using Landeno.Ralneren.UnifiedLuminaireData;
using Structure;
using StructureEnums;
using Xunit;
using File = Structure.File;

namespace BackEnd.Tests.Structure
{
    /// <summary>Job 16, ULD half: the ULD file of a stored luminaire.</summary>
    public class UldEngineTests : CatalogueTest
    {
        [Fact]
        public void UldOfAStoredLuminaireIsReadBackWithItsPhotometryAndFilter()
        {
            var lamp = new LampGeometry { LampData = new LampDataObj { Flux = 2000 } };
            Dba.SaveLamp(lamp, true);
            var filter = new Filter { NodeSubType = 31, SpectrumRef = new Spectrum(7, "Red", "380;0.1\r\n780;0.9", (int)SpectrumTypes.Native) };
            Dba.SaveFilter(filter, false);
            var surface = new PhotometricGeometry();
            surface.Files.Add(new File(Data("sym2.ldt")) { NodeSubType = (int)NodeSubTypes.PhotometricGeometry });
            var article = new Article("DL-1");
            article.SetNumber(0, "4711");
            article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase });
            // The outer combination holds the surface and the filter; the nested one holds the
            // equipment and the lamp.
            article.GeometryCombis.Add(new GeometryCombi { Geometries = { surface, filter }, GeometryCombis = { new GeometryCombi { Geometries = { new Equipment(), lamp } } } });
            int id = Dba.SaveSimpleLuminaire(article, true);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".uld");

            ULDEngine.CreateULDAndSaveToFile(Dba.GetLuminaireUsingFileCache(id, 0), path);
            // The bytes are held as object because CreateFromSafearray takes the content by ref as
            // object.
            object content = System.IO.File.ReadAllBytes(path);
            System.IO.File.Delete(path);
            var product = (Product)new ULDCreatorClass().CreateFromSafearray(ref content);

            // Packing both values into one array checks the id and number in a single assertion.
            Assert.Equal(new object[] { id, "4711" }, new object[] { product.ArticleID, product.ArticleNumber });
            Assert.Equal(System.IO.File.ReadAllBytes(Data("sym2.ldt")), product[0][0].Photometry);
            var controller = (FilterControllerClass)product.FilterController;
            // Exactly one filter object and one filter relation are expected for the one stored
            // filter.
            Assert.Equal(new[] { 1, 1 }, new[] { controller.NrFilterObj, controller.NrFilterRelationObj });
            Assert.Equal(81, ((FilterObjClass)controller.get_FilterObj(0)).Spectrum.Values.Length);
        }
    }
}
