// Stand-in for the outside library NewDatabaseSupport (the catalogue's search support): the catalogue's access to
// the manufacturer database through Structure's DBA. It builds the flattened search table (table SearchTable, one
// row per article and lamp variant and language), gives its rows and result tables, and the description, picture
// and LDC diagram of an article. The members it shares with PhotometryExporter (OpenCon, CloseCon, CheckDbVersion,
// GetProductDescription(ById), SendSelectedArticleToDialux) are PhotometryExporter's own.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using Dial.Data.OleDatabases;
using PdfStandardDocument;
using PhotometryExport;
using SearchTableWorks;
using SearchTableWorks.SearchInformationClasses;
using Structure;
using File = Structure.File;

namespace NewDatabaseSupport
{
    public class NewDbSupporter : PhotometryExporter
    {
        private const string InsertRow = "INSERT INTO SearchTable (ID, ArticleNodeId, LanguageID, Group2_Name, Group1_Name, Article_Name, Article_Number, " +
            "Article_MountingType, Article_ProductType, Lamp_Name, Lamp_Flux, Lamp_Color, Equipment_NrLamps, Article_LDC, Article_Picture, Article_Description, Article_DescriptionId) " +
            "VALUES ([ID:], [ArticleNodeId:], [LanguageID:], [Group2_Name:], [Group1_Name:], [Article_Name:], [Article_Number:], [Article_MountingType:], [Article_ProductType:], " +
            "[Lamp_Name:], [Lamp_Flux:], [Lamp_Color:], [Equipment_NrLamps:], [Article_LDC:], [Article_Picture:], [Article_Description:], [Article_DescriptionId:])";

        /// <summary>
        /// The second argument (always empty) and the search profile are not needed by this stand-in.
        /// </summary>
        public NewDbSupporter(string dbPath, string unused, string searchProfile)
            : base(dbPath)
        {
            Dba = new DBA(dbPath);
        }

        /// <summary>
        /// The catalogue's own DBA on the same database (search table, manufacturer info, PDF).
        /// </summary>
        public DBA Dba { get; private set; }

        /// <summary>
        /// Turns a list of search table column names (e.g. "Article_Number,Group1_Name") into (product part,
        /// search category) pairs.
        /// </summary>
        public static List<KeyValuePair<int, int>> ColumnsToEnumList(string columns, string separator)
        {
            return columns.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Select(c => SearchColumns.Parse(c.Trim())).ToList();
        }

        /// <summary>
        /// Builds the search table unless it holds rows already (or when rebuild is set). False when the build fails.
        /// The second flag (always false here) is not used by this stand-in.
        /// </summary>
        public bool CheckAndBuildSearchTable(bool rebuild, bool showProgress)
        {
            if (Dba.State != ConnectionState.Open)
                Dba.OpenDBConnection();
            try
            {
                if (!rebuild && Convert.ToInt32(Dba.ExecuteDBQuery("SELECT COUNT(*) AS N FROM SearchTable", null, false).Rows[0]["N"]) > 0)
                    return true;
                Dba.ExecuteDBNonQuery("DROP TABLE SearchTable", null, false);
            }
            catch
            {
                // no search table yet
            }
            try
            {
                Dba.ExecuteDBNonQuery("CREATE TABLE SearchTable (ID INT, ArticleNodeId INT, LanguageID INT, Group2_Name TEXT, Group1_Name TEXT, " +
                    "Article_Name TEXT, Article_Number TEXT, Article_MountingType TEXT, Article_ProductType INT, Lamp_Name TEXT, Lamp_Flux DOUBLE, " +
                    "Lamp_Color TEXT, Equipment_NrLamps INT, Article_LDC INT, Article_Picture INT, Article_Description TEXT, Article_DescriptionId INT)", null, false);
                List<int> languages = Dba.ExecuteDBQuery("SELECT DISTINCT LanguageID FROM LanguageDependentInfo", null, false).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
                var articleType = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                articleType.Add(new OleDatabaseCommandParameter("NodeTypeID", OleDbType.Integer, (int)StructureEnums.NodeTypes.Article));
                DataTable articles = Dba.ExecuteDBQuery("SELECT ID FROM Node WHERE NodeTypeID=[NodeTypeID:]", articleType, false);

                Dba.BeginTransaction();
                int rowId = 0;
                foreach (DataRow articleRow in articles.Rows)
                {
                    Article article = Dba.GetIncompleteLuminaire(Convert.ToInt32(articleRow["ID"]), 0);
                    // one row per lamp variant
                    List<KeyValuePair<LEO, LampData>> variants = StandardPdf.LampVariants(ULDEngine.GetDataItems(article)).ToList();
                    if (variants.Count == 0)
                        variants.Add(new KeyValuePair<LEO, LampData>(null, null));

                    foreach (KeyValuePair<LEO, LampData> variant in variants)
                    {
                        rowId++;
                        foreach (int language in languages)
                            Dba.ExecuteDBNonQuery(InsertRow, RowValues(rowId, article, variant.Key, variant.Value, language), true);
                    }
                }
                Dba.EndTransaction();
                return true;
            }
            catch
            {
                Dba.RollBackTransaction();
                return false;
            }
        }

