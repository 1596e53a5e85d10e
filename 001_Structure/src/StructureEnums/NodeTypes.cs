namespace StructureEnums
{
    /// <summary>
    /// IDs of the table NodeType (Node.NodeTypeID). Names that share a value are the ones the code
    /// writes and reads for the same nodes. Fixed by the code: Article 0, Geometry 1 (with its
    /// subtypes 1-4 and 31 in ULDEngine), GeometryCombi 2, GeometryOptional 3, File 5,
    /// GeometryCombiOptional 15, GroupNode 19, TEMPLATE 21 (with CP_TEMPLATE 48), manufacturer
    /// info 22, Module 23, Accessory 28. The names stand in order of value (-1 last, as ToString
    /// compares unsigned), so ToString (the label DBA.ImportEnums writes) binary-searches them as
    /// written; where names share a value, their order puts the name the SQL and the rules of
    /// DBA.CheckDBStructure look up where that search lands.
    /// </summary>
    public enum NodeTypes
    {
        Luminaire = Article,
        Article = 0,
        Assembly = Article, // carries the article status (DBA.DeletedStatusAndNodeSearch.cs)
        LampNode = 1,
        Geometry = 1, // label "Geometry" in the lamp list SQL
        Lamp = LampNode,
        Equipment = LampNode,
        DesignCategorieNode = LampNode, // lamp type nodes (DBA.GetLampTypeID, GetLampTypeList)
        GeometryCombi = 2,
        GeometryOptionals = GeometryOptional,
        GeometryOptional = 3,
        RootNode = 3, // node 3, the fixed parent node
        ROAD = 4,
        FILE = File,
        File = 5, // label "File" (DBA.CheckDBStructure)
        FileNode = File,
        Files = File,
        Component = File,
        DesignCategory = 6,
        Channel = 7,
        Mounting = 8,
        MountingOptional = 9,
        MountingOptionals = MountingOptional,
        Modifications = 10,
        AccessoryModification = 11,
        Hierarchy = 12,
        LuminaireCase = Hierarchy, // DBA.SaveHierarchy creates, GetHierarchyByLangID reads
        HierarchyItemInfo = 13,
        LUMsearchApplication = 14,
        FolderStructure = LUMsearchApplication,
        GeometryCombiOptional = 15,
        GeometryCombiOptionals = GeometryCombiOptional,
        NotAssigned = 16, // type labels of the nodes 0 and 1 (DBA.CheckDBStructure)
        Assigned = 17,
        Group = GroupNode,
        GroupNode = 19,
        Template = 21,
        TEMPLATE = Template,
        ManufacturerInfo = 22,
        Module = 23,
        Accessory = 28,
        GeneralError = -1 // AssertNodeInDB: -1 skips the type check
    }

    /// <summary>
    /// Node types as DBA writes them; the same IDs as NodeTypes. Root is node 3.
    /// </summary>
    public enum NodeType
    {
        Root = 3,
        Combi = NodeTypes.GeometryCombi,
        CombiOptional = NodeTypes.GeometryCombiOptional,
        Optional = NodeTypes.GeometryOptional,
        Mounting = NodeTypes.Mounting,
        MountingOptional = NodeTypes.MountingOptional,
        Modification = NodeTypes.Modifications,
        ModificationCombi = NodeTypes.AccessoryModification,
        ProducerCompany = 18,
        Accessory = NodeTypes.Accessory
    }

    /// <summary>
    /// NotAssigned is node 0, under which manufacturer infos are linked.
    /// </summary>
    public enum NodeTypeNames
    {
        Article = NodeTypes.Article,
        NotAssigned = 0
    }

    public enum StructureNodeTypes
    {
        Modification = NodeTypes.Modifications,
        ModificationCombi = NodeTypes.AccessoryModification,
        PhysicalObject = NodeTypes.MountingOptional
    }

    public enum DataNodeTypes
    {
        ManufacturerInfo = NodeTypes.ManufacturerInfo,
        Module = NodeTypes.Module
    }

    public enum EntityTypes
    {
        Article = NodeTypes.Article
    }

    public enum PresetNodeIDs
    {
        TEMPLATECOLLECTION = 2
    }

    /// <summary>
    /// Node IDs; constants because they are passed uncast as int.
    /// </summary>
    public static class WhichNode
    {
        public const int Manufacturer = (int)NodeTypeNames.NotAssigned;
    }
}
