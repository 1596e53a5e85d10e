/*
 * Checks that BasicObject's dial-defined getters and setters keep user entries apart and turn a
 * second language into a translation. Also checks that ContentCache counts one key only once and
 * that Photometry returns a file's bytes unchanged.
 */
using System.Linq;
using Structure;
using StructureEnums;
using Xunit;

namespace BackEnd.Tests.Structure
{
    public class BasicObjectTests
    {
        [Fact]
        public void DialDefinedValuesIgnoreUserEntriesAndASecondLanguageBecomesATranslation()
        {
            var node = new BasicObject();
            // This entry has DialDefined 0, so the dial-defined getter ignores it and falls back
            // to the default "none".
            node.Infos.Add(new Information { DialDefined = 0, InformationTypeID = (int)InfoTypes.Ean, Content = "user" });
            Assert.Equal("none", node.GetDialDefinedInfoValue(InfoTypes.Ean, "none"));
            node.SetDialDefinedInfoValue(InfoTypes.Ean, "4011");
            node.SetDialDefinedInfoValue(InfoTypes.Ean, "4012");
            // Setting the value twice updates the one dial-defined entry instead of adding
            // another, and the user entry keeps its place first.
            Assert.Equal(new[] { "user", "4012" }, node.Infos.Select(info => info.Content));

            node.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "Downlight");
            node.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 1, "Einbauleuchte");
            Assert.True(node.LangDepInfos.Single().SaveTranslations);
            // Language 2 was never set, so the getter returns an empty string for it.
            Assert.Equal(new[] { "Downlight", "Einbauleuchte", "" }, new[] { 0, 1, 2 }.Select(lang => node.GetDialDefinedLDIString(LanguageDependentInfoTypes.Name, lang)));
        }

        [Fact]
        public void FileContentCacheCountsAChecksumOnceAndPhotometryKeepsTheFilesBytes()
        {
            var cache = new ContentCache { Limit = 250 };
            cache.Add("a", new byte[100]);
            // A second Add under the same key leaves the size at 100, not 200, and Remove then
            // brings it back to 0.
            cache.Add("a", new byte[100]);
            Assert.Equal(100, cache.CurrentSize);
            cache.Remove("a");
            Assert.Equal(0, cache.CurrentSize);

            string path = System.IO.Path.GetTempFileName();
            byte[] latin1 = { 0x4C, 0xE9, 0x0D, 0x0A, 0x31 };
            System.IO.File.WriteAllBytes(path, latin1);
            // The bytes are written raw and must come back from FileContent byte for byte, with no
            // text decoding on the way.
            Assert.Equal(latin1, new Photometry(path).FileContent);
            System.IO.File.Delete(path);
        }
    }
}
