/*
 * File category and node type IDs with aliases: the photo and config categories reuse Picture 1
 * and PDF 5, the luminaire file node reuses node type File 5, and the plan subtype reuses file
 * subtype 28.
 */
namespace StructureEnums
{
    /// <summary>
    /// FileContent.FileCategory: Picture 1 and PDF 5 (AddInfoPanel stores them so).
    /// </summary>
    public enum FileCategories
    {
        Picture = 1,
        PDF = 5,
        File_ULDFile = 6
    }

    public enum FileCategory
    {
        Image = FileCategories.Picture
    }

    public enum eFileCategories
    {
        iFileCat_Photo = FileCategories.Picture,
        iFileCat_Config = FileCategories.PDF
    }

    public enum eLuminaireNodeTypes
    {
        iFile = NodeTypes.File
    }

    public enum eLuminaireNodeSubTypes
    {
        iGenProp_Plan = SubTypes.PHOTOMETRICAL_FILE
    }
}
