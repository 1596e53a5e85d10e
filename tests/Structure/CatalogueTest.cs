using System;
using System.IO;
using Structure;
using StructureEnums;

namespace BackEnd.Tests.Structure
{
    /// <summary>Each test gets a new catalogue database made from the template, open in Dba.</summary>
    public abstract class CatalogueTest : IDisposable
    {
        private static readonly byte[] Template = Resource1.TemplateDatabase;
        protected readonly string DbPath = Path.Combine(Path.GetTempPath(), "sdb-" + Guid.NewGuid() + ".dxb");
        protected readonly DBA Dba;

        protected CatalogueTest()
        {
            System.IO.File.WriteAllBytes(DbPath, Template);
            Dba = new DBA(DbPath);
            Dba.OpenDBConnection();
        }

        public void Dispose()
        {
            Dba.CloseDBConnection();
            System.IO.File.Delete(DbPath);
        }

        protected static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);

        /// <summary>Saves an article with name and number in language 0 and a luminaire case geometry.</summary>
        protected int SaveArticle(string identifier)
        {
            var article = new Article(identifier);
            article.SetName(0, identifier + " name");
            article.SetNumber(0, identifier + " number");
            article.Geometries.Add(new Geometry { NodeSubType = (int)NodeSubTypes.LuminaireCase });
            return Dba.SaveSimpleLuminaire(article, true);
        }
    }
}
