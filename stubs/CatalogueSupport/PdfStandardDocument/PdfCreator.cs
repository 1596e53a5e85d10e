// Stand-in for the datasheet library PdfStandardDocument that the catalogue calls: the creator interface and the texts
// and manufacturer details that the catalogue hands to it (StandardPdf writes the PDF).
using System.Collections.Generic;
using Structure;

namespace PdfStandardDocument
{
    public interface IPdfCreator
    {
        Translation Translation { set; }

        /// <summary>
        /// The font family of the datasheet's texts.
        /// </summary>
        string Font { set; }

        /// <summary>
        /// Writes a datasheet of the articles, in language lcid, to targetPath and opens it.
        /// </summary>
        void CreatePdf(List<Article> articles, int lcid, DBA dba, string targetPath, ManuInfoFallback manuInfoFallback);
    }

    /// <summary>
    /// The datasheet's headings and notes in the catalogue's language.
    /// </summary>
    public class Translation
    {
        public string Dimension { get; set; }
        public string ErrorPdfIsOpen { get; set; }
        public string NoticeCreatedByDial { get; set; }
        public string NoticeDescription { get; set; }
        public string NoticeDesignSpecification { get; set; }
        public string NoticeEquipment { get; set; }
        public string NoticeLdcPart { get; set; }
        public string PdfEquipmentSingleHeadline { get; set; }
        public string PdfEquipmentMultiHeadline { get; set; }
    }

    /// <summary>
    /// The manufacturer details used where the database's manufacturer info has none. Logo: image bytes (PNG).
    /// </summary>
    public class ManuInfoFallback
    {
        public string Mail { get; set; }
        public string Url { get; set; }
        public string Adress { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DbVersion { get; set; }
        public byte[] Logo { get; set; }
    }
}
