using StructureEnums;

namespace Structure
{
    /// <summary>
    /// A node of the database as the link queries return it: its ID, type and sub type.
    /// </summary>
    public class Node
    {
        public int Id { get; set; }
        public NodeTypes Type { get; set; }
        public NodeSubTypes SubType { get; set; }

        public Node(int id, NodeTypes type, NodeSubTypes subType)
        {
            Id = id;
            Type = type;
            SubType = subType;
        }
    }
}
