using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

namespace Structure
{
    /// <summary>
    /// A ModificationCombi defines how a LUM has to be modified to produce a new LUM.
    /// </summary>
    [Serializable]
    public class ModificationCombi : BasicFilesObject, ICloneable
    {
        /// <summary>
        /// The list is applied in order, so a later modification overwrites what an earlier one set
        /// on the same node.
        /// </summary>
        private List<Modification> _modifications = new List<Modification>();

            /// <summary>
        /// constructor sets type and subtype
        /// </summary>
        public ModificationCombi()
        {
            NodeType = (int)StructureEnums.StructureNodeTypes.ModificationCombi;
            NodeSubType = (int)StructureEnums.StructureNodeSubTypes.ModificationCombi;
        }

        public List<Modification> Modifications
        {
            get { return _modifications; }
            set { _modifications = value; }
        }

        /// <summary>
        /// Searches recursively for the node specified by ReferenceNodeId and calls ModifyObject for this node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool ModifySubNodes(BasicObject node, Modification mod)
        {
            // Depth-first search; each modification is applied to the first matching node only.
            ArrayList Nodes = node.GetSubNodes();
            foreach (BasicObject subObj in Nodes)
            {
                if (mod.ReferenceNodeId == subObj.ID)
                {
                    mod.ModifyObject(subObj);
                    return true;
                }
                if (ModifySubNodes(subObj, mod))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches for the node-id matching ReferenceNodeId and replaces the
        /// information of this node with the ones from the Modification-object.
        /// </summary>
        /// <param name="article"></param>
        public void ModifyArticle(Article article)
        {
            // Modifications with no matching node are skipped without error.
            foreach (Modification mod in _modifications)
            {
                if (mod.ReferenceNodeId == article.ID)
                {
                    mod.ModifyObject(article);
                }
                else
                {
                    ModifySubNodes(article, mod);
                }
            }
        }

        /// <summary>
        /// IClonable Implementation
        /// </summary>
        public object Clone()
        {
            // A deep copy through serialization, so the modifications in the list are copied too.
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();

            // serialize the object using the binary serializer 
            // and write the serialized object in the memory stream
            formatter.Serialize(stream, this);

            stream.Position = 0;
            object clonedObj = formatter.Deserialize(stream);
            stream.Close();
            return clonedObj;
        }
    }
}
