using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Structure;
using StructureEnums;
using Xunit;
using File = Structure.File;

namespace BackEnd.Tests.Structure
{
    public class AddInfoPanelTests
    {
        /// <summary>
        /// Job 15 as far as the licence lets it run: no key grants a feature, so the panel removes
        /// its PDF, picture and text tabs and Save writes nothing back, though the panel, hosted by
        /// PanelForm, loads the article's PDFs, pictures and texts. It is given the article as saved,
        /// because DBA does not yet store a file's InternalName, which picks its slot.
        /// </summary>
        [Fact]
        public void PanelInPanelFormLoadsTheArticlesMediaAndAnUnlicensedSaveWritesNothing()
        {
            string path = Path.Combine(Path.GetTempPath(), "smaint-" + Guid.NewGuid() + ".dxb");
            System.IO.File.WriteAllBytes(path, Resource1.TemplateDatabase);
            var picture = new MemoryStream();
            new Bitmap(4, 3).Save(picture, ImageFormat.Png);
            var article = new Article("A1") { Manufacturer = "Landeno" };
            article.Files.Add(new File(new byte[] { 37, 80, 68, 70 }) { FileName = "mounting.pdf", NodeSubType = (int)SubTypes.PHOTOMETRICAL_FILE, FileCategory = (int)FileCategories.PDF, InternalName = "PDF1" });
            article.Files.Add(new File(picture.ToArray()) { FileName = "room.png", NodeSubType = (int)SubTypes.PHOTOMETRICAL_FILE, FileCategory = (int)FileCategories.Picture, InternalName = "Pic1" });
            article.LangDepInfos.Add(new LanguageDependentInformation { InformationTypeID = (int)PossibleInformationTypes.CustomerSpecific1, DialDefined = 1, LangID = 0, Content = "Clean with a dry cloth." });
            var dba = new DBA(path);
            dba.OpenDBConnection();
            dba.SaveSimpleLuminaire(article, true);
            dba.CloseDBConnection();

            var panel = new AddInfoPanel(path);
            using (var form = new PanelForm(true))
            {
                form.SetPanel(panel);
                form.Show();
                panel.LoadLuminaireContent(article);

                Assert.Empty(((TabControl)panel.Controls.Find("tabInformation", true).Single()).TabPages);
                Assert.Equal("mounting.pdf", panel.GetPdfControls()[0].Text);
                Assert.Equal("room.png", panel.GetPictureControls()[0].Text);
                Assert.Equal("Clean with a dry cloth.", panel.GetAddTextValues("txtText1").Content);

                panel.GetAdditionalTextControls()[0].Text = "Wipe wet.";
                Assert.True(panel.Changed);
                panel.Save(article);
                Assert.Equal("Clean with a dry cloth.", article.LangDepInfos.Single().Content);
                Assert.Equal(2, article.Files.Count);
                form.Close();
            }
        }
    }
}
