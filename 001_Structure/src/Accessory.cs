using System;
using StructureEnums;

namespace Structure
{
    /// <summary>
    /// An accessory node (type 28) with its files, texts and spectrum.
    /// </summary>
    [Serializable]
    public class Accessory : BasicFilesObject
    {
        public Spectrum SpectrumRef { get; set; }

        public Accessory()
        {
            NodeType = (int)NodeTypes.Accessory;
        }
    }
}
