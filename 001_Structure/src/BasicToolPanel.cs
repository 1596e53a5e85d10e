using System;
using System.Windows.Forms;

namespace Structure
{
    /// <summary>
    /// Base of the tool panels that a PanelForm hosts. The subclass sets Changed when the user
    /// edits something and Loading while it fills its controls; the host asks ClosingRequest
    /// before it closes.
    /// </summary>
    public class BasicToolPanel : UserControl
    {
        /// <summary>
        /// Listeners told of a change. They are plain delegate fields, not events, because the
        /// subclasses invoke them.
        /// </summary>
        public EventHandler Changing;
        public EventHandler OnChange;
        public EventHandler ag;
        public EventHandler _nme;

        public bool Changed { get; set; }

        public bool Loading { get; set; }

        /// <summary>
        /// Returns false to keep the host open; the base panel always lets it close.
        /// </summary>
        public virtual bool ClosingRequest()
        {
            return true;
        }

        // The node, subtype and category numbers the panel gives the files it creates. They are
        // the numbers the panel reads back (AddInfoPanel.Loading.cs: subtype SubTypes.PHOTOMETRICAL_FILE,
        // category FileCategories.PDF or Picture) and that DBA stores for a file node.

        public enum NodeTypes { LuminaireAccompanyingData = (int)StructureEnums.NodeTypes.File }

        public enum LuminaireAccompanyingDataSubType { InstallationInstruction = (int)StructureEnums.SubTypes.PHOTOMETRICAL_FILE }

        public enum FileCategory { PdfDocument = (int)StructureEnums.FileCategories.PDF }

        public enum FileNodeTypes { Project = (int)StructureEnums.NodeTypes.File }

        public enum FileSubNodeTypes { Addinfo = (int)StructureEnums.SubTypes.PHOTOMETRICAL_FILE }

        public static class NodeType
        {
            public const int Catalog = (int)StructureEnums.NodeTypes.File;
        }

        public static class CatalogNodeSubType
        {
            public const int DownloadPicture = (int)StructureEnums.SubTypes.PHOTOMETRICAL_FILE;
        }

        public static class FileType
        {
            public const int PIC = (int)StructureEnums.FileCategories.Picture;
        }
    }
}
