namespace StructureEnums
{
    /// <summary>
    /// IDs of the table NodeSubType (Node.NodeSubTypeID). Fixed by the code: the geometry
    /// subtypes EquipmentGeometry 1, LampGeometry 2, PhotometricGeometry 3, LuminaireCase 4 and
    /// Filter 31 (ULDEngine, Filter), the filter picture file 5, Module 32, CP_TEMPLATE 48; 0 is
    /// the subtype of accessories and of the nodes created without one. Where names share a value,
    /// their order makes ToString (the label DBA.ImportEnums writes) give the name the SQL looks up.
    /// </summary>
    public enum NodeSubTypes
    {
        Accessory = 0,
        EquipmentGeometry = 1,
        LampGeometry = 2,
        LampNode = LampGeometry,
        Lamp = 2, // label "Lamp" in the lamp list SQL
        Normal = LampGeometry, // lamps in DBA.GetEquipmentLamps
        PhotometricGeometry = 3,
        LuminaireCase = 4,
        File_ArticlePicture = 5,
        DesignCategorie = 6,
        LampType = DesignCategorie,
        DistributionNode = DesignCategorie,
        Photometry = 7,
        LampPhotometry = Photometry,
        _BasicFile_M4DFile = 8,
        PhotometricSearch_File = 9,
        LUMsearch2_0Application = 10,
        PhotometricSearch_Applications = LUMsearch2_0Application,
        DCIP = 25, // the IP design category (LUMsearchInfoToStructureFixer: by name and as subtype 25)
        Filter = 31,
        Module = 32,
        CP_TEMPLATE = 48
    }

    public enum NodeSubTypeNames
    {
        ManufacturerInfo = NodeTypes.ManufacturerInfo // used as node type (DBA.SaveManufacturerInformation)
    }

    public enum StructureNodeSubTypes
    {
        Modification = 0,
        ModificationCombi = 0,
        Mountingoptional = 0
    }

    public enum DataNodeTypeSubs
    {
        All = 0
    }

    /// <summary>
    /// File subtype of the editor's files: AddInfoPanel saves them as subtype 28.
    /// </summary>
    public enum SubTypes
    {
        PHOTOMETRICAL_FILE = 28
    }

    public enum EntryTypeSub
    {
        ManufacturerLogo = 12,
        ManufacturerPicture = 13
    }

    public enum FileTypes
    {
        GeometryM3D = 11
    }

    public enum GeometryTypes
    {
        LuminaireBody = NodeSubTypes.LuminaireCase
    }
}
