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
            // Content "user" has DialDefined 0, so it counts as a user entry; the dial-defined
            // getter and setter must both leave it alone.
            var node = new BasicObject();
            node.Infos.Add(new Information { DialDefined = 0, InformationTypeID = (int)InfoTypes.Ean, Content = "user" });
            // No dial-defined EAN exists yet, so the getter falls back to the given default.
            Assert.Equal("none", node.GetDialDefinedInfoValue(InfoTypes.Ean, "none"));
            node.SetDialDefinedInfoValue(InfoTypes.Ean, "4011");
            node.SetDialDefinedInfoValue(InfoTypes.Ean, "4012");
            // The second set replaces the first dial-defined value rather than adding a row:
            // "4011" is gone and the user entry keeps its place.
            Assert.Equal(new[] { "user", "4012" }, node.Infos.Select(info => info.Content));

            node.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 0, "Downlight");
            node.SetDialDefinedLDIString(LanguageDependentInfoTypes.Name, 1, "Einbauleuchte");
            // Language 1 on the same type becomes a translation of the one text, not a second
            // entry.
            Assert.True(node.LangDepInfos.Single().SaveTranslations);
            // A language that was never set reads back as an empty string.
            Assert.Equal(new[] { "Downlight", "Einbauleuchte", "" }, new[] { 0, 1, 2 }.Select(lang => node.GetDialDefinedLDIString(LanguageDependentInfoTypes.Name, lang)));
        }
    }
}
