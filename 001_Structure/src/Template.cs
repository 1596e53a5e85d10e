using System;
using System.Collections.Generic;

namespace Structure
{
    /// <summary>
    /// A template node and the nodes under it.
    /// </summary>
    [Serializable]
    public class Template : BasicFilesObject
    {
        public List<Node> SubNodes { get; set; } = new List<Node>();
    }
}
