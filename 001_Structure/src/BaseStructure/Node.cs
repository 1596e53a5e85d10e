namespace Structure.BaseStructure
{
    /// <summary>
    /// Node sub types of the LUMsearch applications (the same IDs as StructureEnums.NodeSubTypes).
    /// </summary>
    public class Node
    {
        public enum Types
        {
            LUMsearchApplication = StructureEnums.NodeSubTypes.LUMsearch2_0Application,
            LUMsearchFeatureApplicationPicture = StructureEnums.NodeSubTypes.PhotometricSearch_File
        }
    }
}
