/*
 * Plain data holder for one node: its ID, type and subtype text, tooltip text and icon, ancestor
 * IDs and collected error messages.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Structure
{
    internal class NodeInfo
    {
        public int ID { get; set; }

        public string Type { get; set; }

        public string SubType { get; set; }

        public string ToolTipText { get; set; }

        public ToolTipIcon TTIcon { get; set; }

        /// <summary>
        /// Both public lists start empty, so entries can be added without a null check.
        /// </summary>
        public List<int> Ancestors = new List<int>();

        public List<string> ErrorList = new List<string>();

        public NodeInfo(int id)
        {
            TTIcon = ToolTipIcon.None;
            ID = id;
        }

        public NodeInfo(int id, string type)
        {
            TTIcon = ToolTipIcon.None;
            ID = id;
            Type = type;
        }
      
    }
}
