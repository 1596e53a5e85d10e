namespace StructureEnums
{
    /// <summary>
    /// IDs of the table TableName, stored in Link.ChildTableNameID. Names that share a value are
    /// the ones the code uses for the same link table: every parent table must be Node
    /// (DBA.CreateLink, CheckLinkInDB, DeleteLink), and Information, LanguageDependentInfo and Node
    /// children go to their own link tables.
    /// </summary>
    public enum TableNames
    {
        Article = 0,
        Root = 0, // node 0 is the parent of the lamps (DBA.LinksAndLampList.cs GetLampList)
        Node = 1,
        NODE = Node,
        NodeLink = Node,
        structure_Node = Node,
        Geometry = Node,
        LampGeometry = Node,
        ObjectGeometry = Node,
        PhotometricMFHierarchyLink = Node,
        Information = 2,
        InformationType = Information,
        LanguageDependentInfo = 3,
        LanguageDependentInformation = LanguageDependentInfo,
        LanguageDepInformation = LanguageDependentInfo,
        structure_LanguageDependentInfo = LanguageDependentInfo,
        GeometryData = 4,
        GeometryHeightLightEmittingObject = 5,
        GeometryModification = 6,
        HierarchyNode = 7,
        HIERARCHYITEM = HierarchyNode,
        LampMF = 8,
        LampMFLuminaireCaseLink = LampMF,
        LightEmittingObjMF = 9,
        PhotometricMFLuminaireCaseLink = LightEmittingObjMF,
        MountingInformation = 10,
        PhotometryData = 11,
        LampData = 12, // Link.ChildTableNameID=12 in the SQL
        Spectrum = 13,
        FileName = 26 // ChildTableNameID 26 in DBA.SaveFileWithoutNode
    }

    public enum DatabaseTableNames
    {
        Article = TableNames.Article,
        LampData = TableNames.LampData,
        MountingInformation = TableNames.MountingInformation
    }

    public enum DataTableNames
    {
        LampMF = TableNames.LampMF,
        GeometryHeightLightEmittingObject = TableNames.GeometryHeightLightEmittingObject
    }
}
