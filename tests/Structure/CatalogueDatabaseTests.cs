/*
 * Saves catalogue objects through the DBA that CatalogueTest opens on a fresh copy of the template
 * database for each test. It then reads them back through DBA's getters or raw SQL and compares
 * them field by field. The tests cover whole luminaire trees, accessories and modification combis,
 * manufacturer data, hierarchies, language-dependent texts, shared file content, deletes across
 * links and transaction rollback. Several tests build parameter collections that the SQL refers to
 * by name as markers such as [Node:], so one parameter can fill a marker that appears more than
 * once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Dial.Data.OleDatabases;
using Structure;
using Structure.LUMsearchManufFeatures.Container;
using StructureEnums;
using Xunit;
using File = Structure.File;

namespace BackEnd.Tests.Structure
{
    /// <summary>Job 12 (catalogue database read and written through DBA) and the SQL forms DBA relies on.</summary>
    public class CatalogueDatabaseTests : CatalogueTest
    {
        /// <summary>
        /// Builds a language-0 text of the given type. It serves as the content of the numbered
        /// list entries that name groups and applications.
        /// </summary>
        private static LanguageDependentInformation Text(int type, string content) =>
            new LanguageDependentInformation { InformationTypeID = type, LangID = 0, Content = content };

        [Fact]
        public void LuminaireWithGeometryLampPhotometryAndTextsIsReadBack()
        {
            var lamp = new LampGeometry { LampData = new LampDataObj { Power = 12, Flux = 1500 } };
            lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "LED 12W");
            // The lamp is saved on its own first. It then goes into a combi, and its name and flux
            // must come back through the luminaire's LEO.
            Dba.SaveLamp(lamp, true);
            var group = new Group { NodeSubType = 1 };
            group.ContentList.Add(new NumberedObject { Content = Text((int)LanguageDependentInfoTypes.GroupName, "Downlights") });
            // SaveGroup returns the new group's ID. The article later links a Group carrying only
            // this ID with LinkOnly set, and the same ID must come back on reading.
            int groupId = Dba.SaveGroup(group, true);
            var application = new LUMsearchApplication();
            application.ContentList.Add(new NumberedObject { Content = Text((int)InfoTypes.NAME, "Office") });
            // An application named Office is saved separately. The article below carries its own
            // application object with the same name, and the read-back name is asserted.
            Dba.SaveLUMsearchApplication(application, true, true);

            var surface = new PhotometricGeometry { PhotoData = new PhotometryData { PosZ = -0.05 } };
            // The file is built from a path. The read-back must give both the exact bytes of
            // sym2.ldt and the name sym2.ldt.
            surface.Files.Add(new File(Data("sym2.ldt")) { NodeSubType = (int)NodeSubTypes.PhotometricGeometry });
            var lampCombi = new GeometryCombi { Geometries = { new Equipment(), lamp } };
            var article = new Article("DL-100") { Manufacturer = "Landeno", MountingNode = new Mounting { MountingHeight = 2.8 } };
            article.SetName(0, "Downlight");
            article.SetName(1, "Einbauleuchte");
            article.Picture = new File(new byte[] { 1, 2, 3 }) { FileName = "dl100.jpg" };
            article.Groups.Add(new Group { ID = groupId, LinkOnly = true });
            var named = new LUMsearchApplication();
            named.ContentList.Add(new NumberedObject { Content = Text((int)InfoTypes.NAME, "Office") });
            article.LUMSearchApplications.Add(named);
            article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase, SizeX = 0.2 });
            // The surface combi nests the lamp combi. ULDEngine.GetDataItems must join them into a
            // single LEO that holds the surface's LDC and position together with the lamp's data.
            article.GeometryCombis.Add(new GeometryCombi { Geometries = { surface }, GeometryCombis = { lampCombi } });
            int id = Dba.SaveSimpleLuminaire(article, true);

            // The article is read with language 1, yet GetName(0) and GetName(1) both return their
            // own text, so both languages are loaded.
            Article read = Dba.GetLuminaireUsingFileCache(id, 1);
            Assert.Equal(new[] { "DL-100", "Landeno", "Einbauleuchte", "Downlight" }, new[] { read.InternalIdentifier, read.Manufacturer, read.GetName(1), read.GetName(0) });
            Assert.Equal(0.2, read.Geometries.Single().SizeX);
            Assert.Equal(2.8, read.MountingNode.MountingHeight);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.Picture.BinaryContent);
            Assert.Equal(groupId, read.Groups.Single().ID);
            Assert.Equal("Office", read.LUMSearchApplications.Single().GetName(0));
            LEO leo = ULDEngine.GetDataItems(read).Single().LEOList.Single();
            Assert.Equal(System.IO.File.ReadAllBytes(Data("sym2.ldt")), leo.LightEmittingSurface.LDC.BinaryContent);
            Assert.Equal("sym2.ldt", leo.LightEmittingSurface.LDC.FileName);
            Assert.Equal(-0.05, leo.LightEmittingSurface.PhotoData.PosZ);
            Assert.Equal(1500, leo.LampData.Lamp.LampData.Flux);
            Assert.Equal("LED 12W", leo.LampData.Lamp.GetName(0));
        }

        [Fact]
        public void AccessoryModificationHierarchyAndManufacturerInfoAreReadBack()
        {
            var accessory = new Accessory { SpectrumRef = new Spectrum(7, "Red", "380;0.1\r\n780;0.9", (int)SpectrumTypes.Native) };
            accessory.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 1, "Filter rot");
            // Name and number are set for language 1 only, and the accessory list for language 1
            // must show both in the Name and Number columns.
            accessory.SetDialDefinedLDIString(LanguageDependentInfoTypes.Number, 1, "F-1");
            int accessoryId = Dba.SaveAccessory(accessory, false);
            var modifications = new ModificationCombi();
            modifications.Modifications.Add(new Modification { ReferenceNodeId = accessoryId });
            int modificationsId = Dba.SaveModificationCombi(modifications, false);
            // A second combi links the same modification; saving the first one again keeps that link.
            var shared = new ModificationCombi();
            // The shared combi reuses the first modification's ID with LinkOnly. That ID is only
            // known after the SaveModificationCombi call above has filled it in.
            shared.Modifications.Add(new Modification { ID = modifications.Modifications[0].ID, LinkOnly = true });
            int sharedId = Dba.SaveModificationCombi(shared, false);
            // Saving the first combi again must not drop the shared combi's link. Both combis
            // still resolve to the accessory below.
            Dba.SaveModificationCombi(modifications, false);
            var manufacturer = new ManufacturerInfo();
            manufacturer.SetName(0, "Landeno");
            manufacturer.SetLogo(0, new File(new byte[] { 4, 5 }) { FileName = "logo.png", FileCategory = (int)FileCategory.Image, NodeSubType = (int)EntryTypeSub.ManufacturerLogo });
            Dba.SaveManufacturerInformation(manufacturer, false);
            int groupId = Dba.SaveGroup(new Group { NodeSubType = 1 }, true);
            var top = new HierarchyItem { ItemID = -1, GroupID = groupId };
            // The child points back to top through ParentItem and sits at Level 1. Both items use
            // the same group, so the read-back checks the group ID at each level.
            top.HierarchyChildItems.Add(new HierarchyItem { ItemID = -1, GroupID = groupId, Level = 1, ParentItem = top });
            // The hierarchy is saved for language 1 under LampType and read back with the same
            // pair of keys.
            Dba.SaveHierarchy(new Hierarchy { LanguageID = 1, HierarchyTopLevelItems = { top } }, NodeSubTypes.LampType, false);

            // The spectrum is found by its table name "Spectrum"; the list binds [LangID:] at both places.
            Assert.Equal("Red", Dba.GetAccessory(accessoryId, false).SpectrumRef.Label);
            DataRow row = Dba.GetAccessoryList(1, false).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { accessoryId, "Filter rot", "F-1" }, new[] { row["ID"], row["Name"], row["Number"] });
            Assert.Equal(accessoryId, Dba.GetModificationCombi(modificationsId, false).Modifications.Single().ReferenceNodeId);
            Assert.Equal(accessoryId, Dba.GetModificationCombi(sharedId, false).Modifications.Single().ReferenceNodeId);
            // An empty combination writes no accessory row; the next one still gets an ID of its own.
            int empty = Dba.SaveAccessoryCombination(new List<int>(), false, false);
            Assert.NotEqual(empty, Dba.SaveAccessoryCombination(new List<int> { accessoryId }, false, false));
            ManufacturerInfo read = Dba.GetManufacturerInfoList(false).Single();
            Assert.Equal("Landeno", read.GetName(0));
            Assert.Equal(new byte[] { 4, 5 }, read.GetLogo(0).BinaryContent);
            HierarchyItem readTop = Dba.GetHierarchyByLangID(1, NodeSubTypes.LampType, false).HierarchyTopLevelItems.Single();
            Assert.Equal(new[] { groupId, groupId }, new[] { readTop.GroupID, readTop.HierarchyChildItems.Single().GroupID });
        }

        [Fact]
        public void TextLinkedUnderTwoTypeNamesKeepsItsTranslationUnderEach()
        {
            // A bare article node is created so raw rows can be attached to it directly with SQL,
            // without the object model.
            int node = Dba.CreateNewNode((int)NodeTypes.Article, 0, string.Empty, false);
            var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            parameters.Add(new OleDatabaseCommandParameter("Node", OleDbType.Integer, node));
            // Each text becomes a parameter named after its own value, so the SQL below can refer
            // to [Red:], [Rot:], [A:] and [B:].
            foreach (string text in new[] { "Red", "Rot", "A", "B" })
                parameters.Add(new OleDatabaseCommandParameter(text, OleDbType.VarWChar, text));
            // A single text ID 900 holds two rows: Red in language 0 and Rot in language 1.
            Dba.ExecuteDBNonQuery("INSERT INTO LanguageDependentInfo (ID, LanguageID, DialDefined, SortNo, LanguageDependentInfoTypeID, Content) VALUES (900, 0, 1, 0, 0, [Red:]), (900, 1, 1, 0, 0, [Rot:])", parameters, false);
            // The same text is linked to the node twice, under the type names A and B. Each reader
            // must return it once for each link.
            Dba.ExecuteDBNonQuery("INSERT INTO LanguageDependentInfoLink (ParentID, ChildID, SortNo, TypeName) VALUES ([Node:], 900, 0, [A:]), ([Node:], 900, 0, [B:])", parameters, false);

            var plain = Dba.GetLanguageDependentInformationList(node, 0, false);
            var sorted = Dba.GetLanguageDependentInformationListWithSortNo(node, 0, false).Select(n => (LanguageDependentInformation)n.Content);
            foreach (var texts in new[] { plain, sorted })
                Assert.Equal(new[] { "A Red Rot", "B Red Rot" }, texts.Select(t => t.TypeName + " " + t.Content + " " + t.Translations[1]).OrderBy(t => t));
        }

        [Fact]
        public void MarkersBindByNameAtEveryOccurrence()
        {
            int id = SaveArticle("A-1");
            int geometryId = Dba.GetLuminaireUsingFileCache(id, 0).Geometries.Single().ID;

            DataRow row = Dba.GetLuminaireTableWithoutStatusOrderBy(ArticleStatus.Obsolet, "ArticleNumber", false).Rows.Cast<DataRow>().Single();
            // SaveArticle set the number in language 0 to the identifier plus " number", and that
            // value appears under ArticleNumber.
            Assert.Equal("A-1 number", row["ArticleNumber"]);
            // [nodeType:] and [nodeSubType:] stand twice each.
            Assert.Equal(id, Dba.GetParentNodes(geometryId, NodeTypes.Article, false).Single().Id);
            // The geometry hangs directly under the article, so searching for GeometryCombi
            // parents finds nothing.
            Assert.Empty(Dba.GetParentNodes(geometryId, NodeTypes.GeometryCombi, false));
        }

        [Fact]
        public void LuminaireTableByStatusDropsTheArticlesSharingAnExcludedStatus()
        {
            int id = SaveArticle("A-1");
            Dba.SaveArticleStatus(id, (int)ArticleStatus.lightEmitting, false);
            var none = new List<ArticleStatus>();
            // With no status included and none excluded, the one saved article is listed.
            Assert.Single(Dba.GetLuminaireTableByStatus(none, none, false).Rows);
            // The excluded list holds the article's lightEmitting status next to another status,
            // and that one match is enough to drop the article.
            Assert.Empty(Dba.GetLuminaireTableByStatus(none, new List<ArticleStatus> { ArticleStatus.lightEmitting, ArticleStatus.Obsolet }, false).Rows);
        }

        [Fact]
        public void LampListAndLampColourAreFoundByTheirLabelsAlthoughAliasesShareTheNames()
        {
            var lamp = new LampGeometry { LampData = new LampDataObj { Flux = 800 } };
            lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "LED 8W");
            lamp.SetDialDefinedLDIString(LanguageDependentInfoTypes.LampColor, 0, "warm white");
            int id = Dba.SaveLamp(lamp, true);

            DataRow row = Dba.GetLampList(0, false, false).Rows.Cast<DataRow>().Single();
            // Flux comes back as a double, so the expected array holds 800.0 to make the object
            // comparison match.
            Assert.Equal(new object[] { id, "LED 8W", 800.0 }, new[] { row["ID"], row["Name"], row["Flux"] });
            Assert.Equal("warm white", Dba.GetLampColor(id, 0, false));
            // A deleted lamp is left out of the list of given lamps.
            Assert.True(Dba.DeleteLamp(id, false, true));
            // The list is asked for the deleted lamp's ID and still returns no rows.
            Assert.Empty(Dba.GetLampList(0, new List<int> { id }, false, false).Rows);
        }

        [Fact]
        public void InformationDifferingOnlyInCaseIsStoredTwiceAndEqualInformationOnce()
        {
            var node = new BasicObject { ID = Dba.CreateNewNode((int)NodeTypes.Article, 0, string.Empty, false) };
            node.AddDialDefinedInfoToList(InfoTypes.InternalMark, "IP65");
            // The two marks differ only in letter case.
            node.AddDialDefinedInfoToList(InfoTypes.InternalMark, "ip65");
            Dba.SaveInformationList(node, false);

            // Two distinct IDs show that the comparison is case-sensitive.
            Assert.Equal(2, Dba.GetInformationList(node.ID, false).Select(info => info.ID).Distinct().Count());
            // CheckInformationInDB finds the stored row for the same type and content and returns
            // its ID. That ID must match the one SaveInformationList wrote back to the first info.
            Assert.Equal(node.Infos[0].ID, Dba.CheckInformationInDB(new Information { InformationTypeID = (int)InfoTypes.InternalMark, Content = "IP65" }, false));
        }

        [Fact]
        public void FileTableListsEachNameAndDeleteFileDropsContentNoLongerNamed()
        {
            var manual = new File(new byte[] { 7 }) { FileName = "manual.pdf", FileCategory = (int)FileCategories.PDF };
            int manualId = Dba.SaveFileWithoutNode(manual, false, false);
            // Both files hold the same single byte, so they share one checksum while each keeps
            // its own name in the file table.
            int copyId = Dba.SaveFileWithoutNode(new File(new byte[] { 7 }) { FileName = "copy.pdf", FileCategory = (int)FileCategories.PDF }, false, false);

            // The labels come back sorted by name.
            Assert.Equal(new[] { "copy.pdf", "manual.pdf" }, Dba.GetFileTable(false).Rows.Cast<DataRow>().Select(r => (string)r["Label"]));
            // Deleting the first file leaves the content in place, because the copy still refers
            // to it. Deleting the second file then removes it.
            Dba.DeleteFile(manualId, true, false);
            Assert.NotNull(Dba.GetFileContent(manual.Checksum, false));
            Dba.DeleteFile(copyId, true, false);
            Assert.Null(Dba.GetFileContent(manual.Checksum, false));
        }

        [Fact]
        public void DeletesOverJoinsRemoveOnlyTheMatchingRows()
        {
            int parent = Dba.CreateNewNode((int)NodeTypes.GeometryCombi, 0, string.Empty, false);
            int lamp = Dba.CreateNewNode((int)NodeTypes.Geometry, (int)NodeSubTypes.LampGeometry, string.Empty, false);
            int equipment = Dba.CreateNewNode((int)NodeTypes.Geometry, (int)NodeSubTypes.EquipmentGeometry, string.Empty, false);
            int file = Dba.CreateNewNode((int)NodeTypes.File, 0, string.Empty, false);
            foreach (int child in new[] { lamp, equipment, file })
                Dba.CreateLink(parent, TableNames.Node, child, TableNames.Node);

            // Only links to lamp geometries are removed; the equipment link stays.
            Dba.DeleteNodeLinkByChildNodeType(parent, (int)NodeTypes.Geometry, (int)NodeSubTypes.LampGeometry, false);
            Assert.Empty(Dba.GetParentNodes(lamp, false));
            Assert.Single(Dba.GetParentNodes(equipment, false));
            // Without a subtype, this overload removes links to geometries of any subtype.
            Dba.DeleteNodeLinkByChildNodeType(parent, (int)NodeTypes.Geometry, false);
            Assert.Empty(Dba.GetParentNodes(equipment, false));
            Dba.DeleteSubNodes(parent, false);
            // DeleteSubNodes removes the file node, whose type lookup then gives -1. The lamp
            // node, already unlinked, keeps its type.
            Assert.Equal(new[] { (int)NodeTypes.Geometry, -1 }, new[] { Dba.GetNodeTypeID(lamp, false), Dba.GetNodeTypeID(file, false) });
        }

        [Fact]
        public void FailingStatementThrowsAndRollBackUndoesTheTransaction()
        {
            Dba.BeginTransaction();
            Dba.SaveSpectrum(new Spectrum(5, "Warm", "380;1\r\n780;1", (int)SpectrumTypes.Native), true);
            // The unknown table makes the statement throw while the transaction is open.
            Assert.ThrowsAny<Exception>(() => Dba.ExecuteDBNonQuery("UPDATE NoSuchTable SET Label='x'", null, true));
            Dba.RollBackTransaction();
            // After the rollback the spectrum saved inside the transaction is gone, and
            // GetSpectrum returns an object whose ID is -1.
            Assert.Equal(-1, Dba.GetSpectrum(5, false).ID);

            // SaveLamp rolls its own transaction back when a reference is missing.
            Assert.Equal(-1, Dba.SaveLamp(new LampGeometry { LampData = new LampDataObj(), LampTypeID = 99 }, true));
            // No lamp node is left behind by the failed save.
            Assert.Equal(0, Dba.GetNoNodesByType(NodeTypes.Lamp, false));

            // So does SaveModule, and it passes the error on: the geometry to update is not there.
            var module = new Module { NodeSubType = 1 };
            module.Geometries.Add(new Geometry { ID = 999, NodeSubType = 1, GeoData = new GeometryData { ID = 999 } });
            Assert.ThrowsAny<Exception>(() => Dba.SaveModule(module));
            // No module node is left behind after the exception.
            Assert.Equal(0, Dba.GetNoNodesByType(NodeTypes.Module, false));
        }
    }
}