        /// <summary>
        /// The values of one search table row; texts missing in the language are taken from language 0.
        /// </summary>
        private OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> RowValues(int rowId, Article article, LEO leo, LampData lampData, int language)
        {
            Func<Func<int, string>, string> text = get => StandardPdf.Text(get, language, string.Empty);
            LampGeometry lamp = lampData == null ? null : lampData.Lamp;
            Equipment equipment = lampData == null ? null : lampData.Equip;
            File ldc = StandardPdf.LdcFile(leo, lampData);
            Mounting mounting = article.MountingNode;

            var values = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            values.Add(new OleDatabaseCommandParameter("ID", OleDbType.Integer, rowId));
            values.Add(new OleDatabaseCommandParameter("ArticleNodeId", OleDbType.Integer, article.ID));
            values.Add(new OleDatabaseCommandParameter("LanguageID", OleDbType.Integer, language));
            values.Add(new OleDatabaseCommandParameter("Group2_Name", OleDbType.VarWChar, text(l => article.Dx4GetAssortmentName((StructureEnums.NodeSubTypes)2, l))));
            values.Add(new OleDatabaseCommandParameter("Group1_Name", OleDbType.VarWChar, text(l => article.Dx4GetFamiliyName((StructureEnums.NodeSubTypes)1, l))));
            values.Add(new OleDatabaseCommandParameter("Article_Name", OleDbType.VarWChar, text(article.GetName)));
            values.Add(new OleDatabaseCommandParameter("Article_Number", OleDbType.VarWChar, text(article.GetNumber)));
            values.Add(new OleDatabaseCommandParameter("Article_MountingType", OleDbType.VarWChar,
                mounting == null ? string.Empty : text(l => Dba.GetMountingTypeName(mounting.MountingType, mounting.DialDefined, l, true))));
            values.Add(new OleDatabaseCommandParameter("Article_ProductType", OleDbType.Integer, article.ProductTypeID));
            values.Add(new OleDatabaseCommandParameter("Lamp_Name", OleDbType.VarWChar, lamp == null ? string.Empty : text(lamp.GetName)));
            values.Add(new OleDatabaseCommandParameter("Lamp_Flux", OleDbType.Double, lamp == null ? (object)DBNull.Value : lamp.LampData.Flux));
            values.Add(new OleDatabaseCommandParameter("Lamp_Color", OleDbType.VarWChar, lamp == null ? string.Empty : text(lamp.GetLampColor)));
            values.Add(new OleDatabaseCommandParameter("Equipment_NrLamps", OleDbType.Integer, equipment == null ? (object)DBNull.Value : equipment.NoLamps));
            values.Add(new OleDatabaseCommandParameter("Article_LDC", OleDbType.Integer, ldc == null ? (object)DBNull.Value : ldc.ID));
            values.Add(new OleDatabaseCommandParameter("Article_Picture", OleDbType.Integer, article.Picture == null ? (object)DBNull.Value : article.Picture.ID));
            values.Add(new OleDatabaseCommandParameter("Article_Description", OleDbType.VarWChar, text(article.GetDescription)));
            values.Add(new OleDatabaseCommandParameter("Article_DescriptionId", OleDbType.Integer, article.Description == null ? (object)DBNull.Value : article.Description.ID));
            return values;
        }

        /// <summary>
        /// The rows of the search table in the given language.
        /// </summary>
        public DataTable GetDataBaseSearchTable(int langId)
        {
            var language = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            language.Add(new OleDatabaseCommandParameter("LanguageID", OleDbType.Integer, langId));
            return Dba.ExecuteDBQuery("SELECT * FROM SearchTable WHERE LanguageID=[LanguageID:]", language, false);
        }

        public bool IsLanguageInSearchTable(int langId)
        {
            return GetDataBaseSearchTable(langId).Rows.Count > 0;
        }

        /// <summary>
        /// The search table rows with the given IDs, with the columns ArticleNodeId (first), the given fields
        /// and Article_LDC.
        /// </summary>
        public DataTable GetResultTable(int langId, List<int> remainingIds, List<KeyValuePair<int, int>> fields)
        {
            var ids = new HashSet<int>(remainingIds);
            DataTable searchTable = GetDataBaseSearchTable(langId);
            DataTable hits = searchTable.Clone();
            foreach (DataRow row in searchTable.Rows)
            {
                if (ids.Contains(Convert.ToInt32(row["ID"])))
                    hits.ImportRow(row);
            }

            var columns = new List<string> { "ArticleNodeId" };
            columns.AddRange(fields.Select(f => SearchColumns.Name((ProductParts)f.Key, (SearchCategories)f.Value)));
            columns.Add("Article_LDC");
            return new DataView(hits).ToTable(false, columns.Distinct().ToArray());
        }

        /// <summary>
        /// The article's picture, or null.
        /// </summary>
        public Image GetProductImage(int artId, int langId)
        {
            if (SelectedArticle == null || SelectedArticle.ID != artId)
                GetSelectedArticle(artId, langId);
            return SelectedArticle == null || SelectedArticle.Picture == null ? null : Helper.Bytes2Image(SelectedArticle.Picture.BinaryContent);
        }

        /// <summary>
        /// The picture file with the given node ID, or null.
        /// </summary>
        public Image GetProductImageById(int picId, int langId)
        {
            File picture = GetFile(picId);
            return picture == null ? null : Helper.Bytes2Image(picture.BinaryContent);
        }

        /// <summary>
        /// The light distribution diagram of the photometry file with the given node ID, width pixels square, or null.
        /// </summary>
        public Image GetProductLdc(int ldcId, int langId, int width)
        {
            File ldc = GetProductLdcFile(ldcId, langId);
            return ldc == null ? null : new Photometry(ldc.BinaryContent, ldc.FileName).GetPictureAsImage(width);
        }
    }
}
